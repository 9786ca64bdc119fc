<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>013 OmniSearch: save search and export</title></head>
<body>
<form runat="server">
<asp:ScriptManager runat="server" />
<wui:OmniSearch ID="os" runat="server" XmlConfigurationFile="~/App_Data/webui-tools.xml" />
</form>
</body>
</html>

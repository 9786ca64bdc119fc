<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>013 OmniSearch: a configuration made by the wizard</title></head>
<body>
<form runat="server">
<asp:ScriptManager runat="server" />
<wui:OmniSearch ID="os" runat="server" XmlConfigurationFile="~/App_Data/webui-quick.xml" DisplayID="QuickSearch" />
</form>
</body>
</html>

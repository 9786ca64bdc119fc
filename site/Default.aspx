<%@ Page Language="C#" %>
<%@ Register Assembly="Welnetix.OmniSearch.WebControls" Namespace="Welnetix.OmniSearch.WebControls" TagPrefix="osc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>OmniSearch example</title></head>
<body>
<form runat="server">
<asp:ScriptManager runat="server" />
<osc:OmniSearch ID="os" runat="server" XmlConfigurationFile="~/App_Data/sales.xml" XmlDisplayID="customers" />
</form>
</body>
</html>

<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>013 OmniSearchEngine with panels laid out by the page</title></head>
<body>
<form runat="server">
<asp:ScriptManager runat="server" />
<wui:OmniSearchEngine ID="engine" runat="server" XmlConfigurationFile="~/App_Data/webui-quick.xml" />
<table>
<tr><td><wui:OmniSearchPanel ID="search" runat="server" OmniSearchSourceID="engine" /></td>
<td><wui:OmniSearchPanel ID="count" runat="server" OmniSearchSourceID="engine" /></td></tr>
<tr><td colspan="2"><wui:OmniSearchPanel ID="results" runat="server" OmniSearchSourceID="engine" /></td></tr>
</table>
</form>
</body>
</html>

<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>013 OmniSearch: direct mode</title></head>
<body>
<form runat="server">
<asp:ScriptManager runat="server" />
<wui:OmniSearch ID="os" runat="server" DataSourceFile="examples/webui/sales.dsn" TableName="customers" DisplayFormat="ACTIVECOUNTS" />
</form>
</body>
</html>

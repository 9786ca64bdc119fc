<%@ Page Language="C#" %><%@ Import Namespace="System.Configuration" %><%@ Import Namespace="Welnetix.WebServer" %><script runat="server">
// Licence validate: License writes the whole response; the page adds nothing.
void Page_Load(object sender, EventArgs e)
{
	new License().Validate(this);
}
</script>
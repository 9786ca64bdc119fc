<%@ Page Language="C#" %><%@ Import Namespace="System.Configuration" %><%@ Import Namespace="Welnetix.WebServer" %><script runat="server">
// Licence request: License writes the whole response; the page adds nothing.
void Page_Load(object sender, EventArgs e)
{
	new License().Request(this, ConfigurationManager.AppSettings["LicenseRecipients"], ConfigurationManager.AppSettings["LicenseRecipientNames"]);
}
</script>
using System.Web.UI;

// The client scripts that OmniSearch registers through WebResource.axd (OmniSearch.LinkJavascriptFiles).
[assembly: WebResource("Welnetix.OmniSearch.WebControls.Resources.OmniSearchWebSlider.js", "text/javascript")]
[assembly: WebResource("Welnetix.OmniSearch.WebControls.Resources.OmniSearchAutoComplete.js", "text/javascript")]
[assembly: WebResource("Welnetix.OmniSearch.WebControls.Resources.OmniSearchExtras.js", "text/javascript")]

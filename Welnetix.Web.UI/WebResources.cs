using System.Web.UI;

// The client scripts the controls register through GetWebResourceUrl (OmniSearchData.LinkJavascriptFiles).
[assembly: WebResource("Welnetix.Web.UI.OmniSearchWebSlider.js", "text/javascript")]
[assembly: WebResource("Welnetix.Web.UI.OmniSearchExtras.js", "text/javascript")]

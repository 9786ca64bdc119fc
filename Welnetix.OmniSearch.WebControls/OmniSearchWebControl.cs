using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welnetix.OmniSearch.WebControls
{
	/// <summary>
	/// Container without a tag of its own; setting Enabled to false disables the controls inside,
	/// which is how read-only mode is shown.
	/// </summary>
	internal class OmniSearchWebControl : WebControl
	{
		public override void RenderBeginTag(HtmlTextWriter writer)
		{
		}

		public override void RenderEndTag(HtmlTextWriter writer)
		{
		}
	}
}

/*
 * Turns a paging configuration into a div of page links. Each link without an ID becomes bold
 * text, and each other link becomes an OmniSearchLink button carrying the link's enabled state. A
 * page click passes the button's text, parsed as a number, to the configuration's SetPage.
 */
namespace Welnetix.OmniSearch.WebControls
{
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using Welnetix.OmniSearch.Configuration;

	internal class OmniSearchPaging: IOmniSearchPaging
	{
		protected pagingType _data;
		public OmniSearchPaging(pagingType paging)
		{
			_data = paging;
		}

		public object Create(OmniSearchData compositeData, string cssStyle)
		{
			OmniSearchDiv div = new OmniSearchDiv(cssStyle);
			LinkButton linkButton;
			foreach (pagingType.Link link in _data.CreateLinks())
			{
				if (string.IsNullOrEmpty(link.ID))
				{
					div.Controls.Add(new LiteralControl(string.Format("<b>{0}</b>", link.Text)));
				}
				else
				{
					div.Controls.Add(linkButton = OmniSearchLink.Create(compositeData, link.ID, link.Text, link.Click));
					linkButton.Enabled = link.Enabled;
				}
			}
			return div;
		}

		public void OnPageClicked(object sender, OmniSearchEventArgs e)
		{
			// The button text must be an integer, or int.Parse throws; a sender that is not a
			// LinkButton is ignored.
			LinkButton linkButton = sender as LinkButton;
			if (linkButton != null)
				_data.SetPage(int.Parse(linkButton.Text), sender, e);
		}

	}
}

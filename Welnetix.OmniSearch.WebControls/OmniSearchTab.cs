/*
 * Builds a tab's body cell. The cell carries the content CSS classes plus the tab-body class and
 * holds controls from the tab's configuration. The controls collection is first asked for one
 * combined control; if it returns null, each configured control is created and added in order.
 * Both SetTabClass overloads remove the top and bottom borders.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using Config = Welnetix.OmniSearch.Configuration;
using Data = Welnetix.OmniSearch.Configuration.OmniSearchData;

namespace Welnetix.OmniSearch.WebControls
{
	internal class OmniSearchTab : Config.IOmniSearchTab
	{
		#region Variables...

		protected Config.tabsTypeTab	_data;
    private static string PanelTabBody = "omniSearch-tab-bdy";
    private static string PanelContentCss = "omniSearch-p-con omniSearch-p-conX";

		#endregion Variables...

		#region Constructor...

		public OmniSearchTab(Config.tabsTypeTab tab)
		{
			_data = tab;
		}

    #endregion Constructor...

    #region Tabs...

    public object CreateContent(Data compositeData, Config.panelsTypePanel parent)
		{
			HtmlTableCell content = new HtmlTableCell();
			SetTabClass(content, PanelContentCss);

			if (_data.controls != null)
			{
				// The controls configuration is initialized before runtime controls are requested
				// from it.
				_data.controls.Initialize(compositeData.Configuration, true);
				Control control = (Control)_data.controls.CreateRuntimeControl(compositeData, parent);
				if (control == null)
				{
					foreach (Welnetix.OmniSearch.Configuration.controlsTypeControl c in _data.controls.List)
					{
						content.Controls.Add((Control)c.CreateRuntimeControl(compositeData, parent));
					}
				}
				else
				{
					content.Controls.Add(control);
				}
			}

			return content;
		}

		public static void SetTabClass(HtmlTableCell cell)
		{
			SetTabClass(cell, null);
		}

		private static void SetTabClass(HtmlTableCell cell, string cssClass)
		{
			// With PanelContentCss the class becomes "omniSearch-p-con omniSearch-p-conX
			// omniSearch-tab-bdy"; with null it is "omniSearch-tab-bdy" alone.
			cell.Attributes["class"] = cssClass == null ? PanelTabBody : string.Format("{0} {1}", cssClass, PanelTabBody);
			cell.Style["border-top"] = "none";
			cell.Style["border-bottom"] = "none";
		}

		#endregion Tabs...
	}
}

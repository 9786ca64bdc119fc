/*
 * Wraps a plan configuration. CreateRuntimeControl returns a new empty Control whatever its
 * arguments, and PreRenderControl and UnloadControl do nothing.
 */
namespace Welnetix.OmniSearch.WebControls
{
	using System.Drawing.Design;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Xml.Serialization;
	using Welnetix.OmniSearch.Configuration;

	internal class OmniSearchPlan : IOmniSearchPlan
	{
		//Properties

		protected planType _data;

		public OmniSearchPlan(planType plan)
		{
			_data = plan;
		}

		public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
			return new Control();
		}

		public void PreRenderControl(OmniSearchEventArgs e, controlsTypeControl control)
		{
		}

		public void UnloadControl()
		{
		}
	}
}

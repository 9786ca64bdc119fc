/*
 * Renders a progress indicator as an ASP.NET AJAX UpdateProgress whose template is this object.
 * CreateRuntimeControl fixes the control ID and image URL on its first call and returns a fresh
 * UpdateProgress each time. InstantiateIn then builds a centered table with an optional image row
 * and a text row.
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
	
	/// <summary>
	///		Summary description for OmniSearchProgress.
	/// </summary>
	internal class OmniSearchProgress : IOmniSearchProgress, ITemplate
	{
		//Properties

		protected progressType _data;
		protected string _controlID;
		private string _imageUrl;

		public OmniSearchProgress(progressType progress)
		{
			_data = progress;
		}

		public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
			// ID and image are chosen once, so later builds reuse the same ID; a configured image
			// wins over the default.
			if (_controlID == null)
			{
				_controlID = compositeData.UniqueControlID;
				_imageUrl = _data.image ?? compositeData.DefaultProgressImage;
			}
			UpdateProgress updateProgress = new UpdateProgress();
			updateProgress.ID = _controlID;
			updateProgress.ProgressTemplate = this;
			// DisplayAfter changes only when a delay is configured.
			if (_data.delaySpecified)
				updateProgress.DisplayAfter = _data.delay;
			updateProgress.DynamicLayout = false;
			return updateProgress;
		}

		public void InstantiateIn(Control container)
		{
			HtmlTable progressTable = new HtmlTable();
			progressTable.Width = "100%";
			int rowIndex = 0;
			// _imageUrl comes from the first CreateRuntimeControl. With no URL the table has only
			// the text row, so rowIndex stays 0.
			if (_imageUrl != null)
			{
				Image image = new Image();
				image.ImageUrl = _imageUrl;
				progressTable.Rows.Add(new HtmlTableRow());
				progressTable.Rows[rowIndex].Cells.Add(new HtmlTableCell());
				progressTable.Rows[rowIndex].Cells[0].Align = "center";
				progressTable.Rows[rowIndex].Cells[0].Controls.Add(image);
				rowIndex++;
			}
			progressTable.Rows.Add(new HtmlTableRow());
			progressTable.Rows[rowIndex].Cells.Add(new HtmlTableCell());
			progressTable.Rows[rowIndex].Cells[0].Align = "center";
			progressTable.Rows[rowIndex].Cells[0].Controls.Add(new LiteralControl(_data.text ?? "Please wait..."));
			container.Controls.Add(progressTable);
		}
	}
}

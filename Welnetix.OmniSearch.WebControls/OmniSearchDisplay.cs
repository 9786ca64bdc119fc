using System.Web.UI;
using System.Web.UI.HtmlControls;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.WebControls
{
	/// <summary>
	/// Lays out a display as a table: one table row per configured row, one cell per column holding
	/// that column's panel, and the trace panel, when given, in a last row across all columns.
	/// </summary>
	internal class OmniSearchDisplay : IOmniSearchDisplay
	{
		private displaysTypeDisplay _data;

		public OmniSearchDisplay(displaysTypeDisplay display)
		{
			_data = display;
		}

		public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel tracePanel)
		{
			// The page's CssStyleSheet, when set, wins over the display's stylesheet.
			OmniSearch view = (OmniSearch)compositeData.View;
			view.SetStyleSheet(compositeData, string.IsNullOrEmpty(view.CssStyleSheet) ? _data.cssStylesheet : view.CssStyleSheet);

			OmniSearchTable table = new OmniSearchTable();
			table.Attributes["class"] = "omniSearch-display";
			int columns = 1;
			foreach (displaysTypeDisplayRow row in _data.row)
			{
				HtmlTableRow tableRow = new HtmlTableRow();
				tableRow.Attributes["class"] = row.cssClass;
				table.Rows.Add(tableRow);
				int span = 0;
				foreach (displaysTypeDisplayRowColumn column in row.column)
				{
					HtmlTableCell cell = new HtmlTableCell();
					cell.VAlign = "top";
					cell.Attributes["class"] = column.cssClass;
					if (column.spanSpecified)
						cell.ColSpan = column.span;
					span += column.spanSpecified ? column.span : 1;
					cell.Controls.Add((Control)compositeData.AddPanel(column.panelID).CreateRuntimeControl(compositeData, false));
					tableRow.Cells.Add(cell);
				}
				if (span > columns)
					columns = span;
			}

			if (tracePanel != null)
			{
				HtmlTableCell cell = new HtmlTableCell();
				cell.ColSpan = columns;
				cell.Controls.Add((Control)tracePanel.CreateRuntimeControl(compositeData, false));
				table.Rows.Add(new HtmlTableRow());
				table.Rows[table.Rows.Count - 1].Cells.Add(cell);
			}

			return table;
		}
	}
}

using System.Collections.Generic;
using System.Web;
using System.Web.UI.HtmlControls;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.WebControls
{
	/// <summary>
	/// Trace panel: the SQL statements of this request (and the earlier ones when cumulative),
	/// newest first, with their time stamp and elapsed time. Filled at prerender, after the
	/// request's queries have run.
	/// </summary>
	internal class OmniSearchTrace : IOmniSearchTrace
	{
		private traceType _data;
		private HtmlTable _table;

		public OmniSearchTrace(traceType trace)
		{
			_data = trace;
		}

		public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
			_table = new HtmlTable();
			_table.Attributes["class"] = "omniSearch-trace";
			_table.EnableViewState = false;
			return _table;
		}

		public void PreRenderControl(OmniSearchEventArgs e, controlsTypeControl control)
		{
			List<OmniSearchTraceData.History> history = new List<OmniSearchTraceData.History>();
			if (_data.cumulative)
				history.AddRange(e.CompositeData.Trace.CumulativeSql);
			history.AddRange(e.CompositeData.Trace.CurrentSql);
			history.Reverse();

			_table.Rows.Clear();
			AddRow("th", "TIMESTAMP", "ELAPSED", "SQL STATEMENT");
			foreach (OmniSearchTraceData.History h in history)
				AddRow("td", h.TimeStamp, h.Elapsed, h.Sql);
		}

		public void UnloadControl()
		{
			_table = null;
		}

		private void AddRow(string tag, params string[] texts)
		{
			HtmlTableRow row = new HtmlTableRow();
			foreach (string text in texts)
			{
				HtmlTableCell cell = new HtmlTableCell(tag);
				cell.VAlign = "top";
				cell.InnerText = text;
				row.Cells.Add(cell);
			}
			_table.Rows.Add(row);
		}
	}
}

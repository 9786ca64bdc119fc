/*
 * Builds an HTML table row by row with fluent AddRow and AddCell calls that append to the last
 * row. An optional styled header row is inserted at index 0. Once the header exists, new cells get
 * 5px padding instead of the Padding value. BorderColor must be set before Header for the table
 * border and the header's bottom border to be applied.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
namespace Welnetix.OmniSearch.Configuration
{
	public class OmniSearchTable : HtmlTable
	{
		private string _borderColor;
		private HtmlTableCell _header;
		public string BorderColor
		{
			get { return _borderColor; }
			// Stores a full CSS border value, so assigning red yields "1px solid red".
			set { _borderColor = "1px solid " + value; }
		}
		public int Padding { set { _padding = value + "px"; } }
		public string Header
		{
			set
			{
				if (value == null)
				{
					return;
				}
				if (_header == null)
				{
					HtmlTableRow headerRow = new HtmlTableRow();
					headerRow.Cells.Add(_header = CreateNewCell(new LiteralControl(value)));
					_header.Align = "center";
					_header.Style["background-color"] = "LightBlue";
					_header.Style["foreground-color"] = "Black";
					_header.Style["font-weight"] = "bold";
					_header.Style["padding"] = "5px";
					if (BorderColor != null)
					{
						_header.Style["border-bottom"] = BorderColor;
					}
					Rows.Insert(0, headerRow);
					Style["border"] = _borderColor;
				}
				else
				{
					// Later header assignments only swap the text literal; the styles from the
					// first assignment remain.
					_header.Controls.RemoveAt(0);
					_header.Controls.AddAt(0, new LiteralControl(value));
				}
			}
		}
		private string _padding = "0px";
		public OmniSearchTable()
		{
		}
		public OmniSearchTable AddRow()
		{
			Rows.Add(new HtmlTableRow());
			return this;
		}
		public OmniSearchTable AddCell()
		{
			// Needs an existing row: without a prior AddRow, the index Rows.Count - 1 is -1 and
			// the lookup throws.
			Rows[Rows.Count - 1].Cells.Add(new HtmlTableCell());
			return this;
		}
		public void AddColumn(params Control[] content)
		{
			HtmlTableCell cell = CreateNewCell(content[0]);
			for (int i = 1; i < content.Length; i++)
			{
				cell.Controls.Add(content[i]);
			}
			Rows[Rows.Count - 1].Cells.Add(cell);
		}
		public void AddCell(HtmlTableCell cell, int colSpan)
		{
			if (colSpan != 0)
			{
				cell.ColSpan = colSpan;
			}
			HtmlTableRow row = new HtmlTableRow();
			Rows.Add(row);
			row.Cells.Add(cell);
		}
		private HtmlTableCell CreateNewCell(Control content)
		{
			HtmlTableCell cell = new HtmlTableCell();
			cell.Style["padding"] = (_header == null
										 ? _padding
										 : "5px");
			cell.VAlign = "top";
			cell.Align = "left";
			cell.Controls.Add(content);
			return cell;
		}
	}
}

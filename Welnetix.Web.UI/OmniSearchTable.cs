/*
 * Builds an HTML table by adding rows and cells one at a time. An optional header row is inserted
 * at the top. BorderColor and Padding are stored as CSS text, and they take effect only for cells
 * and headers created after they are set. Call AddRow before AddCell or AddColumn, since both add
 * to the last row.
 */
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Welnetix.Web.UI
{
	public class OmniSearchTable : HtmlTable
	{
		#region Declaration
		private string _borderColor;
		private string _padding = "0px";
		private HtmlTableCell _header;
		#endregion Declaration

		#region Properties
		public string BorderColor
		{
			get { return _borderColor; }
			// For example, "Red" is stored as "1px solid Red", and the getter returns that
			// formatted text.
			set { _borderColor = string.Format("1px solid {0}", value); }
		}
		public int Padding
		{
			
			// Write-only. A value of 3 becomes "3px" and applies only to cells created before a
			// header exists.
			set { _padding = string.Format("{0}px", value); }
		}
		public string Header
		{
			set
			{
				if (value != null)
				{
					// The first non-null value builds the header row and inserts it at index 0.
					// Later values only replace the header's text.
					if (_header == null)
					{
						HtmlTableRow row = new HtmlTableRow();
						row.Cells.Add(_header = CreateNewCell(new LiteralControl(value)));
						
						_header.Align = "center";
						_header.Style["background-color"] = "LightBlue";
						_header.Style["foreground-color"] = "Black";
						_header.Style["font-weight"] = "bold";
						_header.Style["padding"] = "5px";
						
						if (this.BorderColor != null)
						{
							_header.Style["border-bottom"] = this.BorderColor;
						}
						
						this.Rows.Insert(0, row);
						// The table border uses BorderColor as it is at this moment, so set
						// BorderColor before Header.
						this.Style["border"] = _borderColor;
					}
					else
					{
						_header.Controls.RemoveAt(0);
						_header.Controls.AddAt(0, new LiteralControl(value));
					}
				}
			}
		}
		#endregion Properties

		#region Methods
		protected internal OmniSearchTable()
		{
		}

		public OmniSearchTable AddRow()
		{
			Rows.Add(new HtmlTableRow());
			
			return this;
		}

		public OmniSearchTable AddCell()
		{
			// Throws if the table has no rows yet.
			Rows[Rows.Count - 1].Cells.Add(new HtmlTableCell());
			return this;
		}

		public void AddColumn(Control content)
		{
			Rows[Rows.Count - 1].Cells.Add(CreateNewCell(content));
		}

		public void AddCell(HtmlTableCell cell, int colSpan)
		{
			// A colSpan of 0 keeps the cell's default span. The cell always goes into a new row of
			// its own.
			if (colSpan != 0)
			{
				cell.ColSpan = colSpan;
			}

			HtmlTableRow row = new HtmlTableRow();
			this.Rows.Add(row);
			row.Cells.Add(cell);
		}

		private HtmlTableCell CreateNewCell(Control content)
		{
			HtmlTableCell cell = new HtmlTableCell();
			// Once a header exists, new cells get 5px padding whatever Padding was set to.
			cell.Style["padding"] = _header == null ? _padding : "5px";
			cell.VAlign = "top";
			cell.Align = "left";
			cell.Controls.Add(content);

			return cell;
		}
		#endregion Methods
	}
}

using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Data = Welnetix.OmniSearch.Configuration.OmniSearchData;

namespace Welnetix.OmniSearch.WebControls
{
	/// <summary>
  /// Implements an HtmlTable derived control that has the ability to set border color for
  /// the table itself and for any header row.  Also has the ability to set padding on the
  /// cells as well as adding custom header content.
	/// </summary>
	public class OmniSearchTable : HtmlTable
	{
		#region Variables...

    private string _borderColor;
    private string _padding = "0px";
    private HtmlTableCell _header;
    private object _tag;

    #endregion Variables...

    #region Properties...

		public string BorderColor
		{
      get { return _borderColor; }
			// Stores a full CSS border value, e.g. "red" becomes "1px solid red", so the getter
			// never returns the raw colour.
			set { _borderColor = string.Format("1px solid {0}", value); }
		}

    public int Padding
    {
      // Write-only; affects only cells created afterwards, e.g. 3 gives "3px".
      set { _padding = string.Format("{0}px", value); }
    }

    public string Header
    {
      set
      {
        // A null header is ignored; an existing header cannot be removed this way.
        if (value == null)
          return;

        if (_header == null)
        {
          HtmlTableRow row = new HtmlTableRow();
          row.Cells.Add(_header = CreateNewCell(new LiteralControl(value)));
          _header.Align = "center";
          _header.Style["background-color"] = "LightBlue";
          _header.Style["foreground-color"] = "Black";
          _header.Style["font-weight"] = "bold";
          _header.Style["padding"] = "5px";
          // Set BorderColor before Header; a colour set later is not applied to the header or
          // table border.
          if (BorderColor != null)
            _header.Style["border-bottom"] = BorderColor;

          // The header row always goes first, above rows already added.
          Rows.Insert(0, row);

					this.Style["border"] = _borderColor;
				}
				else
				{
          // On later sets only the header text is swapped, keeping its styling.
          _header.Controls.RemoveAt(0);
          _header.Controls.AddAt(0, new LiteralControl(value));
				}
			}
		}

    public object Tag
    {
      get { return _tag; }
      set { _tag = value; }
    }

    #endregion Properties...

    #region Constructor...

    public OmniSearchTable() : base()
		{}

    #endregion Constructor...

    #region AddCells...

    /// <summary>
    /// Adds a row to the end of the table.
    /// </summary>
    public OmniSearchTable AddRow()
    {
      this.Rows.Add(new HtmlTableRow());
      return this;
    }

    /// <summary>
    /// Adds a cell to the last row on the table.
    /// </summary>
    public OmniSearchTable AddCell()
    {
      // Throws when the table has no rows yet; call AddRow first.
      this.Rows[this.Rows.Count - 1].Cells.Add(new HtmlTableCell());
      return this;
    }

    /// <summary>
    /// Adds a cell containing the content to the last row of the table.
    /// </summary>
    public void AddColumn(params System.Web.UI.Control[] content)
    {
      // content must hold at least one control, and a row must exist, or this throws.
      HtmlTableCell td = CreateNewCell(content[0]);
      for (int lp = 1; lp < content.Length; lp++)
        td.Controls.Add(content[lp]);

      this.Rows[this.Rows.Count - 1].Cells.Add(td);
    }

    /// <summary>
    /// Adds a user defined cell to the control.  The representing row is automatically added.
    /// </summary>
    /// <param name="cell">The cell to add as the only cell in the row.</param>
    /// <param name="colSpan">Can be set to non-zero to override the ColSpan in the cell</param>
    public void AddCell(HtmlTableCell cell, int colSpan)
    {
      // Zero keeps the cell's existing ColSpan.
      if (colSpan != 0)
        cell.ColSpan = colSpan;

      HtmlTableRow row = new HtmlTableRow();
      this.Rows.Add(row);
      row.Cells.Add(cell);
    }

    /// <summary>
    /// Helper to create a cell with cellpadding, valignment and align set.  Also adds the content to
    /// the controls collection of this cell.
    /// </summary>
    private HtmlTableCell CreateNewCell(Control content)
    {
			// If the header is specified, then padding must have been set by the
			// header.
			return new HtmlTableCell() {
				Style = { ["padding"] = _header == null ? _padding : "5px" },
        VAlign = "top",
				Align = "left",
				Controls = {content}
        };
    }

    #endregion AddCells...
  }
}

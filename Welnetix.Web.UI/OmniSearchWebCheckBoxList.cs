using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welnetix.Web.UI
{
  /// <summary>
  /// OmniSearch server web checkbox list control
  /// </summary>
  public class OmniSearchWebCheckBoxList : CompositeControl
  {
    //==============================
    // MEMBER FIELDS
    //==============================
    private List<OmniSearchWebListItem> _items = new List<OmniSearchWebListItem>();
    private int _columnCount;
    private int _rowCount;
    private bool _autoPostBack = true;
    private string _labelCssClass;
    private int _labelWidth;
    private string _countCssClass;
    private bool _boldSelection;
    private int _selectedIndex;

    //==============================
    // PROPERTIES
    //==============================
    public List<OmniSearchWebListItem> Items { get { return _items; } }
    public int ColumnCount { get { return _columnCount; } set { _columnCount = value; } }
    // PopulateCheckBoxList sets it after replacing the items, also once the events have run: the table is then
    // built again from the new items.
    public int RowCount { get { return _rowCount; } set { _rowCount = value; ChildControlsCreated = false; } }
    public bool AutoPostBack { get { return _autoPostBack; } set { _autoPostBack = value; } }
    public string LabelCssClass { get { return _labelCssClass; } set { _labelCssClass = value; } }
    public int LabelWidth { get { return _labelWidth; } set { _labelWidth = value; } }
    public string CountCssClass { get { return _countCssClass; } set { _countCssClass = value; } }
    public bool BoldSelection { get { return _boldSelection; } set { _boldSelection = value; } }
    public int SelectedIndex { get { return _selectedIndex; } set { _selectedIndex = value; } }

    //==============================
    // EVENTS
    //==============================
    public event EventHandler SelectedIndexChanged;

    //==============================
    // METHODS
    protected internal OmniSearchWebCheckBoxList() { }

    /// <summary>
    /// Empty begin and end tags keep CompositeControl from wrapping the list in its own span, so
    /// only the table is rendered.
    /// </summary>
    public override void RenderBeginTag(HtmlTextWriter writer)
    {
    }

    public override void RenderEndTag(HtmlTextWriter writer)
    {
    }

    protected override void CreateChildControls()
    {
      // Call base class
      base.CreateChildControls();

      // See if we have any items
      if (Items.Count == 0)
        return;
      
      // Determine the column percent width
      int colWidth = 100 / _columnCount;
      int countWidthTotal = 0;
      string labelWidth = string.Format("{0}%", colWidth);
      string countWidth = null;

      // Create the table
      HtmlTable table = new HtmlTable();

      // Create the items
      for (int c = 0, rc = 0; rc < _columnCount && c < Items.Count; rc++)
      {
        // Create each item in a row
        for (int r = 0; r < _rowCount && c < Items.Count; c++, r++)
        {
          // Get each item
          OmniSearchWebListItem listItem = Items[c];

          // See if counts have been specified through the data list
          if (countWidthTotal == 0 && listItem.CountSpecified)
          {
            // Determine count width
            countWidthTotal = colWidth / 4;
            colWidth -= countWidthTotal;
            labelWidth = string.Format("{0}%", colWidth);
            countWidth = string.Format("{0}%", countWidthTotal);
          }

          // First reference new or ref existing row
          HtmlTableRow tableRow;
          // Only the first column creates rows; later columns append cells to the rows already
          // there.
          if (rc == 0)
          {
            // create new row
            table.Rows.Add(tableRow = new HtmlTableRow());
          }
          else
          {
            // get existing row
            tableRow = table.Rows[r];
          }

          // Create and configure a web checkbox to behave like a list box item
          HtmlTableCell tableCell;
          CheckBox checkBox = listItem.CheckBox;
          // The item index is the final part of the ID after an underscore; OnCheckedChanged reads
          // it back to find the item.
          checkBox.ID = this.ID + "_" + c.ToString();
          checkBox.AutoPostBack = AutoPostBack;
          checkBox.Checked = listItem.Selected;
          // The handler is attached on every creation, so state changes reach the matching item on
          // postback.
          checkBox.CheckedChanged += OnCheckedChanged;
          checkBox.Text = listItem.Label;

          // Now add a cell for the check box item
          tableRow.Cells.Add(tableCell = new HtmlTableCell());
          tableCell.Controls.Add(checkBox);

          // Widths are set only on the first row, which fixes the column widths of the table.
          if (r == 0)
          {
            // Set the label width on each row
            if (_labelWidth != 0)
            {
              // A set LabelWidth is written without a unit, and in that case the count cell gets
              // no width.
              tableCell.Width = _labelWidth.ToString();
            }
            else
            {
              tableCell.Width = labelWidth;
            }
          }
          if (_labelCssClass != null)
          {
            tableCell.Attributes["class"] = _labelCssClass;
          }

          // Now add a cell for the count
          if (listItem.CountSpecified)
          {
            // Care for leading zeros
            Literal literal = new Literal();
            // N0 formats the count with group separators and no decimals, e.g. 12345 as "12,345"
            // in an English culture.
            literal.Text = listItem.Count.ToString("N0");

            // Now add a cell for the count
            tableRow.Cells.Add(tableCell = new HtmlTableCell());
            tableCell.Controls.Add(literal);

            // Set the count width on each row
            if (r == 0 && _labelWidth == 0)
              tableCell.Width = countWidth;

            // Set the count css class
            if (_countCssClass != null)
              tableCell.Attributes["class"] = _countCssClass;
          }
        } // end rows
      } // end columns

      Controls.Add(table);
    }

    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);

      // If no control exists then return
      if (Controls.Count == 0 || Controls[0] == null)
        return;

      // Get the table
      HtmlTable table = Controls[0] as HtmlTable;
      if (table == null)
        return;

      // Get the cells and modify text
      bool hasCount = false;
      // Cells are walked column by column to match the column-first order used when they were
      // created.
      for (int c = 0, i = 0; c < table.Rows[0].Cells.Count; c++)
      {
        for (int r = 0; r < table.Rows.Count; r++)
        {
          // See if there are any rows left
          if (i == Items.Count)
            break;

          // Apply bold if required
          if (_boldSelection && i == SelectedIndex)
            table.Rows[r].Style["font-weight"] = "bold";

          // Get item
          OmniSearchWebListItem listItem = Items[i++];

          // Get checkbox
          HtmlTableCell cell = table.Rows[r].Cells[c];
          CheckBox checkBox = cell.Controls[0] as CheckBox;
          if (checkBox != null)
          {
            // Set label
            checkBox.Text = listItem.Label;
          }

          // See if we have a count
          if (listItem.CountSpecified)
          {
            // Get count
            cell = table.Rows[r].Cells[c + 1];
            // When an item has a count, its count cell sits directly to the right of its checkbox
            // cell.
            Literal literal = cell.Controls[0] as Literal;
            if (literal != null)
            {
              literal.Text = listItem.Count.ToString("N0");
            }
            hasCount = true;
          }
        }
        // Once any count is found, each column is taken to span two cells, so the count cell is
        // skipped.
        if (hasCount) { c++; }
      }
    }

    private void OnCheckedChanged(object sender, EventArgs e)
    {
      CheckBox sourceCheckBox = sender as CheckBox;
      if (sourceCheckBox == null)
      {
        throw new Exception("Unknown object: " + sender.ToString());
      }

      // Get item
      string[] fields = (sourceCheckBox.ID.Split('_'));
      int i = 0;
      if (fields != null)
        int.TryParse(fields[fields.Length - 1], out i);
      if (i <= Items.Count)
      {
        Items[i].Selected = sourceCheckBox.Checked;
        SelectedIndex = i;
      }

      // Raise event
      if (SelectedIndexChanged != null)
      {
        SelectedIndexChanged(this, e);
      }
    }
  }
}

/*
 * Renders a list of checkbox items as an HTML table, filling columns top to bottom: the first
 * column creates RowCount rows, and later columns append cells to those rows, with an extra cell
 * holding a formatted count for items that have one. Each item owns a CheckBox that is created on
 * first use and then reused, and its ID ends in the item's index, so a CheckedChanged postback
 * maps back to that item, updates its Selected flag and SelectedIndex, and raises
 * SelectedIndexChanged. OnPreRender walks the built table in the same order to refresh labels and
 * counts and to bold the selected row. No outer tag is rendered.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welnetix.OmniSearch.Configuration
{
    /// <summary>
    /// For use by CheckBoxList OmniSearch controls
    /// </summary>
    public class OmniSearchWebCheckBoxList : CompositeControl
    {
        /// <summary>
        /// List order defines each item's index, which becomes the suffix of its checkbox ID and
        /// the value stored in SelectedIndex.
        /// </summary>
        private List<OmniSearchWebListItem> _items = new List<OmniSearchWebListItem>();
        /// <summary>
        /// Together with _rowCount this sets the grid: items beyond ColumnCount times RowCount are
        /// not placed in the table.
        /// </summary>
        private int _columnCount = 0;
        private int _rowCount = 0;
        private bool _autoPostBack = true;

        private string _labelCssClass;
        private int _labelWidth;
        private string _countCssClass;
        private bool _boldSelection;
        /// <summary>
        /// Set by OnCheckedChanged to the index of the last toggled item; OnPreRender bolds that
        /// item's row when BoldSelection is true.
        /// </summary>
        private int _selectedIndex;

        /* Properties
         */
        public List<OmniSearchWebListItem> Items
        {
            get { return _items; }
        }
        public int ColumnCount
        {
            get { return _columnCount; }
            set { _columnCount = value; }
        }
        public int RowCount
        {
            get { return _rowCount; }
            set { _rowCount = value; }
        }
        public bool AutoPostBack
        {
            get { return _autoPostBack; }
            set { _autoPostBack = value; }
        }

        public string LabelCssClass
        {
            get { return _labelCssClass; }
            set { _labelCssClass = value; }
        }
        public int LabelWidth
        {
            get { return _labelWidth; }
            set { _labelWidth = value; }
        }
        public string CountCssClass
        {
            get { return _countCssClass; }
            set { _countCssClass = value; }
        }
        public bool BoldSelection
        {
            get { return _boldSelection; }
            set { _boldSelection = value; }
        }
        public int SelectedIndex 
        {
            get { return _selectedIndex; }
            set { _selectedIndex = value; }
        }
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Called from OmniSearch control
        /// </summary>
        protected internal OmniSearchWebCheckBoxList()
        {
        }
        /// <summary>
        /// Left empty on purpose together with RenderEndTag, so no wrapping span is written around
        /// the table.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            // RenderContents() will do the rendering
        }
        public override void RenderEndTag(HtmlTextWriter writer)
        {
            // RenderContents() will do the rendering
        }
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            if (Items.Count == 0)
                return;

            // With ColumnCount 3, cellWidth is 33 and width is "33%". The first item with a count
            // splits this: countWidth = 33 / 4 = 8, the label share drops to 25, giving "25%" for
            // labels and "8%" for counts.
            int cellWidth = 100 / _columnCount;
            int countWidth = 0;
            string width = string.Format("{0}%", cellWidth);
            string measureWidth = null;

            HtmlTable content = new HtmlTable();

            // i advances only in the inner loop, so items are taken in order down column 0, then
            // down column 1, and so on, and both loops stop once every item is placed.
            for (int i = 0, c = 0; c < _columnCount && i < Items.Count; c++)
            {
                for (int r = 0; r < _rowCount && i < Items.Count; i++, r++)
                {
                    OmniSearchWebListItem item = Items[i];
                    if (countWidth == 0 && item.CountSpecified)
                    {
                        countWidth = cellWidth / 4;
                        cellWidth -= countWidth;
                        width = string.Format("{0}%", cellWidth);
                        measureWidth = string.Format("{0}%", countWidth);
                    }

                    HtmlTableRow row;
                    // Only the first column creates rows; later columns reuse row r, which exists
                    // because column 0 must have filled all RowCount rows before the loop moves
                    // on.
                    if (c == 0)
                    { 
                        content.Rows.Add(row = new HtmlTableRow());
                    }
                    else
                    {
                        row = content.Rows[r];
                    }
                    HtmlTableCell cell;

                    CheckBox checkBox = item.CheckBox;
                    // With ID "list" the fifth item gets "list_4"; OnCheckedChanged parses the
                    // text after the last '_' back into the index 4.
                    checkBox.ID = this.ID + "_" + i.ToString();
                    checkBox.AutoPostBack = this.AutoPostBack;
                    checkBox.Checked = item.Selected;
                    checkBox.CheckedChanged += new EventHandler(OnCheckedChanged);
                    checkBox.Text = item.Label;

                    row.Cells.Add(cell = new HtmlTableCell());
                    cell.Controls.Add(checkBox);

                    // Widths are set only on first-row cells, which size the whole column. A
                    // non-zero LabelWidth overrides the percentage, and then count cells get no
                    // width.
                    if (r == 0)
                    {
                        if (_labelWidth != 0)
                        {
                            cell.Width = _labelWidth.ToString();
                        }
                        else
                        {
                            cell.Width = width;
                        }
                    }

                    if (_labelCssClass != null)
                    {
                        cell.Attributes["class"] = _labelCssClass;
                    }

                    if (item.CountSpecified)
                    {
                        Literal literal = new Literal();
                        // "N0" formats with group separators and no decimals, e.g. 12345 becomes
                        // "12,345" under a culture that uses commas.
                        literal.Text = item.Count.ToString("N0");

                        row.Cells.Add(cell = new HtmlTableCell());
                        cell.Controls.Add(literal);
                        if (r == 0 && _labelWidth == 0)
                        {
                            cell.Width = measureWidth;
                        }

                        if (_countCssClass != null)
                        {
                            cell.Attributes["class"] = _countCssClass;
                        }
                    }
                }
            }

            Controls.Add(content);
        }

        /// <summary>
        /// Overridden base method
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Labels and counts can change after the table was built, so the table made by
            // CreateChildControls is walked again here to refresh the text before rendering.
            if (Controls.Count == 0 || Controls[0] == null)
                return;

            // content can be null if the designer is fooling with this control. The hard coded 
            // text value for the header had null content.
            HtmlTable content = Controls[0] as HtmlTable;
            if (content == null)
                return;
                
            bool countColumn = false;
            int itemCount = 0;
            // The column count comes from the first row's cells, which include count cells; once a
            // count column has been seen, c is advanced an extra step after each label column to
            // skip its count cell.
            for (int c = 0; c < content.Rows[0].Cells.Count; c++)
            {
                for (int r = 0; r < content.Rows.Count; r++)
                {
                    // Some dynamic count columns will be empty.
                    if (itemCount == Items.Count)
                        break;

                    // Set the font weight (styles)
                    if (_boldSelection && itemCount == SelectedIndex)
                    {
                        // The style is set on the whole table row, which holds one item from each
                        // column.
                        content.Rows[r].Style["font-weight"] = "bold";
                    }

                    OmniSearchWebListItem item = Items[itemCount++];

                    HtmlTableCell cell = content.Rows[r].Cells[c];
                    CheckBox checkBox = cell.Controls[0] as CheckBox;
                    if (checkBox != null)
                    {
                        checkBox.Text = item.Label;
                    }

                    // A count cell always directly follows its label cell, as laid out in
                    // CreateChildControls, so it is read at c + 1.
                    if (item.CountSpecified)
                    {
                        cell = content.Rows[r].Cells[c + 1];
                        Literal literal = cell.Controls[0] as Literal;
                        if (literal != null)
                        {
                            literal.Text = item.Count.ToString("N0");
                        }

                        countColumn = true;
                    }
                }

                // Only jump to the next column once
                if (countColumn)
                {
                    c++;
                }
            }
        }

        /// <summary>
        /// Maps the toggled checkbox back to its item through the index suffix of its ID, updates
        /// that item's Selected flag and SelectedIndex, then raises SelectedIndexChanged with this
        /// list as the sender. A sender that isn't a CheckBox throws.
        /// </summary>
        private void OnCheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null)
                throw new Exception("Unknown object: " + sender.ToString());

            // Determine the index 
            string id = checkBox.ID;
            string[] split = id.Split(new char[] { '_' });
            int index = 0;
            if (split != null)
            {
                // If the suffix isn't a number, TryParse leaves index at 0, so the first item is
                // updated.
                int.TryParse(split[split.Length - 1], out index);
            }
            if (index <= Items.Count)
            {
                Items[index].Selected = checkBox.Checked;
                SelectedIndex = index;
            }
            
            // Pass along
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, e);
            }
        }
    }

    /// <summary>
    /// Manager list content.
    /// </summary>
    public class OmniSearchWebListItem
    {
        private CheckBox _checkBox;
        private bool _selected;
        private string _value;
        private string _label;

        private long _count;
        private bool _countSpecified;

        /* Create it if they need it
         */
        public CheckBox CheckBox
        {
            // Created on first access and then kept, so CreateChildControls, OnPreRender and the
            // Selected setter all work on the same CheckBox instance.
            get 
            {
                // Not thread safe; not sure if this is even necessary.
                if (_checkBox == null)
                {
                    _checkBox = new CheckBox();
                }
                return _checkBox; 
            }
        }  
        public bool Selected
        {
            get { return _selected; }
            // Assigns both the field and the checkbox state, creating the checkbox if needed, so
            // the two stay in step.
            set { CheckBox.Checked = _selected = value; }
        }
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }
        public long Count
        {
            get { return _count; }
            set { _count = value; }
        }
        public bool CountSpecified
        {
            get { return _countSpecified; }
            set { _countSpecified = value; }
        }

        /// <summary>
        /// Leaves CountSpecified false, so no count cell is created for this item.
        /// </summary>
        public OmniSearchWebListItem(string label, string value)
        {
            _label = label;
            _value = value;
        }
        /// <summary>
        /// Marks the count as specified, so this item gets a count cell and also triggers the label
        /// and count width split in CreateChildControls.
        /// </summary>
        public OmniSearchWebListItem(string label, long count, string value)
        {
            _label = label;
            _count = count;
            _countSpecified = true;
            _value = value;
        }
    }
}

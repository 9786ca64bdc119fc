/*
 * Wraps a configured checkbox list in a runtime control. The control lays the entries out as a
 * table of auto-postback checkboxes, filled column by column, with an optional formatted count
 * beside each label and a centered row of links below. The outer class lives across requests but
 * builds a new inner CheckBoxControl on every CreateRuntimeControl call. Only the control ID and
 * the last clicked index carry over between builds, and UnloadControl copies that index out before
 * it drops the control. CreateCheckBoxes needs the inner control to exist, because it fills that
 * control's items and recalculates the column and row counts the table is built from. A checkbox
 * click updates its entry, records the clicked index and raises SelectedIndexChanged, which
 * reaches the configuration's handler.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Serialization;

using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.WebControls
{ // namespace
    internal class OmniSearchCheckBoxList : IOmniSearchCheckBoxList
    { // internal class
        protected OmniSearchLink _helpLink;
        protected string _controlID;
        /// <summary>
        /// Index of the last checked item, held here while no inner control exists; -1 means none,
        /// so no row is bolded.
        /// </summary>
        protected int _lastClickedIndex;
        private CheckBoxControl _checkBoxList;

        public OmniSearchCheckBoxList(checkboxListType checkboxList)
        { // OmniSearchCheckBoxList
            _data = checkboxList;
        } // OmniSearchCheckBoxList

        /// <summary>
        /// Reads straight from the inner control, so it needs a control created by
        /// CreateRuntimeControl and not yet unloaded.
        /// </summary>
        public int LastClickedIndex
        { // LastClickedIndex
            get { return _checkBoxList.LastClickedIndex; }
        } // LastClickedIndex

        #region IOmniSearchCheckBoxList Members

        public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        { // CreateRuntimeControl
            // Set up the unique id of the control.
            if (_controlID == null)
            { // first creation
                // The ID is taken only once, so every rebuilt inner control keeps the same ID, and
                // its checkbox IDs (ID plus "_" plus position) stay stable across postbacks.
                _controlID = compositeData.UniqueControlID;
                _lastClickedIndex = -1;
            } // first creation

            // First, perform the object to control conversion.
            _checkBoxList = new CheckBoxControl();

            // Assign the properties from the control.
            _checkBoxList.ID = _controlID;
            _checkBoxList.LabelWidth = _data.labelWidth;
            // Restores the index saved by UnloadControl so the bold row survives the rebuild.
            _checkBoxList.LastClickedIndex = _lastClickedIndex;
            // Bolding of the last clicked row is turned on only when the list is tied to a dynamic
            // panel.
            _checkBoxList.BoldSelection = _data.dynamicPanelID != null;
            _checkBoxList.DisplayCount = _data.displaySQL.countColumnSpecified;
            // The change event is bound through an OmniSearchEvent built with this request's
            // compositeData, so the configuration's OnSelectedIndexChanged is called with that
            // data rather than with plain EventArgs.
            _checkBoxList.SelectedIndexChanged += new EventHandler(new OmniSearchEvent(new OmniSearchDelegate(_data.OnSelectedIndexChanged), compositeData).DoEvent);
 
            // With null entries the inner control has no items, and no table is built, until
            // CreateCheckBoxes is called.
            if (_data.Entries != null)
                CreateCheckBoxes(_data.Entries);

            // Now build the final control collection that is needed to build the output correctly
            Control container = new Control();

            container.Controls.Add(_checkBoxList);

            // A null result means there is no links row unless the help link below needs one.
            HtmlTableCell linkCell = (HtmlTableCell)_data.controlView.CreateLinks(compositeData, _data);

            if (control.VisibleHelpLink)
            { // help link
                // The link helper is created once and reused on later rebuilds.
                if (_helpLink == null) _helpLink = new OmniSearchLink();
                LinkButton linkHelp = _helpLink.Create(compositeData, "Help", control.OnShowHelpClicked);

                // When there are no other links, a new centered cell is made just for the help
                // link.
                if (linkCell == null)
                { // new link cell
                    linkCell = new HtmlTableCell();
                    linkCell.Align = "center";
                } // new link cell

                linkCell.Controls.Add(linkHelp);
            } // help link

            // The links go into a separate one-cell, centered table that follows the checkbox list
            // in the same container.
            if (linkCell != null)
            { // show link
                HtmlTable linkTable = new HtmlTable();
                linkTable.Align = "center";

                linkTable.Rows.Add(new HtmlTableRow());
                linkTable.Rows[0].Cells.Add(linkCell);

                container.Controls.Add(linkTable);
            } // show link

            return container;
        } // CreateRuntimeControl

        public void CreateCheckBoxes(CheckBoxEntry[] entries)
        { // CreateCheckBoxes
            // Passes the control view so the inner control can ask it for the column and row
            // counts that fit this many entries.
            _checkBoxList.CreateCheckBoxes(entries, _data.controlView);
        } // CreateCheckBoxes

        public void Select(checkboxListType.SelectType selectType)
        { // Select
            _checkBoxList.Select(selectType);
        } // Select

        /// <summary>
        /// Clears all checks; does nothing once the control has been unloaded.
        /// </summary>
        public void ResetSearch() {
            if (_checkBoxList != null) {
                _checkBoxList.Select(checkboxListType.SelectType.None);
            }
        }

        public void UnloadControl()
        { // UnloadControl
            if (_checkBoxList != null) {
                // Saves the index before dropping the control so the next CreateRuntimeControl can
                // restore it.
                _lastClickedIndex = _checkBoxList.LastClickedIndex;
                _checkBoxList = null;
            }
        } // UnloadControl
        #endregion

        protected checkboxListType _data;

        /// <summary>
        /// Composite control that renders its items as a table without an outer tag of its own; it
        /// builds the table in CreateChildControls and refreshes texts and bolding in OnPreRender.
        /// </summary>
        public class CheckBoxControl : CompositeControl {
            public class ListItem {
                private CheckBoxEntry _entry;
                private CheckBox _checkBox;

                public CheckBoxEntry Entry { get { return _entry; } }
                public CheckBox CheckBox { get { return _checkBox; } }

                /// <summary>
                /// Setting writes the entry and the checkbox together so both agree; reading goes
                /// by the entry.
                /// </summary>
                public bool Selected {
                    get { return _entry.Selected; }
                    set { _checkBox.Checked = _entry.Selected = value; }
                }

                public ListItem(CheckBoxEntry entry) {
                    _entry = entry;
                    _checkBox = new CheckBox();
                    // The checkbox starts from the entry's stored state.
                    _checkBox.Checked = _entry.Selected;
                }
            }

            private int _lastClickedIndex;
            private int _labelWidth;
            private bool _boldSelection;
            private bool _displayCount;
            private int _columnCount;
            private int _rowCount;
            private string _labelCssClass;
            private string _countCssClass;

            public int LastClickedIndex { get { return _lastClickedIndex; } set { _lastClickedIndex = value; } }

            public int LabelWidth { set { _labelWidth = value; } }
            public bool BoldSelection { set { _boldSelection = value; } }
            public bool DisplayCount { set { _displayCount = value; } }

            public event EventHandler SelectedIndexChanged;

            private List<ListItem> _items = new List<ListItem>();

            public CheckBoxControl() {
                // The CSS class names come from OmniSearchData; a null name leaves the matching
                // cells without a class attribute.
                _labelCssClass = OmniSearchData.ControlValueCss;
                _countCssClass = OmniSearchData.ControlCountCss;
            }

            /// <summary>
            /// These empty overrides stop the control from writing its own wrapping element, so
            /// only the table appears in the output.
            /// </summary>
            public override void RenderBeginTag(HtmlTextWriter writer) {}
            public override void RenderEndTag(HtmlTextWriter writer) {}

            protected override void CreateChildControls() {
                base.CreateChildControls();

                // With no items no table is added, and OnPreRender then finds no child and
                // returns.
                if (_items.Count == 0) return;

                // Each column gets an equal share of the width, and with counts a quarter of that
                // share goes to the count cell. All of it is integer division: for 3 columns the
                // share is 100 / 3 = 33, the count cell gets 33 / 4 = 8 and the label keeps 25.
                int labelSize = 100 / _columnCount;
                int countSize = 0;

                if (_displayCount) {
                    countSize = labelSize / 4;
                    labelSize -= countSize;
                }

                string labelWidth = string.Format("{0}%", labelSize);
                string countWidth = string.Format("{0}%", countSize);

                HtmlTable table = new HtmlTable();

                // Items fill the table column by column. With 7 items, 3 columns and 3 rows,
                // column 0 holds items 0 to 2, column 1 holds items 3 to 5, and column 2 holds
                // only item 6, in row 0.
                for (int colNum = 0, itemPos = 0; colNum < _columnCount && itemPos < _items.Count; colNum++) {
                    for (int rowNum = 0; rowNum < _rowCount && itemPos < _items.Count; itemPos++, rowNum++) {
                        ListItem item = _items[itemPos];

                        HtmlTableRow row;

                        // Only the first column creates rows. Later columns append cells to the
                        // existing rows, so a short last column leaves its lower rows with fewer
                        // cells.
                        if (colNum == 0) {
                            table.Rows.Add(row = new HtmlTableRow());
                        } else {
                            row = table.Rows[rowNum];
                        }

                        // OnCheckedChanged parses this position suffix back out of the ID to find
                        // the item.
                        item.CheckBox.ID = ID + "_" + itemPos.ToString();
                        // Each click posts back at once, so the change event fires on that
                        // request.
                        item.CheckBox.AutoPostBack = true;
                        item.CheckBox.CheckedChanged += new EventHandler(OnCheckedChanged);
                        item.CheckBox.Text = item.Entry.DisplayValue;

                        HtmlTableCell cell;

                        row.Cells.Add(cell = new HtmlTableCell());
                        cell.Controls.Add(item.CheckBox);
                        // Widths go only on first-row cells. A nonzero LabelWidth is written as a
                        // plain number in place of the percentage, and count cells then get no
                        // width.
                        if (rowNum == 0) {
                            if (_labelWidth != 0)
                                cell.Width = _labelWidth.ToString();
                            else
                                cell.Width = labelWidth;
                        }

                        if (_labelCssClass != null) cell.Attributes["class"] = _labelCssClass;

                        if (_displayCount) {
                            Literal literal = new Literal();
                            // "N0" formats with group separators and no decimals in the current
                            // culture, for example 12345 as "12,345" in an English culture.
                            literal.Text = item.Entry.DisplayCount.ToString("N0");

                            row.Cells.Add(cell = new HtmlTableCell());
                            cell.Controls.Add(literal);

                            if (rowNum == 0 && _labelWidth == 0) cell.Width = countWidth;

                            if (_countCssClass != null) cell.Attributes["class"] = _countCssClass;
                        }
                    }
                }

                Controls.Add(table);
            }

            /// <summary>
            /// Refreshes labels, counts and the bold row after events have run, because a postback
            /// handler may change an entry's count or the clicked row without replacing the entries.
            /// </summary>
            protected override void OnPreRender(EventArgs e) {
                base.OnPreRender(e);

                // The table exists only after CreateChildControls has run with at least one item.
                if (Controls.Count == 0 || Controls[0] == null) return;

                HtmlTable table = Controls[0] as HtmlTable;

                if (table == null) return;

                bool extraColumn = false;
                int itemPos = 0;

                // The walk follows the same column-by-column order as the build and uses the first
                // row's cell count as the width. The first row always holds a cell for every
                // column in use, because each column starts filling at row 0.
                for (int colNum = 0; colNum < table.Rows[0].Cells.Count; colNum++) {
                    for (int rowNum = 0; rowNum < table.Rows.Count; rowNum++) {
                        if (itemPos == _items.Count) break;

                        // The whole table row that holds the last clicked item is bolded; an index
                        // of -1 matches no item.
                        if (_boldSelection && itemPos == _lastClickedIndex)
                            table.Rows[rowNum].Style["font-weight"] = "bold";

                        ListItem item = _items[itemPos++];
                        // Controls[0] of each label cell is the checkbox added during the build.
                        CheckBox cb = table.Rows[rowNum].Cells[colNum].Controls[0] as CheckBox;
                        if (cb != null) cb.Text = item.Entry.DisplayValue;

                        if (_displayCount) {
                            // With counts each item spans two cells, and the count literal sits
                            // right after its label.
                            Literal literal = table.Rows[rowNum].Cells[colNum + 1].Controls[0] as Literal;
                            if (literal != null) literal.Text = item.Entry.DisplayCount.ToString("N0");
                            extraColumn = true;
                        }
                    }

                    // Skips the count cell so colNum lands on the next label: with cells [label,
                    // count, label, count] it visits 0 and 2.
                    if (extraColumn) colNum++;
                }
            }

            /// <summary>
            /// Invert flips each item, so checked items become unchecked and the rest become
            /// checked; a value not handled by these cases changes nothing.
            /// </summary>
            public void Select(checkboxListType.SelectType selectType) {
                switch (selectType) {
                    case checkboxListType.SelectType.All:
                        foreach (ListItem item in _items)
                            item.Selected = true;
                        break;
                    case checkboxListType.SelectType.None:
                        foreach (ListItem item in _items)
                            item.Selected = false;
                        break;
                    case checkboxListType.SelectType.Invert:
                        foreach (ListItem item in _items)
                            item.Selected = !item.Selected;
                        break;
                }
            }

            public void CreateCheckBoxes(CheckBoxEntry[] entries, controlViewType controlView) {
                // Rebuilding replaces all items, and the column and row counts are recalculated
                // from the new item count; the table, built before the events, is built again
                // from the new items.
                _items.Clear();
                foreach (CheckBoxEntry entry in entries)
                    _items.Add(new ListItem(entry));

                // The counts go straight into the fields that CreateChildControls divides by and
                // loops over.
                controlView.CalcSize(_items.Count, out _columnCount, out _rowCount);
                // Clearing this flag makes the framework run CreateChildControls again the next
                // time child controls are needed, so the new items get their own table.
                ChildControlsCreated = false;
            }

            private void OnCheckedChanged(object sender, EventArgs e) {
                CheckBox checkBox = sender as CheckBox;
                // Only checkboxes created above are wired to this handler, so any other sender is
                // treated as an error.
                if (checkBox == null) throw new Exception("Unknown object: " + sender.ToString());

                // Recovers the position from the ID suffix: "list_4" gives item 4.
                string[] idPieces = checkBox.ID.Split('_');
                int itemIndex = 0;

                if (idPieces != null) int.TryParse(idPieces[idPieces.Length - 1], out itemIndex);

                if (itemIndex <= _items.Count) {
                    _items[itemIndex].Selected = checkBox.Checked;
                    // Checking records the item as last clicked; unchecking resets the mark to -1,
                    // so no row stays bold.
                    if (checkBox.Checked)
                        _lastClickedIndex = itemIndex;
                    else
                        _lastClickedIndex = -1;
                }

                // Raised after the item state is updated, so the handler sees the new selection.
                if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
            }
        }
    } // class
} // namespace

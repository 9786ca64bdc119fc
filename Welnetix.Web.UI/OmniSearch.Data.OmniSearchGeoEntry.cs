/*
 * Holds the inside and outside entries for one geographic value and renders them as check boxes in
 * cells of an existing HtmlTable. Posted check boxes are mapped back to the entries. The outside
 * count is kept in step with the inside selection, and values picked by a radius search are marked
 * with a CSS class. CreateCheckBox must run before the SetCheckBox overloads or GetCriteria can
 * match a box, because they compare against the boxes it stores; ClearCheckBox drops those boxes
 * again.
 */
using System;
using System.Xml.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welnetix.Web.UI
{
    public class OmniSearchGeoEntry
    {
        /// <summary>
        /// Either entry may be null. SetLeftCheckBox creates the outside entry when needed and
        /// drops it once its count reaches zero.
        /// </summary>
        protected CheckBoxEntry _insideEntry;
        protected CheckBoxEntry _outsideEntry;
        /// <summary>
        /// Set when SetCheckBox(string) checks a box. Cleared as soon as either box is unselected.
        /// Drives the CSS class that SetDisplayValueFont applies.
        /// </summary>
        protected bool _radiusSearch;
        /// <summary>
        /// Taken from the first CreateCheckBox call only. The check box IDs are built from it with
        /// the suffix "A" for inside and "O" for outside.
        /// </summary>
        protected string _ID;

        [NonSerialized()]
        private CheckBox _leftCheckBox;

        [NonSerialized()]
        private CheckBox _rightCheckBox;

        /// <summary>
        /// The control whose CssClass shows the radius flag: the value label in advanced view, or
        /// the check box itself in basic view.
        /// </summary>
        [NonSerialized()]
        private WebControl _displayValue;

        public CheckBoxEntry InsideEntry
        {
            get { return _insideEntry; }
            set { _insideEntry = value; }
        }

        public CheckBoxEntry OutsideEntry
        {
            get { return _outsideEntry; }
            set { _outsideEntry = value; }
        }

        public bool RadiusSearch
        {
            get { return _radiusSearch; }
            set { _radiusSearch = value; }
        }

        /// <summary>
        /// XmlSerializer's Specified pattern: RadiusSearch is written only while the flag is true,
        /// and setting this to false clears the flag.
        /// </summary>
        [XmlIgnore]
        public bool RadiusSearchSpecified
        {
            get { return _radiusSearch; }
            set { _radiusSearch = value; }
        }

        /// <summary>
        /// Prefers the inside entry's value, falls back to the outside one, and is null when
        /// neither exists.
        /// </summary>
        public string DisplayValue
        {
            get
            {
                if (_insideEntry == null)
                {
                    if (_outsideEntry == null)
                        return null;
                    return _outsideEntry.DisplayValue;
                }
                return _insideEntry.DisplayValue;
            }
        }

        /// <summary>
        /// Returns null unless cb is one of this entry's two boxes. For either box it returns the
        /// inside criteria when an inside entry exists, otherwise the outside criteria.
        /// </summary>
        public string GetCriteria(CheckBox cb)
        {
            if (_leftCheckBox != cb && _rightCheckBox != cb)
                return null;

            if (_insideEntry == null)
            {
                if (_outsideEntry == null)
                    return null;
                return _outsideEntry.CriteriaValue;
            }
            return _insideEntry.CriteriaValue;
        }

        /// <summary>
        /// Advanced view fills three cells: the value label at column, the inside box at column+1
        /// (only when an inside entry exists), and the outside box at column+2. The outside box is
        /// always added, disabled and showing "0" when there is no outside entry. Basic view fills
        /// two cells with one box and its count, preferring the inside entry, and adds nothing when
        /// both entries are null. The rows and cells must already exist.
        /// </summary>
        public void CreateCheckBox(OmniSearchData compositeData, geoCheckboxListType control, HtmlTable table, int row, int column, string id)
        {
            if (_ID == null)
                _ID = id;

            HtmlTableCell cell;
            if (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
            {
                cell = table.Rows[row].Cells[column];
                cell.Attributes["class"] = OmniSearchData.ControlValueCss;
                cell.Controls.Add(CreateDisplayValueLabel(DisplayValue));

                if (_insideEntry != null)
                {
                    cell = table.Rows[row].Cells[column+1];
                    cell.Attributes["class"] = OmniSearchData.ControlCountCss;
                    cell.Controls.Add(CreateLeftCheckBox(compositeData, control));
                    cell.Attributes["style"] = "text-align:left";
                }

                cell = table.Rows[row].Cells[column + 2];
                cell.Attributes["class"] = OmniSearchData.ControlCountCss;
                cell.Controls.Add(CreateRightCheckBox(compositeData, control));
                cell.Attributes["style"] = "text-align:left";
            }
            else
            {
                if (_insideEntry != null)
                {
                    cell = table.Rows[row].Cells[column];
                    cell.Attributes["class"] = OmniSearchData.ControlValueCss;
                    cell.Controls.Add(CreateLeftCheckBox(compositeData, control));

                    cell = table.Rows[row].Cells[column + 1];
                    cell.Attributes["class"] = OmniSearchData.ControlCountCss;
                    // N0 adds group separators and no decimals, so 12345 shows as "12,345" under
                    // an English culture.
                    cell.Controls.Add(new LiteralControl(_insideEntry.DisplayCount.ToString("N0")));
                }
                else if (_outsideEntry != null)
                {
                    cell = table.Rows[row].Cells[column];
                    cell.Attributes["class"] = OmniSearchData.ControlValueCss;
                    cell.Controls.Add(CreateRightCheckBox(compositeData, control));

                    cell = table.Rows[row].Cells[column + 1];
                    cell.Attributes["class"] = OmniSearchData.ControlCountCss;
                    cell.Controls.Add(new LiteralControl(_outsideEntry.DisplayCount.ToString("N0")));
                }
            }
        }

        /// <summary>
        /// Sums the counts of the selected entries only. For example, inside 120 selected and
        /// outside 30 unselected gives 120.
        /// </summary>
        public long GetRowCount()
        {
            long ret = 0;
            if (_insideEntry != null && _insideEntry.Selected)
                ret += _insideEntry.DisplayCount;
            if (_outsideEntry != null && _outsideEntry.Selected)
                ret += _outsideEntry.DisplayCount;
            return ret;
        }

        public void SelectAll(bool selected)
        {
            if (_insideEntry != null)
                SetLeftCheckBox(selected);
            if (_outsideEntry != null)
                SetRightCheckBox(selected);
        }

        /// <summary>
        /// Each existing entry is flipped on its own, so inside selected and outside unselected
        /// become the reverse.
        /// </summary>
        public void InvertSelect()
        {
            if (_insideEntry != null)
                SetLeftCheckBox(!_insideEntry.Selected);
            if (_outsideEntry != null)
                SetRightCheckBox(!_outsideEntry.Selected);
        }

        public void ClearCheckBox()
        {
            _leftCheckBox = null;
            _rightCheckBox = null;
        }

        /// <summary>
        /// Copies the posted state into the matching entry. Returns false when cb belongs to
        /// another entry, so the caller can try the next one.
        /// </summary>
        public bool SetCheckBox(CheckBox cb)
        {
            if (_leftCheckBox == cb)
            {
                SetLeftCheckBox(cb.Checked);
                return true;
            }

            if (_rightCheckBox == cb)
            {
                SetRightCheckBox(cb.Checked);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Selects the entry whose criteria value matches and marks it as a radius pick, but only
        /// if its box was unchecked. The inside entry is tested first, so when the outside entry
        /// was copied from it with the same value, the inside one wins. This reads the stored
        /// boxes, so CreateCheckBox must have run.
        /// </summary>
        public bool SetCheckBox(string value)
        {
            if (_insideEntry != null && _insideEntry.CriteriaValue == value)
            {
                if (!_leftCheckBox.Checked)
                {
                    _radiusSearch = true;
                    SetLeftCheckBox(true);
                }
                return true;
            }

            if (_outsideEntry != null && _outsideEntry.CriteriaValue == value)
            {
                if (!_rightCheckBox.Checked)
                {
                    _radiusSearch = true;
                    SetRightCheckBox(true);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unselects both entries only when the flag is set; the SelectAll call would also clear
        /// it.
        /// </summary>
        public void ResetRadiusFlag()
        {
            if (_radiusSearch)
            {
                SelectAll(false);
                _radiusSearch = false;
            }
        }

        private CheckBox CreateLeftCheckBox(OmniSearchData compositeData, geoCheckboxListType control)
        {
            _leftCheckBox = new CheckBox();
            _leftCheckBox.AutoPostBack = true;
            // AutoPostBack makes each click post back, and CheckedChanged reaches the control's
            // OnCheckBoxListClicked through an OmniSearchEvent that carries compositeData.
            _leftCheckBox.CheckedChanged += new EventHandler(new OmniSearchEvent(new OmniSearchDelegate(control.OnCheckBoxListClicked), compositeData, EventType.CheckBoxListClicked).DoEvent);
            _leftCheckBox.ID = String.Format("{0}A", _ID);
            _leftCheckBox.Checked = _insideEntry.Selected;

            // Advanced view puts the count on the box because the value sits in a separate label.
            // Basic view puts the value on the box, so the box takes the radius CSS class.
            if (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
                _leftCheckBox.Text = _insideEntry.DisplayCount.ToString("N0");
            else
            {
                _leftCheckBox.Text = _insideEntry.DisplayValue;
                _displayValue = _leftCheckBox;
                SetDisplayValueFont();
            }
            return _leftCheckBox;
        }

        private CheckBox CreateRightCheckBox(OmniSearchData compositeData, geoCheckboxListType control)
        {
            _rightCheckBox = new CheckBox();
            _rightCheckBox.AutoPostBack = true;
            _rightCheckBox.CheckedChanged += new EventHandler(new OmniSearchEvent(new OmniSearchDelegate(control.OnCheckBoxListClicked), compositeData, EventType.CheckBoxListClicked).DoEvent);
            _rightCheckBox.ID = String.Format("{0}O", _ID);
            _rightCheckBox.Checked = (_outsideEntry != null && _outsideEntry.Selected);
            // Without an outside entry the box is shown unchecked and disabled.
            _rightCheckBox.Enabled = (_outsideEntry != null);

            if (_outsideEntry == null)
                _rightCheckBox.Text = "0";
            else if (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
                _rightCheckBox.Text = _outsideEntry.DisplayCount.ToString("N0");
            else
            {
                _rightCheckBox.Text = _outsideEntry.DisplayValue;
                _displayValue = _rightCheckBox;
                SetDisplayValueFont();
            }
            return _rightCheckBox;
        }

        private Label CreateDisplayValueLabel(string text)
        {
            Label label = new Label();
            label.Text = text;
            _displayValue = label;
            SetDisplayValueFont();
            return label;
        }

        private void SetLeftCheckBox(bool selected)
        {
            // Compared before the assignment below, so the outside count is adjusted only on a
            // real change.
            bool countChanged = (_insideEntry.Selected != selected);
            if (selected == false)
                _radiusSearch = false;
            _insideEntry.Selected = selected;
            if (_leftCheckBox != null)
                _leftCheckBox.Checked = selected;

            // Selecting the inside entry takes its count from the outside count, and unselecting
            // adds it back. For example, inside 40 and outside 100: selecting gives 60,
            // unselecting gives 100 again. A missing outside entry is created with count 0,
            // copying the inside value. Math.Max stops the count at zero: outside 30 minus inside
            // 40 gives 0, and the entry is then set to null.
            if (countChanged)
            {
                if (_outsideEntry == null)
                {
                    _outsideEntry = new CheckBoxEntry();
                    _outsideEntry.CriteriaValue = _insideEntry.CriteriaValue;
                    _outsideEntry.DisplayCount = 0;
                    _outsideEntry.DisplayValue = _insideEntry.DisplayValue;
                    _outsideEntry.Selected = false;
                }
                if (_insideEntry.Selected)
                    _outsideEntry.DisplayCount = Math.Max(0, _outsideEntry.DisplayCount - _insideEntry.DisplayCount);
                else
                    _outsideEntry.DisplayCount += _insideEntry.DisplayCount;
                if (_rightCheckBox != null)
                {
                    _rightCheckBox.Text = _outsideEntry.DisplayCount.ToString("N0");
                    _rightCheckBox.Enabled = (_outsideEntry.DisplayCount == 0 ? false : true);
                }
                // Once dropped, SelectAll and InvertSelect skip the outside entry, and basic view
                // no longer renders it.
                if (_outsideEntry.DisplayCount == 0)
                    _outsideEntry = null;
            }
            SetDisplayValueFont();
        }

        private void SetRightCheckBox(bool selected)
        {
            if (selected == false)
                _radiusSearch = false;
            // Needs a non-null outside entry. Unlike SetLeftCheckBox, this leaves the counts
            // unchanged.
            _outsideEntry.Selected = selected;
            if (_rightCheckBox != null)
                _rightCheckBox.Checked = selected;
            SetDisplayValueFont();
        }

        /// <summary>
        /// Applies the radius class while the flag is set and clears it otherwise.
        /// </summary>
        private void SetDisplayValueFont()
        {
            if (_displayValue != null)
                _displayValue.CssClass = _radiusSearch ? "omniSearch-c-radiusSearch-item" : null;
        }
    }
}

namespace Welnetix.Web.UI {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class geoCheckboxListType : OmniSearchBaseControl {

        private geoCheckboxListTypeRadiusSearch radiusSearchField;

        private controlSQLType displaySQLField;

        private controlViewType basicViewField;

        private geoCheckboxListTypeAdvancedView advancedViewField;
        private OmniSearchGeoSelection[] _entries = null;
        protected string _connectionID;
        protected string _currentCriteria;
        protected string _sourceCriteria;
        protected OmniSearchGeoSelection _currentEntry;
        protected geoCheckBoxViewType _viewType = geoCheckBoxViewType.BASIC_VIEW;
        [System.NonSerialized] private System.Web.UI.Control _radiusSearchControl;
        [System.NonSerialized] private System.Web.UI.Control _content;

        public OmniSearchGeoSelection[] Selection {
            get { return _entries; }
            set { _entries = value; }
        }

        protected internal geoCheckBoxViewType ViewType {
            get { return _viewType; }
            set { _viewType = value; }
        }

        public override System.Web.UI.Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control) {
            if (control.targetPanelID != null) {
                throw new System.Exception("Target Panel ID is not supported in GeoCheckBoxList");
            }
            if (panel.SourceCriteria == null) {
                throw new System.Exception("GeoCheckBoxList cannot be used as a stand-alone control");
            }
            this._connectionID = control.connectionID;
            this._sourceCriteria = panel.SourceCriteria;
            this.InitMembers();
            GetCheckBoxEntries(compositeData, panel, control.connectionID, false);
            CreateContent(compositeData);
            return _content;
        }

        public override string GetTargetCriteria(string sourceCriteria, OmniSearchBaseControl caller, bool useAndOperator) {
            if (_entries == null) {
                return null;
            }
            string value = null;
            OmniSearchGeoSelection selection =GetSelection(sourceCriteria);
            if (selection != null) {
                string chosenValues = selection.FormatCriteria(NumericCriteria, useAndOperator, true);
                if (chosenValues == null) {
                    if (useAndOperator) {
                        value = OmniSearchData.CRITERIA_NONE; // Make user pick something
                    }
                } else {
                    value = string.Format("{0} in ({1})", CriteriaColumn, chosenValues);
                }
            }
            return value;
        }
        public override long GetTargetRowCount(string sourceCriteria) {
            if (_entries == null) {
                return -1;
            }
            OmniSearchGeoSelection selection = GetSelection(sourceCriteria);
            if (selection != null) {
                return selection.GetRowCount();
            }
            return -1;
        }

        public override void ResetSearch() {
            base.ResetSearch();
            _currentEntry = null;
            _entries = null;
        }
        public override void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control) {
            string criteria = e.CompositeData.GetCriteria(this);
            if (_currentCriteria != criteria) { // Criteria was changed
                GetCheckBoxEntries(e.CompositeData, panel, control.connectionID, true);
                CreateContent(e.CompositeData);
                _currentCriteria = criteria;
            }
            if (_currentEntry != null) {
                _currentEntry.ClearCheckBox();
            }
        }

        public void OnCheckBoxListClicked(object sender, OmniSearchEventArgs e) {
            System.Web.UI.WebControls.CheckBox checkbox = sender as System.Web.UI.WebControls.CheckBox;
            if (checkbox == null) {
                throw new System.Exception("Unknown object: " + sender.ToString());
            }
            if (_currentEntry == null) {
                throw new System.Exception("Corrupted internal data");
            }
            _currentEntry.SetCheckBox(checkbox);
            if (_currentEntry.RadiusCriteria != null && checkbox.Checked) {
                string criteria = _currentEntry.FormatCriteria(NumericCriteria, checkbox);
                if (criteria != null) {
                    PerformRadiusSearch(e.CompositeData, criteria, false);
                }
            }
            _currentCriteria = e.CompositeData.GetCriteria(this); // Remember the criteria
            e.CountChanged = true;
        }
        public void OnBottomLinkClicked(object sender, OmniSearchEventArgs e) {
            if (this._currentEntry == null) {
                throw new System.Exception("Corrupted internal data");
            }
            System.Web.UI.WebControls.LinkButton button = sender as System.Web.UI.WebControls.LinkButton;
            if (button == null) {
                throw new System.Exception("Unknown object" + sender.ToString());
            }
            this._currentEntry.CreateCheckBoxList(e.CompositeData, this, this._radiusSearchControl, button.Text);
        }
        public void OnBasicClicked(object sender, OmniSearchEventArgs e) {
            if (this._currentEntry == null) {
                throw new System.Exception("Corrupted internal data");
            }
            this._viewType = geoCheckBoxViewType.BASIC_VIEW;
            this._currentEntry.CreateCheckBoxList(e.CompositeData, this, this._radiusSearchControl, null);
        }
        public void OnAdvancedClicked(object sender, OmniSearchEventArgs e) {
            if (this._currentEntry == null) {
                throw new System.Exception("Corrupted internal data");
            }
            this._viewType = geoCheckBoxViewType.ADVANCED_VIEW;
            this._currentEntry.CreateCheckBoxList(e.CompositeData, this, this._radiusSearchControl, null);
        }
        public override void OnSelectAllClicked(object sender, OmniSearchEventArgs e) {
            if (this.basicView.LinkClicked(sender) || this.advancedView.topView.LinkClicked(sender)) {
                this._currentEntry.SelectAll(geoSelectionType.TOP_SELECTION, true);
            }
            else if (this.advancedView.bottomView.LinkClicked(sender)) {
                this._currentEntry.SelectAll(geoSelectionType.BOTTOM_SELECTION, true);
            }
            this._currentCriteria = e.CompositeData.GetCriteria(this); // Remember the criteria
            e.CountChanged = true;
        }
        public override void OnSelectNoneClicked(object sender, OmniSearchEventArgs e) {
            if (this.basicView.LinkClicked(sender) || this.advancedView.topView.LinkClicked(sender)) {
                this._currentEntry.SelectAll(geoSelectionType.TOP_SELECTION, false);
            }
            else if (this.advancedView.bottomView.LinkClicked(sender)) {
                this._currentEntry.SelectAll(geoSelectionType.BOTTOM_SELECTION, false);
            }
            this._currentCriteria = e.CompositeData.GetCriteria(this); // Remember the criteria
            e.CountChanged = true;
        }
        public override void OnSelectInvertClicked(object sender, OmniSearchEventArgs e) {
            if (this.basicView.LinkClicked(sender) || this.advancedView.topView.LinkClicked(sender)) {
                this._currentEntry.InvertSelect(geoSelectionType.TOP_SELECTION);
            }
            else if (this.advancedView.bottomView.LinkClicked(sender)) {
                this._currentEntry.InvertSelect(geoSelectionType.BOTTOM_SELECTION);
            }
            this._currentCriteria = e.CompositeData.GetCriteria(this); // Remember the criteria
            e.CountChanged = true;
        }
        private void InitMembers() {
            if (this.basicView == null) {
                this.basicView = new controlViewType();
            }
            if (this.advancedView == null) {
                this.advancedView = new geoCheckboxListTypeAdvancedView();
                this.advancedView.topView = new controlViewType();
                this.advancedView.bottomView = new controlViewType();
            }
            else {
                if (this.advancedView.topView == null) {
                    this.advancedView.topView = new controlViewType();
                }
                if (this.advancedView.bottomView == null) {
                    this.advancedView.bottomView = new controlViewType();
                }
            }
        }
        private void GetCheckBoxEntries(OmniSearchData compositeData, panelsTypePanel panel, string connectionID, bool refresh) {
            int entryIndex = -1;
            if (_entries != null) {
                _currentEntry = null;
                for (int i = 0; i < _entries.Length; i++) {
                    if (_entries[i].SourceCriteria == _sourceCriteria) {
                        _currentEntry = _entries[i];
                        entryIndex = i;
                        break;
                    }
                }
            }
            if (_currentEntry != null && !refresh) {
                return;
            }
            OmniSearchGeoSelection newEntry = new OmniSearchGeoSelection();
            newEntry.SourceCriteria = _sourceCriteria;

            // Get the rows that match this control's criteria
            _booleanOperator = "and";
            string controlCriteria = compositeData.GetCriteria(this); // Get the base criteria
            if (controlCriteria == null) {
                controlCriteria = OmniSearchData.CRITERIA_ALL;
            }
            System.Collections.Generic.List<CheckBoxEntry> checkBoxEntries = GetCheckBoxEntries(compositeData, connectionID, controlCriteria);

            // Get the rows that do not match everything else
            _booleanOperator = "and not";
            string othersCriteria = compositeData.GetCriteria(this); // Get the criteria without this control
            if (othersCriteria == null) {
                othersCriteria = OmniSearchData.CRITERIA_ALL;
            }
            _booleanOperator = null;

            if (controlCriteria == othersCriteria) {
                newEntry.Add(checkBoxEntries);
            }
            else {
                System.Collections.Generic.List<CheckBoxEntry> othersCheckBoxEntries = GetCheckBoxEntries(compositeData, connectionID, othersCriteria);
                newEntry.Combine(checkBoxEntries, othersCheckBoxEntries);
            }
            if (_currentEntry != null) {
                newEntry.CopySelectedEntries(_currentEntry);
            }
            else {
                if (this.advancedView.topView.CheckAllValues) {
                    newEntry.SelectAll(geoSelectionType.TOP_SELECTION, true);
                }
                if (this.advancedView.bottomView.CheckAllValues) {
                    newEntry.SelectAll(geoSelectionType.BOTTOM_SELECTION, true);
                }
            }
            _currentEntry = newEntry;
            if (this._sourceCriteria != null) {
                if (entryIndex == -1) {
                    if (_entries == null) {
                        _entries = new OmniSearchGeoSelection[1];
                        entryIndex = 0;
                    }
                    else {
                        OmniSearchGeoSelection[] temp = new OmniSearchGeoSelection[_entries.Length + 1];
                        for (int i = 0; i < _entries.Length; i++) {
                            temp[i] = _entries[i];
                        }
                        _entries = temp;
                        entryIndex = _entries.Length - 1;
                    }
                }
                _entries[entryIndex] = _currentEntry;
            }
            _currentCriteria = compositeData.GetCriteria(this); // Remember the criteria
        }
        private void CreateContent(OmniSearchData compositeData) {
            if (_content == null) {
                _content = new System.Web.UI.Control();
            }
            else {
                _content.Controls.Clear();
            }
            if (_currentEntry != null) {
                if (this.radiusSearch != null) {
                    System.Web.UI.WebControls.TextBox textbox = new System.Web.UI.WebControls.TextBox();
                    textbox.ID = GetUniqueID(compositeData) + "_radius";
                    textbox.AutoPostBack = true;
                    textbox.Text = _currentEntry.RadiusCriteria;
                    textbox.TextChanged += new System.EventHandler(
                        new OmniSearchEvent(new OmniSearchDelegate(OnRadiusSearchChanged),
                                                    compositeData, EventType.RadiusSearchChanged).DoEvent);
                    if (this.radiusSearch.widthSpecified) {
                        if (this.radiusSearch.width <= 0) {
                            throw new System.Exception("Invalid width specified in radiusSearch");
                        }
                        textbox.Width = new System.Web.UI.WebControls.Unit(this.radiusSearch.width, System.Web.UI.WebControls.UnitType.Pixel);
                    }
                    if (this.radiusSearch.label == null) {
                        textbox.CssClass = "omniSearch-radiusSearch";
                        this._radiusSearchControl = textbox;
                    }
                    else {
                        System.Web.UI.HtmlControls.HtmlTable table = OmniSearchBaseControl.CreateLabels(this.radiusSearch.label, textbox, "omniSearch-c-radiusSearch-label");
                        table.Attributes["class"] = "omniSearch-radiusSearch";
                        this._radiusSearchControl = table;
                    }
                }

                _content.Controls.Add(_currentEntry.CreateCheckBoxList(compositeData, this, this._radiusSearchControl, null));

            }
        }
        private System.Collections.Generic.List<CheckBoxEntry> GetCheckBoxEntries(OmniSearchData compositeData, string connectionID, string criteria) {
            string sql = displaySQL.sql.Text.Replace(OmniSearchData.TOKEN_CRITERIA, criteria);
            CriteriaColumn = OmniSearchDLSqlParser.GetItemName(sql, displaySQL.criteriaColumns);
            System.Collections.Generic.List<CheckBoxEntry> entries = new System.Collections.Generic.List<CheckBoxEntry>();
            using (System.Data.Odbc.OdbcDataReader reader = compositeData.ExecuteReader(sql, connectionID)) {
                if (reader.HasRows) {
                    NumericCriteria = IsNumericType(reader.GetFieldType(displaySQL.criteriaColumns));
                }
                while (reader.Read()) {
                    CheckBoxEntry entry = new CheckBoxEntry();
                    if (displaySQL.countColumnSpecified) {
                        entry.DisplayCount = long.Parse(reader.GetValue(displaySQL.countColumn).ToString());
                    }
                    entry.DisplayValue = reader.GetValue(displaySQL.displayColumns).ToString();
                    entry.CriteriaValue = reader.GetValue(displaySQL.criteriaColumns).ToString();
                    entries.Add(entry);
                }
                reader.Close();
            }
            return entries;
        }
        private OmniSearchGeoSelection GetSelection(string sourceCriteria) {
            OmniSearchGeoSelection selection = null;
            for (int i = 0; i < _entries.Length; i++) {
                if (_entries[i].SourceCriteria == sourceCriteria) {
                    selection = _entries[i];
                    break;
                }
            }
            return selection;
        }
        private void PerformRadiusSearch(OmniSearchData compositeData, string criteria, bool reset) {
            if (reset) {
                _currentEntry.ResetRadiusFlag();
            }
            double distance;
            if (!double.TryParse(_currentEntry.RadiusCriteria, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out distance)) {
                return;
            }
            criteria = "(" + criteria + ")";

            string sql = radiusSearch.distanceFunction.Text.Replace(OmniSearchData.TOKEN_DISTANCE, distance.ToString(System.Globalization.CultureInfo.InvariantCulture)).Replace(OmniSearchData.TOKEN_VALUE, criteria);
            using (System.Data.Odbc.OdbcDataReader reader = compositeData.ExecuteReader(sql, this._connectionID)) {
                while (reader.Read()) {
                    string value = reader.GetValue(0).ToString();
                    _currentEntry.SetCheckBox(value);
                }
                reader.Close();
            }
        }

        private void OnRadiusSearchChanged(object sender, OmniSearchEventArgs e)
        {
            if (_currentEntry == null)
            {
                throw new System.Exception("Corrupted internal data");
            }
            System.Web.UI.WebControls.TextBox textbox = (System.Web.UI.WebControls.TextBox)sender;
            _currentEntry.RadiusCriteria = textbox.Text;
            string criteria = _currentEntry.FormatCriteria(NumericCriteria, true, false);
            if (criteria != null)
            {
                PerformRadiusSearch(e.CompositeData, criteria, true);
            }
            _currentCriteria = e.CompositeData.GetCriteria(this); // Remember the criteria
        }

        public geoCheckboxListTypeRadiusSearch radiusSearch {
            get {
                return this.radiusSearchField;
            }
            set {
                this.radiusSearchField = value;
            }
        }

        public controlSQLType displaySQL {
            get {
                return this.displaySQLField;
            }
            set {
                this.displaySQLField = value;
            }
        }

        public controlViewType basicView {
            get {
                return this.basicViewField;
            }
            set {
                this.basicViewField = value;
            }
        }

        public geoCheckboxListTypeAdvancedView advancedView {
            get {
                return this.advancedViewField;
            }
            set {
                this.advancedViewField = value;
            }
        }
    }
}

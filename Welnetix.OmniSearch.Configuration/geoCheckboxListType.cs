namespace Welnetix.OmniSearch.Configuration {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class geoCheckboxListType : OmniSearchControlItem {
        
        private geoCheckboxListTypeRadiusSearch radiusSearchField;
        
        private controlSQLType displaySQLField;
        
        private controlViewType basicViewField;
        
        private geoCheckboxListTypeAdvancedView advancedViewField;

        private OmniSearchGeoEntryList[] _entries;
        
        protected OmniSearchGeoEntryList _currentEntry;
        
        protected IOmniSearchGeoCheckBoxList _view;
        
        protected string _connectionID;
        
        protected string _currentCriteria;
        
        protected OmniSearchSourceInfo _sourceInfo;
        
        protected geoCheckBoxViewType _viewType;
        
        [System.NonSerializedAttribute()]
        private System.Web.UI.Control _radiusSearchControl;
        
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

        public OmniSearchGeoEntryList[] Selection {
            get {
                return this._entries;
            }
            set {
                this._entries = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public OmniSearchGeoEntryList CurrentEntry {
            get {
                return this._currentEntry;
            }
        }

        protected internal geoCheckBoxViewType ViewType {
            get {
                return this._viewType;
            }
            set {
                this._viewType = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Web.UI.Control RadiusSearchControl {
            get {
                return this._radiusSearchControl;
            }
            set {
                this._radiusSearchControl = value;
            }
        }

        public override object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control) {
            if ((control.targetPanelID != null)) {
                throw new System.Exception("Target Panel ID is not supported in GeoCheckBoxList");
            }
            if (((panel == null) 
                        || (panel.SourceInfo == null))) {
                throw new System.Exception("GeoCheckBoxList cannot be used as a stand-alone control");
            }
            this._connectionID = control.connectionID;
            this._sourceInfo = panel.SourceInfo;
            this.InitMembers();
            this.GetCheckBoxEntries(compositeData, panel, control.connectionID, false);
            if ((this._view == null)) {
                this._view = compositeData.View.CreateGeoCheckBoxList(this);
            }
            return this._view.CreateRuntimeControl(compositeData);
        }
        
        public override string GetTargetCriteria(string sourceCriteria, OmniSearchControlItem caller, bool useAndOperator) {
            if ((this._entries == null)) {
                return null;
            }
            string targetCriteria = null;
            OmniSearchGeoEntryList entry = this.GetSelection(sourceCriteria);
            if ((entry != null)) {
                string criteriaValue = entry.FormatCriteria(this.NumericCriteria, useAndOperator, true);
                if ((criteriaValue == null)) {
                    if (useAndOperator) {
                        targetCriteria = OmniSearchData.CRITERIA_NONE;
                    }
                }
                else {
                    targetCriteria = string.Format("{0} in ({1})", this.CriteriaColumn, criteriaValue);
                }
            }
            return targetCriteria;
        }
        
        public override long GetTargetRowCount(string sourceCriteria) {
            if ((this._entries == null)) {
                return -1;
            }
            OmniSearchGeoEntryList entry = this.GetSelection(sourceCriteria);
            if ((entry != null)) {
                return entry.GetRowCount();
            }
            return -1;
        }
        
        public override void ResetSearch() {
            base.ResetSearch();
            this._currentEntry = null;
            this._entries = null;
        }
        
        public override void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control) {
            string currentCriteria = e.CompositeData.GetCriteria(this);
            if ((this._currentCriteria != currentCriteria)) {
                this.GetCheckBoxEntries(e.CompositeData, panel, control.connectionID, true);
                this._view.CreateRuntimeControl(e.CompositeData);
                this._currentCriteria = currentCriteria;
            }
            if ((this._currentEntry != null)) {
                this._currentEntry.ClearCheckBox();
            }
        }
        
        public override void UnloadControl() {
            this._radiusSearchControl = null;
            if ((this._view != null)) {
                this._view.UnloadControl();
            }
        }
        
        public void OnCheckBoxListClicked(object sender, OmniSearchEventArgs e) {
            System.Web.UI.WebControls.CheckBox checkBox = (sender as System.Web.UI.WebControls.CheckBox);
            if ((checkBox == null)) {
                throw new System.Exception(("Unknown object: " + sender.ToString()));
            }
            if ((this._currentEntry == null)) {
                throw new System.Exception("Corrupted internal data");
            }
            this._currentEntry.SetCheckBox(checkBox);
            if (((this._currentEntry.RadiusCriteria != null) 
                        && checkBox.Checked)) {
                string criteria = this._currentEntry.FormatCriteria(this.NumericCriteria, checkBox);
                if ((criteria != null)) {
                    this.PerformRadiusSearch(e.CompositeData, criteria, false);
                }
            }
            this._currentCriteria = e.CompositeData.GetCriteria(this);
            e.CountChanged = true;
        }
        
        public void OnBottomLinkClicked(object sender, OmniSearchEventArgs e) {
            if ((this._currentEntry == null)) {
                throw new System.Exception("Corrupted internal data");
            }
            System.Web.UI.WebControls.LinkButton link = (sender as System.Web.UI.WebControls.LinkButton);
            if ((link == null)) {
                throw new System.Exception(("Unknown object" + sender.ToString()));
            }
            this._currentEntry.CreateCheckBoxList(e.CompositeData, this, this._radiusSearchControl, link.Text);
        }
        
        public void OnBasicClicked(object sender, OmniSearchEventArgs e) {
            if ((this._currentEntry == null)) {
                throw new System.Exception("Corrupted internal data");
            }
            this._viewType = geoCheckBoxViewType.BASIC_VIEW;
            this._currentEntry.CreateCheckBoxList(e.CompositeData, this, this._radiusSearchControl, null);
        }
        
        public void OnAdvancedClicked(object sender, OmniSearchEventArgs e) {
            if ((this._currentEntry == null)) {
                throw new System.Exception("Corrupted internal data");
            }
            this._viewType = geoCheckBoxViewType.ADVANCED_VIEW;
            this._currentEntry.CreateCheckBoxList(e.CompositeData, this, this._radiusSearchControl, null);
        }
        
        public override void OnSelectAllClicked(object sender, OmniSearchEventArgs e) {
            if ((this.basicView.LinkClicked(sender) 
                        || this.advancedView.topView.LinkClicked(sender))) {
                this._currentEntry.SelectAll(geoSelectionType.TOP_SELECTION, true);
            }
            else if (this.advancedView.bottomView.LinkClicked(sender)) {
                this._currentEntry.SelectAll(geoSelectionType.BOTTOM_SELECTION, true);
            }
            this._currentCriteria = e.CompositeData.GetCriteria(this);
            e.CountChanged = true;
        }
        
        public override void OnSelectNoneClicked(object sender, OmniSearchEventArgs e) {
            if ((this.basicView.LinkClicked(sender) 
                        || this.advancedView.topView.LinkClicked(sender))) {
                this._currentEntry.SelectAll(geoSelectionType.TOP_SELECTION, false);
            }
            else if (this.advancedView.bottomView.LinkClicked(sender)) {
                this._currentEntry.SelectAll(geoSelectionType.BOTTOM_SELECTION, false);
            }
            this._currentCriteria = e.CompositeData.GetCriteria(this);
            e.CountChanged = true;
        }
        
        public override void OnSelectInvertClicked(object sender, OmniSearchEventArgs e) {
            if ((this.basicView.LinkClicked(sender) 
                        || this.advancedView.topView.LinkClicked(sender))) {
                this._currentEntry.InvertSelect(geoSelectionType.TOP_SELECTION);
            }
            else if (this.advancedView.bottomView.LinkClicked(sender)) {
                this._currentEntry.InvertSelect(geoSelectionType.BOTTOM_SELECTION);
            }
            this._currentCriteria = e.CompositeData.GetCriteria(this);
            e.CountChanged = true;
        }

        private void InitMembers() {
            if ((this.basicView == null)) {
                this.basicView = new controlViewType();
            }
            if ((this.advancedView == null)) {
                this.advancedView = new geoCheckboxListTypeAdvancedView();
                this.advancedView.topView = new controlViewType();
                this.advancedView.bottomView = new controlViewType();
            }
            else {
                if ((this.advancedView.topView == null)) {
                    this.advancedView.topView = new controlViewType();
                }
                if ((this.advancedView.bottomView == null)) {
                    this.advancedView.bottomView = new controlViewType();
                }
            }
        }

        private void GetCheckBoxEntries(OmniSearchData compositeData, panelsTypePanel panel, string connectionID, bool refresh) {
            int entryIndex = -1;
            if ((this._entries != null)) {
                this._currentEntry = null;
                for (int i = 0; (i < this._entries.Length); i++) {
                    if ((this._entries[i].SourceCriteria == this._sourceInfo.Criteria)) {
                        this._currentEntry = this._entries[i];
                        entryIndex = i;
                        break;
                    }
                }
            }
            if (((this._currentEntry != null) 
                        && (refresh == false))) {
                return;
            }
            OmniSearchGeoEntryList newEntry = new OmniSearchGeoEntryList();
            newEntry.SourceCriteria = this._sourceInfo.Criteria;
            this._booleanOperator = "and";
            string addCriteria = compositeData.GetCriteria(this);
            if ((addCriteria == null)) {
                addCriteria = OmniSearchData.CRITERIA_ALL;
            }
            System.Collections.Generic.List<CheckBoxEntry> addList = this.GetCheckBoxEntries(compositeData, connectionID, addCriteria);
            this._booleanOperator = "and not";
            string deleteCriteria = compositeData.GetCriteria(this);
            if ((deleteCriteria == null)) {
                deleteCriteria = OmniSearchData.CRITERIA_ALL;
            }
            this._booleanOperator = null;
            if ((addCriteria == deleteCriteria)) {
                newEntry.Add(addList);
            }
            else {
                System.Collections.Generic.List<CheckBoxEntry> deleteList = this.GetCheckBoxEntries(compositeData, connectionID, deleteCriteria);
                newEntry.Combine(addList, deleteList);
            }
            if ((this._currentEntry != null)) {
                newEntry.CopySelectedEntries(this._currentEntry);
            }
            else {
                if (this.advancedView.topView.CheckAllValues) {
                    newEntry.SelectAll(geoSelectionType.TOP_SELECTION, true);
                }
                if (this.advancedView.bottomView.CheckAllValues) {
                    newEntry.SelectAll(geoSelectionType.BOTTOM_SELECTION, true);
                }
            }
            this._currentEntry = newEntry;
            if ((this._sourceInfo.Criteria != null)) {
                if ((entryIndex == -1)) {
                    if ((this._entries == null)) {
                        this._entries = new OmniSearchGeoEntryList[1];
                        entryIndex = 0;
                    }
                    else {
                        OmniSearchGeoEntryList[] newEntries = new OmniSearchGeoEntryList[(this._entries.Length + 1)];
                        for (int i = 0; (i < this._entries.Length); i++) {
                            newEntries[i] = this._entries[i];
                        }
                        this._entries = newEntries;
                        entryIndex = (this._entries.Length - 1);
                    }
                }
                this._entries[entryIndex] = this._currentEntry;
            }
            this._currentCriteria = compositeData.GetCriteria(this);
        }

        private System.Collections.Generic.List<CheckBoxEntry> GetCheckBoxEntries(OmniSearchData compositeData, string connectionID, string criteria) {
            string sql = this.displaySQL.sql.Replace(OmniSearchData.TOKEN_CRITERIA, criteria);
            this.CriteriaColumn = compositeData.GetSelectItem(sql, string.Empty, this.displaySQL.criteriaColumns);
            System.Collections.Generic.List<CheckBoxEntry> entryList = new System.Collections.Generic.List<CheckBoxEntry>();
            compositeData.View.ExecuteTask(delegate
                {
                    OmniSearchOdbcStatement statement = compositeData.ExecuteQuery(sql, connectionID);
                    if (statement.HasRows)
                    {
                        this.NumericCriteria = OmniSearchControlItem.IsNumericType(statement.GetFieldType(this.displaySQL.criteriaColumns));
                    }
                    while (statement.Read())
                    {
                        CheckBoxEntry entry = new CheckBoxEntry();
                        if (this.displaySQL.countColumnSpecified)
                        {
                            entry.DisplayCount = long.Parse(statement.GetValue(this.displaySQL.countColumn, true).ToString());
                        }
                        if ((this.displaySQL.DisplayColumnList.Length > 0))
                        {
                            entry.DisplayValue = statement.GetValue(this.displaySQL.DisplayColumnList[0], true).ToString();
                        }
                        entry.CriteriaValue = statement.GetValue(this.displaySQL.criteriaColumns, true).ToString();
                        entryList.Add(entry);
                    }
                });
            return entryList;
        }
        
        private OmniSearchGeoEntryList GetSelection(string sourceCriteria) {
            OmniSearchGeoEntryList entry = null;
            for (int i = 0; (i < this._entries.Length); i++) {
                if ((this._entries[i].SourceCriteria == sourceCriteria)) {
                    entry = this._entries[i];
                    break;
                }
            }
            return entry;
        }

        private void PerformRadiusSearch(OmniSearchData compositeData, string criteria, bool reset) {
            if (reset) {
                this._currentEntry.ResetRadiusFlag();
            }
            criteria = ("(" + (criteria + ")"));
            string distance = FormatDistance(this._currentEntry.RadiusCriteria);
            if ((distance == null)) {
                return;
            }
            string sql = this.radiusSearch.distanceFunction.Replace(OmniSearchData.TOKEN_DISTANCE, distance).Replace(OmniSearchData.TOKEN_VALUE, criteria);
            compositeData.View.ExecuteTask(delegate
                {
                    OmniSearchOdbcStatement statement = compositeData.ExecuteQuery(sql, this._connectionID);
                    while (statement.Read())
                    {
                        string value = statement.GetValue(0, true).ToString();
                        this._currentEntry.SetCheckBox(value);
                    }
                });
        }

        private static string FormatDistance(string radius) {
            double distance;
            if ((double.TryParse(radius, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out distance) == false)) {
                return null;
            }
            return distance.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public void OnRadiusSearchChanged(object sender, OmniSearchEventArgs e) {
            if ((this._currentEntry == null)) {
                throw new System.Exception("Corrupted internal data");
            }
            this._currentEntry.RadiusCriteria = ((System.Web.UI.WebControls.TextBox)(sender)).Text;
            string criteria = this._currentEntry.FormatCriteria(this.NumericCriteria, true, false);
            if ((criteria != null)) {
                this.PerformRadiusSearch(e.CompositeData, criteria, true);
            }
            this._currentCriteria = e.CompositeData.GetCriteria(this);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class geoCheckboxListTypeRadiusSearch {
        
        private labelType[] labelField;
        
        private string distanceFunctionField;
        
        private int widthField;
        
        private bool widthFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("label")]
        public labelType[] label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public string distanceFunction {
            get {
                return this.distanceFunctionField;
            }
            set {
                this.distanceFunctionField = value;
            }
        }
        
        public int width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool widthSpecified {
            get {
                return this.widthFieldSpecified;
            }
            set {
                this.widthFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class geoCheckboxListTypeAdvancedView {
        
        private controlViewType topViewField;
        
        private controlViewType bottomViewField;
        
        public controlViewType topView {
            get {
                return this.topViewField;
            }
            set {
                this.topViewField = value;
            }
        }
        
        public controlViewType bottomView {
            get {
                return this.bottomViewField;
            }
            set {
                this.bottomViewField = value;
            }
        }
    }
}

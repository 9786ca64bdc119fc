namespace Welnetix.OmniSearch.Configuration {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class checkboxListType : OmniSearchControlItem {
        
        private controlSQLType displaySQLField;
        
        private controlSQLType countSQLField;
        
        private checkboxListTypeExplicitValues explicitValuesField;
        
        private int labelWidthField;
        
        private bool labelWidthFieldSpecified;
        
        private controlViewType controlViewField;
        
        private string dynamicPanelIDField;

        protected CheckBoxEntry[] _entries;
        
        protected IOmniSearchCheckBoxList _view;
        
        protected string _targetPanelID;
        
        protected int _selectedIndex;
        
        protected string _currentCriteria;
        
        protected bool _selectAll;

        public controlSQLType displaySQL {
            get {
                return this.displaySQLField;
            }
            set {
                this.displaySQLField = value;
            }
        }
        
        public controlSQLType countSQL {
            get {
                return this.countSQLField;
            }
            set {
                this.countSQLField = value;
            }
        }
        
        public checkboxListTypeExplicitValues explicitValues {
            get {
                return this.explicitValuesField;
            }
            set {
                this.explicitValuesField = value;
            }
        }
        
        public int labelWidth {
            get {
                return this.labelWidthField;
            }
            set {
                this.labelWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool labelWidthSpecified {
            get {
                return this.labelWidthFieldSpecified;
            }
            set {
                this.labelWidthFieldSpecified = value;
            }
        }
        
        public controlViewType controlView {
            get {
                return this.controlViewField;
            }
            set {
                this.controlViewField = value;
            }
        }
        
        public string dynamicPanelID {
            get {
                return this.dynamicPanelIDField;
            }
            set {
                this.dynamicPanelIDField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public CheckBoxEntry[] Entries {
            get {
                return this._entries;
            }
            set {
                this._entries = value;
            }
        }

        public override object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control) {
            if ((this.explicitValues != null)) {
                throw new System.Exception("Explicit Values is not implemented");
            }
            if ((this.displaySQL == null)) {
                throw new System.Exception("SQL is required to display this control");
            }
            this._targetPanelID = control.targetPanelID;
            if ((this.dynamicPanelID != null)) {
                if ((this._targetPanelID == null)) {
                    if ((panel.Parent == null)) {
                        throw new System.Exception("No target panel");
                    }
                    this._targetPanelID = panel.Parent.panelID;
                }
                panel.DynamicPanelID = this.dynamicPanelID;
            }
            if ((this.controlView == null)) {
                this.controlView = new controlViewType();
            }
            this.GetCheckBoxEntries(compositeData, panel, control.connectionID, false);
            if ((this._view == null)) {
                this._view = compositeData.View.CreateCheckBoxList(this);
            }
            return this._view.CreateRuntimeControl(compositeData, panel, control);
        }
        
        public override void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control) {
            if ((this.displaySQL.countColumnSpecified == false)) {
                return;
            }
            string currentCriteria = e.CompositeData.GetCriteria(this);
            if (((this._entries == null) || (this._currentCriteria != currentCriteria))) {
                this.GetCheckBoxEntries(e.CompositeData, panel, control.connectionID, true);
                this._view.CreateCheckBoxes(this._entries);
                this._currentCriteria = currentCriteria;
                this._reliableCount = true;
            }
            else {
                if (((((this._selectedIndex >= 0) 
                            && (this._targetPanelID != null)) 
                            && (this._entries != null)) 
                            && this._entries[this._selectedIndex].Selected)) {
                    panelsTypePanel targetPanel = e.CompositeData.FindPanel(this._targetPanelID, false);
                    if (((targetPanel != null) 
                                && this.displaySQL.countColumnSpecified)) {
                        long targetRowCount = targetPanel.GetTargetRowCount(this._entries[this._selectedIndex].CriteriaValue);
                        if ((targetRowCount >= 0)) {
                            this._entries[this._selectedIndex].DisplayCount = targetRowCount;
                        }
                    }
                }
            }
        }
        
        public override void UnloadControl() {
            if ((this._view != null)) {
                this._view.UnloadControl();
            }
        }
        
        public override void ResetSearch() {
            base.ResetSearch();
            if ((this._view != null)) {
                this._view.ResetSearch();
            }
            this._entries = null;
        }
        
        public override string GetCriteria(OmniSearchData compositeData, OmniSearchControlItem caller) {
            if (((this._entries == null) 
                        || this._selectAll)) {
                return null;
            }
            if (((caller != null) 
                        && object.ReferenceEquals(caller, this))) {
                return null;
            }
            if ((this._targetPanelID == null)) {
                return this.FormatCriteria(this._entries);
            }
            panelsTypePanel targetPanel = compositeData.FindPanel(this._targetPanelID, false);
            if ((targetPanel == null)) {
                return this.FormatCriteria(this._entries);
            }
            string useBoolean = null;
            if ((((caller != null) 
                        && (this._selectedIndex >= 0)) 
                        && this._entries[this._selectedIndex].Selected)) {
                useBoolean = caller.BooleanOperator;
            }
            System.Text.StringBuilder criteria = new System.Text.StringBuilder();
            if ((useBoolean != null)) {
                System.Text.StringBuilder targetCriteria = new System.Text.StringBuilder();
                targetPanel.GetTargetCriteria(targetCriteria, this._entries[this._selectedIndex].CriteriaValue, caller);
                if ((targetCriteria.Length > 0)) {
                    criteria.Append(targetCriteria);
                }
            }
            System.Text.StringBuilder criteriaList = new System.Text.StringBuilder();
            int criteriaCount = 0;
            bool resultsFound = false;
            for (int i = 0; (i < this._entries.Length); i++) {
                if (((i != this._selectedIndex) 
                            || (useBoolean == null))) {
                    if (this._entries[i].Selected) {
                        System.Text.StringBuilder targetCriteria = new System.Text.StringBuilder();
                        targetPanel.GetTargetCriteria(targetCriteria, this._entries[i].CriteriaValue, caller);
                        string sectionCriteria = (this.NumericCriteria ? this._entries[i].CriteriaValue : string.Format("'{0}'", this._entries[i].CriteriaValue));
                        if ((targetCriteria.Length == 0)) {
                            if ((criteriaList.Length > 0)) {
                                criteriaList.Append(",");
                            }
                            criteriaList.Append(sectionCriteria);
                            criteriaCount = (criteriaCount + 1);
                        }
                        else {
                            if ((criteria.Length > 0)) {
                                criteria.Append(" or ");
                                resultsFound = true;
                            }
                            criteria.Append(string.Format("({0} = {1} and ({2}))", this.CriteriaColumn, sectionCriteria, targetCriteria.ToString()));
                        }
                    }
                }
            }
            if ((criteriaList.Length > 0)) {
                if ((criteria.Length > 0)) {
                    criteria.Append(" or ");
                    resultsFound = true;
                }
                if ((criteriaCount == 1)) {
                    criteria.Append(string.Format("{0} = {1}", this.CriteriaColumn, criteriaList.ToString()));
                }
                else {
                    criteria.Append(string.Format("{0} in ({1})", this.CriteriaColumn, criteriaList.ToString()));
                }
            }
            if ((useBoolean != null)) {
                string currentItem = string.Format((this.NumericCriteria ? "{0} = {1}" : "{0} = '{1}'"), this.CriteriaColumn, this._entries[this._selectedIndex].CriteriaValue);
                if ((criteria.Length > 0)) {
                    criteria.Insert(0, string.Format("{0} {1} (", currentItem, useBoolean));
                    criteria.Append(")");
                }
                else {
                    criteria.Append(currentItem);
                }
            }
            else {
                if (resultsFound) {
                    criteria.Insert(0, "(");
                    criteria.Append(")");
                }
            }
            if ((criteria.Length > 0)) {
                return criteria.ToString();
            }
            return null;
        }
        
        public override long GetRowCount(OmniSearchData compositeData, controlsTypeControl control) {
            long retVal = -1;
            if ((this._entries != null)) {
                if (this.displaySQL.countColumnSpecified) {
                    if (this._reliableCount) {
                        this._reliableCount = (this._currentCriteria == compositeData.GetCriteria(this));
                    }
                    if (this._reliableCount) {
                        retVal = this.CalculateRowCount(this._entries);
                    }
                }
                else {
                    if (((this.countSQL != null) 
                                && this.countSQL.countColumnSpecified)) {
                        string criteria = compositeData.GetCriteria(null);
                        if ((criteria == null)) {
                            criteria = OmniSearchData.CRITERIA_ALL;
                        }
                        string sql = this.countSQL.sql.Replace(OmniSearchData.TOKEN_CRITERIA, criteria);
                        compositeData.View.ExecuteTask(delegate
                            {
                                OmniSearchOdbcStatement statement = compositeData.ExecuteQuery(sql, control.connectionID);
                                if (statement.Read())
                                {
                                    retVal = long.Parse(statement.GetValue(this.countSQL.countColumn, true).ToString());
                                }
                            });
                    }
                }
            }
            return retVal;
        }
        
        public override bool HasUserInput(OmniSearchData compositeData) {
            return (this._selectAll || (string.IsNullOrEmpty(this.GetCriteria(compositeData, null)) == false));
        }
        
        public override void OnSelectAllClicked(object sender, OmniSearchEventArgs e) {
            this.Select(checkboxListType.SelectType.All, e);
        }
        
        public override void OnSelectNoneClicked(object sender, OmniSearchEventArgs e) {
            this.Select(checkboxListType.SelectType.None, e);
        }
        
        public override void OnSelectInvertClicked(object sender, OmniSearchEventArgs e) {
            this.Select(checkboxListType.SelectType.Invert, e);
        }
        
        public void OnSelectedIndexChanged(object sender, OmniSearchEventArgs e) {
            this._selectAll = false;
            if (((this._view.LastClickedIndex != -1) 
                        && this._entries[this._view.LastClickedIndex].Selected)) {
                this._selectedIndex = this._view.LastClickedIndex;
            }
            else {
                this._selectedIndex = -1;
                for (int i = 0; (i < this._entries.Length); i++) {
                    if (this._entries[i].Selected) {
                        this._selectedIndex = i;
                        break;
                    }
                }
            }
            if ((this.dynamicPanelID != null)) {
                panelsTypePanel targetPanel = e.CompositeData.FindPanel(this._targetPanelID, true);
                if ((this._selectedIndex == -1)) {
                    panelsTypePanel dynamicPanel = e.CompositeData.FindPanel(this.dynamicPanelID, false);
                    if ((dynamicPanel != null)) {
                        targetPanel.DeletePanel(e.CompositeData, dynamicPanel);
                    }
                }
                else {
                    OmniSearchSourceInfo panelData = new OmniSearchSourceInfo();
                    panelData.Text = this._entries[this._selectedIndex].DisplayValue;
                    panelData.Criteria = this._entries[this._selectedIndex].CriteriaValue;
                    panelData.RowCount = this._entries[this._selectedIndex].DisplayCount;
                    targetPanel.AddPanel(e.CompositeData, this.dynamicPanelID, panelData, false);
                }
            }
            this._currentCriteria = e.CompositeData.GetCriteria(this);
            e.CountChanged = true;
        }
        
        private void Select(checkboxListType.SelectType selectType, OmniSearchEventArgs e) {
            this._selectAll = false;
            this._view.Select(selectType);
            this._currentCriteria = e.CompositeData.GetCriteria(this);
            e.CountChanged = true;
        }

        private string FormatCriteria(CheckBoxEntry[] entries) {
            int criteriaCount = 0;
            System.Text.StringBuilder criteriaList = new System.Text.StringBuilder();
            string criteriaFormat = (this.NumericCriteria ? "{0}" : "'{0}'");
            for (int i = 0; (i < entries.Length); i++) {
                if (entries[i].Selected) {
                    if ((criteriaCount > 0)) {
                        criteriaList.Append(",");
                    }
                    criteriaList.Append(string.Format(criteriaFormat, entries[i].CriteriaValue));
                    criteriaCount = (criteriaCount + 1);
                }
            }
            if ((criteriaCount == 1)) {
                return string.Format("{0} = {1}", this.CriteriaColumn, criteriaList.ToString());
            }
            if ((criteriaCount > 0)) {
                return string.Format("{0} in ({1})", this.CriteriaColumn, criteriaList.ToString());
            }
            return null;
        }

        private long CalculateRowCount(CheckBoxEntry[] entries) {
            long count = 0;
            for (int i = 0; (i < entries.Length); i++) {
                if (entries[i].Selected) {
                    count = (count + entries[i].DisplayCount);
                }
            }
            return count;
        }

        private void GetCheckBoxEntries(OmniSearchData compositeData, panelsTypePanel panel, string connectionID, bool refresh) {
            if (((this._entries != null) 
                        && (refresh == false))) {
                return;
            }
            System.Collections.Generic.List<CheckBoxEntry> entryList = new System.Collections.Generic.List<CheckBoxEntry>();
            string criteria = compositeData.GetCriteria(this);
            if ((criteria == null)) {
                criteria = OmniSearchData.CRITERIA_ALL;
            }
            string sql = this.displaySQL.sql.Replace(OmniSearchData.TOKEN_CRITERIA, criteria);
            this.CriteriaColumn = compositeData.GetSelectItem(sql, string.Empty, this.displaySQL.criteriaColumns);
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
                    if ((this._entries != null))
                    {
                        for (int i = 0; (i < this._entries.Length); i++)
                        {
                            for (int j = 0; (j < entryList.Count); j++)
                            {
                                if ((entryList[j].CriteriaValue == this._entries[i].CriteriaValue))
                                {
                                    entryList[j].Selected = this._entries[i].Selected;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (this.controlView.CheckAllValues)
                        {
                            for (int i = 0; (i < entryList.Count); i++)
                            {
                                entryList[i].Selected = true;
                            }
                            this._selectAll = true;
                        }
                    }
                    this._entries = entryList.ToArray();
                });
            this._currentCriteria = compositeData.GetCriteria(this);
        }

        protected bool _reliableCount = true;

        public enum SelectType {
            All = 0,
            None = 1,
            Invert = 2,
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class checkboxListTypeExplicitValues {
        
        private string tblNameField;
        
        private string colNameField;
        
        private checkboxListTypeExplicitValuesValues valuesField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string tblName {
            get {
                return this.tblNameField;
            }
            set {
                this.tblNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string colName {
            get {
                return this.colNameField;
            }
            set {
                this.colNameField = value;
            }
        }
        
        public checkboxListTypeExplicitValuesValues values {
            get {
                return this.valuesField;
            }
            set {
                this.valuesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class checkboxListTypeExplicitValuesValues {
        
        private string displayValueField;
        
        private string criteriaValueField;
        
        public string displayValue {
            get {
                return this.displayValueField;
            }
            set {
                this.displayValueField = value;
            }
        }
        
        public string criteriaValue {
            get {
                return this.criteriaValueField;
            }
            set {
                this.criteriaValueField = value;
            }
        }
    }
}

namespace Welnetix.OmniSearch.Configuration {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class controlsTypeControl {
        
        private string controlIDField;
        
        private string connectionIDField;
        
        private string targetPanelIDField;
        
        private contentType contentField;
        
        private eventsType eventsField;
        
        private bool designModeField;
        
        private bool designModeFieldSpecified;
        
        private string cssStyleField;
        
        private alignmentType alignmentField;
        
        private bool alignmentFieldSpecified;

        private object itemField;
        
        private ItemChoiceType2 itemElementNameField;
        
        /// <remarks/>
        public string controlID {
            get {
                return this.controlIDField;
            }
            set {
                this.controlIDField = value;
            }
        }
        
        /// <remarks/>
        public string connectionID {
            get {
                return this.connectionIDField;
            }
            set {
                this.connectionIDField = value;
            }
        }
        
        /// <remarks/>
        public string targetPanelID {
            get {
                return this.targetPanelIDField;
            }
            set {
                this.targetPanelIDField = value;
            }
        }
        
        /// <remarks/>
        public contentType content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        /// <remarks/>
        public eventsType events {
            get {
                return this.eventsField;
            }
            set {
                this.eventsField = value;
            }
        }
        
        /// <remarks/>
        public bool designMode {
            get {
                return this.designModeField;
            }
            set {
                this.designModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool designModeSpecified {
            get {
                return this.designModeFieldSpecified;
            }
            set {
                this.designModeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string cssStyle {
            get {
                return this.cssStyleField;
            }
            set {
                this.cssStyleField = value;
            }
        }
        
        /// <remarks/>
        public alignmentType alignment {
            get {
                return this.alignmentField;
            }
            set {
                this.alignmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alignmentSpecified {
            get {
                return this.alignmentFieldSpecified;
            }
            set {
                this.alignmentFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("calendar", typeof(sliderType))]
        [System.Xml.Serialization.XmlElementAttribute("checkboxGroup", typeof(checkboxGroupType))]
        [System.Xml.Serialization.XmlElementAttribute("checkboxList", typeof(checkboxListType))]
        [System.Xml.Serialization.XmlElementAttribute("countResultSet", typeof(countResultSetType))]
        [System.Xml.Serialization.XmlElementAttribute("criteriaTree", typeof(criteriaTreeType))]
        [System.Xml.Serialization.XmlElementAttribute("dataResultSet", typeof(dataResultSetType))]
        [System.Xml.Serialization.XmlElementAttribute("dropCheckboxList", typeof(dropCheckboxListType))]
        [System.Xml.Serialization.XmlElementAttribute("dropdownList", typeof(dropdownListType))]
        [System.Xml.Serialization.XmlElementAttribute("exportResultSet", typeof(exportResultSetType))]
        [System.Xml.Serialization.XmlElementAttribute("geoCheckboxList", typeof(geoCheckboxListType))]
        [System.Xml.Serialization.XmlElementAttribute("labelsResultSet", typeof(labelsResultSetType))]
        [System.Xml.Serialization.XmlElementAttribute("plan", typeof(planType))]
        [System.Xml.Serialization.XmlElementAttribute("progress", typeof(progressType))]
        [System.Xml.Serialization.XmlElementAttribute("radiusSearch", typeof(radiusSearchType))]
        [System.Xml.Serialization.XmlElementAttribute("rangeCalendar", typeof(rangeCalendarType))]
        [System.Xml.Serialization.XmlElementAttribute("rangeSlider", typeof(rangeSliderType))]
        [System.Xml.Serialization.XmlElementAttribute("sampling", typeof(samplingType))]
        [System.Xml.Serialization.XmlElementAttribute("search", typeof(searchType))]
        [System.Xml.Serialization.XmlElementAttribute("slider", typeof(sliderType))]
        [System.Xml.Serialization.XmlElementAttribute("sql", typeof(sqlType))]
        [System.Xml.Serialization.XmlElementAttribute("textbox", typeof(textboxType))]
        [System.Xml.Serialization.XmlElementAttribute("trace", typeof(traceType))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType2 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }

        #region Runtime properties and functions
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VisibleHelpLink { get { return content != null && content.helpText != null && !content.AutoHelp; } }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string ClientID {
            get {
                var ctl = Item as OmniSearchControlItem;
                if (ctl == null) {
                    return null;
                }
                else {
                    return ctl.GetClientID();
                }
            }
        }

        /// <summary>
        /// Reference to the view control.
        /// </summary>
        /// <remarks>
        /// Do not set this property, it is handled internally.
        /// Calling this property from page javascript is not advised, its existence and states are subject to change at any time.
        /// </remarks>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IOmniSearchControl View { get { return _view; } }

        /// <summary>
        /// Used internally to capture information about runtime controls.
        /// </summary>
        /// <remarks>
        /// Do not set or get this property, it is reserved for custom control development.
        /// </remarks>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public object Tag { get { return _tag; } set { _tag = value; } }
        protected IOmniSearchControl _view;
        private object _tag;

        public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel) {
            if (_view == null) {
                _view = compositeData.View.CreateControl(this);
            }
            return _view.CreateRuntimeControl(compositeData, panel);
        }

        public void EditRuntimeControl(OmniSearchData compositeData) {
            var ctl = Item as OmniSearchControlItem;
            if (ctl != null) {
                ctl.EditRuntimeControl(compositeData);
            }
        }

        public void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel) {
            var ctl = Item as OmniSearchControlItem;
            if (ctl != null) {
                ctl.PerformEventCompleted(e, panel, this);
                if (_view != null) {
                    _view.PerformEventCompleted(e, panel);
                }
            }
        }

        public void PreRenderControl(OmniSearchEventArgs e) {
            var ctl = Item as OmniSearchControlItem;
            if (ctl != null) {
                ctl.PreRenderControl(e, this);
            }
        }

        public void UnloadControl() {
            var ctl = Item as OmniSearchControlItem;
            if (ctl != null) {
                ctl.UnloadControl();
            }
        }

        public string GetCriteria(OmniSearchData compositeData, OmniSearchControlItem caller) {
            var ctl = Item as OmniSearchControlItem;
            if (ctl == null) {
                return null;
            }
            else {
                return ctl.GetCriteria(compositeData, caller);
            }
        }

        public string RaiseCallbackEvent(OmniSearchData compositeData, string args) {
            var ctl = Item as OmniSearchControlItem;
            if (ctl == null) {
                return null;
            }
            else {
                return ctl.RaiseCallbackEvent(compositeData, this, args);
            }
        }

        public string GetTargetCriteria(string sourceCriteria, OmniSearchControlItem caller, bool useAndOperator) {
            var ctl = Item as OmniSearchControlItem;
            if (ctl == null) {
                return null;
            }
            else {
                return ctl.GetTargetCriteria(sourceCriteria, caller, useAndOperator);
            }
        }

        public long GetRowCount(OmniSearchData compositeData) {
            var ctl = Item as OmniSearchControlItem;
            if (ctl == null) {
                return -1;
            } 
            else {
                return ctl.GetRowCount(compositeData, this);
            }
        }


        public long GetTargetRowCount(string sourceCriteria) {
            var ctl = Item as OmniSearchControlItem;
            if (ctl == null) {
                return -1;
            } else {
                return ctl.GetTargetRowCount(sourceCriteria);
            }
        }

        public void ResetSearch() {
            var ctl = Item as OmniSearchControlItem;
            if (ctl != null) {
                ctl.ResetSearch();
            }
        }

        public bool HasUserInput(OmniSearchData compositeData) {
            var ctl = Item as OmniSearchControlItem;
            return ctl == null || ctl.HasUserInput(compositeData);
        }

        public void SetFloatLeft() {
            if (_view != null) {
                _view.SetFloatLeft();
            }
        }

        public void OnShowHelpClicked(object sender, OmniSearchEventArgs e) {
            if (_view != null) {
                _view.ShowHelp(e.CompositeData, true);
            }
        }
        #endregion
        #region Static methods
        /// <summary>
        /// Creates a control of the given type for the given table and column, and assigns it to the panel control.
        /// </summary>
        /// <param name="panelCtl">Panel control that receives the new control</param>
        /// <param name="ctlType">Type of control to create</param>
        /// <param name="tableAlias">Number used to build the table alias</param>
        /// <param name="tableName">Table name to send or receive criteria from</param>
        /// <param name="columnName">Column name to send or receive criteria from</param>
        /// <param name="columnText">Prompt</param>
        public static void CreateControlData(controlsTypeControl panelCtl, ControlType ctlType, int tableAlias, string tableName, string columnName, string columnText) {
            switch (ctlType) {
                case ControlType.TextBox:
                    var textboxCtl = new textboxType();
                    textboxCtl.tblName = string.Format("{0} T{1}", tableName, tableAlias);
                    textboxCtl.colName = string.Format("T{0}.{1}", tableAlias, columnName);
                    textboxCtl.prompt = new promptType(); // for when the label text is more than just what's on this control
                    textboxCtl.prompt.width = 180;
                    textboxCtl.prompt.widthSpecified = true;
                    textboxCtl.prompt.label = new labelType[] { new labelType() };
                    textboxCtl.prompt.label[0].text = columnText;
                    textboxCtl.autoComplete = new autoCompleteType();
                    textboxCtl.autoComplete.tblName = tableName;
                    textboxCtl.autoComplete.colName = columnName;
                    textboxCtl.autoComplete.displayCount = true;
                    textboxCtl.autoComplete.initialRows = 10;
                    textboxCtl.autoComplete.displayCountSpecified = textboxCtl.autoComplete.initialRowsSpecified = true;
                    panelCtl.ItemElementName = ItemChoiceType2.textbox;
                    panelCtl.Item = textboxCtl;
                    break;
                case ControlType.CheckBoxList:
                    var listCtl = new checkboxListType();
                    listCtl.controlView = new controlViewType();
                    listCtl.controlView.invertButton = listCtl.controlView.selectAllButton = listCtl.controlView.clearAllButton = true;
                    listCtl.controlView.invertButtonSpecified = listCtl.controlView.selectAllButtonSpecified = listCtl.controlView.clearAllButtonSpecified = true;
                    listCtl.displaySQL = CreateSqlInfo(tableAlias, tableName, columnName);
                    panelCtl.ItemElementName = ItemChoiceType2.checkboxList;
                    panelCtl.Item = listCtl;
                    break;
                case ControlType.RangeSlider:
                    var rangeCtl = new rangeSliderType();
                    rangeCtl.displaySQL = CreateSqlInfo(tableAlias, tableName, columnName);
                    panelCtl.ItemElementName = ItemChoiceType2.rangeSlider;
                    panelCtl.Item = rangeCtl;
                    break;
                case ControlType.Slider:
                    var multiCtl = new sliderType();
                    multiCtl.displaySQL = CreateSqlInfo(tableAlias, tableName, columnName);
                    panelCtl.ItemElementName = ItemChoiceType2.slider;
                    panelCtl.Item = multiCtl;
                    break;
                case ControlType.DropDownList:
                    var dropCtl = new dropdownListType();
                    dropCtl.displaySQL = CreateSqlInfo(tableAlias, tableName, columnName);
                    dropCtl.prompt = new promptType(); // for when the label text is more than just what's on this control
                    dropCtl.prompt.width = 180;
                    dropCtl.prompt.widthSpecified = true;
                    dropCtl.prompt.label = new labelType[] { new labelType() };
                    dropCtl.prompt.label[0].text = columnText;
                    panelCtl.ItemElementName = ItemChoiceType2.dropdownList;
                    panelCtl.Item = dropCtl;
                    break;
            }
        }

        private static controlSQLType CreateSqlInfo(int tableAlias, string tableName, string columnName) {
            return new controlSQLType() {
                sql = string.Format("select T{0}.{1}, count(*) from {2} T{0} where %CRITERIA% group by T{0}.{1}", tableAlias, columnName, tableName),
                displayColumns = "0",
                criteriaColumns = 0,
                countColumn = 1,
                countColumnSpecified = true
            };
        }
        #endregion
    }

}

namespace Welnetix.OmniSearch.Configuration
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class panelsTypePanel
    {
        private string panelIDField;
        private panelTypeType panelTypeField;
        private bool panelTypeFieldSpecified;
        private panelBehaviorType panelBehaviorField;
        private contentType contentField;
        private string expandImageField;
        private string collapseImageField;
        private string helpImageField;
        private eventsType eventsField;
        private bool designModeField;
        private bool designModeFieldSpecified;
        private panelsTypePanel[] panelsField;
        private controlIdsType controlsField;
        private tabsTypeTab[] tabsField;
        private displayOrderType displayOrderField;
        private bool displayOrderFieldSpecified;
        private string cssStyleField;
        private alignmentType alignmentField;
        private bool alignmentFieldSpecified;

        public string panelID {
            get {
                return this.panelIDField;
            }
            set {
                this.panelIDField = value;
            }
        }
        
        public panelTypeType panelType {
            get {
                return this.panelTypeField;
            }
            set {
                this.panelTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool panelTypeSpecified {
            get {
                return this.panelTypeFieldSpecified;
            }
            set {
                this.panelTypeFieldSpecified = value;
            }
        }
        
        public panelBehaviorType panelBehavior {
            get {
                return this.panelBehaviorField;
            }
            set {
                this.panelBehaviorField = value;
            }
        }
        
        public contentType content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        public string expandImage {
            get {
                return this.expandImageField;
            }
            set {
                this.expandImageField = value;
            }
        }
        
        public string collapseImage {
            get {
                return this.collapseImageField;
            }
            set {
                this.collapseImageField = value;
            }
        }
        
        public string helpImage {
            get {
                return this.helpImageField;
            }
            set {
                this.helpImageField = value;
            }
        }
        
        public eventsType events {
            get {
                return this.eventsField;
            }
            set {
                this.eventsField = value;
            }
        }
        
        public bool designMode {
            get {
                return this.designModeField;
            }
            set {
                this.designModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool designModeSpecified {
            get {
                return this.designModeFieldSpecified;
            }
            set {
                this.designModeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("panel", IsNullable=false)]
        public panelsTypePanel[] panels {
            get {
                return this.panelsField;
            }
            set {
                this.panelsField = value;
            }
        }
        
        public controlIdsType controls {
            get {
                return this.controlsField;
            }
            set {
                this.controlsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("tab", IsNullable=false)]
        public tabsTypeTab[] tabs {
            get {
                return this.tabsField;
            }
            set {
                this.tabsField = value;
            }
        }
        
        public displayOrderType displayOrder {
            get {
                return this.displayOrderField;
            }
            set {
                this.displayOrderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displayOrderSpecified {
            get {
                return this.displayOrderFieldSpecified;
            }
            set {
                this.displayOrderFieldSpecified = value;
            }
        }
        
        public string cssStyle {
            get {
                return this.cssStyleField;
            }
            set {
                this.cssStyleField = value;
            }
        }
        
        public alignmentType alignment {
            get {
                return this.alignmentField;
            }
            set {
                this.alignmentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alignmentSpecified {
            get {
                return this.alignmentFieldSpecified;
            }
            set {
                this.alignmentFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool Visible {
            get { return _visible; }
            set { _visible = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public OmniSearchSourceInfo SourceInfo {
            get { return _sourceInfo; }
            set { _sourceInfo = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public panelsTypePanel Parent {
            get { return _parent; }
            set { _parent = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string DynamicTitle {
            get { return _dynamicTitle; }
            set { _dynamicTitle = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public int TabIndex {
            get { return _tabIndex; }
            set { _tabIndex = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string HelpID {
            get { return _helpID; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string DynamicPanelID {
            get { return _dynamicPanelID; }
            set { _dynamicPanelID = value; }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool AutoCollapse {
            get { return panelBehavior != null && panelBehavior.collapse == collapseType.AUTO; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public IOmniSearchPanel View {
            get { return _view; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public panelsTypePanel[] Panels {
            get { return _panels; }
        }

        public object CreateRuntimeControl(OmniSearchData compositeData, bool contentOnly) {
            if (_view == null) {
                _view = compositeData.View.CreatePanel(this);
                _panels = panels;
            }
            if (content == null) {
                content = new contentType();
            }
            content.SourceInfo = _sourceInfo;

            return _view.CreateRuntimeControl(compositeData, contentOnly);
        }

        public bool AddRuntimeControl(OmniSearchData compositeData, string tableName) {
            bool isValid = false;
            if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    isValid = panel.AddRuntimeControl(compositeData, tableName);
                    if (isValid) {
                        break;
                    }
                }
            } else if (_view != null) {
                isValid = _view.AddRuntimeControl(compositeData, tableName);
            }
            return isValid;
        }

        public void EditRuntimeControl() {
            if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    panel.EditRuntimeControl();
                }
            }
            else if (_view != null) {
                _view.EditRuntimeControl();
            }
        }

        public void AddPanel(OmniSearchData compositeData, string dynamicPanelID, OmniSearchSourceInfo sourceInfo, bool hideOthers) {
            DeletePanelWithNoCriteria(compositeData);

            //hide other visible panels if auto collapse
            if (hideOthers && AutoCollapse) {
                ShowPanels(false);
            }

            //reuse panel if found
            if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    if (panel.panelID == dynamicPanelID) {
                        panel.Visible = true;
                        panel.SourceInfo = sourceInfo;
                        panel.CreateRuntimeControl(compositeData, true);
                        return;
                    }
                }
            }

            panelsTypePanel dynamicPanel = XmlClone(compositeData.Configuration.FindPanel(dynamicPanelID));

            dynamicPanel.DynamicTitle = sourceInfo.Text;
            dynamicPanel.panelType = panelTypeType.collapsible;
            dynamicPanel.SourceInfo = sourceInfo;
            dynamicPanel.Parent = this;
            AddPanel(dynamicPanel);

            if (_view != null) {
                _view.AddPanel(compositeData, dynamicPanel);
            }
        }

        public void DisplayHelp(string helpText) {
            if (_view != null) {
                _view.DisplayHelp(helpText);
            }
        }

        public void Show(bool visible) {
            if (_view != null) {
                _view.Show(visible);
            }
        }

        public string GetHelpID(OmniSearchData compositeData) {
            return _helpID ?? (_helpID = compositeData.UniqueControlID);
        }

        public bool NeedToDisplay(textType type) {
            if (type == null || string.IsNullOrEmpty(type.text)) { return false; }
            switch(type.displayState) {
                case displayStateType.ALWAYS:
                    return true;
                case displayStateType.BEFORECONTROLS:
                    if (tabs == null) {
                        if (_panels != null) {
                            foreach (panelsTypePanel panel in _panels) {
                                if (panel.panelType == panelTypeType.target) {
                                    return panel.Panels == null && panel.controls == null;
                                }
                            }
                            return false;
                        }
                        return controls == null;
                    }
                    return tabs[TabIndex].controls == null;
                case displayStateType.WITHCONTROLS:
                    if (tabs != null) {
                        return tabs[TabIndex].controls != null;
                    }
                    return _panels != null || controls != null;
            }
            return false;
        }

        public void DeletePanel(OmniSearchData compositeData, panelsTypePanel deletedPanel) {
            if (_view != null) {
                _view.DeletePanel(deletedPanel);
            }
            if (_panels.Length == 1) {
                _panels = null;
            }
            else {
                panelsTypePanel[] panels = new panelsTypePanel[_panels.Length - 1];
                int j = 0;
                for (int i = 0; i < _panels.Length; i++) {
                    if (_panels[i] != deletedPanel) {
                        panels[j++] = _panels[i];
                    }
                }
                _panels = panels;
            }

            if (compositeData != null) {
                if (_panels == null) {
                    Show(Visible);
                }
                else if (AutoCollapse) {
                    int panelIndex = (int)displayOrder == 0 ? 0 : _panels.Length - 1;
                    _panels[panelIndex].Visible = true;
                    _panels[panelIndex].CreateRuntimeControl(compositeData, true);
                }
            }
        }

        public bool DeletePanelWithNoCriteria(OmniSearchData compositeData) {
            bool deleted = false;
            bool hasDynamic = true;
            while (hasDynamic && _panels != null) {
                hasDynamic = false;
                for (int i = 0; i < _panels.Length; i++) {
                    if (_panels[i].Visible && _panels[i].panelType == panelTypeType.collapsible && !_panels[i].HasUserInput(compositeData)) {
                        DeletePanel(null, _panels[i]);
                        deleted = true;
                        hasDynamic = true;
                        break;
                    }
                }
            }
            return deleted;
        }

        public void ShowPanels(bool visible) {
            if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    panel.Show(visible);
                }
            }
        }

        public panelsTypePanel FindPanel(string ID) {
            if (panelID == ID) {
                return this;
            }
            if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    panelsTypePanel foundIt = panel.FindPanel(ID);
                    if (foundIt != null) {
                        return foundIt;
                    }
                }
            }
            return null;
        }

        public bool FindControl(OmniSearchControlItem control) {
            bool isValid = false;
            if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    isValid = panel.FindControl(control);
                    if (isValid) {
                        break;
                    }
                }
            } else if (tabs != null) {
                foreach (tabsTypeTab tab in tabs) {
                    isValid = tab.FindControl(control);
                    if (isValid) {
                        break;
                    }
                }
            } else if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    if (c.Item == control) {
                        isValid = true;
                        break;
                    }
                }
            }
            return isValid;
        }

        public controlsTypeControl FindControl(ItemChoiceType2 type) {
            controlsTypeControl foundIt = null;
            if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    foundIt = panel.FindControl(type);
                    if (foundIt != null) {
                        break;
                    }
                }
            } else if (tabs != null) {
                foreach (tabsTypeTab tab in tabs) {
                    foundIt = tab.FindControl(type);
                    if (foundIt != null) {
                        break;
                    }
                }
            } else if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    if (c.ItemElementName == type) {
                        foundIt = c;
                        break;
                    }
                }
            }
            return foundIt;
        }

        public controlsTypeControl FindControl(string clientID) {
            controlsTypeControl foundIt = null;
            if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    foundIt = panel.FindControl(clientID);
                    if (foundIt != null) {
                        break;
                    }
                }
            } else if (tabs != null) {
                foreach (tabsTypeTab tab in tabs) {
                    foundIt = tab.FindControl(clientID);
                    if (foundIt != null) {
                        break;
                    }
                }
            } else if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    if (c.ClientID == clientID) {
                        foundIt = c;
                        break;
                    }
                }
            }
            return foundIt;
        }

        public void GetControls(System.Collections.Generic.List<controlsTypeControl> list) {
            if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    panel.GetControls(list);
                }
            } else if (tabs != null) {
                foreach (tabsTypeTab tab in tabs) {
                    tab.GetControls(list);
                }
            } else if (controls != null) {
                list.AddRange(controls.List);
            }
        }

        public void InitializeControls(config config, bool clone) {
            if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    panel.InitializeControls(config, clone);
                }
            } else if (tabs != null) {
                foreach (tabsTypeTab tab in tabs) {
                    tab.InitializeControls(config, clone);
                }
            } else if (controls != null) {
                controls.Initialize(config, clone);
            }
        }

        public void GetCriteria(OmniSearchData compositeData, System.Text.StringBuilder sb, OmniSearchControlItem caller) {
            if (_sourceInfo != null && _sourceInfo.Criteria != null) { return; }
            if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    panel.GetCriteria(compositeData, sb, caller);
                }
            } else if (tabs != null) {
                foreach (tabsTypeTab tab in tabs) {
                    tab.GetCriteria(compositeData, sb, caller);
                }
            } else if (controls != null) {
                foreach (controlsTypeControl control in controls.List) {
                    string rtnCriteria = control.GetCriteria(compositeData, caller);
                    if (rtnCriteria != null) {
                        if (sb.Length > 0) {
                            sb.Append(" and ");
                        }
                        sb.Append(rtnCriteria);
                    }
                }
            }
        }

        public void GetTargetCriteria(System.Text.StringBuilder sb, string sourceCriteria, OmniSearchControlItem caller) {
            GetTargetCriteria(sb, sourceCriteria, caller, true);
            if (sb.Length > 0) {
                sb.Insert(0, "(");
                sb.Append(")");
            }
            GetTargetCriteria(sb, sourceCriteria, caller, false);
        }

        public long GetRowCount(OmniSearchData compositeData) {

            if (_sourceInfo != null && _sourceInfo.Criteria != null) { return -1; }

            long recordCount = -1;
            if (tabs != null) {
                recordCount = tabs[TabIndex].GetRowCount(compositeData);
            } else if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    recordCount = panel.GetRowCount(compositeData);
                    if (recordCount >= 0) {
                        break;
                    }
                }
            } else if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    recordCount = c.GetRowCount(compositeData);
                    if (recordCount >= 0) {
                        break;
                    }
                }
            }
            return recordCount;
        }

        public long GetTargetRowCount(string sourceCriteria) {

            if (!Visible) { return -1; }

            long recordCount = -1;
            if (tabs != null) {
                recordCount = tabs[TabIndex].GetTargetRowCount(sourceCriteria);
            } else if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    recordCount = panel.GetTargetRowCount(sourceCriteria);
                    if (recordCount >= 0) {
                        break;
                    }
                }
            } else if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    recordCount = c.GetTargetRowCount(sourceCriteria);
                    if (recordCount >= 0) {
                        break;
                    }
                }
            }
            return recordCount;
        }

        public bool HasUserInput(OmniSearchData compositeData) {
            bool hasInput = false;
            if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    hasInput = panel.HasUserInput(compositeData);
                    if (hasInput) {
                        break;
                    }
                }
            } else if (tabs != null) {
                foreach (tabsTypeTab tab in tabs) {
                    hasInput = tab.HasUserInput(compositeData);
                    if (hasInput) {
                        break;
                    }
                }
            } else if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    hasInput = c.HasUserInput(compositeData);
                    if (hasInput) {
                        break;
                    }
                }
            } else {
                hasInput = true;
            }
            return hasInput;
        }

        public void ResetSearch(OmniSearchData compositeData) {
            if (_panels != null) {
                // Delete dynamic panels
                int j = 0;
                for (int i = 0; i < _panels.Length; i++) {
                    if (_panels[i].panelType == panelTypeType.collapsible) {
                        _panels[i] = null;
                        j++;
                    }
                    else {
                        _panels[i].ResetSearch(compositeData);
                    }
                }
                if (j != 0) {
                    if (j == _panels.Length) {
                        _panels = null;
                    }
                    else {
                        panelsTypePanel[] panels = new panelsTypePanel[_panels.Length - j];
                        int v = 0;
                        for (int i = 0; i < _panels.Length; i++) {
                            if (_panels[i] != null) {
                                panels[v++] = _panels[i];
                            }
                        }
                        _panels = panels;
                    }
                    CreateRuntimeControl(compositeData, true);
                }
            } else {
                if (tabs != null) {
                    foreach (tabsTypeTab tab in tabs) {
                        tab.ResetSearch();
                    }
                } else if (controls != null) {
                    foreach (controlsTypeControl c in controls.List) {
                        c.ResetSearch();
                    }
                }
            }
        }

        public void PerformEventCompleted(OmniSearchEventArgs e) {
            if (!Visible) { return; }
            if (tabs != null) {
                tabs[TabIndex].PerformEventCompleted(e, this);
            } else if (_panels != null) {
                Show(true);
                foreach (panelsTypePanel panel in _panels) {
                    panel.PerformEventCompleted(e);
                }
            } else if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    c.PerformEventCompleted(e, this);
                }
            }
            if (_view != null) {
                _view.PerformEventCompleted(e);
            }
        }

        public void PreRenderControl(OmniSearchEventArgs e) {
            if (!Visible) { return; }
            if (tabs != null) {
                tabs[TabIndex].PreRenderControl(e);
            } else if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    panel.PreRenderControl(e);
                }
            } else if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    c.PreRenderControl(e);
                }
            }
        }

        public void UnloadControl() {
            if (_view != null) {
                _view.UnloadControl();
            }
            if (tabs != null) {
                foreach (tabsTypeTab tab in tabs) {
                    tab.UnloadControl();
                }
            } else if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    panel.UnloadControl();
                }
            } else if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    c.UnloadControl();
                }
            }
        }

        public static panelsTypePanel CreateTracePanel(OmniSearchData compositeData) {
            traceType traceType = new traceType();
            traceType.traceType1 = traceTypeType.ALL;
            traceType.cumulative = true;

            controlsTypeControl control = new controlsTypeControl();
            control.ItemElementName = ItemChoiceType2.trace;
            control.Item = traceType;

            controlIdsType cIds = new controlIdsType();
            cIds.Items = new object[1];
            cIds.Items[0] = OmniSearchData.OmniSearchTraceControl;
            cIds.List.Add(control);

            panelsTypePanel panel = new panelsTypePanel();
            panel.panelID = OmniSearchData.OmniSearchTracePanel;
            panel.controls = cIds;
            return panel;
        }

        protected bool _visible = true;
        protected OmniSearchSourceInfo _sourceInfo;
        private panelsTypePanel _parent;
        protected string _dynamicTitle;
        protected int _tabIndex;
        protected string _helpID;
        protected string _dynamicPanelID;
        protected IOmniSearchPanel _view;
        protected panelsTypePanel [] _panels;

        private System.Xml.Serialization.XmlSerializer _serializer;

        private panelsTypePanel XmlClone(panelsTypePanel source) {
            panelsTypePanel rtnPanel = null;
            if (_serializer == null) {
                _serializer = new System.Xml.Serialization.XmlSerializer(typeof(panelsTypePanel));
            }
            if (source != null) {
                using (System.IO.Stream stream = new System.IO.MemoryStream()) {
                    _serializer.Serialize(stream, source);
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    rtnPanel = (panelsTypePanel)_serializer.Deserialize(stream);
                    stream.Close();
                }
            }
            return rtnPanel;
        }

        private void AddPanel(panelsTypePanel dynamicPanel) {
            int length = _panels == null ? 0 : _panels.Length;
            panelsTypePanel[] panels = new panelsTypePanel[length + 1];

            displayOrderType displayOrder = this.displayOrder;
            if (displayOrder == displayOrderType.last_sibling || displayOrder == displayOrderType.prev_sibling) {
                for (int i = 0; i < length; i++) {
                    panels[i] = _panels[i];
                }
                panels[length] = dynamicPanel;
            } else {
                for (int i = 0; i < length; i++) {
                    panels[i + 1] = _panels[i];
                }
                panels[0] = dynamicPanel;
            }
            _panels = panels;
        }

        private void GetTargetCriteria(System.Text.StringBuilder sb, string sourceCriteria, OmniSearchControlItem caller, bool useAndOperator) {
            if (_panels != null) {
                foreach (panelsTypePanel panel in _panels) {
                    panel.GetTargetCriteria(sb, sourceCriteria, caller, useAndOperator);
                }
            } else if (tabs != null) {
                foreach (tabsTypeTab tab in tabs) {
                    tab.GetTargetCriteria(sb, sourceCriteria, caller, useAndOperator);
                }
            } else if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    string cCriteria = c.GetTargetCriteria(sourceCriteria, caller, useAndOperator);
                    if (cCriteria != null) {
                        if (sb.Length > 0) {
                            sb.Append(useAndOperator ? " and " : " or ");
                        }
                        sb.Append(cCriteria);
                    }
                }
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class tabsTypeTab 
    {
        private contentType contentField;
        private eventsType eventsField;
        private controlIdsType controlsField;
        private string cssStyleField;

        public contentType content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        public eventsType events {
            get {
                return this.eventsField;
            }
            set {
                this.eventsField = value;
            }
        }
        
        public controlIdsType controls {
            get {
                return this.controlsField;
            }
            set {
                this.controlsField = value;
            }
        }
        
        public string cssStyle {
            get {
                return this.cssStyleField;
            }
            set {
                this.cssStyleField = value;
            }
        }

        public string TitleText {
            get { return content.TitleText; }
        }

        public object CreateContent(OmniSearchData compositeData, panelsTypePanel parent, OmniSearchSourceInfo sourceInfo) {
            if (content == null) {
                content = new contentType();
            }
            content.SourceInfo = sourceInfo;
            if (_view == null) {
                _view = compositeData.View.CreateTab(this);
            }
            return _view.CreateContent(compositeData, parent);
        }

        public bool FindControl(OmniSearchControlItem control) {
            bool isValid = false;
            if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    if (c.Item == control) {
                        isValid = true;
                        break;
                    }
                }
            }
            return isValid;
        }

        public controlsTypeControl FindControl(ItemChoiceType2 type) {
            controlsTypeControl foundIt = null;
            if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    if (c.ItemElementName == type) {
                        foundIt = c;
                        break;
                    }
                }
            }
            return foundIt;
        }

        public controlsTypeControl FindControl(string clientID) {
            controlsTypeControl foundIt = null;
            if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    if (c.ClientID == clientID) {
                        foundIt = c;
                        break;
                    }
                }
            }
            return foundIt;
        }

        public void GetCriteria(OmniSearchData compositeData, System.Text.StringBuilder sb, OmniSearchControlItem caller) {
            if (controls != null) {
                foreach (controlsTypeControl control in controls.List) {
                    string rtnCriteria = control.GetCriteria(compositeData, caller);
                    if (rtnCriteria != null) {
                        if (sb.Length > 0) {
                            sb.Append(" and ");
                        }
                        sb.Append(rtnCriteria);
                    }
                }
            }
        }

        public void GetTargetCriteria(System.Text.StringBuilder sb, string sourceCriteria, OmniSearchControlItem caller, bool useAndOperator) {
            if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    string cCriteria = c.GetTargetCriteria(sourceCriteria, caller, useAndOperator);
                    if (cCriteria != null) {
                        if (sb.Length > 0) {
                            sb.Append(useAndOperator ? " and " : " or ");
                        }
                        sb.Append(cCriteria);
                    }
                }
            }
        }

        public long GetRowCount(OmniSearchData compositeData) {
            long recordCount = -1;
            if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    recordCount = c.GetRowCount(compositeData);
                    if (recordCount >= 0) {
                        break;
                    }
                }
            }
            return recordCount;
        }

        public long GetTargetRowCount(string sourceCriteria) {
            long recordCount = -1;
            if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    recordCount = c.GetTargetRowCount(sourceCriteria);
                    if (recordCount >= 0) {
                        break;
                    }
                }
            }
            return recordCount;
        }

        public bool HasUserInput(OmniSearchData compositeData) {
            bool hasInput = false;
            if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    hasInput = c.HasUserInput(compositeData);
                    if (hasInput) {
                        break;
                    }
                }
            } else {
                hasInput = true;
            }
            return hasInput;
        }

        public void ResetSearch() {
            if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    c.ResetSearch();
                }
            }
        }

        public void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel) {
            if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    c.PerformEventCompleted(e, panel);
                }
            }
        }

        public void PreRenderControl(OmniSearchEventArgs e) {
            if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    c.PreRenderControl(e);
                }
            }
        }

        public void UnloadControl() {
            if (controls != null) {
                foreach (controlsTypeControl c in controls.List) {
                    c.UnloadControl();
                }
            }
        }

        public void GetControls(System.Collections.Generic.List<controlsTypeControl> list) {
            if (controls != null) {
                list.AddRange(controls.List);
            }
        }

        public void InitializeControls(config config, bool clone) {
            if (controls != null) {
                controls.Initialize(config, clone);
            }
        }

        protected IOmniSearchTab _view;
    }
}

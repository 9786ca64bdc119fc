namespace Welnetix.OmniSearch.Configuration {
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class samplingTypeSelection {
        
        private string topField;
        
        private string skipField;
        
        private string randomField;
        
        private string everyField;
        
        private string sampleTblNameField;
        
        private string[] sampleGroupByColsField;
        
        private string itemField;
        
        private ItemChoiceType1 itemElementNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string top {
            get {
                return this.topField;
            }
            set {
                this.topField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string skip {
            get {
                return this.skipField;
            }
            set {
                this.skipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string random {
            get {
                return this.randomField;
            }
            set {
                this.randomField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string every {
            get {
                return this.everyField;
            }
            set {
                this.everyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string sampleTblName {
            get {
                return this.sampleTblNameField;
            }
            set {
                this.sampleTblNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("colName", DataType="token", IsNullable=false)]
        public string[] sampleGroupByCols {
            get {
                return this.sampleGroupByColsField;
            }
            set {
                this.sampleGroupByColsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("maxCol", typeof(string), DataType="token")]
        [System.Xml.Serialization.XmlElementAttribute("minCol", typeof(string), DataType="token")]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlType(Namespace="OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class searchType : OmniSearchControlItem {
        
        private string directoryField;
        
        private bool allowNewField;
        
        private bool allowNewFieldSpecified;

        private bool allowSaveField;
        
        private bool allowSaveFieldSpecified;
        
        private bool allowLoadField;
        
        private bool allowLoadFieldSpecified;
        
        private bool allowEditField;
        
        private bool allowEditFieldSpecified;
        
        private searchTypeOptions optionsField;
        
        public string directory {
            get {
                return this.directoryField;
            }
            set {
                this.directoryField = value;
            }
        }
        
        public bool allowNew {
            get {
                return this.allowNewField;
            }
            set {
                this.allowNewField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowNewSpecified {
            get {
                return this.allowNewFieldSpecified;
            }
            set {
                this.allowNewFieldSpecified = value;
            }
        }
        
        public bool allowSave {
            get {
                return this.allowSaveField;
            }
            set {
                this.allowSaveField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowSaveSpecified {
            get {
                return this.allowSaveFieldSpecified;
            }
            set {
                this.allowSaveFieldSpecified = value;
            }
        }
        
        public bool allowLoad {
            get {
                return this.allowLoadField;
            }
            set {
                this.allowLoadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowLoadSpecified {
            get {
                return this.allowLoadFieldSpecified;
            }
            set {
                this.allowLoadFieldSpecified = value;
            }
        }
        
        public bool allowEdit {
            get {
                return this.allowEditField;
            }
            set {
                this.allowEditField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowEditSpecified {
            get {
                return this.allowEditFieldSpecified;
            }
            set {
                this.allowEditFieldSpecified = value;
            }
        }
        
        public searchTypeOptions options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
        
        protected IOmniSearchSearch _view;
        
        public override object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control) {
            if (_view == null) {
                _view = compositeData.View.CreateSearch(this);
            }
            return _view.CreateRuntimeControl(compositeData, panel, control);
        }

        public override void UnloadControl() {
            if (_view != null) {
                _view.UnloadControl();
            }
        }

        public override string GetClientID() {
            if (_view == null) {
                return null;
            }
            return _view.ClientID;
        }

        public override string RaiseCallbackEvent(OmniSearchData compositeData, controlsTypeControl control, string args) {
            if (_view == null) {
                return null;
            }
            return _view.PerformCallbackEvent(compositeData, control, args);
        }
    }
    
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class searchTypeOptions {
        
        private bool powerSearchField;
        
        private bool powerSearchFieldSpecified;
        
        private string powerSearchListField;
        
        private bool autoCompleteField;

        private bool autoCompleteFieldSpecified;
        
        private bool autoCompleteCountField;

        private bool autoCompleteCountFieldSpecified;
        
        private bool rollUpField;
        
        private bool rollUpFieldSpecified;
        
        public bool powerSearch {
            get {
                return this.powerSearchField;
            }
            set {
                this.powerSearchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool powerSearchSpecified {
            get {
                return this.powerSearchFieldSpecified;
            }
            set {
                this.powerSearchFieldSpecified = value;
            }
        }
        
        public string powerSearchList {
            get {
                return this.powerSearchListField;
            }
            set {
                this.powerSearchListField = value;
            }
        }
        
        public bool autoComplete {
            get {
                return this.autoCompleteField;
            }
            set {
                this.autoCompleteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool autoCompleteSpecified {
            get {
                return this.autoCompleteFieldSpecified;
            }
            set {
                this.autoCompleteFieldSpecified = value;
            }
        }
        
        public bool autoCompleteCount {
            get {
                return this.autoCompleteCountField;
            }
            set {
                this.autoCompleteCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool autoCompleteCountSpecified {
            get {
                return this.autoCompleteCountFieldSpecified;
            }
            set {
                this.autoCompleteCountFieldSpecified = value;
            }
        }
        
        public bool rollUp {
            get {
                return this.rollUpField;
            }
            set {
                this.rollUpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rollUpSpecified {
            get {
                return this.rollUpFieldSpecified;
            }
            set {
                this.rollUpFieldSpecified = value;
            }
        }
        
        protected searchTypeOptionsValues _values;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public searchTypeOptionsValues Values {
            get {
                if (_values == null) {
                    _values = new searchTypeOptionsValues(this);
                }
                return _values;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OptionSpecified {
            get {
                return powerSearch || autoComplete || rollUp;
            }
        }
    }

    [System.Xml.Serialization.XmlType(Namespace="OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class treesType {
        
        private initialViewType initialViewField;
        
        private bool initialViewFieldSpecified;
        
        private treesTypeTree treeField;
        
        public initialViewType initialView {
            get {
                return this.initialViewField;
            }
            set {
                this.initialViewField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool initialViewSpecified {
            get {
                return this.initialViewFieldSpecified;
            }
            set {
                this.initialViewFieldSpecified = value;
            }
        }
        
        public treesTypeTree tree {
            get {
                return this.treeField;
            }
            set {
                this.treeField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class treesTypeTree {
        
        private contentType contentField;
        
        private eventsType eventsField;
        
        private string collapseImageField;
        
        private string expandImageField;
        
        private string noExpandImageField;
        
        private nodesTypeNode[] nodesField;
        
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
        
        public string collapseImage {
            get {
                return this.collapseImageField;
            }
            set {
                this.collapseImageField = value;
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
        
        public string noExpandImage {
            get {
                return this.noExpandImageField;
            }
            set {
                this.noExpandImageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("node", IsNullable=false)]
        public nodesTypeNode[] nodes {
            get {
                return this.nodesField;
            }
            set {
                this.nodesField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlType(Namespace="OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class contentType {
        
        private textType titleField;
        
        private textType topTextField;
        
        private textType helpTextField;
        
        private textType centerTextField;
        
        private textType bottomTextField;
        
        private string helpPanelIDField;
        
        public textType title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public textType topText {
            get {
                return this.topTextField;
            }
            set {
                this.topTextField = value;
            }
        }
        
        public textType helpText {
            get {
                return this.helpTextField;
            }
            set {
                this.helpTextField = value;
            }
        }
        
        public textType centerText {
            get {
                return this.centerTextField;
            }
            set {
                this.centerTextField = value;
            }
        }
        
        public textType bottomText {
            get {
                return this.bottomTextField;
            }
            set {
                this.bottomTextField = value;
            }
        }
        
        public string helpPanelID {
            get {
                return this.helpPanelIDField;
            }
            set {
                this.helpPanelIDField = value;
            }
        }
        
        protected OmniSearchSourceInfo _sourceInfo;

        protected internal OmniSearchSourceInfo SourceInfo {
            set {
                _sourceInfo = value;
            }
        }
        
        protected IOmniSearchContent _view;

        public string TitleText {
            get {
                return GetText(title);
            }
        }

        public string TopText {
            get {
                return GetText(topText);
            }
        }

        public string HelpText {
            get {
                return GetText(helpText);
            }
        }

        public string CenterText {
            get {
                return GetText(centerText);
            }
        }

        public string BottomText {
            get {
                return GetText(bottomText);
            }
        }

        public bool AutoHelp {
            get {
                return helpText != null && helpPanelID != null && helpText.displayStateSpecified && helpText.displayState == displayStateType.AUTO; 
            }
        }

        public object CreateTitleControl(OmniSearchData compositeData, string style) {
            Initialize(compositeData);
            return _view.CreateTitleControl(compositeData, style);
        }

        public object CreateTopTextControl(OmniSearchData compositeData, string style) {
            Initialize(compositeData);
            return _view.CreateTopTextControl(compositeData, style);
        }

        public object CreateHelpTextControl(OmniSearchData compositeData, string style) {
            Initialize(compositeData);
            return _view.CreateHelpTextControl(compositeData, style);
        }

        public object CreateCenterTextControl(OmniSearchData compositeData, string style) {
            Initialize(compositeData);
            return _view.CreateCenterTextControl(compositeData, style);
        }

        public object CreateBottomTextControl(OmniSearchData compositeData, string style) {
            Initialize(compositeData);
            return _view.CreateBottomTextControl(compositeData, style);
        }

        public void CreateContentControl(OmniSearchData compositeData, object container, object content, OmniSearchDelegate closeHelpDelegate) {
            Initialize(compositeData);
            _view.CreateContentControl(compositeData, container, content, closeHelpDelegate);
        }

        public string GetText(textType type) {
            if (type == null || string.IsNullOrEmpty(type.text)) {
                return null;
            }
            string s = type.text;
            if (_sourceInfo != null) {
                if (_sourceInfo.Text != null) {
                    s = s.Replace(OmniSearchData.TOKEN_DISPLAYVALUE, _sourceInfo.Text);
                }
                if (_sourceInfo.Criteria != null) {
                    s = s.Replace(OmniSearchData.TOKEN_VALUE, _sourceInfo.Criteria);
                }
            }
            return s;
        }
        
        public void DisplayHelpOnPanel(OmniSearchData compositeData, string text) {
            panelsTypePanel panel = compositeData.FindPanel(helpPanelID, true);
            panel.panelType = panelTypeType.helpcontent;
            panel.DisplayHelp(text);
        }

        private void Initialize(OmniSearchData compositeData) {
            if (_view == null) {
                _view = compositeData.View.CreateContent(this);
            }
        }
    }
    
    [System.Xml.Serialization.XmlType(Namespace="OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class textType {
        
        private string textField;
        
        private displayStateType displayStateField;
        
        private bool displayStateFieldSpecified;
        
        public string text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        public displayStateType displayState {
            get {
                return this.displayStateField;
            }
            set {
                this.displayStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displayStateSpecified {
            get {
                return this.displayStateFieldSpecified;
            }
            set {
                this.displayStateFieldSpecified = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlType(Namespace="OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class eventsType {
        
        private eventsTypeEntrance entranceField;
        
        private eventsTypeExit exitField;
        
        public eventsTypeEntrance entrance {
            get {
                return this.entranceField;
            }
            set {
                this.entranceField = value;
            }
        }
        
        public eventsTypeExit exit {
            get {
                return this.exitField;
            }
            set {
                this.exitField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class eventsTypeEntrance {
        
        private sqlEventType sqlEventField;
        
        public sqlEventType sqlEvent {
            get {
                return this.sqlEventField;
            }
            set {
                this.sqlEventField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlType(Namespace="OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class sqlEventType {
        
        private string connectionIDField;
        
        private string sqlField;
        
        public string connectionID {
            get {
                return this.connectionIDField;
            }
            set {
                this.connectionIDField = value;
            }
        }
        
        public string sql {
            get {
                return this.sqlField;
            }
            set {
                this.sqlField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class eventsTypeExit {
        
        private sqlEventType sqlEventField;
        
        public sqlEventType sqlEvent {
            get {
                return this.sqlEventField;
            }
            set {
                this.sqlEventField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class nodesTypeNode {
        
        private string levelField;
        
        private string labelField;
        
        private string hoverHelpField;
        
        private string popupHelpField;
        
        private string dynamicPanelIDField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
        
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public string hoverHelp {
            get {
                return this.hoverHelpField;
            }
            set {
                this.hoverHelpField = value;
            }
        }
        
        public string popupHelp {
            get {
                return this.popupHelpField;
            }
            set {
                this.popupHelpField = value;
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
        
        public event System.EventHandler TextChanged;

        protected bool _selected;
        
        protected bool _collapsed;

        private object _treeNode;

        private object _tag;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string Text {
            get {
                return label;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Selected {
            get {
                return _selected;
            }
            set {
                _selected = value;
                OnTextChanged();
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Collapsed {
            get {
                return _collapsed;
            }
            set {
                _collapsed = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public object TreeNode {
            get {
                return _treeNode;
            }
            set {
                _treeNode = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public object Tag {
            get {
                return _tag;
            }
            set {
                _tag = value;
            }
        }

        private void OnTextChanged() {
            if (TextChanged != null) {
                TextChanged.Invoke(this, System.EventArgs.Empty);
            }
        }
    }
    
    [System.Xml.Serialization.XmlType(Namespace="OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class criteriaTreeType : OmniSearchControlItem {
        
        private treesType treesField;
        
        public treesType trees {
            get {
                return this.treesField;
            }
            set {
                this.treesField = value;
            }
        }
        
        protected IOmniSearchCriteriaTree _view;
        
        public override object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control) {
            if (string.IsNullOrEmpty(control.targetPanelID)) {
                throw new System.Exception("No target panel in the criteriaTree");
            }
            if (trees.tree.nodes == null) {
                throw new System.Exception("No nodes in the tree");
            }
            if (_view == null) {
                _view = compositeData.View.CreateCriteriaTree(this);
            }
            return _view.CreateRuntimeControl(compositeData, panel, control);
        }
        
        public override void EditRuntimeControl(OmniSearchData compositeData) {
            if (_view != null) {
                _view.EditRuntimeControl(compositeData);
            }
        }

        public override void ResetSearch() {
            base.ResetSearch();
            for (int i = 0; i < trees.tree.nodes.Length; i++) {
                nodesTypeNode node = trees.tree.nodes[i];
                if (node.Selected) {
                    node.Selected = false;
                }

            }
        }

        public override void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control) {
            if (e.CountChanged) {
                for (int i = 0; i < trees.tree.nodes.Length; i++) {
                    nodesTypeNode node = trees.tree.nodes[i];
                    if (node.dynamicPanelID != null && node.Selected && e.CompositeData.FindPanel(node.dynamicPanelID, false) == null) {
                        node.Selected = false;
                    }
                }
            }
        }
        
        public override void UnloadControl() {
            foreach (nodesTypeNode node in trees.tree.nodes) {
                node.TreeNode = null;
            }
        }
    }
}

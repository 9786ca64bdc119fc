namespace Welnetix.OmniSearch.Configuration {
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class globalType {
        
        private globalTypeOption[] optionsField;
        
        private bool tracingField;
        
        private bool tracingFieldSpecified;
        
        private bool debugField;
        
        private bool debugFieldSpecified;
        
        private string debugFilenameField;
        
        private bool debugOutputField;
        
        private bool debugOutputFieldSpecified;
        
        private string defaultSampledSearchCountField;
        
        private string scratchPadField;
        
        private globalTypeLine[] historyField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("option", IsNullable=false)]
        public globalTypeOption[] options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
        
        public bool tracing {
            get {
                return this.tracingField;
            }
            set {
                this.tracingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tracingSpecified {
            get {
                return this.tracingFieldSpecified;
            }
            set {
                this.tracingFieldSpecified = value;
            }
        }
        
        public bool debug {
            get {
                return this.debugField;
            }
            set {
                this.debugField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool debugSpecified {
            get {
                return this.debugFieldSpecified;
            }
            set {
                this.debugFieldSpecified = value;
            }
        }
        
        public string debugFilename {
            get {
                return this.debugFilenameField;
            }
            set {
                this.debugFilenameField = value;
            }
        }
        
        public bool debugOutput {
            get {
                return this.debugOutputField;
            }
            set {
                this.debugOutputField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool debugOutputSpecified {
            get {
                return this.debugOutputFieldSpecified;
            }
            set {
                this.debugOutputFieldSpecified = value;
            }
        }
        
        public string defaultSampledSearchCount {
            get {
                return this.defaultSampledSearchCountField;
            }
            set {
                this.defaultSampledSearchCountField = value;
            }
        }
        
        public string scratchPad {
            get {
                return this.scratchPadField;
            }
            set {
                this.scratchPadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("line", IsNullable=false)]
        public globalTypeLine[] history {
            get {
                return this.historyField;
            }
            set {
                this.historyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class globalTypeOption {
        
        private string nameField;
        
        private string valueField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class sqlType : OmniSearchControlItem {
        
        private string stmtField;
        
        protected IOmniSearchSql _view;
        
        public string stmt {
            get {
                return this.stmtField;
            }
            set {
                this.stmtField = value;
            }
        }
        
        public IOmniSearchSql View {
            get {
                return this._view;
            }
        }
        
        public override object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control) {
            if (this._view == null) {
                this._view = compositeData.View.CreateSql(this);
            }
            return this._view.CreateRuntimeControl(compositeData, panel, control);
        }
        
        public void UpdateResultView() {
            if (this._view != null) {
                this._view.UpdateResultView();
            }
        }
        
        public override void UnloadControl() {
            if (this._view != null) {
                this._view.UnloadControl();
            }
        }
        
        public void DisplayProgress(int line, string msg, bool append) {
            if (this._view != null) {
                this._view.DisplayProgress(line, msg, append);
            }
        }
        
        public string DisplayTimer(bool visible) {
            if (this._view == null) {
                return string.Empty;
            }
            return this._view.DisplayTimer(visible);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class planType : OmniSearchControlItem {
        
        private bool cumulativeField;
        
        private bool cumulativeFieldSpecified;
        
        public bool cumulative {
            get {
                return this.cumulativeField;
            }
            set {
                this.cumulativeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cumulativeSpecified {
            get {
                return this.cumulativeFieldSpecified;
            }
            set {
                this.cumulativeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IOmniSearchPlan View {
            get;
            private set;
        }
        
        public override object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control) {
            if (this.View == null) {
                this.View = compositeData.View.CreatePlan(this);
            }
            return this.View.CreateRuntimeControl(compositeData, panel, control);
        }
        
        public override void PreRenderControl(OmniSearchEventArgs e, controlsTypeControl control) {
            if (this.View != null) {
                this.View.PreRenderControl(e, control);
            }
        }
        
        public override void UnloadControl() {
            if (this.View != null) {
                this.View.UnloadControl();
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class progressType : OmniSearchControlItem {
        
        private string textField;
        
        private string imageField;
        
        private int delayField;
        
        private bool delayFieldSpecified;
        
        protected IOmniSearchProgress _view;
        
        public string text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        public string image {
            get {
                return this.imageField;
            }
            set {
                this.imageField = value;
            }
        }
        
        public int delay {
            get {
                return this.delayField;
            }
            set {
                this.delayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool delaySpecified {
            get {
                return this.delayFieldSpecified;
            }
            set {
                this.delayFieldSpecified = value;
            }
        }
        
        public override object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control) {
            if (this._view == null) {
                this._view = compositeData.View.CreateProgress(this);
            }
            return this._view.CreateRuntimeControl(compositeData, panel, control);
        }
        
        public override void UnloadControl() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class traceType : OmniSearchControlItem {
        
        private traceTypeType traceType1Field;
        
        private bool cumulativeField;
        
        private bool cumulativeFieldSpecified;
        
        protected IOmniSearchTrace _view;
        
        [System.Xml.Serialization.XmlElementAttribute("traceType")]
        public traceTypeType traceType1 {
            get {
                return this.traceType1Field;
            }
            set {
                this.traceType1Field = value;
            }
        }
        
        public bool cumulative {
            get {
                return this.cumulativeField;
            }
            set {
                this.cumulativeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cumulativeSpecified {
            get {
                return this.cumulativeFieldSpecified;
            }
            set {
                this.cumulativeFieldSpecified = value;
            }
        }
        
        public override object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control) {
            compositeData.Trace.Initialize();
            if (this._view == null) {
                this._view = compositeData.View.CreateTrace(this);
            }
            return this._view.CreateRuntimeControl(compositeData, panel, control);
        }
        
        public override void PreRenderControl(OmniSearchEventArgs e, controlsTypeControl control) {
            if (this._view != null) {
                this._view.PreRenderControl(e, control);
            }
        }
        
        public override void UnloadControl() {
            if (this._view != null) {
                this._view.UnloadControl();
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class countResultSetType {
        
        private labelType[] labelField;
        
        private countDisplayType displayField;
        
        private bool displayFieldSpecified;
        
        private countFormatType formatField;
        
        private bool formatFieldSpecified;
        
        private string exportPanelIDField;
        
        [System.Xml.Serialization.XmlElementAttribute("label")]
        public labelType[] label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public countDisplayType display {
            get {
                return this.displayField;
            }
            set {
                this.displayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displaySpecified {
            get {
                return this.displayFieldSpecified;
            }
            set {
                this.displayFieldSpecified = value;
            }
        }
        
        public countFormatType format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool formatSpecified {
            get {
                return this.formatFieldSpecified;
            }
            set {
                this.formatFieldSpecified = value;
            }
        }
        
        public string exportPanelID {
            get {
                return this.exportPanelIDField;
            }
            set {
                this.exportPanelIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class labelType {
        
        private string textField;
        
        private locationType locationField;
        
        private bool locationFieldSpecified;
        
        private alignmentType alignmentField;
        
        private bool alignmentFieldSpecified;
        
        private int widthField;
        
        private bool widthFieldSpecified;
        
        public string text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        public locationType location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool locationSpecified {
            get {
                return this.locationFieldSpecified;
            }
            set {
                this.locationFieldSpecified = value;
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class exportResultSetType {
        
        private string sqlField;
        
        private bool exportButtonField;
        
        private bool exportButtonFieldSpecified;
        
        private string defaultFilenameField;
        
        private string defaultFileOptionsField;
        
        private bool filenameBrowserField;
        
        private bool filenameBrowserFieldSpecified;
        
        private bool fileOptionsControlField;
        
        private bool fileOptionsControlFieldSpecified;
        
        private exportIfExistsType ifExistsField;
        
        private bool ifExistsFieldSpecified;
        
        public string sql {
            get {
                return this.sqlField;
            }
            set {
                this.sqlField = value;
            }
        }
        
        public bool exportButton {
            get {
                return this.exportButtonField;
            }
            set {
                this.exportButtonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool exportButtonSpecified {
            get {
                return this.exportButtonFieldSpecified;
            }
            set {
                this.exportButtonFieldSpecified = value;
            }
        }
        
        public string defaultFilename {
            get {
                return this.defaultFilenameField;
            }
            set {
                this.defaultFilenameField = value;
            }
        }
        
        public string defaultFileOptions {
            get {
                return this.defaultFileOptionsField;
            }
            set {
                this.defaultFileOptionsField = value;
            }
        }
        
        public bool filenameBrowser {
            get {
                return this.filenameBrowserField;
            }
            set {
                this.filenameBrowserField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool filenameBrowserSpecified {
            get {
                return this.filenameBrowserFieldSpecified;
            }
            set {
                this.filenameBrowserFieldSpecified = value;
            }
        }
        
        public bool fileOptionsControl {
            get {
                return this.fileOptionsControlField;
            }
            set {
                this.fileOptionsControlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fileOptionsControlSpecified {
            get {
                return this.fileOptionsControlFieldSpecified;
            }
            set {
                this.fileOptionsControlFieldSpecified = value;
            }
        }
        
        public exportIfExistsType ifExists {
            get {
                return this.ifExistsField;
            }
            set {
                this.ifExistsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ifExistsSpecified {
            get {
                return this.ifExistsFieldSpecified;
            }
            set {
                this.ifExistsFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class crosstabResultSetType {
        
        private string sqlField;
        
        private string xAxisField;
        
        private string yAxisField;
        
        private string metricsField;
        
        private string rowsPerPageField;
        
        private bool nextButtonField;
        
        private bool nextButtonFieldSpecified;
        
        private bool prevButtonField;
        
        private bool prevButtonFieldSpecified;
        
        private bool firstButtonField;
        
        private bool firstButtonFieldSpecified;
        
        private bool lastButtonField;
        
        private bool lastButtonFieldSpecified;
        
        private string exportPanelIDField;
        
        public string sql {
            get {
                return this.sqlField;
            }
            set {
                this.sqlField = value;
            }
        }
        
        public string xAxis {
            get {
                return this.xAxisField;
            }
            set {
                this.xAxisField = value;
            }
        }
        
        public string yAxis {
            get {
                return this.yAxisField;
            }
            set {
                this.yAxisField = value;
            }
        }
        
        public string metrics {
            get {
                return this.metricsField;
            }
            set {
                this.metricsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string rowsPerPage {
            get {
                return this.rowsPerPageField;
            }
            set {
                this.rowsPerPageField = value;
            }
        }
        
        public bool nextButton {
            get {
                return this.nextButtonField;
            }
            set {
                this.nextButtonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nextButtonSpecified {
            get {
                return this.nextButtonFieldSpecified;
            }
            set {
                this.nextButtonFieldSpecified = value;
            }
        }
        
        public bool prevButton {
            get {
                return this.prevButtonField;
            }
            set {
                this.prevButtonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool prevButtonSpecified {
            get {
                return this.prevButtonFieldSpecified;
            }
            set {
                this.prevButtonFieldSpecified = value;
            }
        }
        
        public bool firstButton {
            get {
                return this.firstButtonField;
            }
            set {
                this.firstButtonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool firstButtonSpecified {
            get {
                return this.firstButtonFieldSpecified;
            }
            set {
                this.firstButtonFieldSpecified = value;
            }
        }
        
        public bool lastButton {
            get {
                return this.lastButtonField;
            }
            set {
                this.lastButtonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lastButtonSpecified {
            get {
                return this.lastButtonFieldSpecified;
            }
            set {
                this.lastButtonFieldSpecified = value;
            }
        }
        
        public string exportPanelID {
            get {
                return this.exportPanelIDField;
            }
            set {
                this.exportPanelIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class calendarType {
        
        private string tblNameField;
        
        private string colNameField;
        
        private calendarTypeSelection selectionField;
        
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
        
        public calendarTypeSelection selection {
            get {
                return this.selectionField;
            }
            set {
                this.selectionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class calendarTypeSelection {
        
        private System.DateTime valueField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}

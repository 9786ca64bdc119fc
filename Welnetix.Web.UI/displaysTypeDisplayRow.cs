namespace Welnetix.Web.UI {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class displaysTypeDisplayRow {
        
        private string cssClassField;
        
        private displaysTypeDisplayRowColumn[] columnField;
        
        /// <remarks/>
        public string cssClass {
            get {
                return this.cssClassField;
            }
            set {
                this.cssClassField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("column")]
        public displaysTypeDisplayRowColumn[] column {
            get {
                return this.columnField;
            }
            set {
                this.columnField = value;
            }
        }
    }
}

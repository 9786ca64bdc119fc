namespace Welnetix.Web.UI {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class displaysTypeDisplayRowColumn {
        
        private string cssClassField;
        
        private string panelIDField;
        
        private int spanField;

        private bool spanFieldSpecified;
        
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
        public string panelID {
            get {
                return this.panelIDField;
            }
            set {
                this.panelIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int span {
            get {
                return this.spanField;
            }
            set {
                this.spanField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool spanSpecified {
            get {
                return this.spanFieldSpecified;
            }
            set {
                this.spanFieldSpecified = value;
            }
        }
    }
}

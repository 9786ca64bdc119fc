namespace Welnetix.Web.UI {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class treesType {
        
        private initialViewType initialViewField;
        
        private bool initialViewFieldSpecified;
        
        private treesTypeTree[] treeField;
        
        /// <remarks/>
        public initialViewType initialView {
            get {
                return this.initialViewField;
            }
            set {
                this.initialViewField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool initialViewSpecified {
            get {
                return this.initialViewFieldSpecified;
            }
            set {
                this.initialViewFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tree")]
        public treesTypeTree[] tree {
            get {
                return this.treeField;
            }
            set {
                this.treeField = value;
            }
        }
    }
}

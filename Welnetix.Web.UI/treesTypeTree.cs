namespace Welnetix.Web.UI {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class treesTypeTree {
        
        private contentType contentField;
        
        private eventsType eventsField;
        
        private bool requiredField;
        
        private bool requiredFieldSpecified;
        
        private string collapseImageField;
        
        private string expandImageField;
        
        private string noExpandImageField;
        
        private nodesTypeNode[] nodesField;
        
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
        public bool required {
            get {
                return this.requiredField;
            }
            set {
                this.requiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool requiredSpecified {
            get {
                return this.requiredFieldSpecified;
            }
            set {
                this.requiredFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string collapseImage {
            get {
                return this.collapseImageField;
            }
            set {
                this.collapseImageField = value;
            }
        }
        
        /// <remarks/>
        public string expandImage {
            get {
                return this.expandImageField;
            }
            set {
                this.expandImageField = value;
            }
        }
        
        /// <remarks/>
        public string noExpandImage {
            get {
                return this.noExpandImageField;
            }
            set {
                this.noExpandImageField = value;
            }
        }
        
        /// <remarks/>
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
}

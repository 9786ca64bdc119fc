namespace Welnetix.Web.UI {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class connectionsTypeConnection {
        
        private string connectionIDField;
        
        private datasourceTypeType datasourceTypeField;
        
        private string datasourceNameField;
        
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
        public datasourceTypeType datasourceType {
            get {
                return this.datasourceTypeField;
            }
            set {
                this.datasourceTypeField = value;
            }
        }
        
        /// <remarks/>
        public string datasourceName {
            get {
                return this.datasourceNameField;
            }
            set {
                this.datasourceNameField = value;
            }
        }
    }
}

namespace Welnetix.Web.UI {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class eventsTypeExit {
        
        private sqlEventType sqlEventField;
        
        /// <remarks/>
        public sqlEventType sqlEvent {
            get {
                return this.sqlEventField;
            }
            set {
                this.sqlEventField = value;
            }
        }
    }
}

namespace Welnetix.Web.UI {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class eventsType {
        
        private eventsTypeEntrance entranceField;
        
        private eventsTypeExit exitField;
        
        /// <remarks/>
        public eventsTypeEntrance entrance {
            get {
                return this.entranceField;
            }
            set {
                this.entranceField = value;
            }
        }
        
        /// <remarks/>
        public eventsTypeExit exit {
            get {
                return this.exitField;
            }
            set {
                this.exitField = value;
            }
        }
    }
}

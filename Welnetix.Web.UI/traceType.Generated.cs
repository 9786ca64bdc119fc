namespace Welnetix.Web.UI {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="OmniSearch")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class traceType : OmniSearchBaseControl
    {
        
        private traceTypeType traceType1Field;
        
        private bool cumulativeField;

        private bool cumulativeFieldSpecified;
        
        [XmlElementAttribute("traceType")]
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
        
        [XmlIgnoreAttribute()]
        public bool cumulativeSpecified {
            get {
                return this.cumulativeFieldSpecified;
            }
            set {
                this.cumulativeFieldSpecified = value;
            }
        }
    }
}

namespace Welnetix.Web.UI {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class globalType {
        private bool tracingField;

        private bool tracingFieldSpecified;

        private string debugField;

        private string defaultSampledSearchCountField;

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

        public string debug {
            get {
                return this.debugField;
            }
            set {
                this.debugField = value;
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
    }
}

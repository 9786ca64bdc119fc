namespace Welnetix.Web.UI {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class samplingType {
        
        private bool topField;
        
        private bool topFieldSpecified;
        
        private bool skipField;
        
        private bool skipFieldSpecified;
        
        private bool randomField;
        
        private bool randomFieldSpecified;
        
        private bool everyField;
        
        private bool everyFieldSpecified;
        
        private samplingTypeSample[] samplesField;
        
        private samplingTypeSelection selectionField;
        
        /// <remarks/>
        public bool top {
            get {
                return this.topField;
            }
            set {
                this.topField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool topSpecified {
            get {
                return this.topFieldSpecified;
            }
            set {
                this.topFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool skip {
            get {
                return this.skipField;
            }
            set {
                this.skipField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool skipSpecified {
            get {
                return this.skipFieldSpecified;
            }
            set {
                this.skipFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool random {
            get {
                return this.randomField;
            }
            set {
                this.randomField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool randomSpecified {
            get {
                return this.randomFieldSpecified;
            }
            set {
                this.randomFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool every {
            get {
                return this.everyField;
            }
            set {
                this.everyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool everySpecified {
            get {
                return this.everyFieldSpecified;
            }
            set {
                this.everyFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("sample", IsNullable=false)]
        public samplingTypeSample[] samples {
            get {
                return this.samplesField;
            }
            set {
                this.samplesField = value;
            }
        }
        
        /// <remarks/>
        public samplingTypeSelection selection {
            get {
                return this.selectionField;
            }
            set {
                this.selectionField = value;
            }
        }
    }
}

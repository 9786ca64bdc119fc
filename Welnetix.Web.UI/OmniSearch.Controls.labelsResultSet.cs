namespace Welnetix.Web.UI {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class labelsResultSetType {

        private contentType contentField;

        private ICDATAType sqlField;

        private object[] linesField;

        private bool nextButtonField;

        private bool nextButtonFieldSpecified;

        private bool prevButtonField;

        private bool prevButtonFieldSpecified;

        private bool firstButtonField;

        private bool firstButtonFieldSpecified;

        private bool lastButtonField;

        private bool lastButtonFieldSpecified;

        private string exportPanelIDField;

        private formFormatType formatField;

        private bool formatFieldSpecified;

        public contentType content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }

        public ICDATAType sql {
            get {
                return this.sqlField;
            }
            set {
                this.sqlField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("line", IsNullable=false)]
        public object[] lines {
            get {
                return this.linesField;
            }
            set {
                this.linesField = value;
            }
        }

        public bool nextButton {
            get {
                return this.nextButtonField;
            }
            set {
                this.nextButtonField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nextButtonSpecified {
            get {
                return this.nextButtonFieldSpecified;
            }
            set {
                this.nextButtonFieldSpecified = value;
            }
        }

        public bool prevButton {
            get {
                return this.prevButtonField;
            }
            set {
                this.prevButtonField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool prevButtonSpecified {
            get {
                return this.prevButtonFieldSpecified;
            }
            set {
                this.prevButtonFieldSpecified = value;
            }
        }

        public bool firstButton {
            get {
                return this.firstButtonField;
            }
            set {
                this.firstButtonField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool firstButtonSpecified {
            get {
                return this.firstButtonFieldSpecified;
            }
            set {
                this.firstButtonFieldSpecified = value;
            }
        }

        public bool lastButton {
            get {
                return this.lastButtonField;
            }
            set {
                this.lastButtonField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lastButtonSpecified {
            get {
                return this.lastButtonFieldSpecified;
            }
            set {
                this.lastButtonFieldSpecified = value;
            }
        }

        public string exportPanelID {
            get {
                return this.exportPanelIDField;
            }
            set {
                this.exportPanelIDField = value;
            }
        }

        public formFormatType format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool formatSpecified {
            get {
                return this.formatFieldSpecified;
            }
            set {
                this.formatFieldSpecified = value;
            }
        }
    }
}

namespace Welnetix.Web.UI {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class crosstabResultSetType {

        private contentType contentField;

        private ICDATAType sqlField;

        private string xAxisField;

        private string yAxisField;

        private string metricsField;

        private string rowsPerPageField;

        private bool nextButtonField;

        private bool nextButtonFieldSpecified;

        private bool prevButtonField;

        private bool prevButtonFieldSpecified;

        private bool firstButtonField;

        private bool firstButtonFieldSpecified;

        private bool lastButtonField;

        private bool lastButtonFieldSpecified;

        private string exportPanelIDField;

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

        public string xAxis {
            get {
                return this.xAxisField;
            }
            set {
                this.xAxisField = value;
            }
        }

        public string yAxis {
            get {
                return this.yAxisField;
            }
            set {
                this.yAxisField = value;
            }
        }

        public string metrics {
            get {
                return this.metricsField;
            }
            set {
                this.metricsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string rowsPerPage {
            get {
                return this.rowsPerPageField;
            }
            set {
                this.rowsPerPageField = value;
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
    }

}

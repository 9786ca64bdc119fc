namespace Welnetix.Web.UI {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class countResultSetType : OmniSearchBaseControl {

        private labelType[] labelField;

        private countDisplayType displayField;

        private bool displayFieldSpecified;

        private countFormatType formatField;

        private bool formatFieldSpecified;

        private string exportPanelIDField;

        [System.NonSerialized]
        private System.Web.UI.WebControls.Label _content;

        [System.Xml.Serialization.XmlElementAttribute("label")]
        public labelType[] label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }

        public countDisplayType display {
            get {
                return this.displayField;
            }
            set {
                this.displayField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displaySpecified {
            get {
                return this.displayFieldSpecified;
            }
            set {
                this.displayFieldSpecified = value;
            }
        }

        public countFormatType format {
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

        public string exportPanelID {
            get {
                return this.exportPanelIDField;
            }
            set {
                this.exportPanelIDField = value;
            }
        }

        public override System.Web.UI.Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control) {
            _content = new System.Web.UI.WebControls.Label();
            _content.ID = GetUniqueID(compositeData);
            if (this.label != null) {
                return CreateLabels(this.label, this._content);
            }
            return _content;
        }
        public override void PerformPostEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control) {
            this._content.Text = e.CompositeData.RowCount.ToString("N0");
        }
    }
}

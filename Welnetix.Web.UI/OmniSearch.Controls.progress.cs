namespace Welnetix.Web.UI {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class progressType : OmniSearchBaseControl {

        private ICDATAType textField;

        private string imageField;

        private int delayField;

        private bool delayFieldSpecified;

        [System.NonSerialized]
        private ProgressTemplate _template;

        public ICDATAType text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }

        public string image {
            get {
                return this.imageField;
            }
            set {
                this.imageField = value;
            }
        }

        public int delay {
            get {
                return this.delayField;
            }
            set {
                this.delayField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool delaySpecified {
            get {
                return this.delayFieldSpecified;
            }
            set {
                this.delayFieldSpecified = value;
            }
        }

        public override System.Web.UI.Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control) {
            System.Web.UI.UpdateProgress progress = new System.Web.UI.UpdateProgress();
            progress.ID = GetUniqueID(compositeData);
            if (this._template == null) {
                this._template = new ProgressTemplate(this.text.Text, (this.image == null) ? compositeData.DefaultProgressImage : this.image);
            }
            progress.ProgressTemplate = _template;
            if (this.delaySpecified) {
                progress.DisplayAfter = this.delay;
            }
            progress.DynamicLayout = false;
            return progress;
        }
    }
}

using System.ComponentModel;
using System.Xml.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.CodeDom.Compiler;

namespace Welnetix.Web.UI {
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="OmniSearch")]
    public class clockType : OmniSearchBaseControl {
        
        [System.NonSerializedAttribute()]
        private System.Web.UI.LiteralControl _content;

        private clockTypeType clockType1Field;
        private bool cumulativeField;
        private bool cumulativeFieldSpecified;
        private labelType[] labelField;
        private valueDisplayType displayField;
        private bool displayFieldSpecified;

        [XmlElementAttribute("clockType")]
        public clockTypeType clockType1 {
            get {
                return this.clockType1Field;
            }
            set {
                this.clockType1Field = value;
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
        
        [XmlElementAttribute("label")]
        public labelType[] label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public valueDisplayType display {
            get {
                return this.displayField;
            }
            set {
                this.displayField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool displaySpecified {
            get {
                return this.displayFieldSpecified;
            }
            set {
                this.displayFieldSpecified = value;
            }
        }

        public override Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            this._content = new LiteralControl();
            
            this._content.ID = GetUniqueID(compositeData);
            compositeData.AddReplacementText(this._content);

            switch (this.clockType1) {
                case clockTypeType.ODBC:
                    this._content.Text = this.cumulative ? OmniSearchData.TOKEN_CUMULATIVE_ODBC_TIME : OmniSearchData.TOKEN_ODBC_TIME;
                    break;

                case clockTypeType.OMNISEARCH:
                    this._content.Text = this.cumulative ? OmniSearchData.TOKEN_CUMULATIVE_OMNISEARCH_TIME : OmniSearchData.TOKEN_OMNISEARCH_TIME;
                    break;

                case clockTypeType.TOTAL:
                    this._content.Text = this.cumulative ? OmniSearchData.TOKEN_CUMULATIVE_TOTAL_TIME : OmniSearchData.TOKEN_TOTAL_TIME;
                    break;
            }

            if (this.label != null) return CreateLabels(this.label, this._content);

            return this._content;
        }
        
    }
}

using System;
using System.Web.UI;

namespace Welnetix.Web.UI {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class exportResultSetType : OmniSearchBaseControl {

        protected OmniSearchExportAttribute _exportAttr;

        [System.NonSerializedAttribute()]
        private System.Web.UI.WebControls.Label _message;
        private string _connectionID;

        private ICDATAType sqlField;
        private bool exportButtonField;
        private bool exportButtonFieldSpecified;
        private string defaultFilenameField;
        private string defaultFileOptionsField;
        private bool filenameBrowserField;
        private bool filenameBrowserFieldSpecified;
        private bool fileOptionsControlField;
        private bool fileOptionsControlFieldSpecified;
        private exportIfExistsType ifExistsField;
        private bool ifExistsFieldSpecified;

        public OmniSearchExportAttribute ExportAttribute { get { return this._exportAttr; } }

        public override Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            Control retControl = new Control();

            if (this.exportButton == true) {

                System.Web.UI.WebControls.Button button = new System.Web.UI.WebControls.Button();
                button.ID = this.GetUniqueID(compositeData);
                button.Text = "Export";

                OmniSearchEvent omniSearchEvent = new OmniSearchEvent(this.OnExportClicked, compositeData, EventType.ExportSearchCalled);
                button.Click += new EventHandler(omniSearchEvent.DoEvent);

                retControl.Controls.Add(button);

                this._message = new System.Web.UI.WebControls.Label();
                this._message.Visible = false;
                retControl.Controls.Add(this._message);
            }

            this._connectionID = control.connectionID;

            this._exportAttr = new OmniSearchExportAttribute(this.sql.Text, compositeData.Criteria, defaultFilename, defaultFileOptions, this.ifExists == exportIfExistsType.OVERWRITE, this._connectionID);

            return retControl;
        }

        public override void PerformPostEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
        {
            if (this._message != null) this._message.Visible = false;
        }

        private void OnExportClicked(object sender, OmniSearchEventArgs e)
        {
            this._exportAttr.CompositeData = e.CompositeData;   // translates a "~/..." file name
            long rows = this._exportAttr.Export(e.CompositeData);
            e.CompositeData.PreRenderCompositeControls();   // completes the event first: its PerformPostEventCompleted hides the message
            this._message.Text = String.Format("{0} rows has been exported", rows);
            this._message.Visible = true;
        }

        public ICDATAType sql {
            get {
                return this.sqlField;
            }
            set {
                this.sqlField = value;
            }
        }

        public bool exportButton {
            get {
                return this.exportButtonField;
            }
            set {
                this.exportButtonField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool exportButtonSpecified {
            get {
                return this.exportButtonFieldSpecified;
            }
            set {
                this.exportButtonFieldSpecified = value;
            }
        }

        public string defaultFilename {
            get {
                return this.defaultFilenameField;
            }
            set {
                this.defaultFilenameField = value;
            }
        }

        public string defaultFileOptions {
            get {
                return this.defaultFileOptionsField;
            }
            set {
                this.defaultFileOptionsField = value;
            }
        }

        public bool filenameBrowser {
            get {
                return this.filenameBrowserField;
            }
            set {
                this.filenameBrowserField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool filenameBrowserSpecified {
            get {
                return this.filenameBrowserFieldSpecified;
            }
            set {
                this.filenameBrowserFieldSpecified = value;
            }
        }

        public bool fileOptionsControl {
            get {
                return this.fileOptionsControlField;
            }
            set {
                this.fileOptionsControlField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fileOptionsControlSpecified {
            get {
                return this.fileOptionsControlFieldSpecified;
            }
            set {
                this.fileOptionsControlFieldSpecified = value;
            }
        }

        public exportIfExistsType ifExists {
            get {
                return this.ifExistsField;
            }
            set {
                this.ifExistsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ifExistsSpecified {
            get {
                return this.ifExistsFieldSpecified;
            }
            set {
                this.ifExistsFieldSpecified = value;
            }
        }

    }
}

namespace Welnetix.Web.UI {
    using System.Xml.Serialization;
    using System;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class searchType : OmniSearchBaseControl {
        
        private string directoryField;
        
        private bool allowNewField;
        
        private bool allowNewFieldSpecified;
        
        private bool allowSaveField;
        
        private bool allowSaveFieldSpecified;
        
        private bool allowViewField;
        
        private bool allowViewFieldSpecified;
        
        private bool allowModifyField;
        
        private bool allowModifyFieldSpecified;
        
        /// <remarks/>
        public string directory {
            get {
                return this.directoryField;
            }
            set {
                this.directoryField = value;
            }
        }
        
        /// <remarks/>
        public bool allowNew {
            get {
                return this.allowNewField;
            }
            set {
                this.allowNewField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowNewSpecified {
            get {
                return this.allowNewFieldSpecified;
            }
            set {
                this.allowNewFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool allowSave {
            get {
                return this.allowSaveField;
            }
            set {
                this.allowSaveField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowSaveSpecified {
            get {
                return this.allowSaveFieldSpecified;
            }
            set {
                this.allowSaveFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool allowView {
            get {
                return this.allowViewField;
            }
            set {
                this.allowViewField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowViewSpecified {
            get {
                return this.allowViewFieldSpecified;
            }
            set {
                this.allowViewFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool allowModify {
            get {
                return this.allowModifyField;
            }
            set {
                this.allowModifyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowModifySpecified {
            get {
                return this.allowModifyFieldSpecified;
            }
            set {
                this.allowModifyFieldSpecified = value;
            }
        }

        protected String _nameID;
        protected String _overwriteID;
        protected String _btnOKID;
        protected String _btnCancelID;

        protected OmniSearchLink _newLink = new OmniSearchLink();
        protected OmniSearchLink _saveLink = new OmniSearchLink();
        protected OmniSearchLink _viewLink = new OmniSearchLink();
        protected OmniSearchLink _modifyLink = new OmniSearchLink();

        [System.NonSerializedAttribute()]
        private TextBox _name;
        [System.NonSerializedAttribute()]
        private CheckBox _overwrite;
        
        [System.NonSerializedAttribute()]
        private Control _content;
        private activeLinkType _activeLink;
        private enum activeLinkType { NONE, SAVE_SEARCH, VIEW_SEARCH, MODIFY_SEARCH};

        public override Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control) {
            _content = new Control();
            CreateLinks(compositeData);
            if (_activeLink != activeLinkType.NONE) CreatePrompt(compositeData);
            return _content;
        }

        private void OnNewSearchClicked(Object sender, OmniSearchEventArgs e) {
            e.CompositeData.ResetSearch();
        }

        private void OnSaveSearchClicked(Object sender, OmniSearchEventArgs e) {
            _newLink.Enabled = _saveLink.Enabled = _viewLink.Enabled = _modifyLink.Enabled = false;
            _activeLink = activeLinkType.SAVE_SEARCH;
            CreatePrompt(e.CompositeData);
        }

        private void OnViewSearchClicked(Object sender, OmniSearchEventArgs e) {
            _newLink.Enabled = _saveLink.Enabled = _viewLink.Enabled = _modifyLink.Enabled = false;
            _activeLink = activeLinkType.VIEW_SEARCH;
            CreatePrompt(e.CompositeData);
        }

        private void OnModifySearchClicked(Object sender, OmniSearchEventArgs e) {
            _newLink.Enabled = _saveLink.Enabled = _viewLink.Enabled = _modifyLink.Enabled = false;
            _activeLink = activeLinkType.MODIFY_SEARCH;
            CreatePrompt(e.CompositeData);
        }

        private void OnButtonOKClicked(Object sender, OmniSearchEventArgs e) {
            if (String.Compare(_name.Text, "") == 0) { 
                // Do not allow empty file names
                return;
            } else if (_name.Text.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0 || _name.Text.IndexOf('\\') >= 0) {
                // Names must refer to a single file (within the directory, where one is given)
                return;
            } else {
                // If directory is specified, use the directory with the name to form the file name
                String fileName = (directory == null) ? _name.Text : String.Format("{0}/{1}.xml", e.CompositeData.TranslatePath(directory), _name.Text);
                switch (_activeLink) {
                    case activeLinkType.SAVE_SEARCH:
                        e.CompositeData.SaveSearch(fileName, _overwrite.Checked);
                        break;
                    case activeLinkType.VIEW_SEARCH:
                        e.CompositeData.ReadSearch(fileName, true);
                        break;
                    case activeLinkType.MODIFY_SEARCH:
                        e.CompositeData.ReadSearch(fileName, false);
                        break;
                }
            }
            OnButtonCancelClicked(sender, e);
        }

        private void OnButtonCancelClicked(Object sender, OmniSearchEventArgs e) {
            _newLink.Enabled = _saveLink.Enabled = _viewLink.Enabled = _modifyLink.Enabled = true;
            _activeLink = activeLinkType.NONE;
            _content.Controls.Clear();
            CreateLinks(e.CompositeData);
        }

        private void CreateLinks(OmniSearchData compositeData) {
            LinkButton link;
            if (allowNewSpecified && allowNew) {
                _content.Controls.Add(link = _newLink.Create(compositeData, "New Search", new OmniSearchDelegate(OnNewSearchClicked)));
                link.Enabled = (_activeLink == activeLinkType.NONE);
            }
            if (allowSaveSpecified && allowSave) {
                _content.Controls.Add(link = _saveLink.Create(compositeData, "Save Search", new OmniSearchDelegate(OnSaveSearchClicked)));
                link.Enabled = (_activeLink == activeLinkType.NONE);
            }
            if (allowViewSpecified && allowView) {
                _content.Controls.Add(link = _viewLink.Create(compositeData, "View Search", new OmniSearchDelegate(OnViewSearchClicked)));
                link.Enabled = (_activeLink == activeLinkType.NONE);
            }
            if (allowModifySpecified && allowModify) {
                _content.Controls.Add(link = _modifyLink.Create(compositeData, "Modify Search", new OmniSearchDelegate(OnModifySearchClicked)));
                link.Enabled = (_activeLink == activeLinkType.NONE);
            }
        }

        private void CreatePrompt(OmniSearchData compositeData) {
            _content.Controls.Add(new LiteralControl("<br>"));
            Literal prompt = new Literal();
            _content.Controls.Add(prompt);
            prompt.Text = "Search Name: ";
            _name = new TextBox();
            if (_nameID == null) _nameID = compositeData.UniqueControlID;
            _name.ID = _nameID;
            _content.Controls.Add(_name);
            Button btnOK = new Button();
            if (_btnOKID == null) _btnOKID = compositeData.UniqueControlID;
            btnOK.ID = _btnOKID;
            btnOK.Click += new EventHandler(new OmniSearchEvent(new OmniSearchDelegate(OnButtonOKClicked), compositeData, EventType.ButtonClicked).DoEvent);
            _content.Controls.Add(btnOK);
            Button btnCancel = new Button();
            if (_btnCancelID == null) _btnCancelID = compositeData.UniqueControlID;
            btnCancel.ID = _btnCancelID;
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(new OmniSearchEvent(new OmniSearchDelegate(OnButtonCancelClicked), compositeData, EventType.ButtonClicked).DoEvent);
            _content.Controls.Add(btnCancel);
            switch (_activeLink) {
                case activeLinkType.SAVE_SEARCH:
                    btnOK.Text = "Save";
                    _overwrite = new CheckBox();
                    if (_overwriteID == null) _overwriteID = compositeData.UniqueControlID;
                    _overwrite.ID = _overwriteID;
                    _overwrite.Text = "Overwrite File";
                    _content.Controls.Add(new LiteralControl("<br>"));
                    _content.Controls.Add(_overwrite);
                    break;
                case activeLinkType.VIEW_SEARCH:
                    btnOK.Text = "View";
                    break;
                case activeLinkType.MODIFY_SEARCH:
                    btnOK.Text = "Modify";
                    break;
            }
        }
    }
}

using System;
using System.Collections.Generic;

namespace Welnetix.OmniSearch.Configuration {
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
	public class displaysTypeDisplay {

        protected IOmniSearchDisplay _view;

        private List<panelsTypePanel> _panels;
        protected searchTypeOptionsValues _searchOptions;
        protected OmniSearchClock _clock;
        protected OmniSearchTraceData _trace;
        protected long _rowCount;
        protected string _criteria;
        private List<object> _replacementControls;
        private object _content;

        private OmniSearchData _compositeData;

		private string displayIDField;
		
		private string cssStylesheetField;
		
		private textType titleField;
		
		private displaysTypeDisplayRow[] rowField;

		public string displayID {
			get {
				return this.displayIDField;
			}
			set {
				this.displayIDField = value;
			}
		}
		
		public string cssStylesheet {
			get {
				return this.cssStylesheetField;
			}
			set {
				this.cssStylesheetField = value;
			}
		}
		
		public textType title {
			get {
				return this.titleField;
			}
			set {
				this.titleField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("row")]
		public displaysTypeDisplayRow[] row {
			get {
				return this.rowField;
			}
			set {
				this.rowField = value;
			}
		}

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public List<panelsTypePanel> Panels
        {
            get { return _panels; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string PanelType
        {
            get
            {
                if (_panels == null || _panels.Count == 0) return string.Empty;
                switch (_panels[0].panelType)
                {
                    case panelTypeType.generic:
                        return "SQL";

                    case panelTypeType.treenode:
                        return "ActiveCount";

                    case panelTypeType.powersearch:
                        return "PowerSearch";

                    default:
                        return string.Empty;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public List<controlsTypeControl> Controls
        {
            get
            {
                var list = new List<controlsTypeControl>();
                foreach (var panel in _panels)
                {
                    panel.GetControls(list);
                }
                return list;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public searchTypeOptionsValues SearchOptions
        {
            get { return _searchOptions; }
            set { _searchOptions = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public OmniSearchClock Clock
        {
            get { return _clock; }
            set { _clock = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public OmniSearchTraceData Trace
        {
            get { return _trace; }
            set { _trace = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long RowCount
        {
            get { return _rowCount; }
            set { _rowCount = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string Criteria
        {
            get { return _criteria; }
            set { _criteria = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public List<object> ReplacementControls
        {
            get { return _replacementControls; }
            set { _replacementControls = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public object Content
        {
            get { return _content; }
            set { _content = value; }
        }

		public object CreateRuntimeControl(OmniSearchData compositeData, bool trace)
        {
            if (_panels == null) _panels = new List<panelsTypePanel>();
            _replacementControls = null;
            _compositeData = compositeData;

			panelsTypePanel trc = null;
			if (trace)
			{
				trc = compositeData.FindPanel(OmniSearchData.OmniSearchTracePanel, false);
				if (trc == null)
				{
					trc = panelsTypePanel.CreateTracePanel(compositeData);
					_panels.Add(trc);
				}
			}

			if (_view == null) _view = compositeData.View.CreateDisplay(this);
            _content = _view.CreateRuntimeControl(compositeData, trc);
            return _content;
        }

		public void AddReplacementControl(object ctl)
        {
            if (_replacementControls == null) _replacementControls = new List<object>();
            _replacementControls.Add(ctl);
        }
    }
}

namespace Welnetix.Web.UI
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.UI;

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
	public class pagingType {
		protected long _count;
		protected bool _newPage;
		protected int _lastPage;
		private OmniSearchDelegate _onPageChanged;
		private string _baseID;

		public long Count { set { _count = value; } }
		public bool NewPage { get { return _newPage; } }
		public int Page { get { return _page; } }

		protected int _page = 1;
		protected int _firstLinkPage = 1;

		private int numPerPageField;
        private locationType pageControlLocationField;
        private bool pageControlLocationFieldSpecified;
        public pagingType()
        {
            numPerPage = 10;
            pageControlLocationField = locationType.TOP;
        }

		public OmniSearchDiv Create(OmniSearchData compositeData, string cssStyle, OmniSearchDelegate onPageChanged)
		{
			_onPageChanged = onPageChanged;
			OmniSearchDiv div = new OmniSearchDiv(cssStyle);
			if (_baseID == null)
				_baseID = compositeData.UniqueControlID;
			if(_page > 1)
			{
				div.Controls.Add(OmniSearchLink.Create(compositeData, string.Format("{0}_first",_baseID), "<<", new OmniSearchDelegate(OnFirstClicked)));
				div.Controls.Add(OmniSearchLink.Create(compositeData, string.Format("{0}_prev",_baseID), "<", new OmniSearchDelegate(OnPreviousClicked)));
			}
			if(_count != 0 && _lastPage == 0)  // not yet set count, calculate
			{
				_lastPage = (int)(_count/numPerPage);
				if((_count % numPerPage) != 0)
					_lastPage++;
			}

			if(_page < _firstLinkPage)  // change starting link (i.e. 1-10 -> 11-20)
			{
				_firstLinkPage -= 10;
				if(_page < _firstLinkPage)
					_firstLinkPage = _page;
				else if(_firstLinkPage < 1)
					_firstLinkPage = 1;
			}
			else if(_page >= (_firstLinkPage + 10))
			{
				_firstLinkPage += 10;
				if(_page >= (_firstLinkPage + 10))    // make _page the last page
					_firstLinkPage = (_page - 9);
			}

			int lastControl = _lastPage == 0 ? _page + 1 : _lastPage;
			if((lastControl - _firstLinkPage) > 9)
				lastControl = (_firstLinkPage + 9);
			for(int i = _firstLinkPage; i <= lastControl; i++)
			{
				if(i == _page)
					div.Controls.Add(new LiteralControl(string.Format("<b>{0}</b>", i)));
				else
					div.Controls.Add(OmniSearchLink.Create(compositeData, string.Format("{0}_{1}",_baseID, i),i.ToString(), new OmniSearchDelegate(OnPageClicked)));
			}
			if(_lastPage == 0 || _page < _lastPage)
			{
				div.Controls.Add(OmniSearchLink.Create(compositeData, string.Format("{0}_next",_baseID), ">", new OmniSearchDelegate(OnNextClicked)));
				if(_lastPage != 0)
					div.Controls.Add(OmniSearchLink.Create(compositeData, string.Format("{0}_last",_baseID), ">>", new OmniSearchDelegate(OnLastClicked)));
			}
			return div;
		}
		public void Reset()
		{
			_page = _firstLinkPage = 1;
			_lastPage = 0;
			_count = 0;
		}
		public void SetLastPage(bool resetPage)
		{
			if(resetPage)
				_page--;
			_lastPage = _page;
		}

		private void OnFirstClicked(object sender, OmniSearchEventArgs e)
		{
			_page = 1;
			_newPage = true;
			if(_onPageChanged != null)
				_onPageChanged(sender, e);
		}
		private void OnPreviousClicked(object sender, OmniSearchEventArgs e)
		{
			_page--;
			_newPage = true;
			if(_onPageChanged != null)
				_onPageChanged(sender, e);
		}
		private void OnNextClicked(object sender, OmniSearchEventArgs e)
		{
			_page++;
			_newPage = true;
			if(_onPageChanged != null)
				_onPageChanged(sender, e);
		}
		private void OnLastClicked(object sender, OmniSearchEventArgs e)
		{
			_page = _lastPage;
			_newPage = true;
			if(_onPageChanged != null)
				_onPageChanged(sender, e);
		}
		private void OnPageClicked(object sender, OmniSearchEventArgs e)
		{
			System.Web.UI.WebControls.LinkButton control = sender as System.Web.UI.WebControls.LinkButton;
			if(control == null)
				throw new Exception("Unknown object: " + sender);
			_page = int.Parse(control.Text);
			_newPage = true;
			if(_onPageChanged != null)
				_onPageChanged(sender, e);
		}
		/// <remarks/>
		public int numPerPage {
			get {
				return this.numPerPageField;
			}
			set {
				this.numPerPageField = value;
			}
		}
		
		/// <remarks/>
		public locationType pageControlLocation {
			get {
				return this.pageControlLocationField;
			}
			set {
				this.pageControlLocationField = value;
			}
		}
		
		/// <remarks/>
		[XmlIgnore()]
		public bool pageControlLocationSpecified {
			get {
				return this.pageControlLocationFieldSpecified;
			}
			set {
				this.pageControlLocationFieldSpecified = value;
			}
		}
	}

}

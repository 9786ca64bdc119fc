namespace Welnetix.OmniSearch.Configuration
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Collections.Generic;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "OmniSearch")]
    public class pagingType
    {
        private int numPerPageField;

        private locationType pageControlLocationField;

        private bool pageControlLocationFieldSpecified;

        protected long _count;

        protected bool _newPage;

        protected IOmniSearchPaging _view;

        public int numPerPage
        {
            get
            {
                return numPerPageField;
            }
            set
            {
                numPerPageField = value;
            }
        }
        public locationType pageControlLocation
        {
            get
            {
                return pageControlLocationField;
            }
            set
            {
                pageControlLocationField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pageControlLocationSpecified
        {
            get
            {
                return pageControlLocationFieldSpecified;
            }
            set
            {
                pageControlLocationFieldSpecified = value;
            }
        }

        private OmniSearchDelegate _onPageChanged;

        public long Count { set { _count = value; } }

        public bool NewPage
        {
            get
            {
                return _newPage;
            }
            set
            {
                _newPage = value;
            }
        }

        protected int _page = 1;

        public int Page
        {
            get
            {
                return _page;
            }
            set
            {
                _page = value;
            }
        }

        public int Row
        {
            get
            {
                return (_page - 1) * numPerPage;
            }
        }

        protected int _lastPage;

        protected bool _lastPageKnown;

        protected string _baseID;

        public object Create(OmniSearchData compositeData, string cssStyle, OmniSearchDelegate onPageChanged)
        {
            _onPageChanged = onPageChanged;
            if (_count != 0 && _lastPage == 0)
            {
                _lastPage = (int)(_count / numPerPage);
                if (_count % numPerPage != 0)
                {
                    _lastPage++;
                }
                _lastPageKnown = true;
            }
            if (_baseID == null)
            {
                _baseID = compositeData.UniqueControlID;
            }
            if (_view == null)
            {
                _view = compositeData.View.CreatePaging(this);
            }
            return _view.Create(compositeData, cssStyle);
        }

        public List<Link> CreateLinks()
        {
            List<Link> link = new List<Link>();
            Link l;
            // 1- first and previous
            if (!_lastPageKnown || _lastPage != 1)
            {
                l = new Link();
                l.ID = string.Format("{0}_first", _baseID);
                l.Text = "<<";
                l.Click = OnFirstClicked;
                l.Enabled = _page > 1;
                link.Add(l);

                l = new Link();
                l.ID = string.Format("{0}_prev", _baseID);
                l.Text = "<";
                l.Click = OnPreviousClicked;
                l.Enabled = _page > 1;
                link.Add(l);
            }

            // 2- page numbers
            if (!_lastPageKnown && _lastPage < _page)
                _lastPage = _page;

            int si = _page - 3, ei = _page + 3;			// display 7 pages
            if (si <= 0)
            {
                si = 1;
            }
            if (ei > _lastPage)
            {
                ei = _lastPage;
            }
            // If last read is a full page, a _next page is probably available
            // we're going to force one extra page anyway
            if (!_lastPageKnown && ei == _page)
            {
                ei++;
            }

            // we would like to have 7 links
            // assuming we're past the 4th one and there are still more pages
            while (si > 1 && ei - si < 6)
            {
                si--;
            }

            // then try to add as many after as possible
            while (ei < _lastPage && ei - si < 6)
            {
                ei++;
            }

            for (; si <= ei; si++)
            {
                l = new Link();
                l.Text = si.ToString();
                if (si != _page)
                {
                    l.ID = string.Format("{0}_{1}", _baseID, si);
                    l.Click = _view.OnPageClicked;
                    l.Enabled = true;
                }
                link.Add(l);
            }


            if (!_lastPageKnown || _lastPage != 1)
            {
                // 3- next page and last read
                l = new Link();
                l.ID = string.Format("{0}_next", _baseID);
                l.Text = ">";
                l.Click = OnNextClicked;
                l.Enabled = !_lastPageKnown || _page < _lastPage;
                link.Add(l);

                l = new Link();
                l.ID = string.Format("{0}_last", _baseID);
                l.Text = ">>";
                l.Click = OnLastClicked;
                l.Enabled = _lastPageKnown && _page < _lastPage;
                link.Add(l);
            }
            return link;
        }

        public void Reset()
        {
            _page = 1;
            _lastPage = 0;
            _count = 0;
            _lastPageKnown = false;
        }

        public void SetPage(int page, object sender, OmniSearchEventArgs e)
        {
            _page = page;
            _newPage = true;
            if (_onPageChanged != null)
            {
                _onPageChanged(sender, e);
            }
        }

        public void SetLastPage(bool resetPage)
        {
            if (resetPage)
                _page--;
            _lastPage = _page;
            _lastPageKnown = true;
        }

        public pagingType()
        {
            this.numPerPage = 10;
            this.pageControlLocation = locationType.top;
            this.pageControlLocationSpecified = true;
        }

        public class Link
        {
            public string ID;
            public string Text;
            public OmniSearchDelegate Click;
            public bool Enabled;
        }

        private void OnFirstClicked(object sender, OmniSearchEventArgs e)
        {
            SetPage(1, sender, e);
        }

        private void OnPreviousClicked(object sender, OmniSearchEventArgs e)
        {
            SetPage(_page - 1, sender, e);
        }

        private void OnNextClicked(object sender, OmniSearchEventArgs e)
        {
            SetPage(_page + 1, sender, e);
        }

        private void OnLastClicked(object sender, OmniSearchEventArgs e)
        {
            SetPage(_lastPage, sender, e);
        }

    }
}

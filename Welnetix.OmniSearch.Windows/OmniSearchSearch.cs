/*
 * Builds a single-row strip of link controls for a search panel, based on the search configuration
 * given to the constructor. Each call to CreateRuntimeControl clears the one shared
 * FlowLayoutPanel and fills it again. Reset and Edit links call back into the composite data, and
 * the Options link opens a popup of the configured options.
 */
namespace Welnetix.OmniSearch.Windows
{
    using System.Windows.Forms;
    using Welnetix.OmniSearch.Configuration;

    internal class OmniSearchSearch : IOmniSearchSearch
    {
        /// <summary>
        /// Holds the Search configuration settings.
        /// </summary>
        private searchType _data;

        /// <summary>
        /// This one panel is reused by every CreateRuntimeControl call; its children are rebuilt
        /// while the panel itself is kept.
        /// </summary>
        private FlowLayoutPanel _content;

        /// <summary>
        /// Initializes a new instance of the <see cref="OmniSearchSearch"/> class.
        /// </summary>
        public OmniSearchSearch(searchType search)
        {
            _data = search;
            _content = new FlowLayoutPanel();
            _content.Dock = DockStyle.Fill;
            _content.AutoSize = true;
            _content.FlowDirection = FlowDirection.LeftToRight;
            // With wrapping off, all links stay on one row even when the panel is narrow.
            _content.WrapContents = false;
            _content.Margin = new Padding(10, 3, 10, 5);
        }

        public string ClientID
        {
            get { return null; }
        }

        public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            // Clearing first stops repeated calls from stacking duplicate links.
            _content.Controls.Clear();
            CreateAllLinks(compositeData);
            return _content;
        }

        public string PerformCallbackEvent(OmniSearchData compositeData, controlsTypeControl control, string args)
        {
            return null;
        }

        public void UnloadControl()
        {
        }

        private void CreateAllLinks(OmniSearchData compositeData)
        {
            // Create links callbacks to handle their actions.
            if (_data.allowNewSpecified && _data.allowNew)
            {
                _content.Controls.Add(new OmniSearchLink("Reset", compositeData, (s, e) => { e.CompositeData.PerformResetSearch(); }));
            }
            if (_data.allowEditSpecified && _data.allowEdit)
            {
                _content.Controls.Add(new OmniSearchLink("Edit", compositeData, (s, e) => { e.CompositeData.EditRuntimeControl(); }));
            }
            // Options needs both a non-null options element and its OptionSpecified flag; the
            // values are set on compositeData before the link exists, so they are in place by the
            // time the popup opens.
            if (_data.options != null && _data.options.OptionSpecified)
            {
                compositeData.SearchOptions = _data.options.Values;
                _content.Controls.Add(new OmniSearchLink("Options", compositeData, OnOptionsClicked));
            }
        }

        private void OnOptionsClicked(object sender, OmniSearchEventArgs e)
        {
            OmniSearchSearchOption s = new OmniSearchSearchOption(e.CompositeData, _data.options);
            // Because sender is cast with "as", a sender that is not a Control reaches PopUp as
            // null.
            s.PopUp(sender as Control);
        }
    }
}

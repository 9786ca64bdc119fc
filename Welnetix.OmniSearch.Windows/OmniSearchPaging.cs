using System.Collections.Generic;
using System.Windows.Forms;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows {

	/// <summary>
	/// Windows specific holder for the paging control.
	/// </summary>
	internal class OmniSearchPaging : IOmniSearchPaging {

		/// <summary>
		/// The data.
		/// </summary>
		private pagingType _data;

		/// <summary>
		/// The panel that holds the links.
		/// </summary>
		private TableLayoutPanel _panel;

		/// <summary>
		/// The links the last Create removed. The next Create disposes them: the clicked link is
		/// still in its own mouse handler, and Mono's LinkLabel repaints it on mouse-up.
		/// </summary>
		private Control[] _oldControls = new Control[0];

		/// <summary>
		/// Constructor
		/// </summary>
		public OmniSearchPaging(pagingType paging) {
			_data = paging;

			_panel = new TableLayoutPanel();
			_panel.Dock = DockStyle.Right;
			_panel.AutoSize = true;
			_panel.RowCount = 1;
			_panel.ColumnCount = 0;
		}

		/// <summary>
		/// Create the paging control.
		/// </summary>
		/// <param name="compositeData"></param>
		/// <param name="cssStyle"></param>
		/// <returns></returns>
		public object Create(OmniSearchData compositeData, string cssStyle) {

			// Clear out the panel.
			List<pagingType.Link> links = _data.CreateLinks();
			// Clears old links before any early return so a previous page row never lingers.
			foreach (Control oldControl in _oldControls) oldControl.Dispose();
			_oldControls = new Control[_panel.Controls.Count];
			_panel.Controls.CopyTo(_oldControls, 0);
			_panel.Controls.Clear();

			// Check for empty.
			if (links.Count == 1 && string.IsNullOrEmpty(links[0].ID)) return _panel;

			// Setup the panel.
			_panel.ColumnCount = links.Count + 1;

			int i = 0;
			foreach (pagingType.Link link in links) {
				// An entry without an ID is rendered as a bold plain label rather than a link.
				if (string.IsNullOrEmpty(link.ID)) {

					var currentPageLabel = new OmniSearchLiteral(link.Text, true);
					currentPageLabel.Bold = true;
					_panel.Controls.Add(currentPageLabel, i, 0);
				}
				else {

					OmniSearchLink pageLink = new OmniSearchLink(link.Text, compositeData, link.Click);
					pageLink.Enabled = link.Enabled;
					_panel.Controls.Add(pageLink, i, 0);
				}
				i++;
			}

			return _panel;
		}

		public void OnPageClicked(object sender, OmniSearchEventArgs e) {
			
			// Get a reference to the control firing the event.
			LinkLabel label = sender as LinkLabel;

			// Only link clicks carry a page number; their text must parse as an integer, or
			// int.Parse throws.
			if (label != null) {

				// Get the new page value and set it.
				_data.SetPage(int.Parse(label.Text), sender, e);
			}
		}
	}
}

/*
 * Builds a left-to-right row of links (Select All, Clear All, Invert, Include) for a control item,
 * each shown only when its flag in the view configuration is set. Each link passes its click to
 * the matching handler on the item, and read-only data leaves the created links visible but
 * disabled. Label creation and click checks return null and false.
 */
using Welnetix.OmniSearch.Configuration;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Welnetix.OmniSearch.Windows
{
	class OmniSearchControlView : IOmniSearchControlView
	{
		controlViewType _data;
		/// <summary>
		/// A link field stays null when its flag is off, and the read-only pass skips null fields.
		/// </summary>
		OmniSearchLink _selectAllLink;
		OmniSearchLink _clearAllLink;
		OmniSearchLink _invertLink;
		OmniSearchLink _fileInputLink;

		public OmniSearchControlView(controlViewType controlView)
		{
			_data = controlView;
		}

		public object CreateLinks(OmniSearchData compositeData, OmniSearchControlItem control)
		{
			FlowLayoutPanel panel = new FlowLayoutPanel();
			panel.Dock = DockStyle.None;
			panel.Anchor = AnchorStyles.None;

			panel.AutoSize = true;

			panel.FlowDirection = FlowDirection.LeftToRight;
			if (_data.selectAllButton)
			{
				panel.Controls.Add(_selectAllLink = new OmniSearchLink("Select All", compositeData, control.OnSelectAllClicked));
			}
			if (_data.clearAllButton)
			{
				panel.Controls.Add(_clearAllLink = new OmniSearchLink("Clear All", compositeData, control.OnSelectNoneClicked));
			}
			if (_data.invertButton)
			{
				panel.Controls.Add(_invertLink = new OmniSearchLink("Invert", compositeData, control.OnSelectInvertClicked));
			}
			if (_data.fileInput)
			{
				panel.Controls.Add(_fileInputLink = new OmniSearchLink("Include", compositeData, control.OnIncludeClicked));
			}

			// If the OmniSearchData is read only, it disables the links
			if (compositeData.ReadOnly)
			{
				// The array holds all four fields, including nulls for links that were never
				// created, so the null check below is needed.
				foreach (OmniSearchLink link in new OmniSearchLink[] { _selectAllLink, _clearAllLink, _invertLink, _fileInputLink })
				{
					if (link != null)
					{
						link.Enabled = false;
					}
				}
			}

			return panel;
		}

		public object CreateLabel(labelType label)
		{
			return null;
		}

		public bool LinkClicked(object sender)
		{
			return false;
		}
	}
}

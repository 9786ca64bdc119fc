using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Welnetix.OmniSearch;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.WebControls
{
	/// <summary>
	/// The OmniSearchControlView object handles the selectAll, clearAll, invert and fileInput
	/// items.
	/// </summary>
	internal class OmniSearchControlView : IOmniSearchControlView
	{
		protected controlViewType _data;										// Where to get our data
		/// <summary>
		/// The four links are created once per view object, so the IDs that LinkClicked compares
		/// against stay the same between requests.
		/// </summary>
		protected OmniSearchLink _selectAllLink = new OmniSearchLink();			// Link to select all items in combo box
		protected OmniSearchLink _clearAllLink = new OmniSearchLink();			// Link to clear all items in combo box
		protected OmniSearchLink _invertLink = new OmniSearchLink();			// Link to invert all items in combo box
		protected OmniSearchLink _fileInputLink = new OmniSearchLink();			// Link to allow user to provide a file of keywords.

		/// <summary>
		/// Construct a new OmniSearchControlView object
		/// </summary>
		/// <param name="controlView">The OmniSearch data from the config file that belong to this OmniSearchControlView.</param>
		public OmniSearchControlView( controlViewType controlView)
		{
			_data = controlView;
		}

		/// <summary>
		/// Create the control that handles the selAll, clrAll, invert and fileInput links.
		/// </summary>
		/// <param name="compositeData">The OmniSearchData object for this request.</param>
		/// <returns>An HtmlTableCell control that holds the links</returns>
		public object CreateLinks( OmniSearchData compositeData, OmniSearchControlItem control)
		{
			HtmlTableCell links = new HtmlTableCell();
			if ( _data.selectAllButton){
				// Links are added in the order Select All, Clear All, Invert, Include, and each
				// one only if its flag is set in the config.
				links.Controls.Add( _selectAllLink.Create( compositeData, "Select All", new OmniSearchDelegate( control.OnSelectAllClicked)));
			}
			if ( _data.clearAllButton){
				links.Controls.Add( _clearAllLink.Create( compositeData, "Clear All", new OmniSearchDelegate( control.OnSelectNoneClicked)));
			}
			if ( _data.invertButton){
				links.Controls.Add( _invertLink.Create( compositeData, "Invert", new OmniSearchDelegate( control.OnSelectInvertClicked)));
			}
			if ( _data.fileInput){
				links.Controls.Add( _fileInputLink.Create( compositeData, "Include", new OmniSearchDelegate( control.OnIncludeClicked)));
			}
			if ( compositeData.ReadOnly){
				// Disabling comes after the links are created, so read-only pages still show the
				// links but the user cannot use them.
				_selectAllLink.Enabled = _clearAllLink.Enabled = _invertLink.Enabled = _fileInputLink.Enabled = false;
			}
			if ( links.Controls.Count > 0){
				links.Align = "center";
				links.Attributes["class"] = "omniSearch-c-controls";
			}else{
				// Returns null when no link is configured, so callers must check for null before
				// adding the cell.
				links = null;
			}
			return links;
		}

		/// <summary>
		/// Return true if the link that was clicked is a selAll, clrAll, invert or fileInput link.
		/// The linkPostBack method needs to know if one of these links was clicked so it can ignore
		/// such clicks and not clear the selected items in the combo box.
		/// </summary>
		/// <param name="sender">The link button object that was clicked.</param>
		public bool LinkClicked( object sender)
		{
			LinkButton link = sender as LinkButton;
			// Compares by ID, so a click counts here only when the sender is a LinkButton whose ID
			// matches one of these four links.
			return ( link != null && (link.ID == _selectAllLink.ID || link.ID == _clearAllLink.ID || link.ID == _invertLink.ID || link.ID == _fileInputLink.ID));
		}

		/// <summary>
		/// If a label element exists, create the right justified label for the
		/// selAll, clrAll, invert and fileInput elements.
		/// </summary>
		/// <param name="label">The label data from the config file.</param>
		/// <returns>An HtmlTableCell control that holds the literal</returns>
		public object CreateLabel( labelType label)
		{
			HtmlTableCell labelCell = null;
			// Returns null when the label or its text is missing; callers must handle a null cell.
			if ( label != null && label.text != null){
				labelCell = new HtmlTableCell();
				labelCell.Controls.Add( new LiteralControl( label.text));
				labelCell.Align = "right";
			}
			return labelCell;
		}
	}
}

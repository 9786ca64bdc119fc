using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Welnetix.OmniSearch;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.WebControls
{
	/// <summary>
	/// This class does the work of creating content subsections.  Each content subsection has
	/// a title and one or more of the optional sections: TopText, HelpText, CenterText, and
	/// BottomText. 
	/// 
	/// If only the TopText, CenterText, or BottomText sections are specified, then each section will
	/// be displayed in its own table cell.  The table cell will contain literal text.  This layout
	/// keeps that text "out of the way" of the content.
	/// 
	/// If instead one of the Help sections is specified, the that section is displayed above or
	/// within the content.  This layout keeps that text close to the content.  And it uses its
	/// own div tag rather than a table cell tag.  In this case, the Top and Bottom sections
	/// (if any exist) will also be displayed with div tags.
	/// </summary>
	internal class OmniSearchContent : IOmniSearchContent
	{
		/// <summary>
		/// Filled once by the constructor; every Create method reads its text and display state
		/// from here on each call.
		/// </summary>
		protected contentType _data;																// Our config file data
		/// <summary>
		/// Created lazily on the first help render and then reused, so repeated renders of this
		/// content share one close link.
		/// </summary>
		protected OmniSearchLink _closeHelpLink;													// Link to turn off help text

		/// <summary>
		/// Construct a new OmniSearchContent object
		/// </summary>
		/// <param name="content">A structure that describes the configuration file data</param>
		public OmniSearchContent( contentType content)
		{
			_data = content;
		}

		/// <summary>
		/// Create the title and return it as an HtmlTableCell control.
		/// </summary>
		/// <param name="compositeData">The OmniSearchData object for this request.</param>
		/// <param name="style">The css class of the cell.</param>
		/// <returns>The title control</returns>
		public object CreateTitleControl( OmniSearchData compositeData, string style)
		{
			// A null title gives an empty cell rather than null, so callers can always add the
			// result to a row.
			string text = _data.TitleText;
			if ( text != null){
				return CreateCell( compositeData, text, style);
			}
			return new System.Web.UI.HtmlControls.HtmlTableCell();
		}

		/// <summary>
		/// Create the top text (if any) and return it as an HtmlTableCell control.
		/// </summary>
		/// <param name="compositeData">The OmniSearchData object for this request.</param>
		/// <param name="style">The css class of the cell.</param>
		/// <returns>The top text control</returns>
		public object CreateTopTextControl( OmniSearchData compositeData, string style)
		{
			string text = _data.TopText;
			if ( text != null){
				return CreateCell( compositeData, text, style);
			}
			return new System.Web.UI.HtmlControls.HtmlTableCell();
		}

		/// <summary>
		/// Create a help text control (if any) and return it as an HtmlTableCell control.
		/// </summary>
		/// <param name="compositeData">The OmniSearchData object for this request.</param>
		/// <param name="style">The css class of the cell.</param>
		/// <returns>The help text control</returns>
		public object CreateHelpTextControl( OmniSearchData compositeData, string style)
		{			
			string text = _data.HelpText;
			if ( text != null){
				// With a help panel configured, the text goes to that panel and this method
				// returns an empty cell instead of a cell holding the text.
				if( _data.helpPanelID == null){
					return CreateCell( compositeData, text, style);
				}else{
					// This will asynchronously invoke the CreateContentControl method which will then 
					// display the help text above the top text section.
					_data.DisplayHelpOnPanel( compositeData, text);
				}
			}
			// Reached when there is no help text and also after the text was sent to the help
			// panel, so the caller always gets a cell.
			return new System.Web.UI.HtmlControls.HtmlTableCell();
		}

		/// <summary>
		/// Create the center text (if any) and return it as an HtmlTableCell control.
		/// </summary>
		/// <param name="compositeData">The OmniSearchData object for this request.</param>
		/// <param name="style">The css class of the cell.</param>
		/// <returns>The center text control</returns>
		public object CreateCenterTextControl( OmniSearchData compositeData, string style)
		{
			string text = _data.CenterText;
			if ( text != null){
				return CreateCell( compositeData, text, style);
			}
			return new System.Web.UI.HtmlControls.HtmlTableCell();
		}

		/// <summary>
		/// Create the bottom text (if any) and return it as an HtmlTableCell control.
		/// </summary>
		/// <param name="compositeData">The OmniSearchData object for this request.</param>
		/// <param name="style">The css class of the cell.</param>
		/// <returns>The bottom text control</returns>
		public object CreateBottomTextControl( OmniSearchData compositeData, string style)
		{
			string text = _data.BottomText;
			if ( text != null){
				return CreateCell( compositeData, text, style);
			}
			return new System.Web.UI.HtmlControls.HtmlTableCell();
		}

		/// <summary>
		/// If helpText is present, create the content control.  In this case, the TopText, HelpText,
		/// and BottomText controls are each contained in an HtmlDiv tag rather than an HtmlTableCell
		/// tag.
		/// 
		/// This method is basically a no-op if helpText is not present because the other
		/// Create...Control methods have already created all the necessary controls.
		/// </summary>
		/// <param name="compositeData">OmniSearch data for this request</param>
		/// <param name="container">The HtmlDiv control that will hold all the content controls below.</param>
		/// <param name="content">The core control--could be a container for a display or an input prompt.</param>
		/// <param name="closeHelpDelegate">The delegation that will close then help text area.</param>
		public void CreateContentControl( OmniSearchData compositeData, object container, object content, OmniSearchDelegate closeHelpDelegate)
		{
			// Only a div container can hold the div layout; any other container means the table
			// cell layout is already built, so nothing is added.
			OmniSearchDiv containerDiv = container as OmniSearchDiv;
			if ( containerDiv == null){
				return;
			}
			// The order of the adds below sets the page order: title, top text, close link and
			// help, content, then bottom text.
			string text = _data.TitleText;
			if ( text != null){
				// A section whose display state is none is skipped even when it has text.
				if ( _data.title.displayState != displayStateType.none) {
					containerDiv.Controls.Add( CreateDiv( compositeData, text, OmniSearchData.ControlTitleCss));
				}
			}
			text = _data.TopText;
			if ( text != null){
				if ( _data.topText.displayState != displayStateType.none) {
					containerDiv.Controls.Add( CreateDiv( compositeData, text, OmniSearchData.ControlTopTextCss));
				}
			}
			// With no close delegate the help text is not shown here at all, even when HelpText is
			// set.
			if ( closeHelpDelegate != null){
				text = _data.HelpText;
				if ( text != null){
					if ( _data.helpPanelID != null){
						// This will asynchronously invoke the CreateContentControl method which will then 
						// display the help text above the top text section.
						_data.DisplayHelpOnPanel( compositeData, text);
					}else{
						// The link is built once and kept, so later renders reuse the same link
						// object.
						if ( _closeHelpLink == null){
							_closeHelpLink = new OmniSearchLink();
						}
						containerDiv.Controls.Add( new OmniSearchDiv( (Control) _closeHelpLink.Create( compositeData, "Close", closeHelpDelegate), OmniSearchData.CloseHelpCss));
						containerDiv.Controls.Add( CreateDiv( compositeData, text, OmniSearchData.ControlHelpTextCss));
					}
				}
			}
			// The core content is always added, between the help section and the bottom text,
			// whether or not any text sections exist.
			containerDiv.Controls.Add( (Control) content);
			text = _data.BottomText;
			if ( text != null){
				if ( _data.bottomText.displayState != displayStateType.none) {
					containerDiv.Controls.Add( CreateDiv( compositeData, text, OmniSearchData.ControlBottomTextCss));
				}
			}
		}

		/// <summary>
		/// Create a table cell that contains the specified text.
		/// </summary>
		/// <param name="text">A literal string to display in the cell.</param>
		/// <returns>The newly created cell control.</returns>
		private HtmlTableCell CreateCell( OmniSearchData compositeData, string text, string cssStyle)
		{
			// Each literal is registered with the request data, so every text cell and div goes
			// through the same replacement handling.
			LiteralControl literal = new LiteralControl( text);
			compositeData.AddReplacementControl( literal);

			HtmlTableCell cell = new HtmlTableCell();
			cell.Attributes["class"] = cssStyle;
			cell.Controls.Add( literal);
			return cell;
		}

		/// <summary>
		/// Create a div control that contains the specified text.
		/// </summary>
		/// <param name="text">A literal string to display in the div.</param>
		/// <returns>The newly created div control.</returns>
		private OmniSearchDiv CreateDiv( OmniSearchData compositeData, string text, string cssStyle)
		{
			// Registered the same way as in CreateCell, so text shown in divs gets the same
			// replacement handling as text shown in cells.
			LiteralControl literal = new LiteralControl( text);
			compositeData.AddReplacementControl( literal);
			
			OmniSearchDiv div = new OmniSearchDiv( cssStyle);
			div.Controls.Add( literal);
			return div;
		}
	}
}

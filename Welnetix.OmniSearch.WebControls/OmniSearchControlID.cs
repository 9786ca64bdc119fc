using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Welnetix.OmniSearch;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.WebControls
{
	/// <summary>
	/// This class implements the OmniSearch view controlId element.
	/// The data is an xml element like this:
	/// 
	/// <xsd:complexType name="controlIdsType">
	///	    <xsd:choice minOccurs="0" maxOccurs="unbounded">
	///	      <xsd:element name="row" type="controlIdsTypeRow" />
	///	      <xsd:element name="separator" type="separatorType" />
	///	    </xsd:choice>
	///	  </xsd:complexType>
	///	
	///	  <xsd:complexType name="controlIdsTypeRow">
	///	    <xsd:sequence>
	///	      <xsd:element name="controlID" type="xsd:ID"
	///	          minOccurs="0" maxOccurs="unbounded" />
	///	    </xsd:sequence>
	///	  </xsd:complexType>
	/// </summary>
	internal class OmniSearchControlID : IOmniSearchControlID
	{
		protected controlIdsType _data;												// Where to get our data

		/// <summary>
		/// Construct a new OmniSearchControlID object.
		/// </summary>
		/// <param name="controlID">The OmniSearch data from the config file that belong to this OmniSearchControlID.</param>
		public OmniSearchControlID( controlIdsType controlID)
		{
			_data = controlID;
		}

		/// <summary>
		/// Create a control that contains the visual elements of a controlView.
		/// </summary>
		/// <param name="compositeData">The OmniSearchData object for this request.</param>
		/// <param name="panel">The panel that holds the controls.</param>
		/// <returns>The content for the controlView object.</returns>
		/// <remarks>The Controls placed in this object will be visual elements that the user will see as a group.</remarks>
		public object CreateRuntimeControl( OmniSearchData compositeData, panelsTypePanel panel)
		{
			// Create a control to hold the content subsection.  We'll return this
			// control to the caller who is expecting not just a contentType type
			// of control.
			Control contentControl = new Control();

			// All configured rows go into one table, and each row holds a single cell with all of
			// its controls.
			HtmlTable table = new HtmlTable();
			contentControl.Controls.Add( table);

			// Items mixes rows and separators; the cast below skips separators, so they add
			// nothing to the table.
			for ( int i=0; i < _data.Items.Length; ++i){
				controlIdsTypeRow rowData = _data.Items[i] as controlIdsTypeRow;
				if ( rowData != null){

					// Add each row.
					HtmlTableRow row;
					// A row is added even when none of its control IDs resolve, which leaves an
					// empty cell.
					table.Rows.Add( row = new HtmlTableRow());
					HtmlTableCell cell;
					row.Cells.Add( cell = new HtmlTableCell());

					foreach ( string controlID in rowData.controlID){
						// IDs that FindControl cannot resolve are skipped quietly instead of
						// raising an error.
						controlsTypeControl controlData = _data.FindControl( controlID);
						if ( controlData != null){
							// Add each <controlI> element in the <row>.
							cell.Controls.Add( (Control) controlData.CreateRuntimeControl( compositeData, panel));
							// Runs after the control is created for each control in the row, so
							// its float left setting goes with it.
							controlData.SetFloatLeft();
						}
					}
				}
			}
			return contentControl;
		}
	}
}

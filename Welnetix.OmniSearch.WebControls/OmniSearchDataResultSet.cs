using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Welnetix;
using Welnetix.OmniSearch;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.WebControls
{
	/// <summary>
	/// This class does the work of creating a data display control in the view container.
	/// 
	/// As of version 2.9, the data display can be shown as a grid or as a form.
	/// When the display is first shown, the result from the search query are initially displayed
	/// in a grid.  But the user can click a link at the top of the grid display to show
	/// the same data in a form view.  So when the result data is retrieved, we don't
	/// actually know if the grid or the form version will be used.
	/// </summary>
	internal class OmniSearchDataResultSet : IOmniSearchDataResult
	{
		protected dataResultSetType _data;											// Where to get our data
		protected string _controlID;												// Our runtime control ID
		/// <summary>
		/// The three links are created on the first call to CreateRuntimeControl and reused
		/// afterwards, which keeps their identities stable across later renders.
		/// </summary>
		protected OmniSearchLink _linkRows;
		protected OmniSearchLink _linkGrid;
		protected OmniSearchLink _linkForm;

		private Control _content;
		private GridView _gridTable;
		private HtmlTable _formTable;
		private ClientScriptManager _clientScript;

		/// <summary>
		/// Construct a new OmsniSearchDataResult object
		/// </summary>
		/// <param name="dataResultSet">The configuration file data for this control.</param>
		public OmniSearchDataResultSet( dataResultSetType dataResultSet)
		{
			_data = dataResultSet;
		}

		/// <summary>
		/// Create the control that contains the RuntimeControls within a controlView.
		/// </summary>
		/// <param name="compositeData">The OmniSearchData object for this request.</param>
		/// <param name="panel">The underlying configuration element for this control.</param>
		/// <param name="control">The control that holds the control group for this is a member.</param>
		/// <returns>The content for the controlView object.</returns>
		/// <remarks>The Controls placed in this object will be hidden elements.</remarks>
		public object CreateRuntimeControl( OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
			// Only _linkRows is checked, because all three links are always created together.
			if ( _linkRows == null){ 
				_linkRows = new OmniSearchLink();
				_linkGrid = new OmniSearchLink();
				_linkForm = new OmniSearchLink();
			}
			// Each call makes a new content holder, and CreateResultView fills it.
			_content = new Control();

			CreateResultView( compositeData, _data.GetResultData( compositeData));
			return _content;
		}

		/// <summary>
		/// Fill the view with the query results.  Call this method the first time the
		/// data is available as well as each time the user has clicked a link to display
		/// another page of results.
		/// </summary>
		/// <param name="compositeData">The OmniSearchData object for this request.</param>
		/// <param name="hasRows">True if the current query returned some results.  False otherwise.</param>
		public void CreateResultView( OmniSearchData compositeData, bool hasRows)
		{
			// Clearing first lets the method run again for paging or a view switch without
			// stacking old output on top of the new.
			_content.Controls.Clear();

			if ( _data.DisplayData){
				if ( !hasRows){
					_content.Controls.Add( new LiteralControl( "No rows selected"));
				}else if ( _data.ShowForm){
					// Create the result as a form.  The user can then flip between the form and
					// the grid.
					FillForm( compositeData);
				}else{
					// Create the result as a grid.  The user can then flip between the grid and
					// the form.
					FillGrid( compositeData);
				}
			}else{
				// When the data is hidden, only the View Rows link is shown, and it uses the same
				// _linkRows object that shows Hide in the visible state.
				OmniSearchDiv links = new OmniSearchDiv( "omniSearch-cDataResult-viewRows");
				links.Controls.Add( _linkRows.Create( compositeData, "View Rows", new OmniSearchDelegate(_data.OnViewRowsClicked)));
				_content.Controls.Add( links);
			}
		}

		/// <summary>
		/// Let the base result set object release any control references it may have.
		/// This method is called by the OmniSearchData object from within its UnloadControl
		/// method.
		/// </summary>
		public void UnloadControl()
		{
			// Drops the references to controls so the next request builds new ones; _controlID is
			// kept, so the grid keeps the same ID.
			_gridTable = null;
			_formTable = null;
			_content = null;
		}

		public void ExportQuery( OmniSearchData compositeData)
		{
		}

		/// <summary>
		/// Fill the view with a form of data results based on the content of the config file
		/// constructed that controls how the data will appear.
		/// 
		/// As of this version (3.2), the data can only be read only.
		/// </summary>
		/// <param name="compositeData">The OmniSearchData object for this request.</param>
		private void FillForm( OmniSearchData compositeData)
		{
			_formTable = new HtmlTable();
			// The table is added to _content here, and CreatePanel then adds it to its panel,
			// which moves it there, since a control can have only one parent.
			_content.Controls.Add( _formTable);

			CreatePanel( compositeData, "omniSearch-cForm-form", _data.FormPaging).Controls.Add( _formTable);
			// With no configured rows, a plain two column name and value form is built instead of
			// the layout form.
			if ( _data.form.row == null){
				FillDefaultForm( compositeData);
			}else{
				FillLayoutForm( compositeData);
			}
		}

		/// <summary>
		/// Fill the view with a grid of data results.
		/// </summary>
		/// <param name="compositeData">The OmniSearchData object for this request.</param>
		private void FillGrid( OmniSearchData compositeData)
		{
			// Set a random control ID so we can access the grid away from the place it
			// was created.  In particular we need to use it in the Update method.
			if ( _controlID == null){
				// The ID is set only once, so later rebuilds of the grid reuse it and the grid can
				// still be found by that ID.
				_controlID = compositeData.UniqueControlID;
			}
			_gridTable = new GridView();
			_gridTable.ID = _controlID;

			// Make sure the data isn't clipped if the cell isn't wide enough to display it.
			_gridTable.RowStyle.Wrap = true;
			_gridTable.AlternatingRowStyle.Wrap = true;

			CreatePanel( compositeData, "omniSearch-cGrid-grid", _data.GridPaging).Controls.Add( _gridTable);
			// Only the first grid result set is bound; this needs GridResults to hold at least one
			// entry.
			_gridTable.DataSource = _data.GridResults[0].GridData;
			_gridTable.AutoGenerateSelectButton = true;

			// So we can control the width of the link column.
			_gridTable.RowDataBound += new GridViewRowEventHandler( OnRowDataBound);
			// A fixed table layout makes the header cell widths set in OnRowDataBound take effect
			// for every row.
			_gridTable.Style["table-layout"] = "fixed";

			// A missing or empty field list lets the grid make its own columns; otherwise the
			// columns come from ResultColumns and not from the field list.
			if ( _data.grid.field == null || _data.grid.field.Length == 0){
				// So they didn't specify the columns they want to display.  Set the data url on a 
				// link control and set the rest of the fields to auto generate new columns.
				_gridTable.AutoGenerateColumns = true;
			}else{
				// So they did specify the columns they want to display.  So create Boundfield
				// objects that mimic the LinkField and AutoGenerate objects in that the LinkField
				// refers to the first column and the other columns are BoundFields.
				_gridTable.AutoGenerateColumns = false;
				BoundField boundField;
				foreach ( DataColumn column in _data.ResultColumns){
					_gridTable.Columns.Add( boundField = new BoundField());
					boundField.DataField = column.ColumnName;
					boundField.HeaderText = column.ColumnName;
				}
			}
			// The client script manager is only available when the view is an OmniSearch page
			// control; without it, rows get no click-to-select handler.
			OmniSearch view = compositeData.View as OmniSearch;
			if ( view != null){
				_clientScript = view.Page.ClientScript;
			}

			// Now we can tell the grid to display its data.
			_gridTable.DataBind();
		}

		/// <summary>
		/// The page links, the paging section and the panel are added to _content in that order, so
		/// the paging sits above the data area.
		/// </summary>
		private Panel CreatePanel( OmniSearchData compositeData, string cssClass, pagingType paging)
		{
			// I need a <div> tag each type I add a control.  I create and add the panel to another since
			// the main panel's "Clear" method will clear its scroll bars.
			Panel panel = new Panel();
			panel.CssClass = cssClass;

			// Place paging section so it's above any error messages on the page.
			_content.Controls.Add( CreatePageLinks( compositeData));
			_content.Controls.Add( (Control) paging.Create( compositeData, "omniSearch-cDataResult-paging", new OmniSearchDelegate( _data.OnPageChanged)));
			_content.Controls.Add( panel);
			
			// If the config file specifies a width and height, then
			// add scroll bars to the display area.
			if ( _data.widthSpecified && _data.width > 0){
				// Width and height are each used only when specified and greater than zero; either
				// one turns on automatic scroll bars.
				panel.Width = new Unit( _data.width, UnitType.Pixel);
				panel.ScrollBars = ScrollBars.Auto;
			}
			if ( _data.heightSpecified && _data.height > 0){
				panel.Height = new Unit( _data.height, UnitType.Pixel);
				panel.ScrollBars = ScrollBars.Auto;
			}
			return panel;
		}

		/// <summary>
		/// This method is called when the user requests that the results be shown in
		/// a form instead of a grid and the config file is describing the form in
		/// terms of rows, columns, fields, prompts, etc.
		/// </summary>
		/// <param name="compositeData">The OmniSearchData object for this request.</param>
		private void FillLayoutForm( OmniSearchData compositeData)
		{
			if ( !String.IsNullOrEmpty( _data.form.cssClass)){
				_formTable.Attributes["class"] = _data.form.cssClass;
			}

			// Each configured row becomes one table row, and a row with no columns gets a single
			// blank cell so it still takes up height.
			foreach ( formLayoutTypeRow rowData in _data.form.row){
				HtmlTableRow row = new HtmlTableRow();
				_formTable.Rows.Add( row);

				HtmlTableCell cell;
				if ( rowData.column == null || rowData.column.Length == 0){
					cell = new HtmlTableCell();
					row.Cells.Add( cell);
					cell.Controls.Add( new LiteralControl( "&nbsp"));
				}else{
					foreach ( formLayoutTypeRowColumn col in rowData.column){
						cell = new HtmlTableCell();
						row.Cells.Add( cell);
						if ( col.width != null){
							cell.Width = col.width;
						}
						if ( col.colspanSpecified){
							cell.ColSpan = col.colspan;
						}
						if ( col.field == null || col.field.Length == 0){
							cell.Controls.Add( new OmniSearchDiv( new LiteralControl( "&nbsp"), "omniSearch-cForm-firstLabel"));
						}else{
							foreach ( formLayoutTypeRowColumnField fld in col.field){
								// Search the query data to find the specified column
								dataResultSetType.ColumnInfo columnInfo = null;
								foreach ( dataResultSetType.ColumnInfo info in _data.FormData){
									// Column names are matched without regard to case, and the
									// first match wins.
									if ( String.Compare( info.Name, fld.selItem, true) == 0){
										columnInfo = info;
										break;
									}
								}
								if ( columnInfo == null){
									// An unknown column name stops the whole form render with an
									// exception instead of skipping the field.
									throw new Exception( "Invalid colName in DataResultSet: " + fld.selItem);
								}

								// Create the prompt
								OmniSearchDiv label = new OmniSearchDiv( cell.Controls.Count == 0 ? "omniSearch-cForm-firstLabel" : "omniSearch-cForm-label");
								cell.Controls.Add( label);
								// Only the first label of the prompt is used; with no prompt or no
								// labels, a blank space is shown instead.
								if( fld.prompt == null || fld.prompt.label == null || fld.prompt.label.Length == 0){
									label.Controls.Add( new LiteralControl( "&nbsp"));
								}else{
									labelType promptData = fld.prompt.label[0];
									if ( promptData.widthSpecified){
										label.Style.Add( "width", promptData.width.ToString() + "px");
									}
									if ( promptData.alignmentSpecified){
										switch ( promptData.alignment){
											case alignmentType.left: label.Style.Add( "align", "left"); break;
											case alignmentType.right: label.Style.Add( "align", "right"); break;
											case alignmentType.center: label.Style.Add( "align", "center"); break;
										}
									}
									label.Controls.Add( new LiteralControl( promptData.text));
								}

								// Create the text box.
								OmniSearchDiv value = new OmniSearchDiv( "omniSearch-cForm-value");
								cell.Controls.Add( value);
								TextBox textBox = new TextBox();
								// Size sets both the character limit and the visible width; for
								// example, a Size of 20 gives a box 20 characters wide that
								// accepts 20 characters.
								textBox.MaxLength = textBox.Columns = columnInfo.Size;
								textBox.Text = columnInfo.Content;
								// Form values are always read-only, whatever the config says.
								textBox.ReadOnly = true;

								if ( fld.prompt != null){
									if ( fld.prompt.widthSpecified){
										textBox.Width = fld.prompt.width;
									}
									if ( fld.prompt.heightSpecified){
										textBox.Height = fld.prompt.height;
									}
								}
								value.Controls.Add( textBox);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// This method is called when the user requests that the results be shown in
		/// a form instead of a grid.  In this case the config file does not describe
		/// the form in terms of rows, columns, fields, prompts, etc.  This method
		/// will fill a simple two column form with a column name and content for
		/// every col returned from the query.
		/// </summary>
		/// <param name="compositeData">The OmniSearchData object for this request.</param>
		private void FillDefaultForm( OmniSearchData compositeData)
		{
			// One row per query column, in the order given by FormData, with the name on the left
			// and the value on the right.
			foreach ( dataResultSetType.ColumnInfo columnInfo in _data.FormData){
				HtmlTableCell nameCell = new HtmlTableCell();
				nameCell.Controls.Add( new LiteralControl( columnInfo.Name));

				HtmlTableCell valueCell = new HtmlTableCell();
				TextBox textBox;
				valueCell.Controls.Add( textBox = new TextBox());
				textBox.MaxLength = textBox.Columns = columnInfo.Size;
				textBox.Text = columnInfo.Content;
				textBox.ReadOnly = true;
				
				HtmlTableRow row;
				_formTable.Rows.Add( row = new HtmlTableRow());
				row.Cells.Add( nameCell);
				row.Cells.Add( valueCell);
			}
		}

		/// <summary>
		/// Create the links that switch between the list and form views and hide the data.
		/// </summary>
		/// <param name="compositeData">The OmniSearchData object for this request.</param>
		private Control CreatePageLinks( OmniSearchData compositeData)
		{
			// Create the "List View" and "Form View" links that allow the user to swap between
			// list and form views plus the "Hide Data" link so the user can hide the data
			// display area.
			OmniSearchDiv links = new OmniSearchDiv( "omniSearch-cDataResult-viewRows");
			// The switch links show only when both a grid and a form are configured, and the
			// current view is shown as plain bold text instead of a link.
			if ( _data.grid != null && _data.form != null){
				if ( _data.ShowForm){
					// Both switch links use the same handler, so OnLinkPageClicked must decide
					// which view to show next.
					links.Controls.Add( _linkGrid.Create( compositeData, "List", new OmniSearchDelegate(_data.OnLinkPageClicked)));
					links.Controls.Add( new LiteralControl( "|&nbsp;&nbsp;<b>Form</b>|&nbsp;&nbsp;"));
				}else{
					links.Controls.Add( new LiteralControl( "<b>List</b>|&nbsp;&nbsp;"));
					links.Controls.Add( _linkForm.Create( compositeData, "Form", new OmniSearchDelegate(_data.OnLinkPageClicked)));
					links.Controls.Add( new LiteralControl( "|&nbsp;&nbsp;"));
				}
			}
			// Hide always appears and reuses _linkRows, the same link that reads View Rows when
			// the data is hidden.
			links.Controls.Add( _linkRows.Create( compositeData, "Hide", new OmniSearchDelegate( _data.OnHideRowsClicked)));
			return links;
		}

		/// <summary>
		/// When the underlying data is bound to the GridView object,
		/// this method is called for each row that is created.
		/// </summary>
		private void OnRowDataBound( object sender, GridViewRowEventArgs e)
		{
			// A RowIndex of -1 marks a row that is not a data row, such as the header.
			if ( e.Row.RowIndex == -1){					// If it's a header row
				// Set the width of all the data columns as specified in the config file.  We
				// only do this for the header row because that sets the width for all the rows.
				if ( _data.grid.field != null && _data.grid.field.Length != 0){
					int cellIndex = 0;
					foreach ( dataResultSetTypeGridField field in _data.grid.field){
						if ( field.widthSpecified){
							e.Row.Cells[cellIndex].Attributes["style"] = String.Format( "width: {0}px;", field.width);
						}
						// Field 0 covers two cells, the select link and the hidden cell next to
						// it, so the next field starts at cell 2. For example, widths for 3 fields
						// go to cells 0, 2 and 3.
						if ( cellIndex == 0){
							cellIndex += 2;			// Handle the LinkButton cell and its hidden neighbor.
						}else{
							cellIndex += 1;
						}
					}
				}
			}else{										// If it's a data row
				// Display the selectable row in a different color whenever the user moves the
				// mouse.  Also, respond to a mouse left click as if they selected the row.
				e.Row.Attributes["onmouseover"] = "javascript:this.className = 'omniSearch-cGrid-hilitRows'";
				e.Row.Attributes["onmouseout"] = "javascript:this.className = ''";
				if ( _clientScript != null){
					// Clicking the row posts back Select$ with the row index, which has the same
					// effect as the select link.
					e.Row.Attributes["onclick"] = _clientScript.GetPostBackClientHyperlink( _gridTable, "Select$" + e.Row.RowIndex);
				}
			}

			// Improve the look of the grid.  By default the anchor link is centered, so remove the
			// anchors and set the cells text to the data's text.  Note: The anchor href isn't
			// needed since I've added an onclick postback to each row which will cause the
			// row to be selected.
			if ( e.Row.Cells[0].Controls.Count > 0){
				LinkButton link = e.Row.Cells[0].Controls[0] as LinkButton;
				if ( link != null){
					// The select link's text is replaced with the first data column's value, and
					// that data cell is then hidden, so the row shows the value as the link.
					link.Text = e.Row.Cells[1].Text;
				}
			}else{
				// Rows with no link, such as the header, copy the first data cell's text into cell
				// 0 so the columns stay lined up.
				e.Row.Cells[0].Text = e.Row.Cells[1].Text;
			}
			// Hiding cell 1 on every row removes the duplicate of the value now shown in cell 0.
			e.Row.Cells[1].Visible = false;
		}
	}
}

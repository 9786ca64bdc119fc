/*
 * Builds the runtime controls for a geo check box list group. The result is one reusable container
 * that holds the current entry's check box list and, when radius search is configured, an
 * auto-posting radius text box, which may be wrapped in a table of labels. The radius control is
 * handed to the entry through _data.RadiusSearchControl before the entry builds its list.
 * UnloadControl drops the container, so the next build starts a fresh one. CreateLabels places any
 * control in a grid with labels on its sides.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.WebControls
{
	/// <summary> 
    /// Controls a readonly list of options  
    /// </summary> 
    internal class OmniSearchGeoCheckBoxList : Configuration.IOmniSearchGeoCheckBoxList
    {
        /// <summary>
        /// Configuration supplied by the constructor; it also carries the current entry, the radius
        /// change handler and the shared RadiusSearchControl slot.
        /// </summary>
        protected geoCheckboxListType _data;    // database info built on start up

        // created on CreateRuntimeControl
        protected string _controlID;            // uniqueControlID
        /// <summary>
        /// Created on the first CreateRuntimeControl call and reused afterwards; set back to null
        /// by UnloadControl.
        /// </summary>
        private Control _content;               // holds all the controls created for this group
        /// <summary>
        /// Initializer
        /// </summary>
        /// <param name="geoCheckboxList"></param>
        public OmniSearchGeoCheckBoxList(Configuration.geoCheckboxListType geoCheckboxList)
        {
            _data = geoCheckboxList;
        }
        /// <summary>
        /// Create all the controls this group needs.
        /// </summary>
        /// <param name="compositeData"></param>
        /// <returns></returns>
        public Object CreateRuntimeControl(OmniSearchData compositeData)
        {
            // The ID is taken from the first compositeData only and is kept even after
            // UnloadControl.
            if (_controlID == null)
            {
                _controlID = compositeData.UniqueControlID;
            }

            // define a global content control
            if (_content == null)
            {
                _content = new Control();
            }
            else
            {
                // The container is reused, so children from an earlier build must be removed
                // before rebuilding.
                _content.Controls.Clear();
            }

            // With no current entry the empty container is returned.
            if (_data.CurrentEntry != null)
            {
                // if radius lookup is supported create the radius textbox
                if (_data.radiusSearch != null)
                {
                    TextBox radiusSearch = new TextBox();
                    radiusSearch.ID = _controlID + "_radius";
                    radiusSearch.AutoPostBack = true;
                    radiusSearch.Text = _data.CurrentEntry.RadiusCriteria;
                    // The change handler is routed through an OmniSearchEvent built with
                    // compositeData before it reaches OnRadiusSearchChanged.
                    radiusSearch.TextChanged += new OmniSearchEvent(new OmniSearchDelegate(_data.OnRadiusSearchChanged), compositeData).DoEvent;

                    if (_data.radiusSearch.widthSpecified)
                    {
                        // A specified width of zero or less throws while the control is being
                        // built.
                        if (_data.radiusSearch.width <= 0)
                        {
                            throw new Exception("Invalid width specified in radiusSearch");
                        }
                        radiusSearch.Width = new Unit(_data.radiusSearch.width, UnitType.Pixel);
                    }

                    // Without labels the bare text box becomes the radius control; with labels the
                    // wrapping table does, and it carries the same CSS class.
                    if (_data.radiusSearch.label == null)
                    {
                        radiusSearch.CssClass = "omniSearch-radiusSearch";
                        _data.RadiusSearchControl = radiusSearch;
                    }
                    else
                    {
                        HtmlTable radiusSearchTable = CreateLabels(_data.radiusSearch.label, radiusSearch, "omniSearch-c-radiusSearch-label");
                        radiusSearchTable.Attributes["class"] = "omniSearch-radiusSearch";
                        _data.RadiusSearchControl = radiusSearchTable;
                    }
                }

                // When radius search is not configured, the value already held in
                // RadiusSearchControl is passed on unchanged.
                _content.Controls.Add(_data.CurrentEntry.CreateCheckBoxList(compositeData, _data, _data.RadiusSearchControl, null));
            }

            return _content;
        }

        /// <summary>
        /// Loses all references to created controls, allowing them to be collected by GC.
        /// </summary>
        public void UnloadControl()
        {
            _content = null;
        }
		/// <summary>
		/// Puts control in the first cell of a table and grows the grid as labels ask for space on
		/// each side. upOffset and leftOffset record whether a top row or left column was inserted,
		/// so the control stays at Rows[upOffset].Cells[leftOffset]. Labels on the same side share
		/// one cell. Example: a left label then an above label give a 2x2 grid, with the control at
		/// row 1 cell 1, the left label at row 1 cell 0 and the above label at row 0 cell 1.
		/// </summary>
		static protected HtmlTable CreateLabels(labelType[] labels, Control control, string cssClass)
		{
			HtmlTable labeledControl = new HtmlTable();
			
			// start with the control in the first cell
			labeledControl.Rows.Add(new HtmlTableRow());
			labeledControl.Rows[0].Cells.Add(new HtmlTableCell());
			labeledControl.Rows[0].Cells[0].Controls.Add(control);

			int upOffset = 0;
			int leftOffset = 0;
			foreach (labelType label in labels)
			{
                // for backwards compatability, default the label to the left of the control
                if (!label.locationSpecified)
                {
                    // The default is written back onto the label object, so it stays set in the
                    // configuration for later calls.
                    label.location = locationType.left;
                }

				// setup the label location
				HtmlTableCell labelCell = null;
				// labelCell stays null if the location matches none of the four cases, and such a
				// label is skipped below.
				switch (label.location)
				{
					case locationType.left:
						if (leftOffset == 0)
						{
							for (int r = 0; r < labeledControl.Rows.Count; r++)
							{
								// A cell is inserted at the front of every row so the grid stays
								// rectangular.
								labeledControl.Rows[r].Cells.Insert(0, new HtmlTableCell());
							}
							leftOffset = 1;
						}
						labelCell = labeledControl.Rows[upOffset].Cells[0];
						break;
					case locationType.above:
						if (upOffset == 0)
						{
							labeledControl.Rows.Insert(0, new HtmlTableRow());
							// Rows[1] is the former first row, so the new top row gets the same
							// number of cells.
							for (int c = 0; c < labeledControl.Rows[1].Cells.Count; c++)
							{
								labeledControl.Rows[0].Cells.Add(new HtmlTableCell());
							}
							upOffset = 1;
						}
						labelCell = labeledControl.Rows[0].Cells[leftOffset];
						break;
					case locationType.right:
						// A column is appended only when the control sits in the last column;
						// otherwise an existing right column is reused.
						if (leftOffset + 1 == labeledControl.Rows[upOffset].Cells.Count)
						{
							for (int r = 0; r < labeledControl.Rows.Count; r++)
							{
								labeledControl.Rows[r].Cells.Add(new HtmlTableCell());
							}
						}
						labelCell = labeledControl.Rows[upOffset].Cells[leftOffset + 1];
						break;
					case locationType.below:
						// A row is added only when the control's row is the last one.
						if (upOffset + 1 == labeledControl.Rows.Count)
						{
							labeledControl.Rows.Add(new HtmlTableRow());
							for (int c = 0; c < labeledControl.Rows[upOffset].Cells.Count; c++)
							{
								labeledControl.Rows[upOffset + 1].Cells.Add(new HtmlTableCell());
							}
						}
						labelCell = labeledControl.Rows[upOffset + 1].Cells[leftOffset];
						break;
				}

				// set the text
				if (labelCell != null)
				{
					labelCell.Controls.Add(new LiteralControl(label.text));

					// set the width
					if (label.widthSpecified)
					{
						// The width number becomes the cell's width attribute with no unit
						// appended.
						labelCell.Width = label.width.ToString();
					}

					// set the style
					if (cssClass != null)
					{
                        labelCell.Attributes["class"] = cssClass;
					}
				}
			}

			return labeledControl;
		}
	} // end class OmniSearchGeoCheckBoxList : Configuration.IOmniSearchGeoCheckBoxList
}

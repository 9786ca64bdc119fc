/*
 * Wraps one configured search control in a framed block. The item's own runtime control goes into
 * an inner div, which sits between three top and three bottom border divs inside an outer div. The
 * outer div's CSS class depends on the item type, and the whole block can sit inside a full-width
 * alignment table. CreateRuntimeControl must run first, because ShowHelp, SetFloatLeft and
 * PerformEventCompleted all work on the two divs it stores. ShowHelp rebuilds the outer div so the
 * content section can show or hide help, and PerformEventCompleted moves the inner control into a
 * container whose mouse events show the configured help text.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.WebControls
{ // namespace
    internal class OmniSearchControl : IOmniSearchControl
    { // OmniSearchControl
        protected controlsTypeControl _data;
        protected bool _showHelp;
        private OmniSearchDiv _controlDiv;
        private OmniSearchDiv _containerDiv;

        public OmniSearchControl(controlsTypeControl control)
        { // OmniSearchControl
            _data = control;
        } // OmniSearchControl

        #region IOmniSearchControl Members

        public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel)
        { // CreateRuntimeControl
            // An item that does not provide a runtime control produces only a text placeholder
            // naming the element type.
            OmniSearchControlItem ctl = _data.Item as OmniSearchControlItem;

            if (ctl == null)
                return new LiteralControl(_data.ItemElementName.ToString() + " is not implemented");

            // Build the UI
            Control uiControl;

            // A hidden panel still gets the full frame, with an empty control inside.
            if (panel.Visible)
                uiControl = (Control)ctl.CreateRuntimeControl(compositeData, panel, _data);
            else
                uiControl = new Control();

            _controlDiv = new OmniSearchDiv(uiControl, OmniSearchData.ControlContentCss);

            string cssStyle = _data.cssStyle;
            // Without a configured style, the class follows the element type; a type not listed
            // here leaves cssStyle empty, so only the base class applies.
            if (string.IsNullOrEmpty(cssStyle)) {
                switch (_data.ItemElementName) {
                    case ItemChoiceType2.calendar: cssStyle = "omniSearch-cCalendar"; break;
                    case ItemChoiceType2.checkboxGroup: cssStyle = "omniSearch-cCheckboxGroup"; break;
                    case ItemChoiceType2.checkboxList: cssStyle = "omniSearch-cCheckboxList"; break;
                    case ItemChoiceType2.countResultSet: cssStyle = "omniSearch-cCountResultSet"; break;
                    case ItemChoiceType2.criteriaTree: cssStyle = "omniSearch-cCriteriaTree"; break;
                    case ItemChoiceType2.dataResultSet: cssStyle = "omniSearch-cDataResultSet"; break;
                    case ItemChoiceType2.dropCheckboxList: cssStyle = "omniSearch-cDropCheckboxList"; break;
                    case ItemChoiceType2.dropdownList: cssStyle = "omniSearch-cDropdownList"; break;
                    case ItemChoiceType2.exportResultSet: cssStyle = "omniSearch-cExportResultSet"; break;
                    case ItemChoiceType2.geoCheckboxList: cssStyle = "omniSearch-cGeoCheckboxList"; break;
                    case ItemChoiceType2.labelsResultSet: cssStyle = "omniSearch-cLabelsResultSet"; break;
                    case ItemChoiceType2.progress: cssStyle = "omniSearch-cProgress"; break;
                    case ItemChoiceType2.radiusSearch: cssStyle = "omniSearch-cRadiusSearch"; break;
                    case ItemChoiceType2.rangeCalendar: cssStyle = "omniSearch-cRangeCalendar"; break;
                    case ItemChoiceType2.rangeSlider: cssStyle = "omniSearch-cRangeSlider"; break;
                    case ItemChoiceType2.sampling: cssStyle = "omniSearch-cSampling"; break;
                    case ItemChoiceType2.search: cssStyle = "omniSearch-cSearch"; break;
                    case ItemChoiceType2.slider: cssStyle = "omniSearch-cSlider"; break;
                    case ItemChoiceType2.textbox: cssStyle = "omniSearch-cTextbox"; break;
                    case ItemChoiceType2.trace: cssStyle = "omniSearch-cTrace"; break;
                }
            }

            // Every control frame shares the base class, and the second class selects the
            // type-specific styling.
            _containerDiv = new OmniSearchDiv("omniSearch-c " + cssStyle);
            WrapContent(compositeData);

            uiControl = _containerDiv;

            // Build the alignment table as needed.
            if (_data.alignmentSpecified && _data.alignment != alignmentType.left) {
                HtmlTable tableAlign = new HtmlTable(){
                    Width = "100%",
                    Rows = { new HtmlTableRow() }
                };

                tableAlign.Rows[0].Cells.Add(new HtmlTableCell());
                tableAlign.Rows[0].Cells[0].Controls.Add(_containerDiv);
                tableAlign.Rows[0].Cells[0].Align = (_data.alignment == alignmentType.center) ? "center" : "right";

                uiControl = tableAlign;
            }

            return uiControl;
        } // CreateRuntimeControl

        public void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel) {
            // Takes the control out of the inner div, puts it inside a help container that carries
            // the auto-help attributes, and puts that container back in its place.
            if (_data.content != null && _data.content.AutoHelp) {
                Control control = _controlDiv.Controls[0];

                _controlDiv.Controls.Clear();

                OmniSearchDiv containerDiv = new OmniSearchDiv("omniSearch-helpContainer");

                // The help text is stored HTML-encoded; moving the mouse over the container shows
                // the help and moving it out hides it.
                SetAutoHelp(e.CompositeData, containerDiv, _data, "onMouseOver", "onMouseOut", true);

                containerDiv.Controls.Add(control);

                _controlDiv.Controls.Add(containerDiv);
            }
        }

        public void ShowHelp(OmniSearchData compositeData, bool show) {
            _showHelp = show;

            // The contents are rebuilt rather than edited, so the content section is recreated
            // with or without the close-help handler.
            _containerDiv.Controls.Clear();

            WrapContent(compositeData);
        }

        public void SetFloatLeft() {
            // Floats the outer frame left, so several frames can sit side by side.
            _containerDiv.Style["float"] = "left";
        }
        #endregion

        /// <summary>
        /// Writes the help text and the ID of the target help element as custom attributes, and
        /// wires the given client events to the page script function showHelp. Callers choose the
        /// event names and whether the text is HTML-encoded. Nothing happens without auto-help
        /// content.
        /// </summary>
        protected internal static void SetAutoHelp(OmniSearchData compositeData, WebControl webControl, 
            controlsTypeControl control, string activeEvent, string inactiveEvent,
            bool encode) 
        {
            if (control.content != null && control.content.AutoHelp) {
                    webControl.Attributes["omniSearch-helpText"]
                        = encode ? HttpUtility.HtmlEncode(control.content.HelpText)
                            : control.content.HelpText;

                    // Looks up the configured help panel and uses its HelpID as the place where
                    // the text is shown.
                    webControl.Attributes["omniSearch-helpTarget"]
                        = compositeData.FindPanel(control.content.helpPanelID, true).HelpID; ;

                    webControl.Attributes[activeEvent] = "showHelp(this, true)";
                    webControl.Attributes[inactiveEvent] = "showHelp(this, false)";
            }
        }

        /// <summary>
        /// Fills the outer div in output order: three top border divs, the content, then three
        /// bottom border divs. A caller must empty the div first, as ShowHelp does, or the frame
        /// appears twice.
        /// </summary>
        private void WrapContent(OmniSearchData compositeData) {
            // Add the wrapper

            _containerDiv.Controls.Add(new OmniSearchDiv("omniSearch-c-topL"));
            _containerDiv.Controls.Add(new OmniSearchDiv("omniSearch-c-top"));
            _containerDiv.Controls.Add(new OmniSearchDiv("omniSearch-c-topR"));

            // Add the content

            if (_data.content == null)
                _containerDiv.Controls.Add(_controlDiv);
            else
                _data.content.CreateContentControl(compositeData, _containerDiv, _controlDiv, _showHelp ? new OmniSearchDelegate(OnCloseHelpClicked) : null);

            // Finish the wrapper

            _containerDiv.Controls.Add(new OmniSearchDiv("omniSearch-c-btmL"));
            _containerDiv.Controls.Add(new OmniSearchDiv("omniSearch-c-btm"));
            _containerDiv.Controls.Add(new OmniSearchDiv("omniSearch-c-btmR"));
        }

        /// <summary>
        /// This handler is bound only while help is shown, so the content section's close action
        /// rebuilds the frame with help hidden.
        /// </summary>
        private void OnCloseHelpClicked(object sender, OmniSearchEventArgs e) {
            ShowHelp(e.CompositeData, false);
        }
    } // class
} // namespace

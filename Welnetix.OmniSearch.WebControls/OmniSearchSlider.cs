/*
 * Wraps a server-rendered slider for a range search. OmniSearchSlider builds a fresh nested
 * SliderControl on each CreateRuntimeControl call, restores its range and positions from the
 * selection saved in _data, and can place a Help link above it. SliderControl writes its markup as
 * HTML strings, with pixel sizes and offsets computed from the slider length and value range, plus
 * element ids and attributes for client script. A postback reaches RaisePostBackEvent; when the
 * data accepts the new positions, Changed fires and OnSliderChanged saves the state back into
 * _data.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.WebControls
{
    /// <summary> 
    /// Generates a SliderControl
    /// </summary> 
	internal class OmniSearchSlider : Configuration.IOmniSearchSlider
	{
        /// <summary>
        /// Persistent slider data; its SelectedEntry keeps the chosen range between builds, while
        /// the SliderControl itself is rebuilt each time.
        /// </summary>
        protected OmniSearchSliderData _data;   // database info built on start up

		// created on CreateRuntimeControl
		protected string _controlID;            // uniqueControlID
        /// <summary>
        /// Created on the first build that shows help and reused by later builds.
        /// </summary>
        protected OmniSearchLink _helpLink;     // link used to invoke help messages

        /// <summary>
        /// Replaced on every CreateRuntimeControl and cleared by UnloadControl; SetEntries and
        /// ResetSearch need it to be set.
        /// </summary>
        private SliderControl _slider;    //    control responsible for all the ajax slider functionality
        /// <summary>
        /// Initializer
        /// </summary>
        public OmniSearchSlider(OmniSearchSliderData sliderData)
        {
            _data = sliderData;
        }
		/// <summary>
		/// Create all the controls this group needs.
		/// </summary>
		/// <param name="compositeData"></param>
		/// <returns></returns>
        public Object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
			if (_controlID == null)
			{
				_controlID = compositeData.UniqueControlID;
			}
            // A new control is built on every call, so any state that must survive between builds
            // has to live in _data.
            _slider = new SliderControl(_data.SliderEntries);
            _slider.ID = _controlID;
            _slider.Data.ShowCount = _data.DisplaySQL.countColumnSpecified;
            _slider.Data.IsRange = _data.IsRange;
            // Changed is routed through an OmniSearchEvent built with compositeData before it
            // reaches OnSliderChanged.
            _slider.Changed += new OmniSearchEvent(new OmniSearchDelegate(OnSliderChanged), compositeData).DoEvent;

            // A null SelectedEntry marks the first build: a blank entry is created and SetData
            // fills it from the slider's data. On later builds the saved range and positions are
            // copied onto the new control instead.
            if (_data.SelectedEntry == null)
            {
                // this will occur the first time the control is loaded
                _data.SelectedEntry = new SliderEntry();
                _data.SetData(_slider.Data);
            }
            else
            {
                // use the saved information to reset the slider
                _slider.Data.StartRange = _data.SelectedEntry.StartRange;
                _slider.Data.StopRange = _data.SelectedEntry.StopRange;
                _slider.Data.StartPosition = _data.SelectedEntry.StartPosition;
                _slider.Data.StopPosition = _data.SelectedEntry.StopPosition;
            }

            return IncludeHelp(compositeData, control, _slider);			
		}
        /// <summary>
        /// Loses all references to created controls, allowing them to be collected by GC.
        /// </summary>
        public void UnloadControl()
        {
            _slider = null;
        }
        /// <summary>
        /// Sets the entries used to calculate the slider max and min.
        /// </summary>
        /// <param name="sliderEntries"></param>
        public void SetEntries(SliderEntry[] sliderEntries)
        {
            // Throws NullReferenceException if no slider has been built yet or after
            // UnloadControl.
            _slider.Data.Entries = sliderEntries;
        }
        /// <summary>
        /// Puts the slider back on its whole range, as on first load.
        /// </summary>
        public void ResetSearch()
        {
            // Restores the full entry list, then replaces the saved selection with a blank entry
            // and refills it from the slider's data, the same steps as a first build.
            _slider.Data.Entries = _data.SliderEntries;
            _data.SelectedEntry = new SliderEntry();
            _data.SetData(_slider.Data);
        }
        /// <summary>
        /// Uses the slider control data to determine the count customized for user data.
        /// </summary>
        /// <returns></returns>
        public long CalculateCount()
        {
            if (_slider != null)
            {
                return _slider.Data.CalculateCount();
            }

            // -1 signals that no slider is currently built, for example after UnloadControl.
            return -1;
        }
        /// <summary>
        /// Adds the 'Help' link to the top right of the slider.
        /// </summary>
        /// <param name="compositeData"></param>
        /// <param name="control"></param>
        /// <param name="slider"></param>
        /// <returns></returns>
        private Control IncludeHelp(OmniSearchData compositeData, controlsTypeControl control, SliderControl slider)
        {
            // With the help link visible, the result is a two-row table with the right-aligned
            // link above the slider; otherwise the bare slider is returned.
            if (control.VisibleHelpLink)
            {
                HtmlTable table = new HtmlTable();
                HtmlTableRow row = new HtmlTableRow();
                table.Rows.Add(row);

                HtmlTableCell help;
                row.Cells.Add(help = new HtmlTableCell());
                if (_helpLink == null)
                {
                    _helpLink = new OmniSearchLink();
                }
                help.Controls.Add(_helpLink.Create(compositeData, "Help", new OmniSearchDelegate(control.OnShowHelpClicked)));
                help.Align = "right";


                table.Rows.Add(row = new HtmlTableRow());
                row.Cells.Add(help = new HtmlTableCell());
                help.Controls.Add(slider);
                return table;
            }
            else
            {
                return slider;
            }
        }
        /// <summary>
        /// Changed event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSliderChanged(object sender, OmniSearchEventArgs e)
        {
            // Saves the slider's new state into the persistent data, so the next
            // CreateRuntimeControl restores it.
            _data.SetData(_slider.Data, e);
        }
        /// <summary>
        /// Renders the slider as one HTML table built from strings and handles the postback raised
        /// by the client. Every rendered element id is UniqueID followed by one of the suffixes
        /// below.
        /// </summary>
        private class SliderControl : WebControl, IPostBackEventHandler
        {
            // all the sliderControl names - these values get passed to the javascript and are used client side to get convenient references
            private static string _suffixSlider = "_sl";
            private static string _suffixStartTextBox = "_ta";
            private static string _suffixStopTextBox = "_to";
            private static string _suffixStartButton = "_ba";
            private static string _suffixStopButton = "_bo";
            private static string _suffixOutsideTrack = "_ot";
            private static string _suffixInsideTrack = "_it";
            private static string _suffixCountLabel = "_cl";
            private static string _suffixMessageLabel = "_ml";

            // button and track sizes - these are here because we need to calculate control size for layout
            private static int _buttonWidth = 8;
            private static int _buttonHeight = 16;
            private static int _trackSize = 8;
            private static int _microButtonWidth = 2;
            private static int _microButtonHeight = 10;
            private static int _microTrackSize = 2;

            /// <summary>
            /// Type, Length, MicroLabel and the two end labels keep these defaults unless set
            /// through the properties: a small slider, a length chosen at render time, the micro
            /// style on the message, and no end labels.
            /// </summary>
            private SliderType _type = SliderType.SMALL;
            /// <summary>
            /// Holds the entries, range bounds, positions and flags; created from the entries
            /// passed to the constructor.
            /// </summary>
            private OmniSearchSliderControlData _data;
            /// <summary>
            /// Zero means Render picks a length from the slider type.
            /// </summary>
            private int _length;
            private bool _microLabel = true;
            private string _lowestLabel;
            private string _highestLabel;

            public event EventHandler Changed;
            public OmniSearchSliderControlData Data
            {
                get { return _data; }
            }
            public SliderType Type
            {
                get { return _type; }
                set { _type = value; }
            }
            public int Length
            {
                get { return _length; }
                set { _length = value; }
            }
            public bool MicroLabel
            {
                get { return _microLabel; }
                set { _microLabel = value; }
            }
            public string LowestLabel
            {
                get { return _lowestLabel; }
                set { _lowestLabel = value; }
            }
            public string HighestLabel
            {
                get { return _highestLabel; }
                set { _highestLabel = value; }
            }
            public enum SliderType
            {
                MICRO = 0,
                SMALL = 1,
                MEDIUM = 2,
                LARGE = 3 
            }
            /// <summary>
            /// Pixel size and offset of one rendered div; Top and Left become its top and left
            /// style values.
            /// </summary>
            private class Dimension
            {
                public int Width;
                public int Height;
                public int Top;
                public int Left;
                public Dimension()
                {
                    Width = Height = Top = Left = 0;
                }
                public Dimension(int width, int height)
                {
                    Width = width;
                    Height = height;
                    Top = Left = 0;
                }
                public Dimension(Dimension source)
                {
                    Width = source.Width;
                    Height = source.Height;
                    Top = source.Top;
                    Left = source.Left;
                }
            }
            public SliderControl(SliderEntry[] entries)
            {
                _data = new OmniSearchSliderControlData(entries);
            }
            /// <summary>
            /// Both tag methods write nothing; the whole markup comes from Render.
            /// </summary>
            public override void RenderBeginTag(HtmlTextWriter writer)
            {
            }
            public override void RenderEndTag(HtmlTextWriter writer)
            {
            }
            /// <summary>
            /// The argument is either start:stop or a single position. For example, 12:40 sets
            /// start 12 and stop 40, while 25 calls the one-value SetValue with 25. A piece that
            /// fails to parse becomes 0, and any count of pieces other than two uses only the
            /// first. Changed fires only when SetValue returns true.
            /// </summary>
            public void RaisePostBackEvent(string eventArgument)
            {
                string[] values = eventArgument.Split(':');
                if (values != null)
                {
                    if (values.Length == 2)
                    {
                        int startPosition = 0;
                        int stopPosition = 0;

                        int.TryParse(values[0], out startPosition);
                        int.TryParse(values[1], out stopPosition);

                        if (_data.SetValue(startPosition, stopPosition))
                        {
                            OnChanged(EventArgs.Empty);
                        }
                    }
                    else
                    {
                        int stopPosition = 0;

                        int.TryParse(values[0], out stopPosition);

                        if (_data.SetValue(stopPosition))
                        {
                            OnChanged(EventArgs.Empty);
                        }
                    }
                }
            }
            /// <summary>
            /// Builds a table with no padding, border or spacing, laid out vertically or
            /// horizontally by the data's IsVertical flag.
            /// </summary>
            protected override void Render(HtmlTextWriter writer)
            {
                HttpBrowserCapabilities browser = this.Page.Request.Browser;

                // calculate the default length if one was not specified
                if (_length == 0)
                {
                    switch (_type)
                    {
                        case SliderType.MICRO:
                            _length = 20;
                            break;
                        case SliderType.SMALL:
                            _length = 100;
                            break;
                        case SliderType.MEDIUM:
                            _length = 150;
                            break;
                        case SliderType.LARGE:
                            _length = 200;
                            break;
                    }
                }

                // create our table which will hold the arrangement of our sliders
                HtmlTable layout = new HtmlTable();
                layout.CellPadding = layout.Border = layout.CellSpacing = 0;
                layout.Attributes["class"] = "slider";

                if (_data.IsVertical)
                {
                    RenderVerticalLayout(layout);
                }
                else
                {
                    RenderHorizontalLayout(layout);
                }

                layout.RenderControl(writer);
            }
            /// <summary>
            /// Used to announced whenever the data of the slider has changed.
            /// </summary>
            /// <param name="e"></param>
            private void OnChanged(EventArgs e)
            {
                if (Changed != null)
                {
                    Changed(this, e);
                }
            }
            /// <summary>
            /// Renders the control using a vertical layout.
            /// </summary>
            /// <param name="table"></param>
            private void RenderVerticalLayout(HtmlTable table)
            {
                HtmlTableRow row;
                HtmlTableCell cell;
                // Rows from top to bottom: the stop text box (numeric ranges only); the slider
                // spanning three rows beside the highest label, the count and the lowest label;
                // the start text box (numeric only); and a message row across both columns.
                if (_data.IsNumeric && _data.IsRange)
                {
                    // only ranges have 'to' textboxes
                    table.Rows.Add(row = new HtmlTableRow());
                    row.Cells.Add(cell = new HtmlTableCell());
                    FillCell(cell, RenderTextBox(_suffixStopTextBox, _data.StopValuePosition), "bottom", null, "6px 0px 0px 6px");
                    row.Cells.Add(cell = new HtmlTableCell());
                    cell.Controls.Add(new LiteralControl("&nbsp"));
                }

                table.Rows.Add(row = new HtmlTableRow());
                row.Cells.Add(cell = new HtmlTableCell());
                FillCell(cell, RenderVerticalSlider(), "center", null, "6px");
                // The rowspan of 3 covers this row plus the count and lowest-label rows, each of
                // which adds only a second-column cell.
                cell.RowSpan = 3;
                row.Cells.Add(cell = new HtmlTableCell());
                if (_highestLabel != null)
                {
                    FillCell(cell, RenderLabel(_highestLabel), "top", "left", "4px 6px 0px 0px");
                }

                table.Rows.Add(row = new HtmlTableRow());
                row.Cells.Add(cell = new HtmlTableCell());
                if (_data.ShowCount)
                {
                    FillCell(cell, RenderCount(), "center", "left", null);
                }

                table.Rows.Add(row = new HtmlTableRow());
                row.Cells.Add(cell = new HtmlTableCell());
                if (_lowestLabel != null)
                {
                    FillCell(cell, RenderLabel(_lowestLabel), "bottom", "left", "0px 6px 4px 0px");
                }

                if (_data.IsNumeric)
                {
                    table.Rows.Add(row = new HtmlTableRow());
                    row.Cells.Add(cell = new HtmlTableCell());
                    FillCell(cell, RenderTextBox(_suffixStartTextBox, _data.StartValuePosition), "top", null, "0px 0px 6px 6px");
                }

                table.Rows.Add(row = new HtmlTableRow());
                row.Cells.Add(cell = new HtmlTableCell());
                cell.ColSpan = 2;
                // A null message leaves the last cell empty; an empty string is replaced by a
                // non-breaking space so the cell still has content.
                string message = _data.GetMessage();
                if (message != null)
                {
                    if (message.Equals(""))
                    {
                        message = "&nbsp";
                    }
                    FillCell(cell, RenderText(message), "top", "left", "0px 0px 6px 6px");
                }
            }
            /// <summary>
            /// Renders the control using a horizontal layout.
            /// </summary>
            /// <param name="table"></param>
            private void RenderHorizontalLayout(HtmlTable table)
            {
                HtmlTableRow row;
                // The first row holds, left to right: start text box, a placeholder for the lowest
                // label, the slider, a placeholder for the highest label, the stop text box and
                // the count. Each is added only when its condition holds.
                table.Rows.Add(row = new HtmlTableRow());

                HtmlTableCell cell;
                if (_data.IsNumeric)
                {
                    row.Cells.Add(cell = new HtmlTableCell());
                    FillCell(cell, RenderTextBox(_suffixStartTextBox, _data.StartValuePosition), "center", "right", "6px 0px 6px 6px");
                }

                if (_lowestLabel != null)
                {
                    row.Cells.Add(new HtmlTableCell());
                }

                row.Cells.Add(cell = new HtmlTableCell());
                FillCell(cell, RenderHorizontalSlider(), "center", null, null);

                if (_highestLabel != null)
                {
                    row.Cells.Add(new HtmlTableCell());
                }

                if (_data.IsNumeric && _data.IsRange)
                {
                    row.Cells.Add(cell = new HtmlTableCell());
                    FillCell(cell, RenderTextBox(_suffixStopTextBox, _data.StopValuePosition), "center", "left", "6px 6px 6px 0px");
                }

                if (_data.ShowCount)
                {
                    row.Cells.Add(cell = new HtmlTableCell());
                    FillCell(cell, RenderCount(), "center", null, null);
                }

                // The label row repeats the first row's column order, so each label sits under its
                // placeholder at its end of the slider, with a blank cell under the slider.
                if (_lowestLabel != null || _highestLabel != null)
                {
                    table.Rows.Add(row = new HtmlTableRow());
                    if (_data.IsNumeric)
                    {
                        row.Cells.Add(new HtmlTableCell());
                    }

                    if (_lowestLabel != null)
                    {
                        row.Cells.Add(cell = new HtmlTableCell());
                        FillCell(cell, RenderLabel(_lowestLabel), "top", "right", "0px 0px 6px 0px");
                    }

                    row.Cells.Add(cell = new HtmlTableCell());
                    cell.Controls.Add(new LiteralControl("&nbsp;"));

                    if (_highestLabel != null)
                    {
                        row.Cells.Add(cell = new HtmlTableCell());
                        FillCell(cell, RenderLabel(_highestLabel), "top", "left", "0px 0px 6px 0px");
                    }
                }

                table.Rows.Add(row = new HtmlTableRow());
                row.Cells.Add(cell = new HtmlTableCell());
                // Six is the most cells the first row can hold, so the message spans the full
                // width.
                cell.ColSpan = 6;
                string message = _data.GetMessage();
                if (message != null)
                {
                    if (message.Equals(""))
                    {
                        message = "&nbsp;";
                    }
                    FillCell(cell, RenderText(message), "top", "left", "0px 0px 6px 6px");
                }
            }
            /// <summary>
            /// Helper for all HtmlTableCell objects
            /// </summary>
            /// <param name="cell"></param>
            /// <param name="content"></param>
            /// <param name="vAlign"></param>
            /// <param name="align"></param>
            /// <param name="padding"></param>
            private void FillCell(HtmlTableCell cell, string content, string vAlign, string align, string padding)
            {
                // content is added as a literal string of markup, so callers pass ready-built
                // HTML.
                cell.Controls.Add(new LiteralControl(content));
                cell.VAlign = vAlign;
                cell.Align = align;
                cell.Style["padding"] = padding;
            }
            private string RenderTextBox(string suffixID, long value)
            {
                // The onchange handler calls the client function onValueChange; the id suffix
                // tells the start and stop boxes apart.
                return String.Format(@"<input type=""text"" id=""{0}{1}"" value=""{2}"" class=""sliderValue {3}"" style=""text-align:right;"" onchange=""onValueChange(event,this);""/>",
                                     this.UniqueID, suffixID, value, OmniSearchData.ControlValueCss);
            }
            private string RenderLabel(string text)
            {
                return String.Format(@"<span class=""{0}"">{1}</span>",
                                     _type == SliderType.MICRO ? "microSliderLabel" : "sliderLabel", text);
            }
            private string RenderCount()
            {
                // The count is formatted with N0, which gives no decimals and groups digits with
                // the current culture's separator; for example, 12345 becomes 12,345 in English
                // cultures.
                return String.Format(@"<div id=""{0}{1}"" class=""sliderCount {2}"" style=""text-align:right;"">{3}</div>",
                                     this.UniqueID, _suffixCountLabel, OmniSearchData.ControlCountCss, _data.CalculateCount().ToString("N0"));
            }
            private string RenderText(string text)
            {
                // The microSliderLabel class is added only while MicroLabel is true.
                return String.Format(@"<div id=""{0}{1}"" {2}style=""text-align:left;"">{3}</div>",
                                     this.UniqueID, _suffixMessageLabel, _microLabel ? @"class=""microSliderLabel"" " : "", text);
            }
            private string RenderVerticalSlider()
            {
                // figure out the sizes of our various elements
                int buttonSize;
                int buttonLength;
                int trackSize;
                // For a vertical slider the button's height runs across the track and its width
                // along it, the reverse of the horizontal case.
                if (_type == SliderType.MICRO)
                {
                    buttonSize = _microButtonHeight;
                    buttonLength = _microButtonWidth;
                    trackSize = _microTrackSize;
                }
                else
                {
                    buttonSize = _buttonHeight;
                    buttonLength = _buttonWidth;
                    trackSize = _trackSize;
                }

                const int buttonGap = 4;
                const int trackBorderSize = 2;

                // figure out how many pixels a unit value is worth
                double basisFactor = (double)_length / (double)(_data.StopValueRange - _data.StartValueRange);

                // For example, with a small slider, length 100 and range 0 to 50: the container is
                // 16+4 = 20 wide and 8+4+100 = 112 high. The outer track is 8 wide, 8+2+100 = 110
                // high and (20-8-2)/2 = 5 from the left.
                Dimension sliderContainerSize = new Dimension();
                sliderContainerSize.Width = buttonSize + buttonGap;
                sliderContainerSize.Height = buttonLength + buttonGap + _length;

                Dimension outerSliderTrackSize = new Dimension();
                outerSliderTrackSize.Width = trackSize;
                outerSliderTrackSize.Height = buttonLength + buttonGap / 2 + _length;
                outerSliderTrackSize.Top = 0;
                outerSliderTrackSize.Left = (sliderContainerSize.Width - trackSize - trackBorderSize) / 2;

                // The start offset counts up from the low end: start 10 gives (10-0)*2 = 20 pixels
                // and a top of -(8+4)-20 = -32, so a larger start moves the button up.
                int startValuePosition = (int)Math.Round((_data.StartValuePosition - _data.StartValueRange) * basisFactor);
                Dimension startButtonSize = new Dimension();
                startButtonSize.Width = buttonSize;
                startButtonSize.Height = buttonLength;
                startButtonSize.Top = -(buttonLength + buttonGap) - startValuePosition;
                startButtonSize.Left = 0;

                Dimension stopButtonSize = null;
                Dimension innerSliderTrackSize = null;

                if (_data.IsRange)
                {
                    // The stop offset counts down from the high end: stop 40 gives (50-40)*2 = 20
                    // and a top of -(12*3)-100+20 = -116. The inner track is 100-20-20 = 60 high
                    // and starts at the stop button's top.
                    int stopValuePosition = (int)Math.Round((_data.StopValueRange - _data.StopValuePosition) * basisFactor);
                    stopButtonSize = new Dimension();
                    stopButtonSize.Width = buttonSize;
                    stopButtonSize.Height = buttonLength;
                    stopButtonSize.Top = -((buttonLength + buttonGap) * 3) - _length + stopValuePosition;
                    stopButtonSize.Left = 0;

                    innerSliderTrackSize = new Dimension();
                    innerSliderTrackSize.Width = trackSize;
                    innerSliderTrackSize.Height = _length - startValuePosition - stopValuePosition;
                    innerSliderTrackSize.Top = stopButtonSize.Top;
                    innerSliderTrackSize.Left = outerSliderTrackSize.Left + trackBorderSize / 2;

                    // The second button needs another button length plus gap, giving a container
                    // 124 high in the example.
                    sliderContainerSize.Height += buttonLength + buttonGap;
                    outerSliderTrackSize.Height += buttonLength + buttonGap;
                }

                // Buttons and tracks are written inside the container div opened by WriteSlider,
                // which the closing tag appended below ends.
                StringBuilder sb = new StringBuilder();
                WriteSlider(sb, sliderContainerSize);
                WriteTrack(sb, _suffixOutsideTrack, "sliderOutsideTrack", outerSliderTrackSize);
                WriteButton(sb, _suffixStartButton, "sliderButton", startButtonSize);
                if (_data.IsRange)
                {
                    WriteButton(sb, _suffixStopButton, "sliderButton", stopButtonSize);
                    WriteTrack(sb, _suffixInsideTrack, "sliderInsideTrack", innerSliderTrackSize);
                }
                sb.Append("</div>");

                return sb.ToString();
            }
            private string RenderHorizontalSlider()
            {
                // figure out the sizes of our various elements
                int buttonSize;
                int buttonLength;
                int trackSize;
                if (_type == SliderType.MICRO)
                {
                    buttonSize = _microButtonWidth;
                    buttonLength = _microButtonHeight;
                    trackSize = _microTrackSize;
                }
                else
                {
                    buttonSize = _buttonWidth;
                    buttonLength = _buttonHeight;
                    trackSize = _trackSize;
                }

                const int buttonGap = 4;
                const int trackBorderSize = 2;

                // figure out how many pixels a unit value is worth
                double basisFactor = (double)_length / (double)(_data.StopValueRange - _data.StartValueRange);

                // For example, with a small slider, length 100 and range 0 to 50: the container is
                // 8+4+100 = 112 wide and 16+4 = 20 high. The outer track is 8+2+100 = 110 wide, 8
                // high and (20-8-2)/2 = 5 from the top.
                Dimension sliderContainerSize = new Dimension();
                sliderContainerSize.Width = buttonSize + buttonGap + _length;
                sliderContainerSize.Height = buttonLength + buttonGap;

                Dimension outerSliderTrackSize = new Dimension();
                outerSliderTrackSize.Width = buttonSize + buttonGap / 2 + _length;
                outerSliderTrackSize.Height = trackSize;
                outerSliderTrackSize.Top = (sliderContainerSize.Height - trackSize - trackBorderSize) / 2;
                outerSliderTrackSize.Left = 0;

                // Start 10 gives a left offset of 20 pixels; the top of -(8+2) = -10 does not
                // depend on the position.
                int startValuePosition = (int)Math.Round((_data.StartValuePosition - _data.StartValueRange) * basisFactor);
                Dimension startButtonSize = new Dimension();
                startButtonSize.Width = buttonSize;
                startButtonSize.Height = buttonLength;
                startButtonSize.Top = -(trackSize + trackBorderSize);
                startButtonSize.Left = startValuePosition;

                Dimension stopButtonSize = null;
                Dimension innerSliderTrackSize = null;
                if (_data.IsRange)
                {
                    // Both offsets count from the low end here: stop 40 gives 80, so the stop
                    // button sits at left 8+4+80 = 92 and at top -10-20 = -30.
                    int stopValuePosition = (int)Math.Round((_data.StopValuePosition - _data.StartValueRange) * basisFactor);
                    stopButtonSize = new Dimension();
                    stopButtonSize.Width = buttonSize;
                    stopButtonSize.Height = buttonLength;
                    stopButtonSize.Top = startButtonSize.Top - (buttonLength + buttonGap);
                    stopButtonSize.Left = buttonSize + buttonGap + stopValuePosition;

                    innerSliderTrackSize = new Dimension();
                    // The inner track spans between the two positions: 80-20 = 60 wide, left 20+12
                    // = 32 and top -(20)*2-4 = -44 in the example.
                    innerSliderTrackSize.Width = stopValuePosition - startValuePosition;
                    innerSliderTrackSize.Height = trackSize;
                    innerSliderTrackSize.Top = -(buttonLength + buttonGap) * 2 - trackSize / 2;
                    innerSliderTrackSize.Left = startButtonSize.Left + (buttonSize + buttonGap);

                    // Room for the second button widens the container to 124 and the outer track
                    // to 122 in the example.
                    sliderContainerSize.Width += buttonSize + buttonGap;
                    outerSliderTrackSize.Width += buttonSize + buttonGap;
                }

                StringBuilder sb = new StringBuilder();
                WriteSlider(sb, sliderContainerSize);
                WriteTrack(sb, _suffixOutsideTrack, "sliderOutsideTrack", outerSliderTrackSize);
                WriteButton(sb, _suffixStartButton, "sliderButton", startButtonSize);
                if (_data.IsRange)
                {
                    WriteButton(sb, _suffixStopButton, "sliderButton", stopButtonSize);
                    WriteTrack(sb, _suffixInsideTrack, "sliderInsideTrack", innerSliderTrackSize);
                }
                sb.Append("</div>");

                return sb.ToString();
            }
            private void WriteSlider(StringBuilder sb, Dimension slider)
            {
                // Opens the container div without closing it; the caller appends the buttons and
                // tracks and then the closing tag.
                sb.Append(String.Format(@"<div id=""{0}{1}"" style=""width:{2}px;height:{3}px;""",
                                        this.UniqueID, _suffixSlider, slider.Width, slider.Height));

                // Messages are joined with | in entry order, with an empty slot for each entry
                // that has none, so A, none and C give A||C. The attribute is written only when at
                // least one message exists.
                StringBuilder msg = new StringBuilder();
                bool hasMessages = false;
                for (int i = 0; i < _data.Entries.Length; i++)
                {
                    if (i != 0)
                    {
                        msg.Append("|");
                    }
                    if (!String.IsNullOrEmpty(_data.Entries[i].Message))
                    {
                        msg.Append(_data.Entries[i].Message);
                        hasMessages = true;
                    }
                }
                if (hasMessages)
                {
                    sb.Append(String.Format(@" msg=""{0}""", msg));
                }

                // Entry values are written comma separated when counts or messages are shown, and
                // counts follow in the same order only when ShowCount is set, so index i in every
                // list refers to the same entry.
                if (_data.ShowCount || hasMessages)
                {
                    sb.Append(@" value=""");
                    for (int i = 0; i < _data.Entries.Length; i++)
                    {
                        if (i != 0)
                        {
                            sb.Append(",");
                        }
                        sb.Append(_data.Entries[i].Value);
                    }
                    sb.Append(@"""");
                    if (_data.ShowCount)
                    {
                        sb.Append(@" count=""");
                        for (int i = 0; i < _data.Entries.Length; i++)
                        {
                            if (i != 0)
                            {
                                sb.Append(",");
                            }
                            sb.Append(_data.Entries[i].Count);
                        }
                        sb.Append(@"""");
                    }
                }

                // buttonSize is always the button width, 8, or 2 for micro, in either orientation;
                // vertical is written as the .NET Boolean text.
                sb.Append(String.Format(@" startPos=""{0}"" start=""{1}"" stop=""{2}"" length=""{3}"" vertical=""{4}"" buttonSize=""{5}""",
                                        _data.StartValuePosition, _data.StartValueRange, _data.StopValueRange,
                                        _length, _data.IsVertical, _type == SliderType.MICRO ? _microButtonWidth : _buttonWidth));

                // stopPos is written only for ranges, matching the second button.
                if (_data.IsRange)
                {
                    sb.Append(String.Format(@" stopPos=""{0}""", _data.StopValuePosition));
                }

                // always the last attribute in the div
                sb.Append(String.Format(@" postback=""{0}"">", this.Page.ClientScript.GetPostBackEventReference(this, "o1s2h3")));
            }
            private void WriteTrack(StringBuilder sb, string suffixID, string cssClass, Dimension div)
            {
                // Width, height and offsets come straight from the Dimension as pixel values.
                sb.Append(String.Format(@"<div id=""{0}{1}"" class=""{2}"" style=""width:{3}px;height:{4}px;top:{5}px;left:{6}px;""></div>",
                                        this.UniqueID, suffixID, cssClass, div.Width, div.Height, div.Top, div.Left));
            }
            private void WriteButton(StringBuilder sb, string suffixID, string cssClass, Dimension button)
            {
                sb.Append(String.Format(@"<div id=""{0}{1}"" class=""{2}""",
                                        this.UniqueID, suffixID, cssClass));

                // Pressing a button calls the client function onButtonDown with the event and the
                // button element.
                sb.Append(String.Format(@" style=""width:{0}px;height:{1}px;top:{2}px;left:{3}px;"" onmousedown=""onButtonDown(event,this);""></div>",
                                        button.Width, button.Height, button.Top, button.Left));
            }
        }
	} // end class OmniSearchSlider : Configuration.IOmniSearchSlider
}

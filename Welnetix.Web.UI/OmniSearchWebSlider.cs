/*
 * Renders a slider over a list of entries, with one handle or a start/stop range. The output is an
 * HTML table that holds text boxes, labels, a count and a message around a container div, and the
 * container holds absolutely sized track and button divs. Setting Entries runs Initialize, which
 * decides whether the data is numeric, gives each entry a Value, derives a format string and
 * resets the bounds and selection. Entries must therefore be set before Start, Stop or the
 * position properties, whose setters resolve text against _entries and _numericData. A postback
 * carries new positions as text into RaisePostBackEvent, which updates the selection and raises
 * Changed.
 */
namespace Welnetix.Web.UI
{
    using System;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Implementing IPostBackEventHandler lets ASP.NET send postbacks built from the reference that
    /// WriteSlider embeds back to RaisePostBackEvent on this control.
    /// </summary>
    public class OmniSearchWebSlider : System.Web.UI.WebControls.WebControl, System.Web.UI.IPostBackEventHandler
    {
        /// <summary>
        /// Each suffix is appended to UniqueID, so every rendered part (container, text boxes,
        /// buttons, tracks, count and message) gets a distinct id derived from the control's own
        /// id.
        /// </summary>
        private static string _suffixSlider = "_sl";
        private static string _suffixStartTextBox = "_ta";
        private static string _suffixStopTextBox = "_to";
        private static string _suffixStartButton = "_ba";
        private static string _suffixStopButton = "_bo";
        private static string _suffixOutsideTrack = "_ot";
        private static string _suffixInsideTrack = "_it";
        private static string _suffixCountLabel = "_cl";
        private static string _suffixMessageLabel = "_ml";
        /// <summary>
        /// These are the pixel sizes for non-MICRO sliders; the micro ones below replace them when
        /// Type is MICRO. The vertical renderer swaps width and height, so its buttons come out
        /// wide and short.
        /// </summary>
        private static int _buttonWidth = 8;
        private static int _buttonHeight = 16;
        private static int _trackSize = 8;
        private static int _microButtonWidth = 2;
        private static int _microButtonHeight = 10;
        private static int _microTrackSize = 2;

        /// <summary>
        /// Raised only from RaisePostBackEvent, and only when a posted position differs from the
        /// current one.
        /// </summary>
        public event EventHandler Changed;

        public virtual void OnChanged(EventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }

        private bool _vertical;
        private bool _range;
        private bool _showCount;
        private string _lowestLabel;
        private string _highestLabel;
        /// <summary>
        /// Initialize overwrites the Value of every entry, so Values supplied by the caller are not
        /// kept.
        /// </summary>
        private Entry[] _entries;

        // the search range

        private Entry _start = new Entry();
        /// <summary>
        /// _start and _stop are the slider's bounds. The defaults of 0 and 100 last only until
        /// Initialize sets them from the entries.
        /// </summary>
        private Entry _stop = new Entry(100);
        /// <summary>
        /// This is the current selection; in single mode only _startPosition is read or written.
        /// </summary>
        private Entry _startPosition = new Entry();
        private Entry _stopPosition = new Entry(100);
        private SliderType _type = SliderType.SMALL;

        /// <summary>
        /// Start changes the low bound only, not the selection. With numeric data the text is
        /// parsed into Value, and a failed parse gives 0. Otherwise the first entry with equal Data
        /// supplies Index, Value and Message; if none matches, those keep their old values.
        /// </summary>
        public string Start
        {
            get { return _start.Data; }
            set { _start.SetData(value, _entries, _numericData); }
        }
        public string Stop
        {
            get { return _stop.Data; }
            set { _stop.SetData(value, _entries, _numericData); }
        }

        /// <summary>
        /// A null value resets the selection's start to the low bound.
        /// </summary>
        public string StartPosition
        {
            get { return _startPosition.Data; }
            set { if (value == null)
                    _startPosition.Copy(_start);
                else
                    _startPosition.SetData(value, _entries, _numericData); }
        }
        /// <summary>
        /// Position behaves exactly like StartPosition and shares the same field, so either name
        /// works for a single-handle slider.
        /// </summary>
        public string Position
        {
            get { return _startPosition.Data; }
            set { if (value == null)
                    _startPosition.Copy(_start);
                else
                    _startPosition.SetData(value, _entries, _numericData); }
        }
        /// <summary>
        /// With numeric data neither SetData nor SetValue updates Index, so it keeps whatever the
        /// last Copy gave it (after Initialize, the bound's index).
        /// </summary>
        public int PositionIndex
        {
            get { return _startPosition.Index; }
        }
        /// <summary>
        /// A null value resets the selection's end to the high bound.
        /// </summary>
        public string StopPosition
        {
            get { return _stopPosition.Data; }
            set { if (value == null)
                    _stopPosition.Copy(_stop);
                else
                    _stopPosition.SetData(value, _entries, _numericData); }
        }
        public bool Vertical
        {
            get { return _vertical; }
            set { _vertical = value; }
        }
        public bool Range
        {
            get { return _range; }
            set { _range = value; }
        }
        public bool ShowCount
        {
            get { return _showCount; }
            set { _showCount = value; }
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
        /// <summary>
        /// Entries is write-only. Setting it reruns Initialize, which throws on null and resets
        /// bounds and selection, so positions set earlier are lost.
        /// </summary>
        public Entry[] Entries
        {
            set { _entries = value; Initialize(); }
        }
        /// <summary>
        /// Type picks the default length in Render, the button and track sizes in both slider
        /// renderers, and the label class in RenderLabel.
        /// </summary>
        public SliderType Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// A length of 0 lets Render choose a default from Type on the first render. Because Render
        /// writes that default into this field, it sticks for later renders.
        /// </summary>
        public int Length
        {
            get { return _length; }
            set { _length = value; }
        }
        /// <summary>
        /// Defaults to true, so RenderText adds the microSliderLabel class even when Type is not
        /// MICRO unless this is turned off.
        /// </summary>
        bool _microLabel = true;
        public bool MicroLabel
        {
            get { return _microLabel; }
            set { _microLabel = value; }
        }

        /// <summary>
        /// Assigning through the Entries property rather than the field makes Initialize run, so
        /// the control is never built with undetected data or unset bounds.
        /// </summary>
        protected internal OmniSearchWebSlider(Entry[] entries)
        {
            Entries = entries;
        }

        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            // suppress the base control's rendering of its own begin tag
            // this tells the base Control.Render to not write a begin tag
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
            // suppress the base control's rendering of its own end tag
            // this tells the base Control.Render to not write an end tag
        }

        /// <summary>
        /// A posted argument of "start:stop" updates both ends; any other count of parts uses only
        /// the first part as the single position. Int32.TryParse leaves 0 for text that does not
        /// parse, and String.Split never returns null. For example, "10:40" with a current
        /// selection of 10..30 differs in stop, so both positions go through SetValue and Changed
        /// fires. Posting the current values raises nothing.
        /// </summary>
        public void RaisePostBackEvent(String eventArgument)
        {
            String[] values = eventArgument.Split(':');
            if (values != null)
            {
                if (values.Length == 2)
                {
                    int start = 0, stop = 0;
                    Int32.TryParse(values[0], out start);
                    Int32.TryParse(values[1], out stop);
                    if (start != _startPosition.Value || stop != _stopPosition.Value)
                    {
                        _startPosition.SetValue(start, _entries, _numericData, _dataFormat);
                        _stopPosition.SetValue(stop, _entries, _numericData, _dataFormat);
                        OnChanged(EventArgs.Empty);
                    }
                }
                else
                {
                    int start = 0;
                    Int32.TryParse(values[0], out start);
                    if (start != _startPosition.Value)
                    {
                        _startPosition.SetValue(start, _entries, _numericData, _dataFormat);
                        OnChanged(EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// In range mode the Counts of all entries whose Value lies in the selection, inclusive,
        /// are summed. For example, Values 1, 2, 3 with Counts 5, 7, 9 and a selection of 2..3 give
        /// 16. In single mode the result is the Count of the first entry whose Value equals the
        /// position, or 0 when none matches.
        /// </summary>
        public long CalculateCount()
        {
            long result = 0;
            if (_range)
            {
                for (int i = 0; i < _entries.Length; ++i)
                    if (_entries[i].Value >= _startPosition.Value && _entries[i].Value <= _stopPosition.Value)
                        result += _entries[i].Count;
            }
            else
            {
                for (int i = 0; i < _entries.Length; ++i)
                    if (_entries[i].Value == _startPosition.Value)
                    {
                        result = _entries[i].Count;
                        break;
                    }
            }
            return result;
        }

        #region Rendering

        protected override void Render(HtmlTextWriter writer)
        {
            HttpBrowserCapabilities browser = this.Page.Request.Browser;

            // Default lengths in pixels are MICRO 20, SMALL 100, MEDIUM 150 and LARGE 200. Any
            // other Type leaves the length at 0.
            if (_length == 0)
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

            HtmlTable table = new HtmlTable();
            // Zero spacing, padding and border keep the cell paddings set by FillCell as the only
            // gaps between parts.
            table.CellSpacing = table.CellPadding = table.Border = 0;
            table.Attributes["class"] = "slider";

            if (_vertical)
                RenderVerticalLayout(table);
            else
                RenderHorizontalLayout(table);

            table.RenderControl(writer);
        }

        /// <summary>
        /// Returns null when no entry has a message, and the caller then leaves the message cell
        /// empty. It returns the non-breaking-space placeholder when the first entry has no message
        /// or the selection has none; otherwise it returns the selection's message. The message is
        /// read from _startPosition, which SetData and SetValue only fill for non-numeric data.
        /// </summary>
        string GetMessage()
        {
            bool found = false;
            // are there any messages at all?
            for (int i = 0; !found && i < _entries.Length; i++)
                if (_entries[i].Message != null)
                    found = true;
            if (!found)
                return null;
            if (_entries[0].Message == null)
                return "&nbsp;";
            if (_startPosition.Message != null)
                return _startPosition.Message;
            return "&nbsp;";
        }

        int _length = 0;
        /// <summary>
        /// _dataFormat is a composite format string that SetValue uses to turn a posted number back
        /// into Data text. It stays null for non-numeric data.
        /// </summary>
        string _dataFormat = null;
        bool _numericData = false;

        /// <summary>
        /// Data counts as numeric only if the first entry parses as an Int32. Later entries are
        /// parsed only while the data is still numeric; once it is not, each entry's Value is its
        /// index. At least one entry is required, because both bound branches read _entries[0].
        /// </summary>
        void Initialize()
        {
            if (_entries == null)
                throw new Exception("No data for slider");

            _numericData = false;
            _dataFormat = null;
            for (int i = 0; i < _entries.Length; ++i)
                if (i == 0 || _numericData)
                {
                    int value;
                    if (Int32.TryParse(_entries[i].Data, out value))
                    {
                        _entries[i].Value = value;
                        _numericData = true;
                        // The first parsed entry that shows padding fixes the format, and later
                        // entries are not checked. " 5" gives "{0,2}" (right-aligned), "5 " gives
                        // "{0,-2}", and "007" gives "{0:D3}", so SetValue(42) yields "042".
                        // Int32.TryParse accepts leading and trailing spaces by default, so padded
                        // text still counts as numeric.
                        if (_dataFormat == null)
                            if (_entries[i].Data[0] == ' ')
                                _dataFormat = String.Format("{{0,{0}}}", _entries[i].Data.Length);
                            else if (_entries[i].Data[_entries[i].Data.Length - 1] == ' ')
                                _dataFormat = String.Format("{{0,-{0}}}", _entries[i].Data.Length);
                            else if (_entries[i].Data[0] == '0')
                                _dataFormat = String.Format("{{0:D{0}}}", _entries[i].Data.Length);
                    }
                    else if (_numericData)
                        for (int j = 0; j <= i; ++j)
                        {
                            // A non-numeric entry after numeric ones turns the whole list into
                            // ordinal data. Every entry up to this one gets its index as Value,
                            // and the format is dropped.
                            _entries[j].Value = j;
                            _numericData = false;
                            _dataFormat = null;
                        }
                }
                else
                    _entries[i].Value = i;
            // Unpadded numbers are formatted plainly.
            if (_numericData && _dataFormat == null)
                _dataFormat = "{0}";

            // set the starting and ending values
            if (_numericData)
            {
                // For numeric data the bounds are the smallest and largest Value, so the entries
                // need not be sorted. For other data they are the first and last entries, whose
                // Values are 0 and Length-1.
                _start.Copy(_entries[0]);
                for (int i = 1; i < _entries.Length; ++i)
                    if (_start.Value > _entries[i].Value) _start.Copy(_entries[i]);
            }
            else _start.Copy(_entries[0]);
            if (_numericData)
            {
                _stop.Copy(_entries[0]);
                for (int i = 1; i < _entries.Length; ++i)
                    if (_stop.Value < _entries[i].Value) _stop.Copy(_entries[i]);
            }
            else _stop.Copy(_entries[_entries.Length - 1]);

            // set the selection
            _startPosition.Copy(_start);
            // After this, the selection covers the full range.
            _stopPosition.Copy(_stop);
        }

        /// <summary>
        /// Rows run top to bottom: the stop text box (numeric range only), the slider spanning
        /// three rows with the highest label, count and lowest label beside it, the start text box
        /// (numeric only), and a two-column message row. High values therefore sit at the top.
        /// </summary>
        void RenderVerticalLayout(HtmlTable table)
        {
            // first row
            HtmlTableRow row;
            HtmlTableCell cell;
            if (_numericData && _range)
            {
                table.Rows.Add(row = new HtmlTableRow());
                row.Cells.Add(cell = new HtmlTableCell());
                FillCell(cell, RenderTextBox(_suffixStopTextBox, _stopPosition.Value), "bottom", null, "6px 0px 0px 6px");
                row.Cells.Add(cell = new HtmlTableCell());
                cell.Controls.Add(new LiteralControl("&nbsp"));
            }

            table.Rows.Add(row = new HtmlTableRow());
            row.Cells.Add(cell = new HtmlTableCell());
            FillCell(cell, RenderVerticalSlider(), "center", null, "6px");
            cell.RowSpan = 3;
            row.Cells.Add(cell = new HtmlTableCell());
            if (_highestLabel != null)
                FillCell(cell, RenderLabel(_highestLabel), "top", "left", "4px 6px 0px 0px");

            table.Rows.Add(row = new HtmlTableRow());
            row.Cells.Add(cell = new HtmlTableCell());
            if (_showCount)
                FillCell(cell, RenderCount(), "center", "left", null);

            table.Rows.Add(row = new HtmlTableRow());
            row.Cells.Add(cell = new HtmlTableCell());
            if (_lowestLabel != null)
                FillCell(cell, RenderLabel(_lowestLabel), "bottom", "left", "0px 6px 4px 0px");

            if (_numericData)
            {
                table.Rows.Add(row = new HtmlTableRow());
                row.Cells.Add(cell = new HtmlTableCell());
                FillCell(cell, RenderTextBox(_suffixStartTextBox, _startPosition.Value), "top", null, "0px 0px 6px 6px");
            }

            table.Rows.Add(row = new HtmlTableRow());
            row.Cells.Add(cell = new HtmlTableCell());
            cell.ColSpan = 2;
            String msg = GetMessage();
            if (msg != null)
                FillCell(cell, RenderText(msg), "top", "left", "0px 0px 6px 6px");
        }

        /// <summary>
        /// The first row holds the start box (numeric only), a spacer when there is a lowest label,
        /// the slider, a spacer when there is a highest label, the stop box (numeric range only)
        /// and the count. The second row puts the labels in the spacer columns under the slider's
        /// ends, with an empty cell beneath the start box. The message cell spans 6 columns, the
        /// most cells the first row can hold.
        /// </summary>
        void RenderHorizontalLayout(HtmlTable table)
        {
            // first row
            HtmlTableRow row;
            table.Rows.Add(row = new HtmlTableRow());
            HtmlTableCell cell;
            if (_numericData)
            {
                row.Cells.Add(cell = new HtmlTableCell());
                FillCell(cell, RenderTextBox(_suffixStartTextBox, _startPosition.Value), "center", "right", "6px 0px 6px 6px");
            }
            if (_lowestLabel != null)
                row.Cells.Add(new HtmlTableCell());
            row.Cells.Add(cell = new HtmlTableCell());
            FillCell(cell, RenderHorizontalSlider(), "center", null, null);
            if (_highestLabel != null)
                row.Cells.Add(new HtmlTableCell());
            if (_numericData && _range)
            {
                row.Cells.Add(cell = new HtmlTableCell());
                FillCell(cell, RenderTextBox(_suffixStopTextBox, _stopPosition.Value), "center", "left", "6px 6px 6px 0px");
            }
            if (_showCount)
            {
                row.Cells.Add(cell = new HtmlTableCell());
                FillCell(cell, RenderCount(), "center", null, null);
            }

            // second row
            if (_lowestLabel != null || _highestLabel != null)
            {
                table.Rows.Add(row = new HtmlTableRow());
                if (_numericData)
                    row.Cells.Add(new HtmlTableCell());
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

            // third row
            table.Rows.Add(row = new HtmlTableRow());
            row.Cells.Add(cell = new HtmlTableCell());
            cell.ColSpan = 6;
            String msg = GetMessage();
            if (msg != null)
                FillCell(cell, RenderText(msg), "top", "left", "0px 0px 6px 6px");
        }

        /// <summary>
        /// The content is added as literal markup, so callers pass ready-built HTML strings.
        /// </summary>
        void FillCell(HtmlTableCell cell, String content, String vAlign, String align, String padding)
        {
            cell.Controls.Add(new LiteralControl(content));
            cell.VAlign = vAlign;
            cell.Align = align;
            cell.Style["padding"] = padding;
        }

        #region Rendering slider elements

        /// <summary>
        /// The value is the numeric Value, not the formatted Data, and the onchange handler named
        /// in the markup receives the input element.
        /// </summary>
        private String RenderTextBox(String suffixID, long value)
        {
            return String.Format("<input type=\"text\" id=\"{0}{1}\" value=\"{2}\" class=\"sliderValue {3}\" style=\"text-align:right;\" onchange=\"onValueChange(event,this);\"/>", UniqueID, suffixID, value, OmniSearchData.ControlValueCss);
        }

        private String RenderLabel(String text)
        {
            return String.Format("<span class=\"{0}\">{1}</span>", _type == SliderType.MICRO ? "microSliderLabel" : "sliderLabel", text);
        }

        /// <summary>
        /// "N0" formats the count with the current culture's group separators and no decimals, for
        /// example 12345 as "12,345" in en-US.
        /// </summary>
        private String RenderCount()
        {
            return String.Format("<div id=\"{0}{1}\" class=\"sliderCount {2}\" style=\"text-align:right;\">{3}</div>", UniqueID, _suffixCountLabel, OmniSearchData.ControlCountCss, CalculateCount().ToString("N0"));
        }

        /// <summary>
        /// The class attribute is written only when MicroLabel is set; otherwise just the inline
        /// style applies.
        /// </summary>
        private String RenderText(String text)
        {
            return String.Format("<div id=\"{0}{1}\" {2}style=\"text-align:left;\">{3}</div>", UniqueID, _suffixMessageLabel, (_microLabel ? "class=\"microSliderLabel\" " : ""), text);
        }

        #region Rendering sliders

        /// <summary>
        /// pxPerValue maps value units to pixels; with length 100 and bounds 0..50 it is 2. For
        /// SMALL this gives a 20x112 container and a 8x110 track with Left (20-8-2)/2 = 5. fromTop
        /// is the start position's distance above the low bound: position 10 gives 20 px and a
        /// start button Top of -(8+4)-20 = -32, so higher values move it up.
        /// </summary>
        private String RenderVerticalSlider()
        {
            int buttonWidth, buttonHeight, trackSize;
            int buttonOffset = 4;
            int trackOffset = 2;
            if (_type == SliderType.MICRO)
            {
                buttonWidth = _microButtonHeight;
                buttonHeight = _microButtonWidth;
                trackSize = _microTrackSize;
            }
            else
            {
                buttonWidth = _buttonHeight;
                buttonHeight = _buttonWidth;
                trackSize = _trackSize;
            }
            double pxPerValue = (double)_length / (_stop.Value - _start.Value);
            Dimension slider = new Dimension();
            slider.Width = buttonWidth + buttonOffset;
            slider.Height = buttonHeight + buttonOffset + _length;
            Dimension outsideTrack = new Dimension();
            outsideTrack.Width = trackSize;
            outsideTrack.Height = buttonHeight + buttonOffset / 2 + _length;
            outsideTrack.Top = 0;
            outsideTrack.Left = (slider.Width - trackSize - trackOffset) / 2;
            int fromTop = (int)Math.Round((_startPosition.Value - _start.Value) * pxPerValue);
            Dimension startButton = new Dimension();
            startButton.Width = buttonWidth;
            startButton.Height = buttonHeight;
            startButton.Top = -(buttonHeight + buttonOffset) - fromTop;
            startButton.Left = 0;
            Dimension stopButton = null;
            Dimension insideTrack = null;
            // fromBottom is the stop position's distance below the high bound. With bounds 0..50,
            // length 100 and a selection of 10..30 it is 40, so the stop button Top is
            // -3*12-100+40 = -96. The inner track is 100-20-40 = 40 px tall at the same Top. The
            // container and track grow by one button plus offset to fit the second button.
            if (_range)
            {
                int fromBottom = (int)Math.Round((_stop.Value - _stopPosition.Value) * pxPerValue);
                stopButton = new Dimension();
                stopButton.Width = buttonWidth;
                stopButton.Height = buttonHeight;
                stopButton.Top = -3 * (buttonHeight + buttonOffset) - _length + fromBottom;
                stopButton.Left = 0;
                insideTrack = new Dimension();
                insideTrack.Width = trackSize;
                insideTrack.Height = _length - fromTop - fromBottom;
                insideTrack.Top = stopButton.Top;
                insideTrack.Left = outsideTrack.Left + trackOffset / 2;
                slider.Height += buttonHeight + buttonOffset;
                outsideTrack.Height += buttonHeight + buttonOffset;
            }
            StringBuilder output = new StringBuilder();
            WriteSlider(output, slider);
            WriteTrack(output, _suffixOutsideTrack, "sliderOutsideTrack", outsideTrack);
            WriteButton(output, _suffixStartButton, "sliderButton", startButton);
            if (_range)
            {
                WriteButton(output, _suffixStopButton, "sliderButton", stopButton);
                WriteTrack(output, _suffixInsideTrack, "sliderInsideTrack", insideTrack);
            }
            output.Append("</div>");
            return output.ToString();
        }

        /// <summary>
        /// For SMALL the container is 112x20, and the outer track is 110x8 with Top (20-8-2)/2 = 5.
        /// Each Top subtracts the heights of the divs written before it, so the start button Top is
        /// -(8+2) = -10. Its Left is the pixel distance from the low bound: position 10 on bounds
        /// 0..50 gives 20.
        /// </summary>
        private String RenderHorizontalSlider()
        {
            int buttonWidth, buttonHeight, trackSize;
            int buttonOffset = 4;
            int trackOffset = 2;
            if (_type == SliderType.MICRO)
            {
                buttonWidth = _microButtonWidth;
                buttonHeight = _microButtonHeight;
                trackSize = _microTrackSize;
            }
            else
            {
                buttonWidth = _buttonWidth;
                buttonHeight = _buttonHeight;
                trackSize = _trackSize;
            }
            double pxPerValue = (double)_length / (_stop.Value - _start.Value);
            Dimension slider = new Dimension();
            slider.Width = buttonWidth + buttonOffset + _length;
            slider.Height = buttonHeight + buttonOffset;
            Dimension outsideTrack = new Dimension();
            outsideTrack.Width = buttonWidth + buttonOffset / 2 + _length;
            outsideTrack.Height = trackSize;
            outsideTrack.Top = (slider.Height - trackSize - trackOffset) / 2;
            outsideTrack.Left = 0;
            int fromLeft = (int)Math.Round((_startPosition.Value - _start.Value) * pxPerValue);
            Dimension startButton = new Dimension();
            startButton.Width = buttonWidth;
            startButton.Height = buttonHeight;
            startButton.Top = -(trackSize + trackOffset);
            startButton.Left = fromLeft;
            Dimension stopButton = null;
            Dimension insideTrack = null;
            // fromRight is measured from the low bound, like fromLeft. With a selection of 10..30
            // it is 60, so the stop button sits at Left 12+60 = 72, shifted by one button plus
            // offset, which is also how much the container and outer track widen. The inner track
            // runs from Left 20+12 = 32 with width 60-20 = 40 and Top -2*20-4 = -44.
            if (_range)
            {
                int fromRight = (int)Math.Round((_stopPosition.Value - _start.Value) * pxPerValue);
                stopButton = new Dimension();
                stopButton.Width = buttonWidth;
                stopButton.Height = buttonHeight;
                stopButton.Top = startButton.Top - (buttonHeight + buttonOffset);
                stopButton.Left = buttonWidth + buttonOffset + fromRight;
                insideTrack = new Dimension();
                insideTrack.Width = fromRight - fromLeft;
                insideTrack.Height = trackSize;
                insideTrack.Top = -2 * (buttonHeight + buttonOffset) - trackSize / 2;
                insideTrack.Left = startButton.Left + (buttonWidth + buttonOffset);
                slider.Width += buttonWidth + buttonOffset;
                outsideTrack.Width += buttonWidth + buttonOffset;
            }
            StringBuilder output = new StringBuilder();
            WriteSlider(output, slider);
            WriteTrack(output, _suffixOutsideTrack, "sliderOutsideTrack", outsideTrack);
            WriteButton(output, _suffixStartButton, "sliderButton", startButton);
            if (_range)
            {
                WriteButton(output, _suffixStopButton, "sliderButton", stopButton);
                WriteTrack(output, _suffixInsideTrack, "sliderInsideTrack", insideTrack);
            }
            output.Append("</div>");
            return output.ToString();
        }

        /// <summary>
        /// Dimension is a mutable holder for a rendered div's pixel size and offsets.
        /// </summary>
        class Dimension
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

        /// <summary>
        /// This writes only the container's opening tag; each caller appends the closing div after
        /// the tracks and buttons. msg joins all messages with "|" and keeps an empty slot for an
        /// entry without one, so null, "a", "b" gives "|a|b" and slots line up with the
        /// comma-separated value list. Values appear when counts or messages are shown. vertical is
        /// the bool's ToString ("True"/"False"), buttonSize is always the horizontal button width,
        /// and postback holds the script for a postback with a fixed argument.
        /// </summary>
        private void WriteSlider(StringBuilder sb, Dimension slider)
        {
            sb.Append(string.Format("<div id=\"{0}{1}\" style=\"width:{2}px;height:{3}px;\"", UniqueID, _suffixSlider, slider.Width, slider.Height));
            StringBuilder msgs = new StringBuilder();
            bool dispMsgs = false;
            for (int i = 0; i < _entries.Length; i++)
            {
                if (i != 0)
                    msgs.Append("|");
                if (!string.IsNullOrEmpty(_entries[i].Message))
                {
                    msgs.Append(_entries[i].Message);
                    dispMsgs = true;
                }
            }
            if (dispMsgs)
                sb.Append(string.Format(" msg=\"{0}\"", HttpUtility.HtmlAttributeEncode(msgs.ToString())));
            if (_showCount || dispMsgs)
            {
                sb.Append(" value=\"");
                for (int i = 0; i < _entries.Length; i++)
                {
                    if (i != 0)
                        sb.Append(",");
                    sb.Append(_entries[i].Value);
                }
                sb.Append("\"");
                if (_showCount)
                {
                    sb.Append(" count=\"");
                    for (int i = 0; i < _entries.Length; i++)
                    {
                        if (i != 0)
                            sb.Append(",");
                        sb.Append(_entries[i].Count);
                    }
                    sb.Append("\"");
                }
            }
            sb.Append(string.Format(" startPos=\"{0}\" start=\"{1}\" stop=\"{2}\" length=\"{3}\" vertical=\"{4}\" buttonSize=\"{5}\"", _startPosition.Value, _start.Value, _stop.Value, _length, _vertical, _type == SliderType.MICRO ? _microButtonWidth : _buttonWidth));
            if (_range)
                sb.Append(string.Format(" stopPos=\"{0}\"", _stopPosition.Value));
            sb.Append(string.Format(" postback=\"{0}\">", (Page.ClientScript.GetPostBackEventReference(this, "o1s2h3"))));
        }

        private void WriteTrack(StringBuilder sb, String suffixID, String cssClass, Dimension div)
        {
            sb.Append(String.Format("<div id=\"{0}{1}\" class=\"{2}\" style=\"width:{3}px;height:{4}px;top:{5}px;left:{6}px;\"></div>", UniqueID, suffixID, cssClass, div.Width, div.Height, div.Top, div.Left));
        }

        /// <summary>
        /// The onmousedown handler named in the markup receives the button element.
        /// </summary>
        private void WriteButton(StringBuilder sb, String suffixID, String cssClass, Dimension button)
        {
            sb.Append(string.Format("<div id=\"{0}{1}\" class=\"{2}\"", UniqueID, suffixID, cssClass));
            sb.Append(string.Format(" style=\"width:{0}px;height:{1}px;top:{2}px;left:{3}px;\" onmousedown=\"onButtonDown(event,this);\"></div>", button.Width, button.Height, button.Top, button.Left));
        }

        #endregion
        #endregion
        #endregion

        /// <summary>
        /// Value is the number the slider works with: the parsed number for numeric data, or the
        /// entry's index otherwise, and Initialize assigns it. Data is the display text, Count
        /// feeds CalculateCount, and Index is the position in the entry array, set only by lookups
        /// and Copy.
        /// </summary>
        public class Entry
        {
            private int _value;
            private String _data;
            private long _count;
            private String _msg;
            private int _index;

            public int Value { get { return _value; } set { _value = value; } }
            public String Data { get { return _data; } set { _data = value; } }
            public long Count { get { return _count; } set { _count = value; } }
            public String Message { get { return _msg; } set { _msg = value; } }
            public int Index { get { return _index; } set { _index = value; } }

            public Entry() { _value = 0; _data = null; _msg = null; _index = 0; }
            public Entry(int value) { _value = value; _data = null; _msg = null; _index = 0; }
            /// <summary>
            /// All five fields are copied, so a bound or position takes on the source entry's Count
            /// and Message as well as its Value.
            /// </summary>
            public void Copy(Entry source)
            {
                _value = source.Value;
                _data = source.Data;
                _count = source.Count;
                _msg = source.Message;
                _index = source.Index;
            }

            /// <summary>
            /// With numeric data only Data and Value change, and a failed parse sets Value to 0.
            /// Otherwise the match is the first entry whose Data is ordinally equal. With no match,
            /// Data holds the new text while Index, Value and Message stay as they were.
            /// </summary>
            public void SetData(String data, Entry[] parent, bool numericData)
            {
                _data = data;
                if (numericData)
                    Int32.TryParse(data, out _value);
                else
                    for (int i = 0; i < parent.Length; ++i)
                        if (parent[i].Data == data)
                        {
                            _index = i;
                            _value = parent[i].Value;
                            _msg = parent[i].Message;
                            break;
                        }
            }

            /// <summary>
            /// With numeric data Data is rebuilt from the format, for example "{0:D3}" with 7 gives
            /// "007", while Index and Message keep their old values. Otherwise the first entry with
            /// an equal Value supplies Index, Data and Message. With no match, Value changes but
            /// the other fields keep their old values.
            /// </summary>
            public void SetValue(int value, Entry[] parent, bool numericData, string dataFormat)
            {
                _value = value;
                if (numericData)
                    _data = string.Format(dataFormat, value);
                else
                    for (int i = 0; i < parent.Length; ++i)
                        if (parent[i].Value == value)
                        {
                            _index = i;
                            _data = parent[i].Data;
                            _msg = parent[i].Message;
                            return;
                        }
            }
        }
    }
}

using System;

namespace Welnetix.OmniSearch.Configuration
{
    /// <summary>
    /// OmniSearchSliderControlData Class
    /// </summary>
    public class OmniSearchSliderControlData
    {
        #region Private data

        //
        // Internal data
        //
        private bool _isVertical = false;
        /// <summary>
        /// Never read in this class; CalculateCount uses it to choose between range and
        /// single-value counting.
        /// </summary>
        private bool _isRange = false;
        private bool _isNumeric = false;
        private bool _showCount = false;
        private SliderEntry _startRange = new SliderEntry();
        /// <summary>
        /// Defaults to 100; Initialize overwrites both ends from the entries on construction.
        /// </summary>
        private SliderEntry _stopRange = new SliderEntry(100);
        private SliderEntry _startPosition = new SliderEntry();
        private SliderEntry _stopPosition = new SliderEntry(100);
        /// <summary>
        /// Must not be null by the time Initialize runs, or it throws.
        /// </summary>
        private SliderEntry[] _entries = null;

        /// <summary>
        /// Null means no numeric format was detected; Initialize sets it to "{0}" when the data is
        /// numeric.
        /// </summary>
        private string _dataFormat = null;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets data representation of start of range.
        /// </summary>
        public string StartRange
        {
            get { return this._startRange.Data; }
            // The setter resolves the text against the current entries, so Entries must be set
            // first.
            set { this._startRange.SetData(value, this._entries, this._isNumeric); }
        }

        /// <summary>
        /// Gets value to which StartRange has been set.
        /// </summary>
        public int StartValueRange
        {
            get { return this._startRange.Value; }
        }

        /// <summary>
        /// Gets or sets data representation of end of range.
        /// </summary>
        public string StopRange
        {
            get { return this._stopRange.Data; }
            set { this._stopRange.SetData(value, this._entries, this._isNumeric); }
        }

        /// <summary>
        /// Gets value to which StopRange has been set.
        /// </summary>
        public int StopValueRange
        {
            get { return this._stopRange.Value; }
        }

        /// <summary>
        /// Gets or sets StartPosition.
        /// </summary>
        public string StartPosition
        {
            get { return this._startPosition.Data; }
            set
            {
                // If value is not set, use range 
                //
                if (value == null)
                {
                    // A null position falls back to the range end, which selects the whole range.
                    this._startPosition.Copy(this._startRange);
                    return;
                }

                // Value was passed - use it
                //
                this._startPosition.SetData(value, this._entries, this._isNumeric);
            }
        }

        /// <summary>
        /// Gets value to which StartPosition has been set.
        /// </summary>
        public int StartValuePosition
        {
            get { return this._startPosition.Value; }
        }

        /// <summary>
        /// Gets or sets StopPosition.
        /// </summary>
        public string StopPosition
        {
            get { return this._stopPosition.Data; }
            set
            {
                // If value is not set, use range 
                //
                if (value == null)
                {
                    this._stopPosition.Copy(this._stopRange);
                    return;
                }

                // Value was passed - use it
                //
                this._stopPosition.SetData(value, this._entries, this._isNumeric);
            }
        }

        /// <summary>
        /// Gets value to which StopPosition has been set.
        /// </summary>
        public int StopValuePosition
        {
            get { return this._stopPosition.Value; }
        }

        /// <summary>
        /// Gets or sets IsVertical.
        /// </summary>
        public bool IsVertical
        {
            get { return this._isVertical; }
            set { this._isVertical = value; }
        }

        /// <summary>
        /// Gets or sets IsRange.
        /// </summary>
        public bool IsRange
        {
            get { return this._isRange; }
            set { this._isRange = value; }
        }

        /// <summary>
        /// Gets IsNumeric.
        /// </summary>
        public bool IsNumeric
        {
            get { return this._isNumeric; }
        }

        /// <summary>
        /// Gets or sets showCount.
        /// </summary>
        public bool ShowCount
        {
            get { return this._showCount; }
            set { this._showCount = value; }
        }

        /// <summary>
        /// Gets or sets Entries.
        /// </summary>
        public SliderEntry[] Entries
        {
            get { return this._entries; }
            set 
            {
                this._entries = value;
                // Replacing entries recomputes the numeric flag, the format, the range and the
                // positions, and resets the positions to the full range.
                Initialize();
            }
        }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public OmniSearchSliderControlData(SliderEntry[] entries)
        {
            // Set entries
            //
            this.Entries = entries;
        }

        /// <summary>
        /// Sets value of current control settings to values passed. Returns true if
        /// values has changed.
        /// </summary>
        /// <param name="start">Start position of slider.</param>
        /// <returns>True if values has changed.</returns>
        public bool SetValue(int start)
        {
            bool dataChanged = false;

            // Use new value
            //
            if (start != this._startPosition.Value)
            {
                // _dataFormat lets the entry rebuild the text with the original padding. For
                // example, "{0:D5}" turns 501 into "00501".
                this._startPosition.SetValue(start, this._entries, this._isNumeric, this._dataFormat);
                dataChanged = true;
            }

            return dataChanged;
        }

        /// <summary>
        /// Sets value of current control settings to values passed. Returns true if
        /// values has changed.
        /// </summary>
        /// <param name="start">Start position of slider.</param>
        /// <param name="stop">End position of slider.</param>
        /// <returns>True if values has changed.</returns>
        public bool SetValue(int start, int stop)
        {
            bool dataChanged = false;

            // If a new range was found use it 
            //
            if (start != this._startPosition.Value || stop != this._stopPosition.Value)
            {
                this._startPosition.SetValue(start, this._entries, this._isNumeric, this._dataFormat);
                // Both ends are rewritten even if only one moved.
                this._stopPosition.SetValue(stop, this._entries, this._isNumeric, this._dataFormat);
                dataChanged = true;
            }

            return dataChanged;
        }

        /// <summary>
        /// Calculates count of items at current position.
        /// </summary>
        /// <returns>Returns count of selected items.</returns>
        public Int64 CalculateCount()
        {
            Int64 rowCount = 0;

            if (this._isRange)
            {
                // Loop thru the entire range to get the count
                //
                for (int i = 0; i < this._entries.Length; i++)
                {
                    // Inclusive at both ends, and the order of the entries does not matter. For
                    // example, entry values 1..5 with positions 2..4 add up the counts of 2, 3 and
                    // 4.
                    if (this._entries[i].Value >= this._startPosition.Value &&
                        this._entries[i].Value <= this._stopPosition.Value)
                    {
                        rowCount += this._entries[i].Count;
                    }
                }
            }

            // Entry is single value
            //
            else
            {
                // Find position and copy count
                //
                for (int i = 0; i < this._entries.Length; i++)
                {
                    // Only the first matching value is used; duplicate values after it are
                    // ignored.
                    if (this._entries[i].Value == this._startPosition.Value)
                    {
                        rowCount = this._entries[i].Count;
                        break;
                    }
                }
            }

            // Return count
            //
            return rowCount;
        }

        /// <summary>
        /// Returns null when no entry carries a message, an empty string when the first entry has
        /// none or the start position has none, and otherwise the start position's message.
        /// </summary>
        public String GetMessage()
        {
            // Check if message was used
            //
            bool messageWasUsed = false;
            for (int i = 0; i < this._entries.Length; i++)
            {
                if (this._entries[i].Message != null)
                {
                    messageWasUsed = true;
                    break;
                }
            }

            // If message was not set then return null
            //
            if (!messageWasUsed)
            {
                return null;
            }

            // If first message is not set then
            // return empty string
            //
            if (this._entries[0].Message == null)
            {
                return String.Empty;
            }

            // Value of message at current start positon
            //
            if (this._startPosition.Message != null)
            {
                return this._startPosition.Message;
            }

            // No messages apply here
            //
            return String.Empty;
        }

        /// <summary>
        /// Initializes the data structure once entries are loaded.
        /// </summary>
        private void Initialize()
        {
            if (this._entries == null)
            {
                // A null array throws here. An empty array passes this check but fails later at
                // _entries[0].
                throw new System.Exception("No data for slider");
            }

            // Loop thru entries preprocessing data
            //
            this._isNumeric = false;
            this._dataFormat = null;
            for (int i = 0; i < this._entries.Length; i++)
            {
                //
                // Surmise whether slider is numeric - by
                // default assume numeric until non-numeric is found
                //
                if (i == 0 || this._isNumeric)
                {
                    int value;
                    if (Int32.TryParse(this._entries[i].Data, out value))
                    {
                        this._entries[i].Value = value;
                        this._isNumeric = true;

                        // Check formatting is not yet set
                        //
                        if (this._dataFormat == null)
                        {
                            // Check for padded data and use right
                            // padding if left data is blank
                            //
                            if (this._entries[i].Data[0] == ' ')
                            {
                                // Leading blank: right-align to the same width. For example, " 42"
                                // gives "{0,3}".
                                this._dataFormat = String.Format("{{0,{0}}}", this._entries[i].Data.Length);
                            }

                            // Check for right side padded numeric data
                            //
                            else if (this._entries[i].Data[this._entries[i].Data.Length - 1] == ' ')
                            {
                                // Trailing blank: left-align to the same width. For example, "42
                                // " gives "{0,-4}".
                                this._dataFormat = String.Format("{{0,-{0}}}", this._entries[i].Data.Length);
                            }

                            // If numbers are padded with zero assume
                            // that slider is zip code
                            //
                            else if (this._entries[i].Data[0] == '0')
                            {
                                // Leading zero: zero-pad to the same width. For example, "0501"
                                // gives "{0:D4}".
                                this._dataFormat = String.Format("{{0:D{0}}}", this._entries[i].Data.Length);
                            }
                        }
                    }

                    // Non-numeric found: number the entries so far
                    // by their position.
                    //
                    else if (this._isNumeric)
                    {
                        // A single non-numeric entry turns the whole slider into a positional one,
                        // and entries already parsed are renumbered 0..i.
                        for (int j = 0; j <= i; j++)
                        {
                            this._entries[j].Value = j;
                        }
                        this._isNumeric = false;
                        this._dataFormat = null;
                    }
                }

                // All other entries just get number
                // incrementally
                //
                else
                {
                    this._entries[i].Value = i;
                }
            }

            // Ensure that dataformat is set when loop is complete
            //
            if (this._isNumeric && this._dataFormat == null)
            {
                _dataFormat = "{0}";
            }

            // Get start/stop range from data passed
            //
            if (this._isNumeric)
            {
                // A numeric range runs from the smallest to the largest value, whatever order the
                // rows came in.
                this._startRange.Copy(this._entries[0]);
                for (int i = 1; i < this._entries.Length; i++)
                {
                    if (this._startRange.Value > this._entries[i].Value)
                    {
                        this._startRange.Copy(this._entries[i]);
                    }
                }
            }

            // Range that is not numeric just uses the first position
            //
            else
            {
                // A positional slider is ordered as the rows came, so its ends are the first and
                // last entries.
                this._startRange.Copy(this._entries[0]);
            }

            // Get stop range
            //
            if (this._isNumeric)
            {
                this._stopRange.Copy(this._entries[0]);
                for (int i = 1; i < this._entries.Length; i++)
                {
                    if (this._stopRange.Value < this._entries[i].Value)
                    {
                        this._stopRange.Copy(this._entries[i]);
                    }
                }
            }
            
            // Range that is not numeric just uses the last position
            //
            else
            {
                this._stopRange.Copy(this._entries[this._entries.Length - 1]);
            }

            // Assign range to starting positions
            //
            this._startPosition.Copy(this._startRange);
            this._stopPosition.Copy(this._stopRange);
        }
    }
}

/*
 * Serializable value holders for search controls: slider start, stop and position strings; range
 * slider bounds with two positions; and check box items with display text, criteria text, a
 * selection flag and an optional count. Their string setters trim input. The bool properties
 * marked XmlIgnore follow XmlSerializer's Specified convention, which decides whether the paired
 * value is written.
 */
using System;
using System.Xml.Serialization;

namespace Welnetix.Web.UI
{
    [Serializable]
    public class SliderEntry
    {
        private string _start;
        private string _stop;
        private string _position;

        public String Start
        {
            get { return _start; }
            set { _start = value.Trim(); }
        }

        public String Stop
        {
            get { return _stop; }
            set { _stop = value.Trim(); }
        }

        public String Position
        {
            get { return _position; }
            set { _position = value.Trim(); }
        }
    }

    [Serializable]
    public class RangeSliderEntry
    {
        private string _start;
        private string _stop;
        private string _startPosition;
        private string _stopPosition;

        public String Start
        {
            get { return _start; }
            set { _start = value.Trim(); }
        }

        public String Stop
        {
            get { return _stop; }
            set { _stop = value.Trim(); }
        }

        public String StartPosition
        {
            get { return _startPosition; }
            set { _startPosition = value.Trim(); }
        }

        public String StopPosition
        {
            get { return _stopPosition; }
            set { _stopPosition = value.Trim(); }
        }
    }

    [Serializable]
    public class CheckBoxEntry
    {
        private string _displayValue;
        private string _criteriaValue;
        private bool _selected;
        private Int64 _displayCount;
        private bool _displayCountSpecified;

        public String DisplayValue
        {
            get { return _displayValue; }
            // Null passes through unchanged; any other value is trimmed, so "  Red " is stored as
            // "Red".
            set { _displayValue = (value == null ? null : value.Trim()); }
        }

        public String CriteriaValue
        {
            get { return _criteriaValue; }
            set { _criteriaValue = (value == null ? null : value.Trim()); }
        }

        public Boolean Selected
        {
            get { return _selected; }
            set { _selected = value;}
        }

        /// <summary>
        /// XmlSerializer reads this as the Specified flag for Selected. Because it shares
        /// _selected, Selected is written only when true, and setting this property also changes
        /// the selection.
        /// </summary>
        [XmlIgnore()]
        public Boolean SelectedSpecified
        {
            get { return _selected; }
            set { _selected = value; }
        }

        public Int64 DisplayCount
        {
            get { return _displayCount; }
            // Assigning any count, zero included, marks it specified so XmlSerializer writes it. A
            // count never assigned stays unwritten unless DisplayCountSpecified is set directly.
            set { _displayCountSpecified = true; _displayCount = value; }
        }

        [XmlIgnore()]
        public Boolean DisplayCountSpecified
        {
            get { return _displayCountSpecified; }
            set { _displayCountSpecified = value; }
        }
    }

    /// <summary>
    /// Adds no members, so it has the same data and serialization behaviour as CheckBoxEntry.
    /// </summary>
    public class DropDownEntry : CheckBoxEntry
    {
    }
}

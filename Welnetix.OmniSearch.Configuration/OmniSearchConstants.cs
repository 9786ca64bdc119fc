/*
 * Declares three int-backed enums for view mode, selection action and entry position; only the
 * view enum is marked serializable.
 */
using System;

namespace Welnetix.OmniSearch.Configuration
{
    [Serializable()]
    public enum geoViewType : int
    {
        REGULAR_VIEW = 0,
        /// <summary>
        /// Implicit numbering makes this 1 and ADVANCED_VIEW 2.
        /// </summary>
        BASIC_VIEW,
        ADVANCED_VIEW
    }
    public enum geoSelectionFlag : int
    {
        SELECT = 0,
        UNSELECT = 1,
        INVERT = 2
    }
    public enum geoEntryLocation : int
    {
        TOP_ENTRIES = 0,
        BOTTOM_ENTRIES = 1
    }
}

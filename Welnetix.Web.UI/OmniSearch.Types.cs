/*
 * Declares the event kinds, the handler delegate signature and small option enums shared by
 * OmniSearch controls. CheckBoxListClicked, for example, is the kind passed with each geo check
 * box click.
 */
using System;

namespace Welnetix.Web.UI
{
    public enum EventType
    {
        Initialized,
        SaveSearchCalled,
        ResetSearchCalled,
        ExportSearchCalled,
        SelectedNodeChanged,
        PanelTitleClicked,
        CheckBoxListClicked,
        SliderChanged,
        RadiusSearchChanged,
        TextChanged,
        LinkClicked,
        ButtonClicked,
        SelectionChanged,
    }

    public delegate void OmniSearchDelegate(object sender, OmniSearchEventArgs e);

    public enum SliderType
    {
        MICRO,
        SMALL,
        MEDIUM,
        LARGE,
    }

    /// <summary>
    /// ADVANCED_VIEW selects the three-cell geo layout with a separate value label; BASIC_VIEW
    /// selects the two-cell layout.
    /// </summary>
    public enum geoCheckBoxViewType
    {
        BASIC_VIEW,
        ADVANCED_VIEW,
    }

    public enum geoSelectionType
    {
        TOP_SELECTION,
        BOTTOM_SELECTION,
    }

    internal struct dlLeaf
    {
        public IntPtr np;
    }
}

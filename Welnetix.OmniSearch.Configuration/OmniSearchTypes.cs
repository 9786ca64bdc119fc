/*
 * Holds the vocabulary shared by the configuration model and its hosts: an event delegate, a
 * clock-type enum, enums that XmlSerializer maps in the OmniSearch namespace, choice enums kept
 * out of the schema, and the view interfaces. IOmniSearchView is the factory: each Create method
 * takes a configuration object and returns the host's counterpart for it. Most counterparts follow
 * one life cycle, matching formResultSetType's overrides of the same names. CreateRuntimeControl
 * builds a control returned as object, pre-render or event methods refresh it, and UnloadControl
 * lets it go.
 */
using System;

namespace Welnetix.OmniSearch.Configuration
{
    // The xsd enums, the event delegate and the view interfaces that the configuration classes
    // use and the hosts (004 WinForms, 006 web) implement. Where 004, 006 and 012 spelt one value
    // differently, the spelling most of their references use is the one declared (and the XML value).

    public delegate void OmniSearchDelegate(object sender, OmniSearchEventArgs e);

    /// <summary>
    /// Carries no XmlType attribute, so unlike the enums below it is not tied to the OmniSearch XML
    /// namespace.
    /// </summary>
    public enum OmniSearchClockType { Total, Overhead, ODBC }

    /// <summary>
    /// Without XmlEnum attributes, XmlSerializer uses each member name as the XML value. Values
    /// such as Results, Static and Notepad must therefore appear in configuration with exactly this
    /// casing, and renaming a member changes the accepted text.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum panelTypeType { generic, treenode, target, collapsible, Results, powersearch, info, stats, helpcontent, trace, manual, powerexplain, Static, Notepad }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum alignmentType { left, right, center, none }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum locationType { top, bottom, left, right, above, below }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum displayOrderType { first_child, last_sibling, next_sibling, prev_sibling }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum initialViewType { allCollapsed, firstExpanded, topNode }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum collapseType { AUTO, MANUAL }

    /// <summary>
    /// Mixes upper-case values with lower-case none. Each is matched case-sensitively when read
    /// from XML.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum displayStateType { ALWAYS, WITHCONTROLS, BEFORECONTROLS, AUTO, none }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum traceTypeType { ALL, SQL, CLOCK }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum countDisplayType { BOX, TEXT }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum countFormatType { NONE, COMMA }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum exportIfExistsType { ERROR, PROMPT, OVERWRITE }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum formFormatType { COMPRESSED, UNCOMPRESSED }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum initialValuesType { CHECKALL, CHECKNONE }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum valueDisplayType { BOX, TEXT }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum sqlFormatType { NONE, INDENT }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum defaultConnectionTypeType { CONNECTONLOAD, CONNECTONDEMAND }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum valueCaseType { ORIGINAL, PROPER, UPPER, LOWER }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum sortTypeType { POPULARITY, ALPHABETICAL }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum sortOrderType { ASCENDING, DESCENDING }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum initialDisplayType { GRID, FORM }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum geoCheckBoxViewType { BASIC_VIEW, ADVANCED_VIEW }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch")]
    public enum geoSelectionType { TOP_SELECTION, BOTTOM_SELECTION }

    /// <summary>
    /// IncludeInSchema = false keeps this enum out of a generated schema. ItemChoiceType1 has the
    /// same members but is a separate type, so values only move between them through a cast.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch", IncludeInSchema = false)]
    public enum ItemChoiceType { maxCol, minCol }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch", IncludeInSchema = false)]
    public enum ItemChoiceType1 { maxCol, minCol }

    [System.Xml.Serialization.XmlType(Namespace = "OmniSearch", IncludeInSchema = false)]
    public enum ItemChoiceType2
    {
        /// <summary>
        /// Members take underlying values 0 upward in declaration order. Inserting a name shifts
        /// the number of every later member, which matters wherever these values are stored or
        /// compared as integers.
        /// </summary>
        calendar, checkboxGroup, checkboxList, countResultSet, criteriaTree, dataResultSet, dropCheckboxList,
        dropdownList, exportResultSet, geoCheckboxList, labelsResultSet, plan, progress, radiusSearch,
        rangeCalendar, rangeSlider, sampling, search, slider, sql, textbox, trace
    }

    /// <summary>
    /// Implemented by each host. The configuration side passes its own xsd-typed object to a Create
    /// method and gets back the host-specific interface for that element.
    /// </summary>
    public interface IOmniSearchView
    {
        IOmniSearchDisplay CreateDisplay(displaysTypeDisplay display);
        IOmniSearchPanel CreatePanel(panelsTypePanel panel);
        IOmniSearchControl CreateControl(controlsTypeControl control);
        IOmniSearchControlID CreateControlID(controlIdsType controlID);
        IOmniSearchSearch CreateSearch(searchType search);
        IOmniSearchCriteriaTree CreateCriteriaTree(criteriaTreeType criteriaTree);
        IOmniSearchProgress CreateProgress(progressType progress);
        IOmniSearchCheckBoxList CreateCheckBoxList(checkboxListType checkboxList);
        IOmniSearchSlider CreateSlider(OmniSearchSliderData sliderData);
        IOmniSearchDataResult CreateDataResult(dataResultSetType dataResultSet);
        IOmniSearchGeoCheckBoxList CreateGeoCheckBoxList(geoCheckboxListType geoCheckboxList);
        IOmniSearchTextBox CreateTextBox(textboxType textBox);
        IOmniSearchDropDownList CreateDropDownList(dropdownListType dropdownList);
        IOmniSearchTrace CreateTrace(traceType trace);
        IOmniSearchContent CreateContent(contentType content);
        IOmniSearchControlView CreateControlView(controlViewType controlView);
        IOmniSearchPaging CreatePaging(pagingType paging);
        IOmniSearchTab CreateTab(tabsTypeTab tab);
        IOmniSearchPlan CreatePlan(planType plan);
        IOmniSearchSql CreateSql(sqlType sql);
        /// <summary>
        /// SaveSearch carries an overwrite flag and LoadSearch a readOnly flag. Both locate the
        /// file from a directory plus an XML file name.
        /// </summary>
        void SaveSearch(string directory, string xmlFilename, bool overwrite);
        void LoadSearch(string directory, string xmlFilename, bool readOnly);
        void ExecuteCountChangedEvent();
        /// <summary>
        /// Both take the target as object, so the host decides which of its own control types they
        /// accept.
        /// </summary>
        string GetLiteralText(object obj);
        void SetLiteralText(object obj, string text);
        void WriteDebugOutput(string filename, object content);
        void SetFocus(object obj);
        void PreRenderControl();
        void UpdateStatus(string msg);
        void CheckStatus();
        /// <summary>
        /// Work is handed over as an Action, leaving when and where it runs to the implementation.
        /// </summary>
        void ExecuteTask(Action task);
    }

    public interface IOmniSearchDisplay
    {
        object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel tracePanel);
    }

    public interface IOmniSearchPanel
    {
        object CreateRuntimeControl(OmniSearchData compositeData, bool contentOnly);
        bool AddRuntimeControl(OmniSearchData compositeData, string tableName);
        void EditRuntimeControl();
        void PerformEventCompleted(OmniSearchEventArgs e);
        void AddPanel(OmniSearchData compositeData, panelsTypePanel dynamicPanel);
        void DeletePanel(panelsTypePanel deletedPanel);
        void DisplayHelp(string helpText);
        void Show(bool visible);
        void UnloadControl();
    }

    public interface IOmniSearchTab
    {
        object CreateContent(OmniSearchData compositeData, panelsTypePanel parent);
    }

    public interface IOmniSearchSql
    {
        object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control);
        void UpdateResultView();
        void UnloadControl();
        void DisplayProgress(int index, string msg, bool append);
        string DisplayTimer(bool visible);
    }

    public interface IOmniSearchPlan
    {
        object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control);
        /// <summary>
        /// In formResultSetType, the override of this name compares
        /// e.CompositeData.GetCriteria(null) with the criteria it cached. It rebuilds only when
        /// they differ, or when no row is loaded yet and the row count is non-zero.
        /// </summary>
        void PreRenderControl(OmniSearchEventArgs e, controlsTypeControl control);
        /// <summary>
        /// formResultSetType's UnloadControl drops only the built form and content. Its cached
        /// criteria, columns and paging survive, because CreateRuntimeControl reinitialises them
        /// only while _linkRows is null.
        /// </summary>
        void UnloadControl();
    }

    public interface IOmniSearchTrace
    {
        object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control);
        void PreRenderControl(OmniSearchEventArgs e, controlsTypeControl control);
        void UnloadControl();
    }

    public interface IOmniSearchProgress
    {
        object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control);
    }

    public interface IOmniSearchTextBox
    {
        string ClientID { get; }
        object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control);
        void ResetSearch();
        void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control);
        void UnloadControl();
    }

    public interface IOmniSearchSearch
    {
        string ClientID { get; }
        object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control);
        /// <summary>
        /// Takes and returns plain strings, so any structure in args and in the reply is agreed
        /// between caller and implementation, not by this interface.
        /// </summary>
        string PerformCallbackEvent(OmniSearchData compositeData, controlsTypeControl control, string args);
        void UnloadControl();
    }

    public interface IOmniSearchSlider
    {
        object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control);
        void UnloadControl();
        /// <summary>
        /// SetEntries pushes the slider's entries in. CalculateCount returns a long, so totals
        /// beyond int range fit.
        /// </summary>
        void SetEntries(SliderEntry[] sliderEntries);
        long CalculateCount();
        void ResetSearch();
    }

    public interface IOmniSearchCriteriaTree
    {
        object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control);
        void EditRuntimeControl(OmniSearchData compositeData);
    }

    public interface IOmniSearchControlView
    {
        /// <summary>
        /// Takes an OmniSearchControlItem, the base class formResultSetType derives from, rather
        /// than a panel and control pair. LinkClicked answers with a bool for the clicked sender.
        /// </summary>
        object CreateLinks(OmniSearchData compositeData, OmniSearchControlItem control);
        object CreateLabel(labelType label);
        bool LinkClicked(object sender);
    }

    public interface IOmniSearchDropDownList
    {
        /// <summary>
        /// Getter only: callers read the selection here, while entries go in through
        /// PopulateDropDownList.
        /// </summary>
        int SelectedIndex { get; }
        object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control);
        void PopulateDropDownList(DropDownEntry[] entries);
        void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control);
        void ResetSearch();
        void UnloadControl();
    }

    public interface IOmniSearchGeoCheckBoxList
    {
        object CreateRuntimeControl(OmniSearchData compositeData);
        void UnloadControl();
    }

    public interface IOmniSearchPaging
    {
        /// <summary>
        /// OnPageClicked has the OmniSearchDelegate signature, so it can be wrapped in one and
        /// subscribed directly.
        /// </summary>
        object Create(OmniSearchData compositeData, string cssStyle);
        void OnPageClicked(object sender, OmniSearchEventArgs e);
    }

    public interface IOmniSearchDataResult
    {
        object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control);
        void CreateResultView(OmniSearchData compositeData, bool hasRows);
        void UnloadControl();
        void ExportQuery(OmniSearchData compositeData);
    }
}

/*
 * Declares the control kinds and the interfaces through which panels, their text content and
 * check-box lists build runtime controls from the shared OmniSearchData and a panel's
 * configuration. The build methods return object, so callers cast the result to the control they
 * expect.
 */
using System.Web;

namespace Welnetix.OmniSearch.Configuration
{
	/// <summary>
	/// Only CheckBoxList has an explicit value, so the others follow as 1 to 4. Inserting or
	/// reordering a member changes every later value.
	/// </summary>
	public enum ControlType
	{
		CheckBoxList = 0,
		Slider,
		RangeSlider,
		TextBox,
		DropDownList
	};

	public interface IOmniSearchControlID
	{
		object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel);
	}

	/**
	  * Interface for a Panel (as a UI element) 
	  */
	public interface IOmniSearchControl
	{
		object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel);
		void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel);
		void ShowHelp(OmniSearchData compositeData, bool show);
		void SetFloatLeft();
	}

	public interface IOmniSearchContent
	{
		object CreateTitleControl(OmniSearchData compositeData, string style);
		object CreateTopTextControl(OmniSearchData compositeData, string style);
		object CreateHelpTextControl(OmniSearchData compositeData, string style);
		object CreateCenterTextControl(OmniSearchData compositeData, string style);
		object CreateBottomTextControl(OmniSearchData compositeData, string style);
		/// <summary>
		/// Unlike the other Create methods it returns nothing and places the content into the given
		/// container instead.
		/// </summary>
		void CreateContentControl(OmniSearchData compositeData, object container, object content, OmniSearchDelegate closeHelpDelegate);
	}

	public interface IOmniSearchCheckBoxList
	{
		int LastClickedIndex { get; }

		object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control);
		void CreateCheckBoxes(CheckBoxEntry[] entries);
		void Select(checkboxListType.SelectType selectType);
		void ResetSearch();

		void UnloadControl();
	}
}

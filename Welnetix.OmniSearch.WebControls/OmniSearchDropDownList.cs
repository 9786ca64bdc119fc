/*
 * Builds the web drop-down list for a dropdownListType. CreateRuntimeControl creates a new
 * DropDownList on every call, fills it from the data object's entries, routes SelectedIndexChanged
 * to the data object's handler through OmniSearchEvent, and wraps the list with its prompt in a
 * container that is disabled when the search is read-only.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.WebControls
{
	/// <summary>
	/// Drop-down criterion: picking an entry posts back and the configured handler takes the new
	/// SelectedIndex.
	/// </summary>
	internal class OmniSearchDropDownList : IOmniSearchDropDownList
	{
		private dropdownListType _data;
		private string _controlID;
		private DropDownList _dropDownList;

		public OmniSearchDropDownList(dropdownListType dropdownList)
		{
			_data = dropdownList;
		}

		public int SelectedIndex
		{
			// Reads 0 before any control is created and after UnloadControl.
			get { return (_dropDownList == null) ? 0 : _dropDownList.SelectedIndex; }
		}

		public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
			// The generated ID is taken once and reused, so the list created on a later request
			// keeps the same ID and receives its posted value.
			if (_controlID == null)
				_controlID = compositeData.UniqueControlID;
			_dropDownList = new DropDownList();
			_dropDownList.ID = _controlID;
			_dropDownList.AutoPostBack = true;
			// The entries come from the session data on every request, not from view state.
			_dropDownList.EnableViewState = false;
			_dropDownList.CssClass = OmniSearchData.ControlValueCss;
			_dropDownList.SelectedIndexChanged += new EventHandler(new OmniSearchEvent(_data.OnSelectedIndexChanged, compositeData).DoEvent);
			PopulateDropDownList(_data.Entries);

			OmniSearchWebControl container = new OmniSearchWebControl();
			container.Controls.Add((Control)OmniSearchPrompt.Create(_data.prompt, null, _dropDownList));
			if (compositeData.ReadOnly)
				container.Enabled = false;
			return container;
		}

		public void PopulateDropDownList(DropDownEntry[] entries)
		{
			_dropDownList.Items.Clear();
			for (int i = 0; i < entries.Length; i++)
			{
				// Item values are the entries' array positions as strings; if several entries are
				// marked Selected, the last one wins.
				_dropDownList.Items.Add(new ListItem(entries[i].DisplayValue, i.ToString()));
				if (entries[i].Selected)
					_dropDownList.SelectedIndex = i;
			}
		}

		public void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
		{
			OmniSearchControl.SetAutoHelp(e.CompositeData, _dropDownList, control, "onFocus", "onBlur", false);
		}

		public void ResetSearch()
		{
			if (_dropDownList != null)
				_dropDownList.SelectedIndex = 0;
		}

		public void UnloadControl()
		{
			_dropDownList = null;
		}
	}
}

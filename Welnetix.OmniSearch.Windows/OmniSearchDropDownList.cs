/*
 * Shows a configured drop-down list as a ComboBox restricted to its listed entries, wrapped by
 * OmniSearchPrompt.Create. Selection changes run the configured routine through OmniSearchEvent,
 * and the entries can be reloaded through PopulateDropDownList. PopulateDropDownList and
 * ResetSearch need CreateRuntimeControl to have run first.
 */
using System.Windows.Forms;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
    internal class OmniSearchDropDownList : IOmniSearchDropDownList
    {
        private dropdownListType _data;
        private ComboBox _dropDownList;

        public OmniSearchDropDownList(dropdownListType dropdownList)
        {
            _data = dropdownList;
        }

        public int SelectedIndex
        {
            // Reports 0 until the combo box has been created.
            get { return (_dropDownList == null) ? 0 : _dropDownList.SelectedIndex; }
        }

        public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            this._dropDownList = new System.Windows.Forms.ComboBox();
            this._dropDownList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dropDownList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // The handler is attached before the list is filled, so the selection
            // PopulateDropDownList makes raises SelectedIndexChanged and runs the configured
            // routine during creation.
            this._dropDownList.SelectedIndexChanged += new OmniSearchEvent(_data.OnSelectedIndexChanged, compositeData).DoEvent;
            PopulateDropDownList(_data.Entries);

            return OmniSearchPrompt.Create(_data.prompt, null, _dropDownList);
        }

        public void PopulateDropDownList(DropDownEntry[] entries)
        {
            _dropDownList.Items.Clear();

            // The last entry marked Selected wins; when none is marked, the first entry is
            // selected.
            int ndxSelected = 0;
            for (int ndx = 0; ndx < entries.Length; ndx++)
            {
                CheckBoxEntry entry = entries[ndx];
                _dropDownList.Items.Add(entry.DisplayValue);
                if (entry.Selected)
                {
                    ndxSelected = ndx;
                }
            }

            _dropDownList.SelectedIndex = ndxSelected;
        }

        public void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
        {
        }

        public void ResetSearch()
        {
            _dropDownList.SelectedIndex = 0;
        }

        public void UnloadControl()
        {
        }
    }
}

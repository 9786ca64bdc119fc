/*
 * Builds a drop-down menu with one check item for each option that the searchTypeOptions marks as
 * specified. Each item starts from the current value in compositeData.SearchOptions, and toggling
 * it writes straight back through a setter lambda. When the menu closes, an OmniSearchEvent runs
 * that sets CountChanged on its arguments.
 */
using System;
using System.Windows.Forms;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
    /// <summary>
    /// Drop-down of the search options that the configuration specifies. Each item switches its
    /// option in the data's SearchOptions; closing the drop-down recounts the search.
    /// </summary>
    internal class OmniSearchSearchOption : ContextMenuStrip
    {
        public OmniSearchSearchOption(OmniSearchData compositeData, searchTypeOptions options)
        {
            // The lambdas capture this one values object, so every toggle edits the data's own
            // SearchOptions.
            searchTypeOptionsValues values = compositeData.SearchOptions;
            if (options.powerSearchSpecified)
                AddOption("PowerSearch", values.PowerSearch, v => values.PowerSearch = v);
            if (options.autoCompleteSpecified)
                AddOption("AutoComplete", values.AutoComplete, v => values.AutoComplete = v);
            if (options.autoCompleteCountSpecified)
                AddOption("AutoComplete Count", values.AutoCompleteCount, v => values.AutoCompleteCount = v);
            if (options.rollUpSpecified)
                AddOption("Roll Up", values.RollUp, v => values.RollUp = v);

            Closed += new OmniSearchEvent((s, e) => { e.CountChanged = true; }, compositeData).DoEvent;
        }

        public void PopUp(Control control)
        {
            // The y offset of control.Height opens the menu just below the control's left edge.
            Show(control, 0, control.Height);
        }

        private void AddOption(string text, bool value, Action<bool> set)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text) { CheckOnClick = true, Checked = value };
            // CheckOnClick flips Checked first, and this handler then pushes the new state through
            // the setter.
            item.CheckedChanged += (s, e) => set(item.Checked);
            Items.Add(item);
        }
    }
}

/*
 * Builds an editing popup for one index: its name, then the option fields from
 * WelnetixIndexOptions, then the prejoined table with its Record Complex box and the index group.
 * The options object binds those controls, and its DataChanged is forwarded as this page's.
 */
using System.Windows.Forms;
using Welnetix.Metadata;

namespace Welnetix.Administrator
{
    /// <summary>
    /// An index of the table panel's indexes grid: its name, options, prejoined table and index
    /// group.
    /// </summary>
    internal class WelnetixPageIndex : WelnetixPopupPage
    {
        public void InitializePage(WelnetixEnvironmentFile envFile, OdxIndex index)
        {
            // Whatever case is typed, the stored name is upper case, e.g. "ix_name" becomes
            // "IX_NAME".
            AddText("Name", index.Name, v => index.Name = v.ToUpper());
            WelnetixIndexOptions options = new WelnetixIndexOptions(index, envFile.AdvancedMode);
            WelnetixPageIndexOptions.AddOptions(this, options);
            Label prejoined = new Label { Text = "Prejoined Table", AutoSize = true, Anchor = AnchorStyles.Left };
            ComboBox prejoinedTable = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            AddRow(prejoined, prejoinedTable);
            // The Record Complex box starts unchecked with no callback of its own; the options
            // object handles it along with the prejoined controls.
            options.BindIndexPrejoined(prejoined, prejoinedTable, AddCheck("Record Complex", false, null));
            Label group = new Label { Text = "Index Group", AutoSize = true, Anchor = AnchorStyles.Left };
            ComboBox indexGroup = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            AddRow(group, indexGroup);
            options.BindIndexGroup(group, indexGroup);
            options.DataChanged += (s, a) => OnDataChanged();
        }
    }
}

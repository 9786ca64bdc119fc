using System;
using System.Windows.Forms;
using Welnetix.Metadata;

namespace Welnetix.Administrator.Panels
{
    /// <summary>
    /// What 003's callers use of 002's table editor beyond its own members: the edited table, the
    /// name focus, the layout on resize, the detected sample format, and in a table panel (which
    /// has a columns step) the page's own Next and Cancel.
    /// </summary>
    internal partial class WelnetixPageWizardTable
    {
        public event EventHandler NewTableCancelled;

        private WelnetixPageWizardColumns _wizardColumns;
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { AutoSize = true };
        private readonly Label _status = new Label { AutoSize = true, ForeColor = System.Drawing.Color.Red };

        public OdxTable OdxTable
        {
            get { return _odxTable; }
        }

        public WelnetixPageWizardColumns WizardColumns
        {
            get { return _wizardColumns; }
            set
            {
                _wizardColumns = value;
                Button next = new Button { Text = "Next" }, cancel = new Button { Text = "Cancel" };
                next.Click += (s, a) => { if (ValidateNewTable(_status)) { WizardColumns.Active = true; } };
                cancel.Click += (s, a) => { if (NewTableCancelled != null) { NewTableCancelled(this, EventArgs.Empty); } };
                _buttons.Controls.AddRange(new Control[] { next, cancel, _status });
                // They take the place of the table list, which the panel does not use, on top.
                tlpContent.Controls.Remove(dgvTables);
                tlpContent.Controls.Remove(buttonAddTable);
                tlpContent.Controls.Add(_buttons, 0, 0);
                tlpContent.SetColumnSpan(_buttons, 2);
                // The panel's row takes the page's own height, with the columns step below it.
                Dock = DockStyle.Fill;
                AutoSize = true;
            }
        }

        public void SetNameFocus()
        {
            tbName.Focus();
        }

        public void RefreshScroll()
        {
            if ((_sampleData != null) && dgvColumns.Visible)
                AdjustColumnLayout();
        }

        public void DisplayButtons(Boolean visible)
        {
            _buttons.Visible = visible;
        }

        /// <summary>
        /// The layout of a sample: tab or comma when the first record holds one (tab first),
        /// else fixed-length records.
        /// </summary>
        internal static SampleDataType DetectFormat(Byte[] sample)
        {
            String first = sample == null ? String.Empty : System.Text.Encoding.Default.GetString(sample).Split('\n')[0];
            return first.Length == 0 ? SampleDataType.Unknown : first.Contains("\t") ? SampleDataType.Tab : first.Contains(",") ? SampleDataType.Comma : SampleDataType.Fixed;
        }

        /// <summary>
        /// Sets the table's column count: the columns past count go (a fixed-length prompt row's).
        /// </summary>
        private void SetColumnCount(Int32 count)
        {
            while (_odxTable.Columns.Length > count)
                _odxTable.DeleteColumn(_odxTable.Columns[count]);
        }
    }
}

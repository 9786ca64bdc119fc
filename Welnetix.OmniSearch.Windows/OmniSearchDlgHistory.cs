using System.IO;
using System.Windows.Forms;

namespace Welnetix.OmniSearch.Windows
{
    /// <summary>
    /// Asks how to save the SQL history: to a file or the clipboard, all or the selected
    /// statements, with or without their times. The file name is asked for in both cases, since
    /// its directory is kept as the query directory.
    /// </summary>
    public class OmniSearchDlgHistory : OmniSearchDlgFile
    {
        private CheckBox _clipboard;
        private CheckBox _overwrite;
        private CheckBox _rangeAll;
        private CheckBox _saveAll;

        public bool CopyToClipboard { get { return _clipboard.Checked; } }

        public bool Overwrite { get { return _overwrite.Checked; } }

        public bool RangeAll { get { return _rangeAll.Checked; } }

        public bool SaveAll { get { return _saveAll.Checked; } }

        public OmniSearchDlgHistory(string initialDirectory)
            : base("Save History", "File", new SaveFileDialog() { Filter = "SQL Files (*.sql)|*.sql|All Files (*.*)|*.*", DefaultExt = "sql", OverwritePrompt = false }, initialDirectory)
        {
            FileName = Path.Combine(initialDirectory ?? ".", "History.sql");
            _clipboard = AddCheck("Copy to the clipboard instead", "chkClipboard");
            _overwrite = AddCheck("Overwrite an existing file", "chkOverwrite");
            _rangeAll = AddCheck("All statements, not only the selected ones", "chkRangeAll");
            _saveAll = AddCheck("With time stamp and elapsed time", "chkSaveAll");
        }

        protected override string CheckInput()
        {
            return FileName.Length == 0 ? "Enter the history file." : null;
        }
    }
}

using System.Windows.Forms;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
    /// <summary>
    /// Asks for the file that the server writes an export to, and for the export options that
    /// follow the file name in the export statement.
    /// </summary>
    public class OmniSearchDlgExport : OmniSearchDlgFile
    {
        private TextBox _options;

        public string Options
        {
            get { return _options.Text.Trim(); }
        }

        public OmniSearchDlgExport(string title, OmniSearchOdbc odbc, string initialDirectory)
            : base(title, string.Format("File on {0}", odbc.GetHostName()), new SaveFileDialog() { Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*", DefaultExt = "txt" }, initialDirectory)
        {
            _options = AddText("Options", "tbOptions");
            // Tab-delimited, as the configured exports of OmniSearchData default to.
            _options.Text = "WITH TDF";
        }

        protected override string CheckInput()
        {
            return FileName.Length == 0 ? "Enter the export file." : null;
        }
    }
}

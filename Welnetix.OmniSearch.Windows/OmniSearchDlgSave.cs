using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Welnetix.OmniSearch.Windows
{
    /// <summary>
    /// Asks whether to save the changed queries before they close: Yes, No, or Cancel unless the
    /// caller cannot cancel.
    /// </summary>
    public static class OmniSearchDlgSave
    {
        public static DialogResult Show(IWin32Window owner, OmniSearchPage page, bool noCancel)
        {
            return Show(owner, new List<OmniSearchPage> { page }, noCancel);
        }

        public static DialogResult Show(IWin32Window owner, List<OmniSearchPage> pages, bool noCancel)
        {
            StringBuilder sb = new StringBuilder("Save changes to the following queries?\n");
            foreach (OmniSearchPage page in pages)
            {
                // The title carries a trailing "*" while modified.
                sb.Append("\n");
                sb.Append(page.Text.TrimEnd('*'));
            }
            return MessageBox.Show(owner, sb.ToString(), "Save Changes",
                noCancel ? MessageBoxButtons.YesNo : MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }
    }
}

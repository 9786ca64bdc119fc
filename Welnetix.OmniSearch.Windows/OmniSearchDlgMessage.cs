using System;
using System.Windows.Forms;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
    /// <summary>
    /// Modal messages of the query windows: errors, information and OK/Cancel prompts, owned by the
    /// active form. A null caption takes the default one.
    /// </summary>
    public static class OmniSearchDlgMessage
    {
        private const string ERROR_CAPTION = "Welnetix Query Error";
        private const string MESSAGE_CAPTION = "Welnetix Query";

        public static void Show(Exception ex)
        {
            ShowError(null, ex);
        }

        public static void ShowError(string caption, Exception ex)
        {
            Show(caption ?? ERROR_CAPTION, OmniSearchOdbc.GetOdxOdbcMessage(ex), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowError(string caption, string format, params object[] args)
        {
            Show(caption ?? ERROR_CAPTION, Format(format, args), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowInfo(string caption, string format, params object[] args)
        {
            Show(caption ?? MESSAGE_CAPTION, Format(format, args), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Returns true only when the prompt closes with OK.
        /// </summary>
        public static bool Confirm(string caption, string format, params object[] args)
        {
            return Show(caption ?? MESSAGE_CAPTION, Format(format, args), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }

        private static string Format(string format, object[] args)
        {
            // With no args the text is used as is, so braces in a plain message are not parsed.
            return args.Length == 0 ? format : string.Format(format, args);
        }

        private static DialogResult Show(string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(Form.ActiveForm, text, caption, buttons, icon);
        }
    }
}

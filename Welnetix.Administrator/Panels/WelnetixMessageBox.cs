/*
 * Shows modal message boxes owned by the currently active form: yes/no prompts that report whether
 * Yes was chosen, information notices and error notices, with delete confirmation built on the
 * prompt.
 */
using System;
using System.Windows.Forms;

namespace Welnetix.Administrator.Panels
{
    public class WelnetixMessageBox
    {
        public static bool Prompt(string text, string caption)
        {
            return MessageBox.Show(Form.ActiveForm, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==  DialogResult.Yes;
        }

        public static void Info(string text, string caption)
        {
            MessageBox.Show(Form.ActiveForm, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public static void Error(Exception ex)
        {
            string text = ex.Message;

            // A message that starts with "ERROR [" has its first 14 characters removed before it
            // is shown; any other message is shown unchanged.
            if (text.StartsWith("ERROR ["))
                text = text.Substring(14);

            MessageBox.Show(Form.ActiveForm, text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Error(string text)
        {
            MessageBox.Show(Form.ActiveForm, text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static bool ConfirmDelete(string name)
        {
            // For example, the name "Report" asks "Do you want to delete Report?" and returns true
            // only when the user picks Yes.
            return Prompt(string.Format("Do you want to delete {0}?", name), "Confirm Delete");
        }
    }
}

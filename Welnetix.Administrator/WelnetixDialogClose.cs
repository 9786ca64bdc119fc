/*
 * Builds a fixed-size modal prompt that lists file names and offers Yes, No and Cancel buttons,
 * each closing it with its own DialogResult. Callers fill it through AddList before showing it,
 * then read the chosen result along with List, which holds the same names in the order added.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Save changes to the listed files? Yes saves, No discards, Cancel keeps them open.
    /// </summary>
    internal class WelnetixDialogClose : WelnetixDialog
    {
        public List<string> List { get; } = new List<string>();

        private ListBox listFiles;

        public WelnetixDialogClose()
        {
            InitializeFont();
            Text = "Welnetix Administrator";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 220);
            listFiles = new ListBox { Location = new Point(10, 35), Size = new Size(380, 140) };
            Controls.Add(new Label { Text = "Save changes to the following files?", Location = new Point(10, 10), AutoSize = true });
            Controls.Add(listFiles);
            int x = 150;
            // Buttons sit 80 pixels apart from x 150, so Yes lands at 150, No at 230 and Cancel at
            // 310.
            foreach (DialogResult result in new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel })
            {
                Controls.Add(new Button { Text = result.ToString(), DialogResult = result, Location = new Point(x, 185) });
                x += 80;
            }
            // Cancel is the last control added, so Escape returns Cancel.
            CancelButton = (Button)Controls[Controls.Count - 1];
        }

        /// <summary>
        /// Keeps List and the visible list box in step; a name added twice appears twice in both.
        /// </summary>
        public void AddList(string name)
        {
            List.Add(name);
            listFiles.Items.Add(name);
        }
    }
}

/*
 * Shows DDL lines in a read-only, non-wrapping monospace text box that fills a resizable window.
 * Initialize titles the window with the file name and replaces the text with the given lines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// View SQL: the DDL statements of an environment, database or table.
    /// </summary>
    internal class WelnetixDialogSql : WelnetixDialog
    {
        private TextBox textSql;

        public WelnetixDialogSql()
        {
            InitializeFont();
            Size = new Size(700, 500);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            textSql = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9) };
            Controls.Add(textSql);
        }

        /// <summary>
        /// Each array element becomes one line, and a second call replaces the earlier text.
        /// </summary>
        public void Initialize(string[] ddl, string filename)
        {
            Text = "SQL - " + filename;
            textSql.Lines = ddl;
        }
    }
}

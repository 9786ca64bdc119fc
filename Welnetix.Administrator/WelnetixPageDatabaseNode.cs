/*
 * Edits the settings of one database node, writing each field straight into the node; every data
 * change sets the environment file's modified flag and raises ClearError. InitializePage must run
 * before any edit, since the change handler uses the stored environment file, and before
 * CheckInput, which reads the stored node and data source box. Enter in any field raises
 * EnterKeyPressed, and the overload taking a status label keeps it for ResetStatus.
 */
using System;
using System.Windows.Forms;
using Welnetix.Metadata;

namespace Welnetix.Administrator
{
    /// <summary>
    /// A database node: its type, data source, login, index directory (with Browse) and, as a
    /// popup of the nodes grid, its index maintenance. Shown on the database and environment
    /// panels and the wizard's database step; each edit marks the environment file modified.
    /// </summary>
    internal class WelnetixPageDatabaseNode : WelnetixPopupPage
    {
        public event EventHandler ClearError;
        public event EventHandler EnterKeyPressed;

        private WelnetixEnvironmentFile _envFile;
        private OdxDatabaseNode _node;
        private Label _status;
        private TextBox _physical;

        public WelnetixPageDatabaseNode()
        {
            // Subscribed once in the constructor, so it keeps working across repeated
            // InitializePage calls, each of which rebuilds the fields through ClearFields.
            DataChanged += (s, a) =>
            {
                _envFile.SetModifiedFlag(true);
                if (ClearError != null) { ClearError(this, EventArgs.Empty); }
            };
        }

        public void InitializePage(WelnetixEnvironmentFile envFile, OdxDatabaseNode node, bool popup = false)
        {
            _envFile = envFile;
            _node = node;
            // Layout is suspended while the rows are rebuilt, so the panel lays out once at the
            // end.
            SuspendLayout();
            ClearFields();
            AddList("Database Type", WelnetixEnum.GetEnumValues(typeof(OdxDatabaseType)), node.DatabaseType, v => node.DatabaseType = (OdxDatabaseType)v);
            _physical = AddText("Data Source", node.Physical, v => node.Physical = v);
            AddText("User", node.User, v => node.User = v);
            AddText("Password", node.Password, v => node.Password = v).UseSystemPasswordChar = true;
            TextBox directory = AddText("Index Directory", node.IndexDirectory, v => node.IndexDirectory = v);
            Button browse = AddField(string.Empty, new Button { Text = "Browse..." });
            browse.Click += (s, a) =>
            {
                string dir = WelnetixMethod.PromptForIndexDirectory(envFile.Directory, directory.Text);
                // A null result means no directory was chosen, and the text box keeps its value.
                if (dir != null) { directory.Text = dir; }
            };
            // Only the popup form shows index maintenance.
            if (popup)
            {
                AddList("Index Maintenance", WelnetixEnum.GetEnumValues(typeof(OdxIndexMaintenanceType)), node.IndexMaintenance, v => node.IndexMaintenance = (OdxIndexMaintenanceType)v);
            }
            // Hooks Enter on the controls inside the page's first child control; each call adds
            // the handlers anew to the freshly built fields.
            foreach (Control c in Controls[0].Controls)
            {
                c.KeyDown += (s, a) => { if (a.KeyCode == Keys.Enter && EnterKeyPressed != null) { EnterKeyPressed(this, EventArgs.Empty); } };
            }
            ResumeLayout();
        }

        public void InitializePage(WelnetixEnvironmentFile envFile, OdxDatabaseNode node, Label status)
        {
            // The label is kept only for ResetStatus, and this overload never shows the index
            // maintenance field.
            _status = status;
            InitializePage(envFile, node, false);
        }

        /// <summary>
        /// A database other than a custom file needs its data source.
        /// </summary>
        public bool CheckInput(Label status)
        {
            // A CustomFile node passes with an empty data source; any other type with a blank or
            // whitespace-only data source fails, shows the message and moves focus to that box.
            if (_node.DatabaseType != OdxDatabaseType.CustomFile && string.IsNullOrWhiteSpace(_node.Physical))
            {
                status.Text = "Enter the data source of the database.";
                _physical.Focus();
                return false;
            }
            return true;
        }

        public void ResetStatus()
        {
            if (_status != null) { _status.Text = null; }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Step 1 of the new-environment wizard: the host that keeps the file, the environment file
    /// name (relative names are made full on the host) and the environment options.
    /// </summary>
    internal class WelnetixPageWizardEnvironment : WelnetixPopupPage
    {
        public event EventHandler ClearError;
        public event EventHandler EnterKeyPressed;

        private WelnetixEnvironmentFile _envFile;
        private ComboBox _host;
        private TextBox _filename;
        private Label _status;

        public void InitializePage(List<WelnetixConnection> connections, WelnetixEnvironmentFile envFile)
        {
            _envFile = envFile;
            ClearFields();
            _host = AddList("Host", connections.ToArray(), envFile.OdxConnection, v => envFile.OdxConnection = (WelnetixConnection)v);
            _filename = AddText("Environment File", envFile.FullName, v => { });
            AddText("Options", envFile.OdxEnvironment.Options, v => envFile.OdxEnvironment.Options = v);
            DataChanged += (s, a) => { if (ClearError != null) { ClearError(this, EventArgs.Empty); } };
            foreach (Control c in Controls[0].Controls)
            {
                c.KeyDown += (s, a) => { if (a.KeyCode == Keys.Enter && EnterKeyPressed != null) { EnterKeyPressed(this, EventArgs.Empty); } };
            }
        }

        /// <summary>
        /// The file name is required; it is made full on the chosen host.
        /// </summary>
        public bool CheckInput(Label status)
        {
            _status = status;
            if (string.IsNullOrWhiteSpace(_filename.Text))
            {
                status.Text = "Enter the environment file name.";
                _filename.Focus();
                return false;
            }
            _envFile.FullName = _envFile.OdxConnection.CreateFullPath(_filename.Text.Trim());
            return true;
        }

        public void ResetStatus()
        {
            if (_status != null) { _status.Text = null; }
        }

        public void SetActiveControl()
        {
            _filename.Focus();
        }
    }
}

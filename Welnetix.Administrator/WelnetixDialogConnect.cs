/*
 * Collects a host name and port and yields a connected WelnetixConnection in OdxConnection.
 * InitializeDialog must run before OK is clicked, because the click handler searches the
 * connection list it stores; it also fills the host box with known host names and presets both
 * fields from the current connection. On OK, a listed connection with the same host and port is
 * reused, otherwise a new one is made, and it is connected unless it already is.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Add Host: asks for a host name and port and connects to the Welnetix server there. The
    /// connection made is OdxConnection; a known host's own connection is reused.
    /// </summary>
    internal class WelnetixDialogConnect : WelnetixDialog
    {
        private List<WelnetixConnection> _connections;
        private ComboBox comboHost;
        private TextBox textPort;

        public WelnetixConnection OdxConnection { get; private set; }

        public WelnetixDialogConnect(WelnetixController controller)
        {
            InitializeFont();
            Text = "Connect to Host";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 110);

            comboHost = new ComboBox { Location = new Point(60, 12), Width = 245 };
            textPort = new TextBox { Location = new Point(60, 42), Width = 80 };
            Button buttonOK = new Button { Text = "OK", Location = new Point(150, 75) };
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(230, 75), DialogResult = DialogResult.Cancel };
            buttonOK.Click += buttonOK_Click;
            Controls.AddRange(new Control[] {
                new Label { Text = "Host:", Location = new Point(10, 15), AutoSize = true }, comboHost,
                new Label { Text = "Port:", Location = new Point(10, 45), AutoSize = true }, textPort,
                buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// current must not be null, since its HostName and Port seed the two fields.
        /// </summary>
        public void InitializeDialog(List<WelnetixConnection> connections, WelnetixConnection current)
        {
            _connections = connections;
            foreach (WelnetixConnection connection in connections)
            {
                comboHost.Items.Add(connection.HostName);
            }
            comboHost.Text = current.HostName;
            textPort.Text = current.Port.ToString();
        }

        /// <summary>
        /// The OK button carries no DialogResult, so the dialog closes only after validation and
        /// connection succeed and DialogResult is set at the end.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            string hostName = comboHost.Text.Trim();
            int port;
            // A blank host or a port that is not an integer keeps the dialog open; any value
            // int.TryParse accepts is passed on unchanged.
            if (hostName.Length == 0 || !int.TryParse(textPort.Text, out port))
            {
                WelnetixMessageBox.Error("Enter a host name and a port number.");
                return;
            }
            // Host name and port must both match exactly, so "Server" and "server" count as
            // different hosts; a newly made connection is not added to the list here.
            WelnetixConnection connection = _connections.Find(c => c.HostName == hostName && c.Port == port) ?? new WelnetixConnection(hostName, port);
            try
            {
                // Connect(false) runs only on a connection that is not yet connected, so a reused
                // open connection is kept as it is.
                if (!connection.IsConnected) { connection.Connect(false); }
            }
            catch (Exception ex)
            {
                // The dialog stays open so the name or port can be corrected.
                WelnetixMessageBox.Error(ex);
                return;
            }
            OdxConnection = connection;
            DialogResult = DialogResult.OK;
        }
    }
}

using System;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// The host view: what the connection read from the server when it connected (versions,
    /// licence, usage profiles, cores).
    /// </summary>
    internal class WelnetixPanelHost : WelnetixUserControl
    {
        private WelnetixTreeNodeHost _hostNode;
        private ListView listInfo;

        public WelnetixPanelHost(WelnetixController controller)
        {
            listInfo = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            listInfo.Columns.Add("Item", 150);
            listInfo.Columns.Add("Product", 200);
            listInfo.Columns.Add("Version", 80);
            listInfo.Columns.Add("Information", 300);
            Controls.Add(listInfo);
        }

        public void InitializePanel(WelnetixTreeNodeHost hostNode)
        {
            _hostNode = hostNode;
        }

        public void UpdatePanel()
        {
            WelnetixConnection connection = _hostNode.OdxConnection;
            listInfo.BeginUpdate();
            listInfo.Items.Clear();
            AddRow("Host", connection.HostName, null, connection.IsConnected ? "Connected" : "Not connected");
            AddRow("Port", connection.Port.ToString(), null, null);
            if (connection.IsConnected)
            {
                foreach (WelnetixConnection.WelnetixVersion version in connection.Versions)
                {
                    AddRow(version.Tag, version.Product, version.VersionNo.ToString(), version.Info);
                }
                AddRow("Total cores", connection.TotalCores.ToString(), null, null);
                AddRow("Usage profiles", String.Join(", ", connection.Usages).Trim(' ', ','), null, null);
            }
            listInfo.EndUpdate();
        }

        private void AddRow(params string[] values)
        {
            listInfo.Items.Add(new ListViewItem(values));
        }
    }
}

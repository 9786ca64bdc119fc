/*
 * Shows a host's connection details above the live activity of every environment on it. The
 * constructor stacks a details list, a bar holding two combo boxes, and the connections and
 * statements grids. InitializePanel must run before UpdatePanel, because it sets the host node and
 * hands the grids and combo boxes to a WelnetixTaskActivity with no environment file. UpdatePanel
 * rebuilds the list from the connection on each call and refreshes the activity only while
 * connected. Dispose releases that activity.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// The host view: what the connection read from the server when it connected (versions,
    /// licence, usage profiles, cores), and below it the activity of the whole host: all its
    /// connections and statements, as the environment view's Activity page shows an environment's.
    /// </summary>
    internal class WelnetixPanelHost : WelnetixUserControl
    {
        private WelnetixTreeNodeHost _hostNode;
        private ListView listInfo;
        private WelnetixDataGridView dgvConnections, dgvStatements;
        private ComboBox cbSpeed, cbPort;
        /// <summary>
        /// Owned by this panel and disposed with it, it fills dgvConnections and dgvStatements.
        /// </summary>
        private WelnetixTaskActivity _activity = new WelnetixTaskActivity();

        public WelnetixPanelHost(WelnetixController controller)
        {
            listInfo = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            listInfo.Columns.Add("Item", 150);
            listInfo.Columns.Add("Product", 200);
            listInfo.Columns.Add("Version", 80);
            listInfo.Columns.Add("Information", 300);
            dgvConnections = new WelnetixDataGridView { Dock = DockStyle.Fill, ReadOnly = true, BackgroundColor = SystemColors.Window };
            dgvStatements = new WelnetixDataGridView { Dock = DockStyle.Fill, ReadOnly = true, BackgroundColor = SystemColors.Window };
            cbPort = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 80 };
            cbSpeed = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
            // Right-to-left flow puts the first control added, cbSpeed, at the far right, with
            // cbPort to its left.
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            bar.Controls.AddRange(new Control[] { cbSpeed, cbPort });
            // Column 0 sizes to the labels and column 1 takes the rest. The list gets 30% of the
            // height left after the auto-sized bar row, and each grid gets 35%.
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 30F));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 35F));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 35F));
            layout.Controls.Add(listInfo, 0, 0);
            layout.SetColumnSpan(listInfo, 2);
            layout.Controls.Add(bar, 0, 1);
            layout.SetColumnSpan(bar, 2);
            layout.Controls.Add(new Label { Text = "Connections", AutoSize = true }, 0, 2);
            layout.Controls.Add(dgvConnections, 1, 2);
            layout.Controls.Add(new Label { Text = "Statements", AutoSize = true }, 0, 3);
            layout.Controls.Add(dgvStatements, 1, 3);
            Controls.Add(layout);
        }

        public void InitializePanel(WelnetixTreeNodeHost hostNode)
        {
            _hostNode = hostNode;
            // No environment file: the activity of all the host's environments.
            _activity.InitializeTask(dgvConnections, dgvStatements, cbSpeed, cbPort, hostNode.OdxConnection, null);
        }

        public void UpdatePanel()
        {
            // The connection is read again on each call, so the rows show its current state.
            WelnetixConnection connection = _hostNode.OdxConnection;
            // BeginUpdate and EndUpdate stop the list from repainting after every row.
            listInfo.BeginUpdate();
            listInfo.Items.Clear();
            AddRow("Host", connection.HostName, null, connection.IsConnected ? "Connected" : "Not connected");
            AddRow("Port", connection.Port.ToString(), null, null);
            // Versions, cores and usage profiles are read only while connected. Otherwise the list
            // has just the Host and Port rows.
            if (connection.IsConnected)
            {
                foreach (WelnetixConnection.WelnetixVersion version in connection.Versions)
                {
                    AddRow(version.Tag, version.Product, version.VersionNo.ToString(), version.Info);
                }
                AddRow("Total cores", connection.TotalCores.ToString(), null, null);
                // Trim strips spaces and commas left at the ends by empty entries. For example,
                // usages "" and "A" join to ", A" and show as "A".
                AddRow("Usage profiles", String.Join(", ", connection.Usages).Trim(' ', ','), null, null);
            }
            listInfo.EndUpdate();
            if (connection.IsConnected)
            {
                _activity.RefreshData();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _activity.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Values fill the columns in order: Item, Product, Version, Information.
        /// </summary>
        private void AddRow(params string[] values)
        {
            listInfo.Items.Add(new ListViewItem(values));
        }
    }
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Welnetix.Metadata;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Maintenance view of an environment: its tables, checked for the next update, with the
    /// progress of the update that the Tools menu runs on them (indexes, statistics, rollups,
    /// power-search data, delimited).
    /// </summary>
    [ToolboxItem(false)]
    internal class WelnetixPageTablesMaint : WelnetixUserControl
    {
        private WelnetixEnvironmentFile _odxEnvironmentFile;
        private WelnetixTaskUpdate _update;
        private WelnetixDataGridView dgvTables;
        private Label labelStatus;
        private Button buttonCancel;
        private ComboBox cbHistory;

        public WelnetixPageTablesMaint(WelnetixController controller)
        {
            labelStatus = new Label { Dock = DockStyle.Top, Height = 26, TextAlign = ContentAlignment.MiddleLeft, Text = "Check the tables to update, then choose a task from the Tools menu." };
            dgvTables = new WelnetixDataGridView { Dock = DockStyle.Fill, BackgroundColor = SystemColors.Window, ReadOnly = true };
            Controls.Add(dgvTables);
            Controls.Add(labelStatus);
            // Cancel stops the running update; the list holds this session's finished updates
            // (shown by their time) and shows the one chosen again.
            buttonCancel = new Button { Text = "Cancel", Dock = DockStyle.Right, Enabled = false };
            buttonCancel.Click += (s, a) => _update?.Cancel();
            cbHistory = new ComboBox { Dock = DockStyle.Right, Width = 160, DropDownStyle = ComboBoxStyle.DropDownList };
            cbHistory.SelectionChangeCommitted += (s, a) =>
            {
                WelnetixTaskUpdateInfo info = NewInfo(((WelnetixTaskUpdateInfo)cbHistory.SelectedItem).task);
                info.taskID = ((WelnetixTaskUpdateInfo)cbHistory.SelectedItem).taskID;
                using (WelnetixTaskUpdate update = new WelnetixTaskUpdate(_odxEnvironmentFile, dgvTables)) { update.RefreshHistory(info); }
            };
            labelStatus.Controls.AddRange(new Control[] { cbHistory, buttonCancel });
        }

        public void InitializePanel(WelnetixTreeNodeEnvironment treeNode)
        {
            _odxEnvironmentFile = treeNode.OdxEnvironmentFile;
            // The columns WelnetixTaskUpdate writes its progress to.
            dgvTables.AddChoiceColumn();
            dgvTables.ShowChoiceColumn = true;
            dgvTables.MergeColumnHeader(dgvTables.AddColumn("Name", "Table", 200), dgvTables.AddImageColumn("Progress", "", null));
            dgvTables.AddColumn("Database", "Database", 120, DataGridViewContentAlignment.NotSet);
            dgvTables.AddColumn("Status", "Status", 0, DataGridViewContentAlignment.NotSet).AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvTables.AddNumericColumn("Rows", "Rows", 80, DataGridViewContentAlignment.MiddleRight, false);
            dgvTables.AddColumn("Keywords", "Keywords", 80, DataGridViewContentAlignment.MiddleRight);
            dgvTables.AddColumn("Elapsed", "Elapsed", 80, DataGridViewContentAlignment.MiddleRight);
            dgvTables.AddColumn("Date", "Date", 0, DataGridViewContentAlignment.NotSet).Visible = false;
        }

        public void UpdatePanel()
        {
            // The rows of a running update stay as they are.
            if (_update != null) { return; }
            dgvTables.SuspendLayout();
            dgvTables.Rows.Clear();
            foreach (OdxDatabase db in _odxEnvironmentFile.OdxEnvironment.Databases)
            {
                foreach (OdxTable table in db.Tables)
                {
                    // A table panel switched to maintenance has its table checked.
                    int index = dgvTables.Rows.Add(table == _odxEnvironmentFile.UpdateTable, table.Name, null, db.Name, null, table.Nodes[0].Rows);
                    dgvTables.Rows[index].Tag = table;
                }
            }
            _odxEnvironmentFile.UpdateTable = null;
            dgvTables.UpdateChoiceHeaderUI();
            dgvTables.ResumeLayout();
        }

        public void RefreshScroll()
        {
            dgvTables.AdjustHeight();
            ActiveControl = dgvTables;
        }

        /// <summary>
        /// Runs the task on the checked tables of the environment's databases.
        /// </summary>
        public void ExecuteUpdate(string task)
        {
            if (_update != null)
            {
                WelnetixMessageBox.Info("An update is already running on this environment.");
                return;
            }
            WelnetixTaskUpdateInfo info = NewInfo(task);
            WelnetixTaskUpdate update = new WelnetixTaskUpdate(_odxEnvironmentFile, dgvTables);
            _update = update;
            cbHistory.Enabled = !(buttonCancel.Enabled = true);
            update.Completed += (s, a) =>
            {
                _update = null;
                update.Dispose();
                // Completed comes from the update's thread; a page closed meanwhile is left alone.
                if (IsHandleCreated)
                {
                    BeginInvoke((Action)(() =>
                    {
                        cbHistory.Enabled = !(buttonCancel.Enabled = false);
                        if (info.taskID != 0) { cbHistory.Items.Insert(0, info); }
                    }));
                }
            };
            update.Execute(info);
        }

        /// <summary>
        /// The task over the rows shown, each table selected as its row is checked.
        /// </summary>
        private WelnetixTaskUpdateInfo NewInfo(string task)
        {
            WelnetixTaskUpdateInfo info = new WelnetixTaskUpdateInfo();
            info.task = task;
            info.nodes.Add(new WelnetixTaskUpdateInfo.NodeInfo(null));
            foreach (OdxDatabase db in _odxEnvironmentFile.OdxEnvironment.Databases)
            {
                WelnetixTaskUpdateInfo.DatabaseInfo dbInfo = new WelnetixTaskUpdateInfo.DatabaseInfo(info.nodes[0], db);
                info.nodes[0].databases.Add(dbInfo);
                foreach (DataGridViewRow row in dgvTables.Rows)
                {
                    OdxTable table = (OdxTable)row.Tag;
                    if (table.Database != db) { continue; }
                    WelnetixTaskUpdateInfo.TableInfo tableInfo = new WelnetixTaskUpdateInfo.TableInfo(dbInfo, table);
                    tableInfo.row = row;
                    tableInfo.dgv = dgvTables;
                    tableInfo.selected = (bool)row.Cells[0].Value;
                    dbInfo.tables.Add(tableInfo);
                }
            }
            return info;
        }
    }
}

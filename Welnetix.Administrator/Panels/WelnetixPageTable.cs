/*
 * Edits one table in a tabbed user control. InitializePage stores the table, environment file and
 * error list, binds the two name boxes to the table, initializes the six child pages and hides
 * tabs that do not apply, so it must run before RefreshPage or any other call that reads _table.
 * RefreshPage swaps in another table object and rebinds everything. Error-list events are routed
 * to the Columns or Constraints page, and the shared error list is filtered whenever the selected
 * tab, the table or Active changes. TestRetrieval runs one query through a background worker and
 * reports the outcome in its status text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Welnetix.OmniAccess.EA;
using Welnetix.Administrator.Utilities;

namespace Welnetix.Administrator.Panels
{
    public partial class WelnetixPageTable : UserControl 
    {
        /// <summary>
        /// Designer text for the label and for the DBMS indexes tab, read in InitializePage before
        /// "&lt;dbms&gt;" is replaced, so the placeholder survives in these fields.
        /// </summary>
        private string _labelName;
        private string _tabPageDbmsIndexes;

        public WelnetixPageTable()
        {
            InitializeComponent();
        }

        public void InitializePage(AdministratorForm mainForm, WelnetixEnvironmentFile environmentFile, tablesTypeTable table, WelnetixErrorList errorList)
        {
            _environmentFile = environmentFile;
            _table = table;
            _errorList = errorList;
            _labelName = labelName.Text;
            _tabPageDbmsIndexes = tabPageDbmsIndexes.Text;
            
            databaseTypeType dbmsType = table.Database.GetDefaultNode().dbmsType;
            string dbmsTypeName = OdxEA.DatabaseType.ToString(dbmsType);
            labelName.Text = _labelName.Replace("<dbms>", dbmsTypeName);
            // The DBMS indexes tab is removed only here, and neither RefreshPage nor UpdateTabUI
            // adds it back.
            if (dbmsType == databaseTypeType.NONE)
            {
                tabControl.TabPages.Remove(tabPageDbmsIndexes);
            }
            else
            {
                tabPageDbmsIndexes.Text = _tabPageDbmsIndexes.Replace("<dbms>", dbmsTypeName);
            }

            BindTableName();
 
            pageColumns.InitializePage(_table, errorList);
            pageConstraints.InitializePage(_table, errorList);
            pageNativeIndexes.InitializePage(_table, errorList);
            pageIndexes.InitializePage(_environmentFile, _table, errorList);
            pagePrejoinedTables.InitializePage(_table, errorList);
            pagePartitionTables.InitializePage(mainForm, _environmentFile, _table, errorList);

            // Runs after the child pages are set up because it inspects the table's parent tables
            // and partition count to decide which tabs to show.
            UpdateTabUI();

            // Subscribed after both pages are initialized, so the Welnetix indexes page can make
            // the pre-joined page refresh.
            pageIndexes.RefreshPrejoinedTables += new EventHandler(pagePrejoinedTables.RefreshPrejoinedTables);
        }

        public void RefreshPage(tablesTypeTable table)
        {
            // The bindings still point at the old object until BindTableName replaces them.
            _table = table;

            BindTableName();

            pageColumns.RefreshPage(_table);
            pageConstraints.RefreshPage(_table);
            pageNativeIndexes.RefreshPage(_table);
            pageIndexes.RefreshPage(_table);
            pagePrejoinedTables.RefreshPage(_table);
            pagePartitionTables.RefreshPage(_table);

            // now, after all the pages have been initialized filter the error list
            UpdateTabUI();
            // The filter uses _table.name, so it is applied again for the new table even though
            // the selected tab did not change.
            FilterErrorList(tabControl.SelectedTab);
        }

        /// <summary>
        /// A column name wins over a constraint name, and when both are empty nothing happens.
        /// Setting SelectedTab raises Selected, which filters the error list before the child page
        /// handles the event.
        /// </summary>
        public void PerformGotoSelectedErrorEvent(WelnetixErrorList.ErrorListEventArgs e)
        {
            if (!String.IsNullOrEmpty(e.ColumnName))
            {
                tabControl.SelectedTab = tabPageColumns;
                pageColumns.PerformGotoSelectedErrorEvent(e);
                return;
            }
            if (!String.IsNullOrEmpty(e.ConstraintName))
            {
                tabControl.SelectedTab = tabPageConstraints;
                pageConstraints.PerformGotoSelectedErrorEvent(e);
                return;
            }
        }

        /// <summary>
        /// Routes like PerformGotoSelectedErrorEvent but leaves the selected tab alone.
        /// </summary>
        public void PerformErrorSelectionChangedEvent(WelnetixErrorList.ErrorListEventArgs e)
        {
            if (!String.IsNullOrEmpty(e.ColumnName))
            {
                pageColumns.PerformGotoSelectedErrorEvent(e);
                return;
            }
            if (!String.IsNullOrEmpty(e.ConstraintName))
            {
                pageConstraints.PerformGotoSelectedErrorEvent(e);
                return;
            }
        }

        public void PerformErrorCountChangedEvent(WelnetixErrorList.ErrorListEventArgs e)
        {
            pageColumns.PerformErrorCountChangedEvent(e);
            pageConstraints.PerformErrorCountChangedEvent(e);
        }

        /// <summary>
        /// The panels are disabled while Run is called, and the finally block enables them again
        /// even if Run throws.
        /// </summary>
        public void TestRetrieval(Button button, Label label, PictureBox spinner)
        {
            try
            {
                tableLayoutPanelTable.Enabled = false;
                tabControl.Enabled = false;

                AdministratorBackgroundWorker backgroundWorker = new AdministratorBackgroundWorker();
                backgroundWorker.DoWork += new DoWorkEventHandler(PerformTestRetrieval);
                backgroundWorker.Run(button, label, spinner);
            }
            finally
            {
                tableLayoutPanelTable.Enabled = true;
                tabControl.Enabled = true;
            }
        }

        public event EventHandler UpdatePageUI;

        /// <summary>
        /// While false, FilterErrorList returns without touching the error list.
        /// </summary>
        private bool _active = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                // Only a real change re-applies the filter, so turning Active back on filters for
                // the tab shown at that moment.
                if (_active != value)
                {
                    _active = value;
                    FilterErrorList(tabControl.SelectedTab);
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasConversionError
        {
            get
            {
                // Always false for this page.
                return false;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool AllowBuild
        {
            // Write-only and passed to both the Welnetix indexes and partition pages.
            set
            {
                pageIndexes.AllowBuild = value;
                pagePartitionTables.AllowBuild = value;
            }
        }

        public void AddNewColumn()
        {
            // The tab switches only when the columns page reports that it added a column.
            if (pageColumns.AddNewColumn())
            {
                tabControl.SelectedTab = tabPageColumns;
            }
        }

        public void BuildAllIndexes()
        {
            // Selecting the tab first raises Selected, which filters the error list before the
            // build starts.
            tabControl.SelectedTab = tabPageIndexes;
            pageIndexes.BuildAllIndexes();
        }

        public event EventHandler<TableNameChangedEventArgs> TableNameChanged;

        #region TableNameChangedEventArgs class
        public class TableNameChangedEventArgs : EventArgs
        {
            private string _tableName;

            public string TableName
            {
                get
                {
                    return _tableName;
                }
            }

            public TableNameChangedEventArgs(string tableName)
            {
                _tableName = tableName;
            }
        }
        #endregion

        #region Private

        private WelnetixEnvironmentFile _environmentFile = null;
        private tablesTypeTable _table = null;
        private WelnetixErrorList _errorList = null;

        /// <summary>
        /// Raised at the end of PerformTestRetrieval, whether the query succeeded or failed.
        /// </summary>
        private void OnUpdatePageUI(EventArgs e)
        {
            if (UpdatePageUI != null)
            {
                UpdatePageUI(this, e);
            }
        }

        /// <summary>
        /// Shows the pre-joined tab only when the table has parent tables, and the partition tab
        /// only when GetPartitionCount(true) is nonzero. Each tab is added or removed only when its
        /// presence differs from what is needed. The partition tab is always appended last. Index 3
        /// places the pre-joined tab directly after Welnetix Indexes when the DBMS tab was removed
        /// (Columns, Constraints, Welnetix Indexes), and before it when the DBMS tab is present.
        /// </summary>
        private void UpdateTabUI()
        {
            bool containsPrejoined = tabControl.TabPages.Contains(tabPagePrejoined);
            if (_table.GetParentTables().Length == 0)
            {
                if (containsPrejoined)
                {
                    tabControl.TabPages.Remove(tabPagePrejoined);
                }
            }
            else
            {
                if (!containsPrejoined)
                {
                    // Insert needs an index no greater than the tab count, which holds because
                    // Columns, Constraints and Welnetix Indexes are never removed.
                    tabControl.TabPages.Insert(3, tabPagePrejoined);
                }
            }

            bool containsPartition = tabControl.TabPages.Contains(tabPagePartition);
            if (_table.GetPartitionCount(true) == 0)
            {
                if (containsPartition)
                {
                    tabControl.TabPages.Remove(tabPagePartition);
                }
            }
            else
            {
                if (!containsPartition)
                {
                    tabControl.TabPages.Add(tabPagePartition);
                }
            }
        }

        private void BindTableName()
        {
            // Clearing first is required, because WinForms throws when a second binding is added
            // for the same "Text" property.
            textBoxTableName.DataBindings.Clear();
            textBoxTableName.DataBindings.Add("Text", _table, "name");
            textBoxDbmsName.DataBindings.Clear();
            textBoxDbmsName.DataBindings.Add("Text", _table, "physical");
        }

        private void PerformTestRetrieval(object sender, DoWorkEventArgs e)
        {
            AdministratorBackgroundWorker backgroundWorker = sender as AdministratorBackgroundWorker;

            backgroundWorker.Status = "Retrieving from " + _table.name;

            // The query runs against a temporary copy of the environment file, written to disk, so
            // the edited environment itself is not written.
            WelnetixEnvironmentFile environmentFile = new WelnetixEnvironmentFile(_environmentFile);
            environmentFile.Temporary = true;
            environmentFile.Write();

            AdministratorHost.Command command = new AdministratorHost.Command(environmentFile);
            System.Data.Odbc.OdbcDataReader sqlDataReader = null;
            try
            {
                // Reads at most one row. For a table named T the status becomes "Successfully
                // retrieved from T", or on any exception the exception's message.
                sqlDataReader = command.ExecuteSql("select * from " + _table.name);
                sqlDataReader.Read();

                backgroundWorker.Status = "Successfully retrieved from " + _table.name;
            }
            catch (Exception ex)
            {
                backgroundWorker.Status = ex.Message;
            }

            // The reader stays null when ExecuteSql threw, so it is closed only if it was created.
            if (sqlDataReader != null)
            {
                sqlDataReader.Close();
            }

            command.Close();
            environmentFile.Close();

            OnUpdatePageUI(EventArgs.Empty);
        }

        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
            FilterErrorList(e.TabPage);
        }

        /// <summary>
        /// On the Columns tab, "$ALL" goes in the second argument with the table name. On the
        /// Constraints tab it goes in the third. Every other tab passes "$NONE" as the first
        /// argument. Nothing happens when the error list is absent or the page is inactive.
        /// </summary>
        private void FilterErrorList(TabPage tabPage)
        {
            if (!_active
             || _errorList == null)
            {
                return;
            }

            if (tabPage == tabPageColumns)
            {
                _errorList.FilterRows(_table.name, "$ALL", null);
            }
            else if (tabPage == tabPageConstraints)
            {
                _errorList.FilterRows(_table.name, null, "$ALL");
            }
            else
            {
                _errorList.FilterRows("$NONE", null, null);
            }
        }

        private void textBoxTableName_TextChanged(object sender, EventArgs e)
        {
            // Modified is set by user typing and cleared when Text is set in code, so values
            // pushed in by the data binding neither raise TableNameChanged nor mark the
            // environment modified.
            if (textBoxTableName.Modified)
            {
                if (TableNameChanged != null)
                {
                    TableNameChangedEventArgs args = new TableNameChangedEventArgs(textBoxTableName.Text);
                    TableNameChanged(this, args);
                }

                _table.Database.Environment.SetModified(true);
            }
        }
        #endregion
    }
}

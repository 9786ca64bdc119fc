namespace Welnetix.OmniSearch.Windows
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Odbc;
    using System.IO;
    using System.Windows.Forms;

    using Welnetix.Metadata;
    using Welnetix.OmniSearch.Configuration;
    using System.Drawing;

    /// <summary>
    /// Manages the editing tabs for a query file.
    /// </summary>
    [ToolboxItem(false)]
    public class OmniSearch : UserControl, IOmniSearchView
    {
        /// <summary>
        /// Indicates a task for the UpdateData event.
        /// </summary>
        public enum Task
        {
            /// <summary>
            /// Save query file.
            /// </summary>
            SaveQuery = 1,

            /// <summary>
            /// Export query file.
            /// </summary>
            ExportQuery,

            /// <summary>
            /// Run a query.
            /// </summary>
            RunQuery,

            /// <summary>
            /// Query the directory name of the query file being edited.
            /// </summary>
            GetQueryDirectory,

            /// <summary>
            /// Set the directory name of the query file being edited.
            /// </summary>
            SetQueryDirectory,

            /// <summary>
            /// Query the directory name of the export file being edited.
            /// </summary>
            GetExportDirectory,

            /// <summary>
            /// Set the directory name of the export file being edited.
            /// </summary>
            SetExportDirectory
        }

        /// <summary>
        /// Provides data for the TaskRunning event.
        /// </summary>
        public class TaskEventArgs : EventArgs
        {
            /// <summary>Gets or sets the task.</summary>
            public OmniSearch.Task Task { get; set; }

            /// <summary>Gets or sets the buffer to exchange the result.</summary>
            public string Buffer { get; set; }

            /// <summary>Gets or sets whether the query or export is running.</summary>
            public bool IsRunning { get; set; }

            /// <summary>
            /// Initializes a new instance of the TaskEventArgs class.
            /// </summary>
            /// <param name="task">The task of the event.</param>
            public TaskEventArgs(OmniSearch.Task task)
            {
                Task = task;
            }

            /// <summary>
            /// Initializes a new instance of the TaskEventArgs class.
            /// </summary>
            /// <param name="task">The task of the event.</param>
            /// <param name="buffer">The buffer of the event.</param>
            public TaskEventArgs(OmniSearch.Task task, string buffer)
            {
                Task = task;
                Buffer = buffer;
            }

            /// <summary>
            /// Initializes a new instance of the TaskEventArgs class.
            /// </summary>
            /// <param name="task">The task of the event.</param>
            /// <param name="isRunning">Whether the query or export is running.</param>
            public TaskEventArgs(OmniSearch.Task task, bool isRunning)
            {
                Task = task;
                IsRunning = isRunning;
            }

            /// <summary>
            /// Sets Task and Buffer properties, with Buffer attribute
            /// being filtered to directoryname.
            /// </summary>
            /// <param name="task">The task to perform.</param>
            /// <param name="buffer">The buffer to buffer.</param>
            public void SetDirectoryName(OmniSearch.Task task, string buffer)
            {
                // convert filename to directory
                FileInfo info = new FileInfo(buffer);

                Task = task;
                // Only the directory is passed on. Example: "C:\q\Query1.xml" gives "C:\q"; the
                // file need not exist.
                Buffer = info.DirectoryName;
            }
        }

        /// <summary>
        /// Describes a query file.
        /// </summary>
        public class Metadata
        {
            /// <summary>Gets or sets the query type.</summary>
            public QueryType QueryType { get; set; }

            /// <summary>Gets or sets the host name.</summary>
            public string Host { get; set; }

            /// <summary>Gets or sets the data source.</summary>
            public string Datasource { get; set; }

            /// <summary>Gets or sets the sql statement.</summary>
            public string SQL { get; set; }

            /// <summary>
            /// Initializes a new instance of the Metadata class.
            /// </summary>
            public Metadata()
            {
                // Stays Unknown unless GetMetadata recognises the first display's id.
                QueryType = QueryType.Unknown;
            }
        }

        /// <summary>
        /// Enumerates the query pages, either of a tab control or a single page.
        /// </summary>
        private class PageEnumerator : IEnumerable
        {
            /// <summary>
            /// Stores the tab control holding the pages.
            /// </summary>
            private TabControl _tabs;

            /// <summary>
            /// Stores the single page.
            /// </summary>
            private OmniSearchPage _page;

            /// <summary>
            /// Initializes a new instance of the PageEnumerator class.
            /// </summary>
            /// <param name="tabs">The tab control holding the pages.</param>
            public PageEnumerator(TabControl tabs)
            {
                _tabs = tabs;
                _page = null;
            }

            /// <summary>
            /// Initializes a new instance of the PageEnumerator class.
            /// </summary>
            /// <param name="page">The single page.</param>
            public PageEnumerator(OmniSearchPage page)
            {
                _tabs = null;
                _page = page;
            }

            /// <summary>
            /// Returns an enumerator over the pages.
            /// </summary>
            /// <returns>The page enumerator.</returns>
            public IEnumerator GetEnumerator()
            {
                // Single-page mode yields only that page. Otherwise the tab control is read at
                // enumeration time, so tabs added or removed since construction are seen.
                if (_page != null)
                {
                    yield return _page;
                }
                else
                {
                    for (int i = 0; i < _tabs.TabPages.Count; i++)
                    {
                        // Enumeration stops at the first tab whose first control is not an
                        // OmniSearchPage; tabs after it are never yielded. The trailing tab holds
                        // a page too, so it is included.
                        if (_tabs.TabPages[i].Controls.Count == 0)
                        {
                            break;
                        }

                        OmniSearchPage page = _tabs.TabPages[i].Controls[0] as OmniSearchPage;
                        if (page == null)
                        {
                            break;
                        }

                        yield return page;
                    }
                }
            }
        }

        /// <summary>
        /// Holds the data and environment of a connection.
        /// </summary>
        internal class Configuration
        {
            /// <summary>
            /// The omni search data owning the connection.
            /// </summary>
            public OmniSearchData CompositeData;

            /// <summary>
            /// The environment metadata.
            /// </summary>
            public OdxEnvironment Environment;

            /// <summary>
            /// Returns the connection string of the default connection.
            /// </summary>
            /// <returns>The connection string.</returns>
            public override string ToString()
            {
                // Returns the default connection's string, so CompositeData must be set first.
                return CompositeData.DefaultConnection.WelnetixConnectionString;
            }
        }

        /// <summary>
        /// Event raised when a tab task is running.
        /// </summary>
        public event EventHandler<OmniSearch.TaskEventArgs> TaskRunning;

        /// <summary>
        /// Gets the panel tab background color.
        /// </summary>
        public static Color PanelBackColor
        {
            get { return Color.FromArgb(14, 149, 167); }
        }

        /// <summary>
        /// Gets the panel tab foreground color.
        /// </summary>
        public static Color PanelForeColor
        {
            get { return Color.White; }
        }

        /// <summary>
        /// Gets the text foreground color.
        /// </summary>
        public static Color TextForeColor
        {
            get { return Color.FromArgb(88, 88, 90); }
        }

        /// <summary>
        /// Gets the window background color.
        /// </summary>
        public static Color WindowBackColor
        {
            get { return Color.FromArgb(221, 221, 221); }
        }

        /// <summary>
        /// Gets the window alternate row color.
        /// </summary>
        public static Color AlternateWindowBackColor
        {
            get { return Color.FromArgb(239, 239, 239); }
        }

        #region fields

        /// <summary>
        /// Stores tabbed panel.
        /// </summary>
        private OmniSearchPanel.TabbedPanel _tabs;

        /// <summary>
        /// List of configurations associated to connection key.
        /// </summary>
        private List<Configuration> _configs;

        /// <summary>
        /// Count of number of queries requested.
        /// </summary>
        private int _queryCount;

        /// <summary>
        /// Overrides tab paging when editting an existing query file.
        /// </summary>
        private OmniSearchPage _currentPage;

        /// <summary>
        /// Enumerator of query pages.
        /// </summary>
        private OmniSearch.PageEnumerator _pageList;

        /// <summary>
        /// Indicator whether to skip setting the status.
        /// </summary>
        private bool _skipStatusUpdate;

        #endregion

        #region construct and destruct

        /// <summary>
        /// Initializes a new instance of the OmniSearch class.
        /// </summary>
        public OmniSearch()
        {
            SuspendLayout();

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "OmniSearch";
            Size = new Size(502, 355);
            Dock = DockStyle.Fill;
            Padding = new Padding(10);

            // ResumeLayout(false) keeps the batched property changes without forcing a layout pass
            // now.
            ResumeLayout(false);

            // initialize list of configurations by connection string
            _configs = new List<Configuration>();
        }
        #endregion

        #region IOmniSearchView

        #region properties

        /// <summary>
        /// Gets the connection string of the current query page.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                OmniSearchPage page = CurrentPage;
                return page != null ? page.ConnectionString : string.Empty;
            }
        }

        /// <summary>
        /// Gets whether the current query edit has unsaved changes.
        /// </summary>
        public bool IsModified
        {
            get
            {
                OmniSearchPage page = CurrentPage;
                return page != null ? page.IsModified : false;
            }
            set
            {
                OmniSearchPage page = CurrentPage;
                if (page != null)
                {
                    // Without a current page the value is dropped.
                    page.IsModified = value;
                }
            }
        }

        /// <summary>
        /// Gets whether the current query edit is a newly created one.
        /// </summary>
        public bool IsNewQuery
        {
            get
            {
                OmniSearchPage page = CurrentPage;
                return page != null && page.IsNewQuery;
            }
        }

        /// <summary>
        /// Gets the current query file name.
        /// </summary>
        public string FileName
        {
            get
            {
                OmniSearchPage page = CurrentPage;
                return page != null ? page.ConfigFile : string.Empty;
            }
        }

        /// <summary>
        /// Gets the omni search status.
        /// </summary>
        public OmniSearchStatus Status { get; private set; }

        /// <summary>
        /// Gets the current page.
        /// </summary>
        public OmniSearchPage CurrentPage
        {
            get
            {
                // A single page, when set, overrides the tab selection. In tabbed mode the
                // selected tab's first control is used, including when the trailing tab is
                // selected.
                return _currentPage ?? (_tabs.SelectedTab != null ? _tabs.SelectedTab.Controls[0] as OmniSearchPage : null);
            }
        }

        /// <summary>
        /// Gets whether the _tab container contains only one empty tab.
        /// </summary>
        public bool ContainSingleEmptyTab
        {
            get
            {
                bool single = false;
                // Two tabs means one query tab plus the trailing tab added by AddNewTab.
                if (_tabs != null && _tabs.TabPages.Count == 2)
                {
                    OmniSearchPage page = _tabs.TabPages[0].Controls[0] as OmniSearchPage;
                    if (page != null && !page.IsChanged)
                    {
                        single = true;
                    }
                }
                return single;
            }
        }

        /// <summary>
        /// Sets whether to skip status label updates.
        /// </summary>
        internal bool SkipStatusUpdate { set { _skipStatusUpdate = value; } }

        /// <summary>
        /// Gets the environment metadata, anchored to the
        /// current omni query file being edited.
        /// </summary>
        internal OdxEnvironment Environment
        {
            get
            {
                OmniSearchPage page = CurrentPage;
                return page != null ? page.Environment : null;
            }
        }

        #endregion

        #region events

        /// <summary>
        /// Event raised when the Welnetix query window container is to be updated.
        /// </summary>
        public event EventHandler UpdateUI;

        #endregion

        #region methods

        /// <summary>
        /// Opens a new query edit.
        /// </summary>
        public void OpenQuery()
        {
            SuspendLayout();

            if (_tabs == null)
            {
                // The first call creates the tab control holding only the trailing tab.
                CreateMainTabs();
                AddNewTab();
            }
            else
            {
                // Selecting the last tab raises SelectedIndexChanged, unless it is already
                // selected, and that turns it into a new numbered query.
                _tabs.SelectedTab = _tabs.TabPages[_tabs.TabPages.Count - 1];
            }

            OnUpdateUI();

            ResumeLayout();
        }

        /// <summary>
        /// Opens a new query edit.
        /// </summary>
        /// <param name="envFile">The ODX environment file.</param>
        /// <param name="host">The host connection string.</param>
        /// <param name="port">The port.</param>
        public void OpenQuery(string envFile, string host, string port)
        {
            // Incremented first so the count passed to the page numbers this query.
            _queryCount++;
            SuspendLayout();

            OmniSearchPage page = new OmniSearchPage();
            page.Initialize(this, envFile, host, port, _configs, QueryType.Unknown, _queryCount);
            AddTabPage(page);

            OnUpdateUI();

            ResumeLayout();
        }

        /// <summary>
        /// Opens an existing query edit.
        /// </summary>
        /// <param name="queryFile">The query xml file.</param>
        /// <param name="singleTab">Indicator whether to load in single tab.</param>
        public void OpenQuery(string queryFile, bool singleTab)
        {
            SuspendLayout();

            OmniSearchPage page = new OmniSearchPage();
            page.Initialize(this, queryFile, _configs);

            // Single-tab mode replaces the tab view, so CurrentPage and bulk operations then see
            // only this page.
            if (singleTab)
            {
                SetupSinglePage(page);
            }
            else
            {
                AddTabPage(page);
            }

            OnUpdateUI();

            ResumeLayout();
        }

        /// <summary>
        /// Opens a plain SQL windows.
        /// </summary>
        /// <param name="envFile">The environment file.</param>
        /// <param name="host">The host name.</param>
        /// <param name="port">The port.</param>
        /// <param name="queryCount">The title count.</param>
        /// <param name="initialSql">The initial sql to display.</param>
        public void OpenSqlWindow(
            string envFile,
            string host,
            string port,
            int queryCount,
            string initialSql)
        {
            SuspendLayout();

            OmniSearchPage page = new OmniSearchPage();
            // SQL windows get no shared configuration list, and they use the caller's count for
            // the title instead of _queryCount.
            page.Initialize(this, envFile, host, port, null, QueryType.SQL, queryCount);

            SetupSinglePage(page);

            OnUpdateUI();

            ResumeLayout();

            // invoke initializer
            OmniSearchSql win = FindSqlWindow();
            // FindSqlWindow searches the current page, so this call must follow SetupSinglePage.
            win.InitializeFromOdxAdmin(initialSql);
        }

        /// <summary>
        /// Opens a plain SQL windows.
        /// </summary>
        /// <param name="envFile">The environment file.</param>
        /// <param name="host">The host name.</param>
        /// <param name="port">The port.</param>
        /// <param name="queryType">The query type.</param>
        /// <param name="tableName">The display table name.</param>
        /// <param name="queryCount">The title count.</param>
        public bool OpenQueryFile(
            string envFile,
            string host,
            string port,
            QueryType queryType,
            string tableName,
            int queryCount)
        {
            bool succeed = false;
            SuspendLayout();

            OmniSearchPage page = new OmniSearchPage();
            page.Initialize(this, envFile, host, port, null, queryType, queryCount);

            SetupSinglePage(page);

            // A query type other than SQL with a table name must get its runtime control. If
            // adding it fails, the page is closed with changes discarded and false is returned.
            // SQL pages and empty table names skip this step and succeed.
            if (queryType != QueryType.SQL &&
                !string.IsNullOrEmpty(tableName) &&
                !page.Data.AddRuntimeControl(tableName))
            {
                CloseQuery(null, true);
            }
            else
            {
                OnUpdateUI();
                succeed = true;
            }

            ResumeLayout();
            return succeed;
        }

        /// <summary>
        /// Obtains query meta data from file.
        /// </summary>
        /// <param name="queryFile">The query file.</param>
        /// <returns>The query metadata.</returns>
        public static Metadata GetMetadata(string queryFile)
        {
            Metadata meta = new Metadata();

            FileInfo info = new FileInfo(queryFile);
            if (!info.Exists)
            {
                // A missing file throws instead of returning Unknown metadata.
                throw new Exception(string.Format("{0} does not exist.", queryFile));
            }

            Welnetix.OmniSearch.Configuration.config config = Welnetix.OmniSearch.Configuration.config.Read(queryFile);

            // Host and data source come from the first connection whose connectionID equals
            // defaultConnection.
            string cid = config.connections.defaultConnection;

            connectionsTypeConnection conn = null;
            foreach (connectionsTypeConnection cnn in config.connections.connection)
            {
                if (cnn.connectionID == cid)
                {
                    conn = cnn;
                    break;
                }
            }

            // With no matching connection, host and data source are both "Unknown" and no error is
            // raised.
            if (conn == null)
            {
                meta.Host = "Unknown";
                meta.Datasource = "Unknown";
            }
            else
            {
                OmniSearchOdbc odbc = new OmniSearchOdbc();
                odbc.ConnectionString = conn.connectionString;
                meta.Host = odbc.GetHostName();
                meta.Datasource = odbc.GetDatasource();
            }

            // Only the first display decides the type, so config.displays must hold at least one
            // entry. An id other than sql, active_count or power_search leaves QueryType as
            // Unknown.
            if (config.displays[0].displayID == "sql")
            {
                meta.QueryType = QueryType.SQL;

                // SQL stays null unless a sql_criteria control with a sqlType item exists. The
                // first sql_criteria control ends the search either way.
                foreach (controlsTypeControl ctrl in config.controls)
                {
                    if (ctrl.controlID == "sql_criteria")
                    {
                        sqlType ctrlData = ctrl.Item as sqlType;
                        if (ctrlData == null)
                        {
                            break;
                        }

                        meta.SQL = ctrlData.stmt;
                        break;
                    }
                }
            }
            else if (config.displays[0].displayID == "active_count")
            {
                meta.QueryType = QueryType.ActiveCount;
            }
            else if (config.displays[0].displayID == "power_search")
            {
                meta.QueryType = QueryType.PowerSearch;
            }

            return meta;
        }

        /// <summary>
        /// Closes all queries.
        /// </summary>
        /// <param name="e">
        /// The form closing event argument. Pass null to omit dialog prompt,
        /// in which case the TabPageinsert/RemoveAt() methods are invoked, or
        /// in which case tall connections are closed for termination.
        /// </param>
        /// <param name="terminate">Indicator whether to close connections for termination.</param>
        public void CloseAllQueries(CancelEventArgs e, bool terminate)
        {
            // Single-page mode closes its one page and returns early, skipping the OnUpdateUI call
            // at the end.
            if (_currentPage != null)
            {
                CloseQuery(e, false);
                return;
            }
            else if (ContainSingleEmptyTab)
            {
                // A single unchanged query tab needs no prompt. Its connections are closed only
                // when terminating, and no UI update is raised.
                if (terminate)
                {
                    foreach (OmniSearchPage page in _pageList)
                    {
                        page.CloseAllConnections();
                    }
                }
                return;
            }
            else
            {
                bool saveSuccess = true;

                List<OmniSearchPage> allPages = new List<OmniSearchPage>();
                foreach (OmniSearchPage page in _pageList)
                {
                    if (page.IsModified)
                    {
                        allPages.Add(page);
                    }
                }

                if (allPages.Count != 0)
                {
                    // One dialog covers all modified pages. Any result other than Cancel or Yes
                    // keeps saveSuccess true, so changes are discarded and the pages still close.
                    switch (OmniSearchDlgSave.Show(this, allPages, e == null))
                    {
                        // if user selects to cancel, indicate and skip disposal
                        case System.Windows.Forms.DialogResult.Cancel:
                            saveSuccess = false;
                            break;

                        // close all connections after saving files
                        // else dispose connection and panel data
                        case System.Windows.Forms.DialogResult.Yes:
                            foreach (OmniSearchPage page in _pageList)
                            {
                                if (page.IsModified)
                                {
                                    if (page.IsNewQuery)
                                    {
                                        string queryFile = PromptSaveFileDialog(page.ConfigFile);
                                        if (string.IsNullOrEmpty(queryFile))
                                        {
                                            saveSuccess = false;
                                            // This break leaves only the foreach. Pages saved
                                            // before the cancelled prompt stay saved, later ones
                                            // are not written, and no page is closed.
                                            break;
                                        }
                                        else
                                        {
                                            WriteQuery(page, queryFile);
                                        }
                                    }
                                    else
                                    {
                                        WriteQuery(page);
                                    }
                                }
                            }
                            break;
                    }
                }

                if (saveSuccess)
                {
                    // Every enumerated page is closed, including the page of the trailing tab.
                    foreach (OmniSearchPage page in _pageList)
                    {
                        page.CloseAllConnections();
                    }

                    // When terminating, tabs stay in place and only connections are closed.
                    if (!terminate)
                    {
                        // lets clear out all the tabs
                        _tabs.SelectedTab = null;
                        // Removes from the front until one tab is left, which is the trailing tab.
                        while (_tabs.TabPages.Count > 1)
                        {
                            _tabs.TabPages.RemoveAt(0);
                        }

                        // Numbering restarts, so the next promoted tab is titled Query1.xml.
                        _queryCount = 0;
                        _tabs.SelectedIndex = 0;
                    }
                }
                else if (e != null)
                {
                    // Cancelling with a form closing argument keeps the form open.
                    e.Cancel = true;
                }
            }

            if (!terminate)
            {
                // call updateui even if cancelling close
                OnUpdateUI();
            }
        }

        /// <summary>
        /// Closes current query.
        /// </summary>
        /// <param name="e">
        /// The form closing event argument. Pass null to omit dialog prompt,
        /// in which case the TabPageinsert/RemoveAt() methods are invoked.
        /// </param>
        /// <param name="discardChanges">
        /// Prevents prompt for save changes.
        /// </param>
        public void CloseQuery(CancelEventArgs e, bool discardChanges)
        {
            // Single-page mode only closes the page's connections. The page stays in Controls and
            // no UI update is raised.
            if (_currentPage != null)
            {
                CloseQuery(_currentPage, e, discardChanges);
                if (e != null && e.Cancel)
                {
                    return;
                }
            }
            else if (!ContainSingleEmptyTab && _tabs != null)
            {
                // Reached only when tabs exist and they hold more than a single unchanged query
                // tab.
                OmniSearchPage page = CurrentPage;
                if (page != null)
                {
                    CloseQuery(page, e, discardChanges);
                    // A cancelled prompt leaves the tab open.
                    if (e != null && e.Cancel)
                    {
                        return;
                    }
                }

                int selected = _tabs.SelectedIndex;
                // The selected tab is removed even when CurrentPage is null and no prompt or
                // connection close took place.
                _tabs.TabPages.RemoveAt(selected);

                // Keeps the selection off the trailing tab, since selecting it creates a new
                // query. Example: closing index 2 of [Q1, Q2, Q3, +] leaves [Q1, Q2, +] and
                // selects index 1. Index 0 is chosen only when the trailing tab alone remains.
                if (_tabs.TabPages.Count == 1)
                {
                    selected = 0;
                }
                else if (selected >= _tabs.TabPages.Count - 1)
                {
                    selected = _tabs.TabPages.Count - 2;
                }
                _tabs.SelectedIndex = selected;

                OnUpdateUI();
            }
        }

        /// <summary>
        /// Saves all queries.
        /// </summary>
        public void SaveAllQueries()
        {
            foreach (OmniSearchPage page in _pageList)
            {
                if (page.IsModified)
                {
                    // The first cancelled dialog stops the loop. Modified pages after it stay
                    // unsaved, and those before it stay saved.
                    if (!SaveQuery(page, false))
                    {
                        break;
                    }
                }
            }

            OnUpdateUI();
        }

        /// <summary>
        /// Saves current query.
        /// </summary>
        /// <param name="prompt">Indicator whether to prompt user about query file.</param>
        public bool SaveQuery(bool prompt)
        {
            bool saved = false;

            OmniSearchPage page = CurrentPage;
            if (page != null)
            {
                saved = SaveQuery(page, prompt);
            }

            // The UI is refreshed only after a successful save.
            if (saved)
            {
                OnUpdateUI();
            }

            return saved;
        }

        /// <summary>
        /// Exports search results to comma-delimited file. 
        /// NOTE: function will prompt user for sql export filename.
        /// </summary>
        public void ExportQuery()
        {
            OmniSearchSql sql = FindSqlWindow();
            if (sql != null)
            {
                sql.ExportQuery();
            }
            else // just use current page
            {
                OmniSearchPage page = CurrentPage;
                if (page != null)
                {
                    page.ExportQuery();
                }
            }
        }
        #endregion

        #endregion

        #region static methods

        /// <summary>
        /// Displays a Open Query File Dialog to pick a query file, returning
        /// null if a file is not chosen.
        /// </summary>
        /// <param name="owner">The owner of the dialog.</param>
        /// <param name="initialDirectory">The initial directory, if any.</param>
        /// <returns>The query file chosen, or null if not selected.</returns>
        public static string PromptQueryFile(IWin32Window owner, string initialDirectory = ".")
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.AddExtension = true;
            openFileDialog.DefaultExt = "xml";
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.Multiselect = false;
            openFileDialog.InitialDirectory = initialDirectory;
            openFileDialog.Title = "Open Welnetix Query File";
            openFileDialog.Filter = "Welnetix Query Files (*.xml)|*.xml|All Files (*.*)|*.*";

            string filename = null;
            // Reopens the dialog after each rejected pick. A rejected name is reset before
            // looping, so cancelling returns null.
            while (openFileDialog.ShowDialog(owner) == DialogResult.OK)
            {
                filename = GetFullName(openFileDialog.FileName);
                if (IsQueryFile(filename))
                {
                    break;
                }

                OmniSearchDlgMessage.ShowError(null, "Not an Welnetix Query File");
                filename = null;
            }

            return filename;
        }

        /// <summary>
        /// Gets the full path name, appending xml extension if none.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>The full path name.</returns>
        public static string GetFullName(string filename)
        {
            // Relative names resolve against the process's current directory. Example: "q1" gains
            // ".xml", while "q1.bak" keeps its extension.
            FileInfo info = new FileInfo(filename);
            filename = info.FullName;
            if (string.IsNullOrEmpty(info.Extension))
            {
                filename += @".xml";
            }

            return filename;
        }

        /// <summary>
        /// Checks if the file is a query file.
        /// </summary>
        /// <param name="filename">The filename to check.</param>
        /// <returns>True if the specified filename is a query file.</returns>
        public static bool IsQueryFile(string filename)
        {
            // A file counts as a query file unless a line starting with "<environment " comes
            // before any line starting with "<config ". A file with neither also counts as a query
            // file.
            bool isQueryFile = true;

            // FileShare.ReadWrite lets the file be read while another process has it open for
            // writing.
            using (FileStream fin = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (StreamReader reader = new StreamReader(fin))
                {
                    string data;

                    // quickly peek config and its attribute properties
                    while ((data = reader.ReadLine()) != null)
                    {
                        data = data.Trim();

                        // Matches only a trimmed line that starts with the tag name plus a space.
                        // A bare "<config>" with no attributes, or a tag that follows other text
                        // on the line, is not recognised.
                        if (data.StartsWith(@"<config "))
                        {
                            break;
                        }
                        else if (data.StartsWith(@"<environment "))
                        {
                            isQueryFile = false;
                            break;
                        }
                    }
                }
            }

            return isQueryFile;
        }
        #endregion

        #region methods

        /// <summary>
        /// Executes a long task.
        /// </summary>
        /// <param name="compositeData">The omni search data owning a connection.</param>
        /// <param name="msg">The status bar waiting message.</param>
        /// <param name="task">The task to perform.</param>
        public void ExecuteTask(Welnetix.OmniSearch.Configuration.OmniSearchData compositeData, string msg, Action task)
        {
            try
            {
                // A fresh status is created per task. While Status is non-null, UpdateStatus and
                // CheckStatus act on it.
                Status = new OmniSearchStatus();

                Status.SetMessage(msg);
                // Cancel aborts work on the default connection of the given data. With null data
                // no connection is cancelled.
                Status.CancelRequested += delegate(object s, EventArgs a)
                {
                    if (compositeData != null)
                    {
                        compositeData.DefaultConnection.Cancel(0);
                    }
                };

                // Runs the task with ParentForm as owner. Task errors are read back from
                // Status.Exception rather than escaping this call.
                Status.ExecuteSync(ParentForm, task);

                if (Status.Exception != null)
                {
                    // Rethrown so callers see task failures; the finally block still disposes the
                    // status.
                    throw Status.Exception;
                }
            }
            finally
            {
                // Clearing Status makes UpdateStatus and CheckStatus do nothing until the next
                // task.
                Status.Dispose();
                Status = null;
            }
        }

        /// <summary>
        /// Executes a synchronous call.
        /// </summary>
        /// <param name="task">The delegate task to perform.</param>
        public void ExecuteTask(Action task)
        {
            // Off the UI thread the task runs directly, without a status. On the UI thread it runs
            // through a status with no message and no connection to cancel.
            if (InvokeRequired)
            {
                task();
            }
            else
            {
                ExecuteTask(null, null, task);
            }
        }

        /// <summary>
        /// Fires the TaskRunning event.
        /// </summary>
        /// <param name="args">The args to TaskRunning event.</param>
        public void OnTaskRunning(OmniSearch.TaskEventArgs args)
        {
            if (TaskRunning != null)
            {
                TaskRunning(this, args);
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Finds the SQL window in the given page, or else in the current page.
        /// </summary>
        /// <param name="page">The page to search, or null for the current page.</param>
        /// <returns>The OmniSearchSql window, or null if not found.</returns>
        internal OmniSearchSql FindSqlWindow(OmniSearchPage page = null)
        {
            OmniSearchSql win = null;

            // The path is page, its SplitContainer, the TableLayoutPanel in Panel1, the control at
            // column 0 row 1, and that split's first Panel1 control; any type mismatch along it
            // returns null.
            page = page ?? CurrentPage;
            SplitContainer split = page != null ? page.Controls[0] as SplitContainer : null;
            if (split != null)
            {
                // control in panel for row 0 should be grid split
                TableLayoutPanel layout = split.Panel1.Controls[0] as TableLayoutPanel;
                if (layout != null)
                {
                    // GetControlFromPosition takes the column first, then the row.
                    split = layout.GetControlFromPosition(0, 1) as SplitContainer;
                    if (split != null)
                    {
                        OmniSearchPanel panel = split.Panel1.Controls[0] as OmniSearchPanel;
                        if (panel != null)
                        {
                            win = panel.FindSqlWindow();
                        }
                    }
                }
            }

            return win;
        }

        /// <summary>
        /// Closes a query for a given page.
        /// </summary>
        /// <param name="page">The page to close.</param>
        /// <param name="e">
        /// The form closing event argument. Pass null to omit dialog prompt,
        /// in which case the TabPageinsert/RemoveAt() methods are invoked.
        /// </param>
        /// <param name="discardChanges">
        /// Prevents prompt for save changes.
        /// </param>
        private void CloseQuery(OmniSearchPage page, CancelEventArgs e, bool discardChanges)
        {
            // discardChanges skips the prompt entirely; connections are still closed below.
            if (page.IsModified && !discardChanges)
            {
                // Any result other than Cancel or Yes closes the page without saving.
                switch (OmniSearchDlgSave.Show(this, page, e == null))
                {
                    // if user selects to cancel, indicate and skip disposal
                    case System.Windows.Forms.DialogResult.Cancel:
                        if (e != null)
                        {
                            e.Cancel = true;
                        }
                        return;

                    // save file and then dispose
                    case System.Windows.Forms.DialogResult.Yes:
                        if (page.IsNewQuery)
                        {
                            // prompt for filename before saving
                            string filename = PromptSaveFileDialog(page.ConfigFile);
                            // With no event args a cancelled file prompt has nothing to cancel, so
                            // the page is closed unsaved.
                            if (filename == null)
                            {
                                if (e != null)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                            }
                            else
                            {
                                WriteQuery(page, filename);
                            }
                        }
                        else
                        {
                            WriteQuery(page);
                        }
                        break;
                }
            }

            // close all database connections
            page.CloseAllConnections();
        }

        /// <summary>
        /// Displays a Save Query File Dialog for a query file to save to, returning
        /// null if a file is not chosen.
        /// </summary>
        /// <param name="filename">The filename to default.</param>
        /// <returns>The query file chosen, or null if not selected.</returns>
        private string PromptSaveFileDialog(string filename)
        {
            // task: get saved query directory
            OmniSearch.TaskEventArgs args = new OmniSearch.TaskEventArgs(OmniSearch.Task.GetQueryDirectory);
            // The host fills args.Buffer through TaskRunning. With no handler, Buffer stays null.
            OnTaskRunning(args);

            // store directory name from task buffer
            string initialDirectory = args.Buffer;
            // A default filename with a directory part overrides the host's saved directory.
            // Example: "C:\q\Query1.xml" gives directory "C:\q" and name "Query1.xml"; a bare
            // "Query1.xml" keeps the host's directory. Both slash kinds are accepted.
            if (!string.IsNullOrWhiteSpace(filename))
            {
                char[] slashes = new char[] { '/', '\\' };
                int index = filename.LastIndexOfAny(slashes);
                if (index != -1)
                {
                    initialDirectory = filename.Substring(0, index);
                    filename = filename.Substring(index + 1);
                }
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.AddExtension = true;
            saveFileDialog.DefaultExt = "xml";
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.CheckPathExists = true;
            saveFileDialog.InitialDirectory = initialDirectory;
            saveFileDialog.Title = "Save Query File";
            saveFileDialog.Filter = "Welnetix Query Files (*.xml)|*.xml|All Files (*.*)|*.*";
            saveFileDialog.FileName = filename;
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                filename = saveFileDialog.FileName;

                // task: set querty directory
                args.SetDirectoryName(OmniSearch.Task.SetQueryDirectory, filename);
                // The same args object is reused, now carrying SetQueryDirectory and only the
                // directory of the chosen file.
                OnTaskRunning(args);
            }
            else
            {
                // A cancelled dialog returns null and leaves the host's stored directory
                // unchanged.
                filename = null;
            }

            return filename;
        }

        /// <summary>
        /// Saves the specified query edit page.
        /// </summary>
        /// <param name="page">The current query edit to save.</param>
        /// <param name="prompt">Indicator whether to prompt about query file.</param>
        /// <returns>True if saved; false if the user cancelled.</returns>
        private bool SaveQuery(OmniSearchPage page, bool prompt)
        {
            // Only a cancelled dialog returns false; writing to the existing file counts as saved.
            bool saved = true;

            // determine if query is not yet initialized,
            // prompt user for initial filename
            if (prompt || page.IsNewQuery)
            {
                // A new query has no file yet, so it always goes through the dialog, even when
                // prompt is false.
                string filename = PromptSaveFileDialog(page.ConfigFile);
                if (filename == null)
                {
                    saved = false;
                }
                else
                {
                    WriteQuery(page, filename);
                }
            }
            else
            {
                WriteQuery(page);
            }

            return saved;
        }

        /// <summary>
        /// Writes the specified sql page to disk.
        /// </summary>
        /// <param name="page">The sql page of the query.</param>
        /// <param name="filename">The filename to write to.</param>
        private void WriteQuery(OmniSearchPage page, string filename = null)
        {
            // check for open sql window
            OmniSearchSql win = FindSqlWindow(page);
            // Pushes the SQL window's input into the page so page.Write includes it.
            if (win != null)
            {
                // save input setting to page prior to save
                win.SaveInput();
            }

            page.Write(filename);
            // Raised after every write, whether or not a new filename was given.
            OnTaskRunning(new OmniSearch.TaskEventArgs(OmniSearch.Task.SaveQuery));
        }

        /// <summary>
        /// Initializes a new omni search page to focus as the main form.
        /// </summary>
        /// <param name="page">The page to override as the main omni search window.</param>
        private void SetupSinglePage(OmniSearchPage page)
        {
            // Switches to single-page mode. _currentPage now overrides the tab selection in
            // CurrentPage, and _pageList enumerates only this page.
            _currentPage = page;

            // The control's Text mirrors the page title, and OnTextChanged keeps it in step.
            Text = _currentPage.Text;

            _pageList = new OmniSearch.PageEnumerator(_currentPage);
            Controls.Add(_currentPage);

            // emit empty event
            page.PerformEventCompleted(true);

            // cross wire eventing
            page.UpdateUI +=
                delegate(object s, EventArgs a)
                {
                    OnUpdateUI();
                };
            page.TextChanged += OnTextChanged;
        }

        /// <summary>
        /// Adds a tab page.
        /// </summary>
        /// <param name="page">The omnisearch page.</param>
        private void AddTabPage(OmniSearchPage page)
        {
            if (_tabs == null)
            {
                CreateMainTabs();
            }

            TabPage tab = new TabPage();
            tab.Text = page.Text;
            tab.ToolTipText = page.ToolTipText;
            tab.Controls.Add(page);

            int index;
            // An empty tab control gets the page at index 0 and then a trailing tab from AddNewTab
            // after it.
            if (_tabs.TabPages.Count == 0)
            {
                _tabs.TabPages.Add(tab);
                index = 0;

                AddNewTab();
            }
            else
            {
                // Inserts just before the last tab, which is the trailing tab added by AddNewTab,
                // so that tab stays at the end. Example: tabs [Query1, +] give index 1 and become
                // [Query1, new, +].
                index = _tabs.TabPages.Count - 1;
                _tabs.TabPages.Insert(index, tab);
            }

            // emit empty event
            page.PerformEventCompleted(true);

            // cross wire eventing
            page.UpdateUI +=
                delegate(object s, EventArgs a)
                {
                    OnUpdateUI();
                };
            page.TextChanged += OnTextChanged;

            // Setting SelectedIndex to the value it already has raises no SelectedIndexChanged, so
            // the handler is called directly. This happens when the tab control already reports
            // index 0 after the first page was added.
            if (_tabs.SelectedIndex == index)
            {
                OnPanelTabClicked(_tabs, EventArgs.Empty);
            }
            else
            {
                _tabs.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Initializes the main tabbed panel and attaches the tab control to its container.
        /// </summary>
        private void CreateMainTabs()
        {
            _tabs = new OmniSearchPanel.TabbedPanel(false);
            _tabs.ItemSize = new Size(200, 24);

            _tabs.CloseClick +=
                delegate(object sender, EventArgs e)
                {
                    // The prompt's Cancel (Mono's Escape and title-bar close too) keeps the tab.
                    CloseQuery(new CancelEventArgs(), false);
                };

            // From here on, bulk operations enumerate the live tab list.
            _pageList = new OmniSearch.PageEnumerator(_tabs);
            _tabs.BackColor = SystemColors.Control;
            _tabs.Dock = DockStyle.Fill;
            _tabs.Margin = Padding.Empty;
            _tabs.SelectedIndexChanged += OnPanelTabClicked;
            // Starts empty so the first AddTabPage puts its page at index 0, followed by the
            // trailing tab.
            _tabs.TabPages.Clear();
            Controls.Add(_tabs);
        }

        /// <summary>
        /// Event method raised when the title text is changed in any of the controls, particularly OmniSearchPage.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void OnTextChanged(object sender, EventArgs e)
        {
            if (_currentPage != null)
            {
                Text = _currentPage.Text;
            }
            else
            {
                OmniSearchPage page = CurrentPage;
                // Only the selected tab's header follows its page's title; title changes on other
                // tabs are not copied.
                if (sender == page)
                {
                    _tabs.SelectedTab.Text = page.Text;
                }
            }
        }

        /// <summary>
        /// Event method raised when a tab is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void OnPanelTabClicked(object sender, EventArgs e)
        {
            OmniSearchPage page = CurrentPage;
            if (page == null)
            {
                return;
            }

            page.InitializeCombo();

            // Selecting the trailing "+" tab turns it into a numbered query and appends a fresh
            // trailing tab. Example: with _queryCount at 2 the page becomes Query3.xml. Setting
            // page.Text raises TextChanged, and OnTextChanged copies the title onto the selected
            // tab's header.
            if (page.Text == "+")
            {
                _queryCount++;
                page.Text = string.Format(@"Query{0}.xml", _queryCount);
                AddNewTab();
            }

            page.SetActiveControl();
            OnUpdateUI();
        }

        /// <summary>
        /// Adds a new tab.
        /// </summary>
        private void AddNewTab()
        {
            // Builds the trailing tab. Its page is wired for UI updates and title changes but,
            // unlike AddTabPage, gets no PerformEventCompleted call.
            OmniSearchPage page = new OmniSearchPage();
            page.Initialize(this, _configs);
            page.UpdateUI +=
                delegate(object s, EventArgs a)
                {
                    OnUpdateUI();
                };
            page.TextChanged += OnTextChanged;

            TabPage tab = new TabPage();
            tab.Text = page.Text;
            tab.ToolTipText = page.ToolTipText;
            tab.Controls.Add(page);

            _tabs.TabPages.Add(tab);
        }

        /// <summary>
        /// Submits the UpdateUI event.
        /// </summary>
        private void OnUpdateUI()
        {
            if (UpdateUI != null)
            {
                UpdateUI(this, EventArgs.Empty);
            }
        }

        /// <summary>Creates a new OmniSearch display window implementation.</summary>
        /// <param name="display">The data representing a display object.</param>
        /// <returns>The OmniSearch display implementation.</returns>
        public IOmniSearchDisplay CreateDisplay(displaysTypeDisplay display)
        {
            return new OmniSearchDisplay(display);
        }

        /// <summary>Creates a new OmniSearch panel implementation.</summary>
        /// <param name="panel">The data representing a panel object.</param>
        /// <returns>The OmniSearch panel implementation.</returns>
        public IOmniSearchPanel CreatePanel(panelsTypePanel panel)
        {
            return new OmniSearchPanel(panel);
        }

        /// <summary>Creates a new OmniSearch control implementation.</summary>
        /// <param name="control">The data representing a control object.</param>
        /// <returns>The OmniSearch control implementation.</returns>
        public IOmniSearchControl CreateControl(controlsTypeControl control)
        {
            return new OmniSearchControl(control);
        }

        /// <summary>Creates a new OmniSearch control ID implementation.</summary>
        /// <param name="controlID">The OmniSearch control ID definition loaded from the main config's control tag.</param>
        /// <returns>The OmniSearch control ID implementation.</returns>
        public IOmniSearchControlID CreateControlID(controlIdsType controlID)
        {
            return new OmniSearchControlID(controlID);
        }

        /// <summary>Creates a new OmniSearch search implementation.</summary>
        /// <param name="search">The data representing a search object.</param>
        /// <returns>The OmniSearch search implementation.</returns>
        public IOmniSearchSearch CreateSearch(searchType search)
        {
            return new OmniSearchSearch(search);
        }

        /// <summary>Creates a new OmniSearch criteria tree implementation.</summary>
        /// <param name="criteriaTree">The OmniSearch criteria tree definition loaded from config xml search criteria entry.</param>
        /// <returns>The OmniSearch criteria tree implementation.</returns>
        public IOmniSearchCriteriaTree CreateCriteriaTree(criteriaTreeType criteriaTree)
        {
            return new OmniSearchCriteriaTree(criteriaTree);
        }

        /// <summary>Creates a new OmniSearch progress implementation.</summary>
        /// <param name="progress">The OmniSearch progress definition loaded from config xml progress entry.</param>
        /// <returns>The OmniSearch progress implementation.</returns>
        public IOmniSearchProgress CreateProgress(progressType progress)
        {
            return new OmniSearchProgress(progress);
        }

        /// <summary>Creates a new OmniSearch check box list implementation.</summary>
        /// <param name="checkboxList">The OmniSearch check box list definition loaded from config xml checkbox list entry.</param>
        /// <returns>The OmniSearch check box list implementation.</returns>
        public IOmniSearchCheckBoxList CreateCheckBoxList(checkboxListType checkboxList)
        {
            return new OmniSearchCheckBoxList(checkboxList);
        }

        /// <summary>Creates a new OmniSearch slider implementation.</summary>
        /// <param name="sliderData">The OmniSearch slider definition loaded from slider CONFIG xml slider entry.</param>
        /// <returns>The OmniSearch slider implementation.</returns>
        public IOmniSearchSlider CreateSlider(OmniSearchSliderData sliderData)
        {
            return new OmniSearchSlider(sliderData);
        }

        /// <summary>Creates a new OmniSearch data result implementation.</summary>
        /// <param name="dataResultSet">The OmniSearch data result set loaded from CONFIG XML dataresultset entry.</param>
        /// <returns>The OmniSearch progress implementation.</returns>
        public IOmniSearchDataResult CreateDataResult(dataResultSetType dataResultSet)
        {
            return new OmniSearchDataResultSet(dataResultSet);
        }

        /// <summary>Creates a new OmniSearch Geo check box list implementation.</summary>
        /// <param name="geoCheckboxList">The OmniSearch Geo check box list definition loaded from CONFIG XML Geo Checkboxlist entry.</param>
        /// <returns>The OmniSearch Geo check box list implementation.</returns>
        public IOmniSearchGeoCheckBoxList CreateGeoCheckBoxList(geoCheckboxListType geoCheckboxList)
        {
            return new OmniSearchGeoCheckBoxList(geoCheckboxList);
        }

        /// <summary>Creates a new OmniSearch text box implementation.</summary>
        /// <param name="textBox">The OmniSearch check box list definition loaded from CONFIG XML config entry.</param>
        /// <returns>The OmniSearch check box list implementation.</returns>
        public IOmniSearchTextBox CreateTextBox(textboxType textBox)
        {
            return new OmniSearchTextBox(textBox);
        }

        /// <summary>Creates a new OmniSearch drop down list implementation.</summary>
        /// <param name="dropdownList">The OmniSearch drop down list definition loaded from CONFIG XML config entry.</param>
        /// <returns>The OmniSearch drop down list implementation.</returns>
        public IOmniSearchDropDownList CreateDropDownList(dropdownListType dropdownList)
        {
            return new OmniSearchDropDownList(dropdownList);
        }

        /// <summary>Creates a new OmniSearch trace implementation.</summary>
        /// <param name="trace">The OmniSearch drop trace list definition loaded from CONFIG XML config entry.</param>
        /// <returns>The OmniSearch trace implementation.</returns>
        public IOmniSearchTrace CreateTrace(traceType trace)
        {
            return new OmniSearchTrace(trace);
        }

        /// <summary>Creates a new OmniSearch content implementation.</summary>
        /// <param name="content">The OmniSearch content definition loaded from CONFIG content xml entry.</param>
        /// <returns>The OmniSearch content implementation.</returns>
        public IOmniSearchContent CreateContent(contentType content)
        {
            return new OmniSearchContent(content);
        }

        /// <summary>Creates a new OmniSearch ControlView implementation.</summary>
        /// <param name="controlView">The OmniSearch ControlView definition loaded from CONFIG XML controlView entry.</param>
        /// <returns>The OmniSearch ControlView implementation.</returns>
        public IOmniSearchControlView CreateControlView(controlViewType controlView)
        {
            return new OmniSearchControlView(controlView);
        }

        /// <summary>Creates a new OmniSearch Paging implementation.</summary>
        /// <param name="paging">The OmniSearch Paging definition loaded from CONFIG XML paging entry.</param>
        /// <returns>The OmniSearch Paging implementation.</returns>
        public IOmniSearchPaging CreatePaging(pagingType paging)
        {
            return new OmniSearchPaging(paging);
        }

        /// <summary>Creates a new OmniSearch Tabs implementation.</summary>
        /// <param name="tab">The OmniSearch Tab definition loaded from CONFIG XML paging entry.</param>
        /// <returns>The OmniSearch Tabs implementation.</returns>
        public IOmniSearchTab CreateTab(tabsTypeTab tab)
        {
            return new OmniSearchTab(tab);
        }

        /// <summary>Creates a new OmniSearch ExplainPlan implementation.</summary>
        /// <param name="plan">The OmniSearch Explain Plan loaded from CONFIG XML plan entry.</param>
        /// <returns>The OmniSearch ExplainPlan implementation.</returns>
        public IOmniSearchPlan CreatePlan(planType plan)
        {
            return new OmniSearchExplainPlan(plan);
        }

        /// <summary>Creates a new OmniSearch Sql implementation.</summary>
        /// <param name="sql">The OmniSearch Sql loaded from CONFIG XML Sql entry.</param>
        /// <returns>The OmniSearch ExplainPlan implementation.</returns>
        public IOmniSearchSql CreateSql(sqlType sql)
        {
            return new OmniSearchSql(sql);
        }

        /// <summary>Saves the search configuration xml file.</summary>
        /// <param name="directory">Directory of the xml file.</param>
        /// <param name="xmlFilename">File name of the xml file.</param>
        /// <param name="overwrite">Indicates whether to overwrite the xml file.</param>
        public void SaveSearch(string directory, string xmlFilename, bool overwrite)
        {
            // not implemented
        }

        /// <summary>Loads a search configuration xml file.</summary>
        /// <param name="directory">Directory of the xml file.</param>
        /// <param name="xmlFilename">File name of the xml file.</param>
        /// <param name="readOnly">Read only.</param>
        public void LoadSearch(string directory, string xmlFilename, bool readOnly)
        {
            // not implemented
        }

        /// <summary>Executes the count changed event.</summary>
        public void ExecuteCountChangedEvent()
        {
            // not implemented
        }

        /// <summary>Returns the literal text.</summary>
        /// <param name="obj">The omni search literal implementation.</param>
        /// <returns>The original literal text.</returns>
        public string GetLiteralText(object obj)
        {
            OmniSearchLiteral literal = obj as OmniSearchLiteral;
            // Any object that is not a literal yields an empty string.
            return literal == null ? string.Empty : literal.OriginalText;
        }

        /// <summary>Sets the literal text.</summary>
        /// <param name="obj">The OmniSearch literal implementation.</param>
        /// <param name="text">The text to set.</param>
        public void SetLiteralText(object obj, string text)
        {
            OmniSearchLiteral literal = obj as OmniSearchLiteral;
            if (literal != null)
            {
                literal.Text = text;
            }
        }

        /// <summary>Writes debugging output to a file.</summary>
        /// <param name="filename">Name of file to write to.</param>
        /// <param name="content">The controls that should be written to the file.</param>
        public void WriteDebugOutput(string filename, object content)
        {
            OmniSearchDebug.Write(filename, content as Control);
        }

        /// <summary>Sets the focus.</summary>
        /// <param name="obj">The OmniSearch object that should be focused on.</param>
        public void SetFocus(object obj)
        {
            Control control = obj as Control;
            // A null or non-control argument focuses the current page's active control instead.
            if (control == null)
            {
                OmniSearchPage page = CurrentPage;
                if (page != null)
                {
                    page.SetActiveControl();
                }
            }
            else
            {
                Form.ActiveForm.ActiveControl = control;
            }
        }

        /// <summary>Prerenders the control.</summary>
        public void PreRenderControl()
        {
            // not implemented
        }

        /// <summary>Updates the status bar, naturally invoked from the Sql window.</summary>
        /// <param name="msg">The messge to display in the status bar.</param>
        public void UpdateStatus(string msg)
        {
            // status only updates when status loader is set,
            // this avoids updating the status when tabs are initialized
            if (Status != null && !_skipStatusUpdate)
            {
                Status.SetMessage(msg);
            }
        }

        /// <summary>Checks the status, throwing an exception if user cancelled.</summary>
        public void CheckStatus()
        {
            // Tasks call this to stop once a cancel was requested. Outside a task it never throws.
            if (Status != null && Status.IsCancelled)
            {
                // cancel query
                throw new Exception("User cancelled.");
            }
        }
        #endregion
    }
}

/*
 * Keeps two grids, one of open connections and one of open statements, in step with a data source,
 * refreshing them on a timer and merging new rows into existing ones by ID so rows and selection
 * stay in place. InitializeTask must run first. It stores the grids, combo boxes and data source,
 * wires the grid events (cross-highlighting on selection, paired expand/collapse, shared vertical
 * scrolling, a detail dialog on double-click) and builds the columns. RefreshData fetches tables
 * from the environment file when one was given, else from the connection, merges them with group
 * header rows added, then filters both grids by the chosen port. The _inProgress flag mutes
 * selection and port handlers while code changes the grids or port box, and _inRefresh with
 * _newRefresh folds timer ticks that arrive during a refresh into one more pass.
 */
#region Using Declarations

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Data;

using Welnetix.OmniSearch.Windows;

#endregion

namespace Welnetix.Administrator
{
    internal class WelnetixTaskActivity
        : IDisposable
    {
        #region Declarations and Constants

        /// <summary>
        /// Labels of the group header rows that MergeActivityData inserts. They are placed in
        /// column NAME_INDEX, and IsNoDetail recognises header rows by them.
        /// </summary>
        private const string AVAILABLE_CONNECTIONS = "Available Pool Connections";
        private const string ORPHANED_CONNECTIONS = "Orphaned Connections";

        #endregion
        #region Events

        /// <summary>
        /// Backing delegate for Refresh. It is raised after each timer-driven refresh pass and
        /// after each ToggleDisplay.
        /// </summary>
        private EventHandler _refreshed;
        public event EventHandler Refresh
        {
            // Lock-free subscribe: build the combined list from a snapshot and retry if another
            // thread replaced the field in the meantime, so concurrent subscribers cannot
            // overwrite each other.
            add { EventHandler current; EventHandler updated; do { current = _refreshed; updated = (EventHandler)Delegate.Combine(current, value); } while (current != System.Threading.Interlocked.CompareExchange(ref _refreshed, updated, current)); }
            remove { EventHandler current; EventHandler updated; do { current = _refreshed; updated = (EventHandler)Delegate.Remove(current, value); } while (current != System.Threading.Interlocked.CompareExchange(ref _refreshed, updated, current)); }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Does no setup. InitializeTask must run before RefreshData or any handler, because they
        /// all use the grids, combo boxes and column fields it fills in.
        /// </summary>
        public WelnetixTaskActivity()
            : base()
        {
        }

        #endregion

        #region Task Functions

        /// <summary>
        /// When envFile is not null it is the only data source DisplayData uses; otherwise
        /// odxConnection must be non-null. The columns are built after the handlers are attached,
        /// which works because the handlers read the column fields only when they fire.
        /// </summary>
        public void InitializeTask(
            WelnetixDataGridView dgvConnections, WelnetixDataGridView dgvStatements, 
            ComboBox cbRefresh, ComboBox cbPort,
            WelnetixConnection odxConnection, WelnetixEnvironmentFile envFile)
        {
            _odxConnection = odxConnection;
            _odxEnvironmentFile = envFile;

            _dgvConnections = dgvConnections;
            _dgvStatements = dgvStatements;
            _cbRefreshSpeed = cbRefresh;
            _cbPort = cbPort;

            // wire up events

            _dgvConnections.SelectionChanged += new EventHandler(dgvConnections_SelectionChanged);
            // Expanding a connection row expands or collapses the statement rows whose CID matches
            // that connection's ID.
            _dgvConnections.CellDoubleClick += new DataGridViewCellEventHandler(dgvConnections_CellDoubleClick);
            _dgvConnections.RowExpanded += delegate(object s, WelnetixDataGridView.RowExpandedEventArgs a)
            {
                ToggleDisplay(a.Row, _cidColumn.Index, _dgvStatements, _scidColumn.Index, a.Expanded);
            };
            // The non-public VerticalOffset property is looked up once on the statements grid's
            // runtime type and captured by the handler below. Each vertical scroll of the
            // connections grid copies its offset into the statements grid so the two scroll
            // together. Horizontal scrolls are ignored.
            PropertyInfo stmtOffset = _dgvStatements.GetType().GetProperty("VerticalOffset", BindingFlags.NonPublic | BindingFlags.Instance);
            _dgvConnections.Scroll += new ScrollEventHandler(delegate(object s, ScrollEventArgs a)
            {
                if (a.ScrollOrientation == ScrollOrientation.VerticalScroll)
                {
                    stmtOffset.SetValue(_dgvStatements, _dgvConnections.VerticalScrollingOffset, null);
                }
            });

            _dgvStatements.SelectionChanged += new EventHandler(dgvStatements_SelectionChanged);
            _dgvStatements.CellDoubleClick += new DataGridViewCellEventHandler(dgvStatements_CellDoubleClick);
            _dgvStatements.RowExpanded += delegate(object s, WelnetixDataGridView.RowExpandedEventArgs a)
            {
                ToggleDisplay(a.Row, _scidColumn.Index, _dgvConnections, _cidColumn.Index, a.Expanded);
            };
            // Mirror of the handler above: vertical scrolls of the statements grid move the
            // connections grid.
            PropertyInfo connOffset = _dgvConnections.GetType().GetProperty("VerticalOffset", BindingFlags.NonPublic | BindingFlags.Instance);
            _dgvStatements.Scroll += new ScrollEventHandler(delegate(object s, ScrollEventArgs a)
            {
                if (a.ScrollOrientation == ScrollOrientation.VerticalScroll)
                {
                    connOffset.SetValue(_dgvConnections, _dgvStatements.VerticalScrollingOffset, null);
                }
            });

            // A change of port re-merges the cached tables and re-applies the filter without
            // fetching new data.
            _cbPort.SelectedIndexChanged += new EventHandler(cbPort_SelectedIndexChanged);

            InitializeGridConnections();
            InitializeGridStatements();
        }

        /// <summary>
        /// The first call, and every call until one succeeds, creates the timer if needed and loads
        /// data behind a status dialog. _initialized is set only after that load returns, so a
        /// failed load retries the dialog path next time. Initialize runs only once because it is
        /// guarded by _timer being null. Later calls pass a null dialog. Any exception is shown in
        /// a message box and not rethrown.
        /// </summary>
        public void RefreshData()
        {
            try
            {
                if (_initialized)
                {
                    DisplayData(null);
                }
                else
                {
                    if (_timer == null)
                    {
                        Initialize();
                    }

                    using (WelnetixDialogStatus dlg = new WelnetixDialogStatus())
                    {
                        DisplayData(dlg);
                    }

                    _initialized = true;
                }
            }
            catch (Exception x)
            {
                WelnetixMessageBox.Error(x);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Creates the refresh timer and fills the speed box. A tick that arrives while a pass is
        /// running only sets _newRefresh. The running loop then sees the flag and does one more
        /// pass, so a burst of ticks collapses into a single extra refresh.
        /// </summary>
        private void Initialize()
        {
            _timer = new WelnetixTimer();
            _timer.Timer += delegate(object s, WelnetixTimer.TimerEventArgs a)
                {
                    if (_inRefresh)
                    {
                        _newRefresh = true;
                        return;
                    }

                    // Refreshing is skipped while the connections grid cannot take focus, for
                    // example while the window is hidden or disabled, or while the grid is on no
                    // window (Mono's CanFocus stays true for a page taken out of its tab).
                    if (!_dgvConnections.CanFocus || _dgvConnections.FindForm() == null)
                    {
                        return;
                    }

                    try
                    {
                        // Setting the flag here makes the loop run at least once.
                        _inRefresh = true;
                        _newRefresh = true;
                        while (_newRefresh)
                        {
                            // The flag is cleared before the fetch, so a tick during RefreshData
                            // schedules exactly one further pass.
                            _newRefresh = false;

                            RefreshData();

                            if (_refreshed != null) { _refreshed(this, EventArgs.Empty); }
                        }
                    }
                    finally
                    {
                        // Because this reset is in a finally block, an exception from a Refresh
                        // subscriber cannot leave _inRefresh stuck true and every later tick
                        // ignored.
                        _inRefresh = false;
                    }
                };

            // The item order is significant: indexes 0 to 3 match the switch below, and the
            // double-click handlers treat index 3 as paused.
            _cbRefreshSpeed.Items.Add("Fast speed");
            _cbRefreshSpeed.Items.Add("Normal speed");
            _cbRefreshSpeed.Items.Add("Slow speed");
            _cbRefreshSpeed.Items.Add("Paused");
            _cbRefreshSpeed.SelectedIndexChanged += delegate(object s, EventArgs a)
                {
                    switch (_cbRefreshSpeed.SelectedIndex)
                    {
                        case 0:
                            _timer.Interval = (int)RefreshInterval.HIGH;
                            break;

                        case 1:
                            _timer.Interval = (int)RefreshInterval.NORMAL;
                            break;

                        case 2:
                            _timer.Interval = (int)RefreshInterval.LOW;
                            break;

                        case 3:
                            // Pausing only stops the timer. Picking a speed afterwards sets
                            // Interval, and any restart depends on WelnetixTimer.
                            _timer.Stop();
                            break;

                        default:
                            break;
                    }
                };
            // Setting the index fires the handler above, so the timer starts with Interval set to
            // NORMAL (5).
            _cbRefreshSpeed.SelectedIndex = 1;
        }

        /// <summary>
        /// dlg is null on the later, silent refreshes. The fetched tables are cached only after the
        /// merge returns, so the port filter can re-merge without fetching. If the merge throws,
        /// the older tables stay cached.
        /// </summary>
        private void DisplayData(WelnetixDialogStatus dlg)
        {
            DataTable tblConnections = null;
            DataTable tblStatements = null;
            if (_odxEnvironmentFile != null)
            {
                tblConnections = _odxEnvironmentFile.GetOpenConnections(dlg);
                tblStatements = _odxEnvironmentFile.GetOpenStatements(dlg);
            }
            else
            {
                tblConnections = _odxConnection.GetOpenConnections(dlg, 0);
                tblStatements = _odxConnection.GetOpenStatements(dlg, 0);
            }

            DisplayData(tblConnections, tblStatements);
            _tblConnections = tblConnections;
            _tblStatements = tblStatements;
        }

        #endregion

        #region Connections Functions

        /// <summary>
        /// Column positions must line up with the columns of the source tables. MergeActivityData
        /// reads source cells by grid column index, for example
        /// sourceTable.Rows[i][_cidColumn.Index], and copies each ItemArray by position. The tree
        /// column takes index 0.
        /// </summary>
        private void InitializeGridConnections()
        {
            _dgvConnections.SuspendLayout();

            _dgvConnections.AddTreeColumn();
            // Column 1 (NAME_INDEX) also holds the header labels, because header rows are inserted
            // as { 1, label }.
            _dgvConnections.AddColumn("Environment", "Environment File", 0, DataGridViewContentAlignment.NotSet).AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _transportColumn = _dgvConnections.AddColumn("Transport", "Transport", 80, DataGridViewContentAlignment.NotSet);
            _dgvConnections.AddNumericColumn("PID", "PID", 0x5a, DataGridViewContentAlignment.MiddleRight, true).AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _dgvConnections.AddNumericColumn("CPID", "Client PID", 0x5a, DataGridViewContentAlignment.MiddleRight, true).AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _dgvConnections.AddColumn("Client", "Client", 120, DataGridViewContentAlignment.NotSet).AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _portColumn = _dgvConnections.AddNumericColumn("Port", "Port", 0x50, DataGridViewContentAlignment.MiddleRight, true);
            _portColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _dgvConnections.AddDateColumn("Connected", "Connected", false).AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            // The hidden ID and client-ID columns are the merge key and grouping key. A connection
            // whose CCID is 0 starts a group, and one with a nonzero CCID belongs under the
            // connection with that ID.
            _cidColumn = _dgvConnections.AddNumericColumn("ID", "ID", 0x50, DataGridViewContentAlignment.MiddleRight, false);
            _cidColumn.Visible = false;
            _ccidColumn = _dgvConnections.AddNumericColumn("CCID", "Client CID", 0x50, DataGridViewContentAlignment.MiddleRight, false);
            _ccidColumn.Visible = false;

            _dgvConnections.ResumeLayout();
        }

        #endregion

        #region Statements Functions

        /// <summary>
        /// Statement rows have the same layout rules as the connection rows. Their hidden CID
        /// column holds the owning connection's ID. It is the key used to merge statements and to
        /// link them to connections in highlighting, toggling and port filtering.
        /// </summary>
        private void InitializeGridStatements()
        {
            _dgvStatements.SuspendLayout();

            _dgvStatements.AddTreeColumn();
            _dgvStatements.AddColumn("Environment", "Environment File", 0, DataGridViewContentAlignment.NotSet);
            _dgvStatements.AddColumn("Statement", "Statement", 0, DataGridViewContentAlignment.NotSet);
            _dgvStatements.AddNumericColumn("Rows", "Rows", 100, DataGridViewContentAlignment.MiddleRight, false)
                .AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _dgvStatements.AddColumn("Elapsed", "Elapsed", 100, DataGridViewContentAlignment.MiddleRight)
                .AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _dgvStatements.AddColumn("Status", "Status", 0, DataGridViewContentAlignment.NotSet)
                .AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _sidColumn = _dgvStatements.AddColumn("ID", "ID", 0, DataGridViewContentAlignment.NotSet);
            _sidColumn.Visible = false;
            _scidColumn = _dgvStatements.AddColumn("CID", "CID", 0, DataGridViewContentAlignment.NotSet);
            _scidColumn.Visible = false;
            _sccidColumn = _dgvStatements.AddColumn("CCID", "Client CID", 0x50, DataGridViewContentAlignment.NotSet);
            _sccidColumn.Visible = false;

            _dgvStatements.ResumeLayout();
        }

        #endregion

        #region Merging Functions

        /// <summary>
        /// Layout is resumed in finally, so both grids redraw even if a merge throws. FilterPort
        /// runs after both merges because the merge brings back rows that an earlier filter
        /// removed.
        /// </summary>
        private void DisplayData(DataTable tblConnections, DataTable tblStatements)
        {
            try
            {
                _dgvConnections.SuspendLayout();
                _dgvStatements.SuspendLayout();

                // we assume that at most one grid has been clicked
                if (_dgvStatements.CurrentCell != null)
                {
                    // statements are being double-clicked, merge connections first so the selection remains unchanged
                    MergeActivityData(tblConnections, _dgvConnections, _cidColumn, _ccidColumn, _transportColumn);
                    MergeActivityData(tblStatements, _dgvStatements, _scidColumn, _sccidColumn, null);
                }
                else
                {
                    // merge statements first so the selection remains unchanged
                    MergeActivityData(tblStatements, _dgvStatements, _scidColumn, _sccidColumn, null);
                    MergeActivityData(tblConnections, _dgvConnections, _cidColumn, _ccidColumn, _transportColumn);
                }

                FilterPort();
            }
            finally
            {
                _dgvStatements.ResumeLayout();
                _dgvConnections.ResumeLayout();
            }
        }

        /// <summary>
        /// Reads the chosen port, then rebuilds the port list from the distinct nonzero ports still
        /// in the grid. When a port is chosen, each connection row on another port is queued for
        /// removal with its parent row, and so is each statement row (with its parent) whose CID
        /// equals that connection's ID. For example, with port 5000 chosen, a row on port 6000 and
        /// its statements go. Rows are removed only after the loops, because removing during a
        /// foreach over Rows would break the enumeration.
        /// </summary>
        private void FilterPort()
        {
            List<DataGridViewRow> removeThese = new List<DataGridViewRow>();
            List<DataGridViewRow> removeThoseOnes = new List<DataGridViewRow>();

            int port = 0;
            // No selection or "All" gives port 0, which means no filtering.
            if ((_cbPort.SelectedItem != null) && (_cbPort.Text != "All"))
            {
                port = Int32.Parse(_cbPort.Text);
            }

            _cbPort.Items.Clear();
            _cbPort.Items.Add("All");

            foreach (DataGridViewRow connRow in _dgvConnections.Rows)
            {
                int connPort = _dgvConnections.GetIntegerValue(_portColumn.Index, connRow.Index);
                // Ports are stored as boxed ints, so Contains compares by value and each port
                // appears once.
                if (connPort != 0 && !_cbPort.Items.Contains(connPort))
                {
                    _cbPort.Items.Add(connPort);
                }
                if (port != 0 && connPort != port)
                {
                    // Rows without a port that are tree parents or children are kept unless they
                    // are queued as some removed row's parent.
                    if ((connPort == 0) && (_dgvConnections.GetRowTreeNodeType(connRow) != WelnetixDataGridView.RowTreeNodeType.SINGLE))
                    {
                        continue;
                    }

                    DataGridViewRow parentRow = _dgvConnections.FindParentRow(connRow);
                    if (parentRow != null)
                    {
                        if (!removeThese.Contains(parentRow)) { removeThese.Add(parentRow); }
                    }
                    // When FindParentRow returns the row itself, it has already been queued above,
                    // so it is not added twice.
                    if (parentRow != connRow)
                    {
                        removeThese.Add(connRow);
                    }

                    int conn_id = _dgvConnections.GetIntegerValue(_cidColumn.Index, connRow.Index);
                    foreach (DataGridViewRow stmtRow in _dgvStatements.Rows)
                    {
                        int stmt_conn_id = _dgvStatements.GetIntegerValue(_scidColumn.Index, stmtRow.Index);
                        if (conn_id == stmt_conn_id)
                        {
                            parentRow = _dgvStatements.FindParentRow(stmtRow);
                            if (parentRow != null)
                            {
                                if (!removeThoseOnes.Contains(parentRow)) { removeThoseOnes.Add(parentRow); }
                            }
                            if (parentRow != stmtRow)
                            {
                                removeThoseOnes.Add(stmtRow);
                            }
                        }
                    }
                }
            }

            foreach (DataGridViewRow row in removeThese)
            {
                _dgvConnections.Rows.Remove(row);
            }

            foreach (DataGridViewRow row in removeThoseOnes)
            {
                _dgvStatements.Rows.Remove(row);
            }

            try
            {
                // Marks the change as internal so cbPort_SelectedIndexChanged does not re-merge in
                // response to this selection.
                _inProgress = true;

                // If the chosen port no longer exists after the refresh, the box falls back to
                // "All".
                if ((port == 0) || !_cbPort.Items.Contains(port))
                {
                    _cbPort.SelectedIndex = 0;
                }
                else
                {
                    _cbPort.SelectedItem = port;
                }
            }
            finally
            {
                _inProgress = false;
            }
        }

        /// <summary>
        /// Two-pointer merge that needs the source rows and the grid rows sorted by ascending key.
        /// Equal keys update the grid row in place, a smaller grid key is deleted, and a larger one
        /// gets the source row inserted before it. For example, grid 1,3,4 and source 1,2,4 give: 1
        /// updated, 2 inserted, 3 removed, 4 updated. sId -1 marks an exhausted source, so keys are
        /// taken never to be -1. An empty or null source clears the grid.
        /// </summary>
        private void MergeActivityData(DataTable sourceTable, WelnetixDataGridView dgvTarget, DataGridViewColumn cidColumn, DataGridViewColumn ccidColumn, DataGridViewColumn transportColumn)
        {
            if ((sourceTable == null) || (sourceTable.Rows.Count == 0))
            {
                dgvTarget.Rows.Clear();
                return;
            }

            try
            {
                // no UI changes until end of loop
                _inProgress = true;

                // pid is the grouping state: -1 after the pool header was added, -2 after the
                // orphan header, otherwise the key of the latest top-level (CCID 0) source row.
                int sArrayIndex = 0;
                int sId = (int)sourceTable.Rows[sArrayIndex][cidColumn.Index];
                int pid = 0;
                for (int gIndex = 0; gIndex < dgvTarget.Rows.Count; gIndex++)
                {
                    int gId = dgvTarget.GetIntegerValue(cidColumn.Index, gIndex);
                    // Only the connections grid passes a transport column, so pool headers never
                    // appear among statements. The header is inserted once, before the first pool
                    // row, and gIndex steps past it so the same grid row is compared next.
                    if (sId != -1 && transportColumn != null && IsPoolConnection(sourceTable, sArrayIndex, transportColumn))
                    {
                        if (pid != -1)
                        {
                            dgvTarget.Rows.Insert(gIndex, new object[] { 1, WelnetixTaskActivity.AVAILABLE_CONNECTIONS });
                            gIndex++;

                            pid = -1;
                        }
                    }
                    else
                    {
                        int gpId = dgvTarget.GetIntegerValue(ccidColumn.Index, gIndex);
                        // Rows whose key and CCID both read 0, such as headers from the previous
                        // pass, are dropped here. Headers are rebuilt on each pass by the pid
                        // logic.
                        if ((gpId == 0) && (gId == 0))
                        {
                            dgvTarget.Rows.RemoveAt(gIndex);
                            gIndex--;

                            continue;
                        }

                        if (gpId == 0)
                        {
                            if (sId != -1)
                            {
                                pid = (int)sourceTable.Rows[sArrayIndex][cidColumn.Index];
                            }
                        }
                        else if (pid != gpId && pid != -2)
                        {
                            dgvTarget.Rows.Insert(gIndex, new object[] { 1, WelnetixTaskActivity.ORPHANED_CONNECTIONS });
                            gIndex++;

                            pid = -2;
                        }
                    }
                    if (sId == gId)
                    {
                        // row already exists
                        dgvTarget.ReplaceValues(dgvTarget.Rows[gIndex], sourceTable.Rows[sArrayIndex].ItemArray, dgvTarget.Columns.Count);

                        sArrayIndex++;
                        // Once the last source row is consumed, sId becomes -1, and each remaining
                        // grid row then falls into the removal branch.
                        sId = sArrayIndex == sourceTable.Rows.Count ? -1 : (int)sourceTable.Rows[sArrayIndex][cidColumn.Index];
                    }
                    else if (sId == -1 || gId < sId)
                    {
                        // dgvTarget has extra rows
                        dgvTarget.Rows.RemoveAt(gIndex);
                        gIndex--;
                    }
                    else
                    {
                        // row hasn't been added yet for sTable
                        dgvTarget.InsertRow(gIndex, sourceTable.Rows[sArrayIndex].ItemArray, dgvTarget.Columns.Count);

                        sArrayIndex++;
                        sId = sArrayIndex == sourceTable.Rows.Count ? -1 : (int)sourceTable.Rows[sArrayIndex][cidColumn.Index];
                    }
                }
                // any extra statements rows
                for (; sArrayIndex < sourceTable.Rows.Count; sArrayIndex++)
                {
                    if (transportColumn != null && IsPoolConnection(sourceTable, sArrayIndex, transportColumn))
                    {
                        if (pid != -1)
                        {
                            dgvTarget.Rows.Add(new object[] { 1, WelnetixTaskActivity.AVAILABLE_CONNECTIONS });
                            pid = -1;
                        }
                    }
                    else
                    {
                        int spId = (int)sourceTable.Rows[sArrayIndex][ccidColumn.Index];
                        if (spId == 0)
                        {
                            pid = (int)sourceTable.Rows[sArrayIndex][cidColumn.Index];
                        }
                        else if (pid != spId && pid != -2)
                        {
                            dgvTarget.Rows.Add(new object[] { 1, WelnetixTaskActivity.ORPHANED_CONNECTIONS });
                            pid = -2;
                        }
                    }
                    dgvTarget.AddRow(sourceTable.Rows[sArrayIndex].ItemArray, dgvTarget.Columns.Count);
                }
            }
            finally
            {
                _inProgress = false;
            }
        }

        /// <summary>
        /// True when the transport cell, trimmed, equals "POOL" exactly; the comparison is
        /// case-sensitive.
        /// </summary>
        private bool IsPoolConnection(DataTable sourceTable, int sIndex, DataGridViewColumn transportColumn)
        {
            return sourceTable.Rows[sIndex][transportColumn.Index] != null && ((string)sourceTable.Rows[sIndex][transportColumn.Index]).Trim() == "POOL";
        }

        #endregion

        #region Hilit and Toggle Display

        /// <summary>
        /// A null row expands or collapses every row of the target grid. Otherwise the first target
        /// row whose key equals the source row's key is toggled, and the search stops there. For
        /// example, expanding connection 7 toggles the first statement row with CID 7. Refresh is
        /// raised afterwards in both cases.
        /// </summary>
        private void ToggleDisplay(DataGridViewRow sourceRow, int sourceIndex, WelnetixDataGridView dgvTarget, int targetIndex, bool expanded)
        {
            if (sourceRow == null)
            {
                dgvTarget.ExpandAllRows(expanded);
            }
            else
            {
                int sourceId = ((WelnetixDataGridView)sourceRow.DataGridView).GetIntegerValue(sourceIndex, sourceRow.Index);
                foreach (DataGridViewRow row in dgvTarget.Rows)
                {
                    if (dgvTarget.GetIntegerValue(targetIndex, row.Index) == sourceId)
                    {
                        WelnetixDataGridView.RowExpandedEventArgs eventArgs = new WelnetixDataGridView.RowExpandedEventArgs();
                        eventArgs.Expanded = expanded;
                        eventArgs.Row = row;
                        dgvTarget.ExpandRows(eventArgs);
                        break;
                    }
                }
            }

            if (_refreshed != null) { _refreshed(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Highlights the first selected source row and every target row with the same key. Rows
        /// with an empty key cell, such as headers, are skipped. Clearing the target selection
        /// fires the target's SelectionChanged, which the caller's _inProgress flag mutes so the
        /// highlighting does not bounce back.
        /// </summary>
        private void HilitRows(WelnetixDataGridView source, int sourceIndex, WelnetixDataGridView target, int targetIndex)
        {
            source.ClearHighlightRows();
            target.ClearHighlightRows();
            target.ClearSelection();

            if (source.SelectedRows.Count == 0)
            {
                return;
            }
            
            DataGridViewRow sourceRow = source.SelectedRows[0];
            source.HighlightRow(sourceRow);
            int sourceId = ((WelnetixDataGridView)sourceRow.DataGridView).GetIntegerValue(sourceIndex, sourceRow.Index);
            foreach (DataGridViewRow row in target.Rows)
            {
                if (row.Cells[targetIndex].Value != null)
                {
                    int targetId = target.GetIntegerValue(targetIndex, row.Index);
                    if (sourceId == targetId)
                    {
                        target.HighlightRow(row);
                    }
                }
            }
        }

        /// <summary>
        /// Header rows carry no detail data, so double-clicking them is ignored instead of reported
        /// as an error.
        /// </summary>
        private bool IsNoDetail(DataGridViewRow row)
        {
            return (string)row.Cells[NAME_INDEX].Value == AVAILABLE_CONNECTIONS ||
                (string)row.Cells[NAME_INDEX].Value == ORPHANED_CONNECTIONS;
        }

        #endregion

        #region Event Handlers

        private void dgvConnections_SelectionChanged(object sender, EventArgs e)
		{
			// _inProgress mutes this handler during merges, port updates and the other grid's
			// highlighting.
			if (!_inProgress)
			{
				try
				{
					_inProgress = true;

					HilitRows(_dgvConnections, _cidColumn.Index, _dgvStatements, _scidColumn.Index);
				}
				finally
				{
					_inProgress = false;
				}
			}
		}

        private void dgvStatements_SelectionChanged(object sender, EventArgs e)
		{
			if (!_inProgress)
			{
				try
				{
					_inProgress = true;

					HilitRows(_dgvStatements, _scidColumn.Index, _dgvConnections, _cidColumn.Index);
				}
				finally
				{
					_inProgress = false;
				}
			}
		}

        private void dgvConnections_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header-row clicks (RowIndex below 0) are ignored. The row's Tag is expected to hold
            // its data array.
            if (e.RowIndex < 0)
            {
                return;
            }
            object[] connData = (object[])_dgvConnections.Rows[e.RowIndex].Tag;
            if (connData == null || connData.Length == 0)
            {
                if (!IsNoDetail(_dgvConnections.Rows[e.RowIndex]))
                {
                    WelnetixMessageBox.Error("Internal error (null connection data)");
                }
                return;
            }

            try
            {
                // Don't let normal update confuse dialog with data while it is open
                _timer.Stop();

                WelnetixPageActivityDetail dlg = new WelnetixPageActivityDetail();
                // The dialog's Closing handler checks the speed box again at close time, so a
                // pause chosen while the dialog is open is respected.
                dlg.Closing += delegate(object s, System.ComponentModel.CancelEventArgs a)
                {
                    // Restart normal update, unless paused
                    if (_cbRefreshSpeed.SelectedIndex != 3)
                    {
                        _timer.Start();
                    }
                };
                dlg.InitializePage(connData, null);
                dlg.Show(_dgvConnections[e.ColumnIndex, e.RowIndex]);
            }
            catch (Exception x)
            {
                WelnetixMessageBox.Error(x);
            }
        }

        private void dgvStatements_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            // A statement detail needs its owning connection's data too. It is found by matching
            // the connection's CONN_ID with the statement's STMT_CONNID, and the first match wins.
            // A connection removed by the port filter cannot be found.
            object[] stmtData = (object[])_dgvStatements.Rows[e.RowIndex].Tag;
            if (stmtData == null || stmtData.Length == 0)
            {
                if (!IsNoDetail(_dgvStatements.Rows[e.RowIndex]))
                {
                    WelnetixMessageBox.Error("Internal error (null statement data)");
                }
                return;
            }

            object[] connData = null;
            foreach (DataGridViewRow row in _dgvConnections.Rows)
            {
                object[] obj = (object[])row.Tag;
                if (obj != null && obj.Length > 0)
                {
                    if ((int)obj[WelnetixConnection.CONN_ID] == (int)stmtData[WelnetixConnection.STMT_CONNID])
                    {
                        connData = row.Tag as object[];
                        break;
                    }
                }
            }
            if (connData == null)
            {
                WelnetixMessageBox.Error("Internal error (null connection data)");
                return;
            }

            try
            {
                // Don't let normal update confuse dialog with data while it is open
                _timer.Stop();

                WelnetixPageActivityDetail dlg = new WelnetixPageActivityDetail();
                dlg.Closing += delegate(object s, System.ComponentModel.CancelEventArgs a)
                {
                    // Restart normal update, unless paused
                    if (_cbRefreshSpeed.SelectedIndex != 3)
                    {
                        _timer.Start();
                    }
                };
                dlg.InitializePage(connData, stmtData);
                dlg.Show(_dgvStatements[e.ColumnIndex, e.RowIndex]);
            }
            catch (Exception x)
            {
                WelnetixMessageBox.Error(x);
            }
        }

        /// <summary>
        /// Ignored while FilterPort sets the selection itself. _inRefresh is held during the
        /// re-merge, so a timer tick arriving then is skipped instead of fetching during the merge.
        /// </summary>
        private void cbPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_inProgress)
            {
                try
                {
                    _inRefresh = true;
                    
                    DisplayData(_tblConnections, _tblStatements);
                }
                finally
                {
                    _inRefresh = false;
                }
            }
        }
        #endregion

        #region Properties

        #endregion

        #region Data Members

        /// <summary>
        /// Speed box indexes 0, 1 and 2 map to HIGH, NORMAL and LOW in Initialize.
        /// </summary>
        public enum RefreshInterval
        {
            /// <summary>
            /// The values are passed straight to the timer's Interval. Their units depend on
            /// WelnetixTimer.
            /// </summary>
            HIGH = 2,
            NORMAL = 5,
            LOW = 10
        };

        private WelnetixDataGridView _dgvConnections;
        private WelnetixDataGridView _dgvStatements;
        private ComboBox _cbRefreshSpeed;
        private ComboBox _cbPort;

        private DataGridViewColumn _transportColumn;
        private DataGridViewColumn _portColumn;

        private DataGridViewColumn _cidColumn;
        private DataGridViewColumn _ccidColumn;
        private DataGridViewColumn _sidColumn;
        /// <summary>
        /// Key linking statements to connections: the statements merge, highlighting, toggling and
        /// port filtering all compare it with _cidColumn.
        /// </summary>
        private DataGridViewColumn _scidColumn;
        private DataGridViewColumn _sccidColumn;

        private WelnetixTimer _timer;
        /// <summary>
        /// Stays false until a full load has returned; it chooses between the dialog path and the
        /// silent path in RefreshData.
        /// </summary>
        private bool _initialized = false;
        /// <summary>
        /// Set while code itself changes the grids or the port box, so the selection and port
        /// handlers do nothing.
        /// </summary>
        private bool _inProgress = false;
        private bool _disposed = false;

        /// <summary>
        /// Volatile so each read sees the latest write, whatever thread the timer handler runs on.
        /// </summary>
        private volatile bool _inRefresh = false;
        private volatile bool _newRefresh = false;

        private WelnetixConnection _odxConnection;
        private WelnetixEnvironmentFile _odxEnvironmentFile;

        /// <summary>
        /// Last fetched tables, reused when only the port filter changes.
        /// </summary>
        private DataTable _tblConnections;
        private DataTable _tblStatements;

        /// <summary>
        /// Grid column that holds the environment name, or the label in header rows.
        /// </summary>
        private static int NAME_INDEX = 1;

        #endregion

        #region IDisposable interface

        /// <summary>
        /// Releases only the timer. The _disposed flag makes repeated calls harmless.
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                }
                _disposed = true;
            }
        }

        #endregion
    }
}

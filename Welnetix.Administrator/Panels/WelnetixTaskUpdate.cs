/*
 * Runs an update command on a worker thread while a second thread polls task-status queries and
 * copies the progress into a grid of table rows, plus optional node and database rows that sit in
 * other grids. Execute resets each row's state, builds the command text from the user's node,
 * database and table selection, then starts the timer, the execute thread and the display thread.
 * The execute thread publishes its connection ID, runs the command and sets _updateDone. The
 * display thread finds the task ID from that connection ID and polls with a back-off, running grid
 * changes on the UI thread through Invoke. Both threads and the timer handler share the volatile
 * flags at the end of the class; CleanUp runs last on the UI thread to settle the rows and raise
 * Completed.
 */
using System;
using System.Data.Odbc;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Welnetix.Metadata;

namespace Welnetix.Administrator.Panels
{
	/// <summary>
	/// Disposable because it owns the WelnetixTimer; the two threads are not stopped by Dispose.
	/// </summary>
	public class WelnetixTaskUpdate: IDisposable
	{
		/// <summary>
		/// Looks in both the current and the past task tables, so a task that already finished
		/// before the first poll is still found. {0} is the connection ID from
		/// DoWork_ExecuteUpdate; CheckTaskID reads only column 0 of the first row.
		/// </summary>
		const string _sqlTaskID              = @"select $TASKID
                                                  from $CURRENT_TASKS
                                                 where $CONNECTIONID = {0}
                                                 union all
                                                select $TASKID
                                                  from $PAST_TASKS
                                                 where $CONNECTIONID = {0}";
		/// <summary>
		/// Used by DisplayNodeProgress with {0} as the task ID. That method reads column 1
		/// ($OBJECT) as the node name and column 2 as the start time.
		/// </summary>
		const string _sqlTaskStatus1         = @"select $STATE,
                                                        $OBJECT,
                                                        $START_TIME,
                                                        $ROWS_PROCESSED,
                                                        $KEYWORDS_PROCESSED,
                                                        $ELAPSED 
                                                   from $CURRENT_TASK_DETAILS
                                                  where $TASKID = {0}
                                                  union all
                                                 select $STATE,
                                                        $OBJECT,
                                                        $START_TIME,
                                                        $ROWS_PROCESSED,
                                                        $KEYWORDS_PROCESSED,
                                                        $ELAPSED 
                                                   from $PAST_TASK_DETAILS
                                                  where $TASKID = {0}";
		/// <summary>
		/// Columns 0 to 6 (state, node, object, start time, rows, keywords, elapsed) are read by
		/// index in UpdateStatus, so their order must not change. {0} is the connection ID, {1} the
		/// task ID and {2} the task text inside quotes. A detail row is included when its task's
		/// connection has $CLIENT_CONNECTIONID equal to {0}, or when it belongs to the task itself.
		/// </summary>
		const string _sqlTaskStatus2         = @"select T1.$STATE,
                                                        T3.$NODE, 
                                                        T1.$OBJECT,
                                                        T1.$START_TIME,
                                                        T1.$ROWS_PROCESSED,
                                                        T1.$KEYWORDS_PROCESSED,
                                                        T1.$ELAPSED 
                                                   from $CURRENT_TASK_DETAILS T1
                                                   join $CURRENT_TASKS T2
                                                     on T1.$TASKID = T2.$TASKID
                                                   join $CURRENT_CONNECTIONS T3
                                                     on T2.$CONNECTIONID = T3.$CONNECTIONID
                                                  where (T3.$CLIENT_CONNECTIONID = {0}
                                                     or T1.$TASKID = {1})
                                                    and T2.$TASK_TYPE = '{2}'
                                                  union all
                                                 select T1.$STATE,
                                                        T3.$NODE, 
                                                        T1.$OBJECT,
                                                        T1.$START_TIME,
                                                        T1.$ROWS_PROCESSED,
                                                        T1.$KEYWORDS_PROCESSED,
                                                        T1.$ELAPSED 
                                                   from $PAST_TASK_DETAILS T1
                                                   join $PAST_TASKS T2
                                                     on T1.$TASKID = T2.$TASKID
                                                   join $PAST_CONNECTIONS T3
                                                     on T2.$CONNECTIONID = T3.$CONNECTIONID
                                                  where (T3.$CLIENT_CONNECTIONID = {0}
                                                     or T1.$TASKID = {1})
                                                    and T2.$TASK_TYPE = '{2}'";
		/// <summary>
		/// Past tables only, for Refresh to reload a finished task. {0} is the task ID and is used
		/// twice, {1} is the task text. The column layout is the same as in _sqlTaskStatus2.
		/// </summary>
		const string _sqlTaskStatus3         = @"select T1.$STATE,
                                                        T3.$NODE, 
                                                        T1.$OBJECT,
                                                        T1.$START_TIME,
                                                        T1.$ROWS_PROCESSED,
                                                        T1.$KEYWORDS_PROCESSED,
                                                        T1.$ELAPSED 
                                                   from $PAST_TASK_DETAILS T1
                                                   join $PAST_TASKS T2
                                                     on T1.$TASKID = T2.$TASKID
                                                   join $PAST_CONNECTIONS T3
                                                     on T2.$CONNECTIONID = T3.$CONNECTIONID
                                                  where (T3.$CLIENT_CONNECTIONID IN
                                                          (select $CONNECTIONID 
                                                             from $PAST_TASKS 
                                                            where $TASKID = {0}) 
                                                     or T1.$TASKID = {0})
                                                    and T2.$TASK_TYPE = '{1}'";
        /// <summary>
        /// These exact texts are compared later: STATUS_UPDATED decides whether a row gets the
        /// check image, so changing one text changes that logic.
        /// </summary>
        const string STATUS_PENDING = "Pending...";
        const string STATUS_UPDATING = "Updating...";
        const string STATUS_UPDATED = "Updated";

        /// <summary>
        /// Raised through OnCompletedTask, either when Execute stops before starting any thread or
        /// at the end of CleanUp on the UI thread.
        /// </summary>
        public event EventHandler Completed;

		/// <summary>
		/// Column indexes are looked up by name once. The grid must have columns named Name,
		/// Progress, Status, Date, Rows, Keywords and Elapsed, because the Columns indexer returns
		/// null for a missing name and .Index then throws. Passing elapsed makes each timer tick
		/// show the total time on that button instead of per-row times.
		/// </summary>
		internal WelnetixTaskUpdate(WelnetixEnvironmentFile envFile, AutoSortDataGridView tables, Label status = null, Button elapsed = null)
		{
            Method.Trace("WelnetixTaskUpdate");
            _odxEnvironmentFile = envFile;
			_tables = tables;
			_status = status;
			_elapsed = elapsed;
			_nameIndex = tables.Columns["Name"].Index;
			_progressIndex = tables.Columns["Progress"].Index;
			_statusIndex = tables.Columns["Status"].Index;
			_dateIndex = tables.Columns["Date"].Index;
			_rowsIndex = tables.Columns["Rows"].Index;
			_keywordsIndex = tables.Columns["Keywords"].Index;
			_elapsedIndex = tables.Columns["Elapsed"].Index;
			_timer = new WelnetixTimer();	
			// Each tick sets _refresh, which the wait loop in DoWork_UpdateDisplay counts to pace
			// its polls. The handler reads _updateInfo, so Execute assigns it before starting the
			// timer.
			_timer.Timer += (s, e) =>
			{
				_refresh = true;
				if (_elapsed != null)
				{
					_elapsed.Text = e.Time;
					return;
				}
				foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
				{
					// A start of DateTime.MinValue means the row has not begun, and done rows keep
					// their final time, so only running node and database rows tick.
					if (infoNode.row != null && !infoNode.done && infoNode.start != DateTime.MinValue)
					{
						infoNode.row.Cells[_elapsedIndex].Value = Method.FormatTime(DateTime.Now - infoNode.start);
					}
					foreach (WelnetixUpdateInfoDatabase infoDatabase in infoNode.databases)
					{
						if (infoDatabase.row != null && !infoDatabase.done && infoDatabase.start != DateTime.MinValue)
						{
							infoDatabase.row.Cells[_elapsedIndex].Value = Method.FormatTime(DateTime.Now - infoDatabase.start);
						}
					}
				}
			};
		}

		/// <summary>
		/// The order matters. The per-row state is reset first, then the selection is checked and
		/// the command is built, and only then do the threads start, because DoWork_ExecuteUpdate
		/// reads _updateInfo.command. On either early return no thread or timer is started, and
		/// Completed is raised at once.
		/// </summary>
		public void Execute(WelnetixUpdateInfo updateInfo)
		{
            Method.Trace("Execute");
			_updateInfo = updateInfo;
			ClearCurrentData(false);
			// taskID 0 is what CheckTaskID waits to see replaced. time null lets
			// DisplayProgress(table) capture the first table's date again.
			_updateInfo.command = null;
			_updateInfo.taskID = 0;
			_updateInfo.time = null;
			_cancelled = false;
			_connectionID = 0;
			_updateDone = false;
			_error = null;
			_refresh = true;
			_executeThread = new Thread(DoWork_ExecuteUpdate);
			_updateThread = new Thread(DoWork_UpdateDisplay);
			// PrepareRows returns false only when nothing is selected at any level. The user can
			// then confirm a run over everything, which uses the bare task text as the command.
			if (!PrepareRows())
			{
				if (!WelnetixMessageBox.Prompt("Do you want to update all tables?", "Update Confirmation"))
				{
					WelnetixMessageBox.Info("Select the tables you want to update by clicking on the checkbox on the individual table.", "OdxAdmin");
					OnCompletedTask(EventArgs.Empty);
					return;
				}
				SelectAll();
				_updateInfo.command = _updateInfo.task;
			}
			else
			{
				// Returns a message when the selection cannot be expressed as one command, and
				// null after setting _updateInfo.command.
				string error = FormatCommand();
				if (!string.IsNullOrEmpty(error))
				{
					WelnetixMessageBox.Error(error);
					OnCompletedTask(EventArgs.Empty);
					return;
				}
			}
			// The timer starts before the threads, so _refresh ticks are already arriving when the
			// display loop begins waiting.
			_timer.Start();
			_executeThread.Start();
			_updateThread.Start();
		}

		/// <summary>
		/// _cancelled is set before the abort so the display thread sees it, leaves its loop, and
		/// CleanUp marks unfinished rows Cancelled. If the abort lands inside the try, the catch in
		/// DoWork_ExecuteUpdate still records _error. The abort exception is re-raised after that
		/// catch, so the lines that stop the timer and set _updateDone don't run; CleanUp covers
		/// both.
		/// </summary>
		public void Cancel()
		{
            Method.Trace("Cancel");
            if (MessageBox.Show("Do you want to cancel the current update?", "Confirmation", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
			{
				_cancelled = true;
				_executeThread.Abort();
			}
		}

		/// <summary>
		/// Loads the results of an earlier task into the grids on the caller's thread without
		/// running anything. The selection is cleared first and rebuilt from the rows the query
		/// returns. With taskID 0 the rows are just left cleared.
		/// </summary>
		public void Refresh(WelnetixUpdateInfo updateInfo)
		{
            Method.Trace("Refresh");
            _updateInfo = updateInfo;
			ClearCurrentData(true);
			if (updateInfo.taskID == 0)
				return;
            string sql = string.Format(_sqlTaskStatus3, updateInfo.taskID, updateInfo.task);
			WelnetixOdbcReader reader = _odxEnvironmentFile.OdxConnection.ExecuteReader(sql);
			while (reader.Read())
			{
                string strState = reader.GetString(0);
                if (!String.IsNullOrEmpty(strState)) strState = strState.Trim();
                string strNode = reader.GetString(1);
                if (!String.IsNullOrEmpty(strNode)) strNode = strNode.Trim();
                string strObject = reader.GetString(2);
                if (!String.IsNullOrEmpty(strObject)) strObject = strObject.Trim();
                string strDatabase = null;
                // The object text is split at its first dot, for example "Sales.Orders" gives
                // database "Sales" and table "Orders". With no dot the database stays null, and
                // null matches every database below.
                int seperator = strObject.IndexOf('.');
                if (seperator != -1)
                {
                    strDatabase = strObject.Substring(0, seperator);
                    strObject = strObject.Substring(seperator + 1);
                }
				foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
				{
                    // An empty node name in a result row matches every node.
                    if ((String.IsNullOrEmpty(strNode)) || (infoNode.odxNode.Name == strNode))
					{
						foreach (WelnetixUpdateInfoDatabase infoDatabase in infoNode.databases)
						{
                            if ((strDatabase == null) || (infoDatabase.odxDatabase.Name == strDatabase))
                            {
                                foreach (WelnetixUpdateInfoTable infoTable in infoDatabase.tables)
                                {
                                    if (infoTable.odxTable.Name == strObject)
                                    {
                                        // Every table named in the results is checked, whatever
                                        // its state, so the checkboxes show what that task
                                        // covered.
                                        infoTable.row.Cells[0].Value = true;
                                        // "Inapplicable" is turned into a text that depends on the
                                        // task, and such rows get no date, counts or elapsed time.
                                        if (strState == "Inapplicable")
                                        {
                                            if (_updateInfo.task.Contains("INDEXES"))
                                            {
                                                strState = "Not indexed";
                                            }
                                            else if (_updateInfo.task.Contains("DELIMITED"))
                                            {
                                                strState = "No delimited files";
                                            }
                                            else
                                            {
                                                strState = "Unknown";
                                            }
                                        }
                                        else
                                        {
                                            // Empty and "Completed" both show as Updated; any
                                            // other state text is shown as it is.
                                            if (String.IsNullOrEmpty(strState) || (strState == "Completed"))
											{
                                                strState = STATUS_UPDATED;
											}
                                            DateTime startTime = reader.GetDateTime(3);
                                            infoTable.rows = reader.GetInt64(4);
                                            infoTable.keywords = reader.GetInt64(5);
                                            infoTable.row.Cells[_dateIndex].Value = Method.FormatDate(startTime, false);
                                            infoTable.row.Cells[_rowsIndex].Value = Method.FormatNumber(infoTable.rows);
                                            infoTable.row.Cells[_keywordsIndex].Value = Method.FormatNumber(infoTable.keywords);
                                            infoTable.row.Cells[_elapsedIndex].Value = reader.GetElapsed(6);

                                            // Column 6 is read as seconds, so a start of 10:00:00
                                            // with 90 gives a stop of 10:01:30. The node and
                                            // database keep the earliest start and the latest stop
                                            // over their tables.
                                            DateTime stopTime = startTime.AddSeconds(reader.GetDouble(6));
											if (infoNode.start == DateTime.MinValue || infoNode.start > startTime)
											{
												infoNode.start = startTime;
											}
											if (infoNode.stop == DateTime.MinValue || infoNode.stop < stopTime)
											{
												infoNode.stop = stopTime;
											}
											if (infoDatabase.start == DateTime.MinValue || infoDatabase.start > startTime)
											{
												infoDatabase.start = startTime;
											}
											if (infoDatabase.stop == DateTime.MinValue || infoDatabase.stop < stopTime)
											{
												infoDatabase.stop = stopTime;
											}
										}
                                        infoTable.row.Cells[_statusIndex].Value = strState;
										// Leaves only this database's table loop. Other matching
										// databases and nodes are still searched, so a table with
										// the same name elsewhere is updated too.
										break;
									}
								}
							}
						}
					}
				}
			}
			UpdateMaster(); //if the UI is enabled doesn't seem to update itself
			// A database row is checked only when all of its tables are checked. A node row is
			// checked only when no database row under it found an unchecked table; databases
			// without a row don't affect nodeChecked. Each row is marked Updated whether or not
			// any of its tables matched.
			foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
			{
				bool nodeChecked = true;
				foreach (WelnetixUpdateInfoDatabase infoDatabase in infoNode.databases)
				{
					if (infoDatabase.row != null)
					{
						bool tableChecked = true;
						foreach (WelnetixUpdateInfoTable infoTable in infoDatabase.tables)
						{
							// The cast needs a bool in column 0. ClearCurrentData(true) has just
							// set it to false, so it is never null here.
							if (!(bool)infoTable.row.Cells[0].Value)
							{
								tableChecked = nodeChecked = false;
								break;
							}
						}
						infoDatabase.row.Cells[0].Value = tableChecked;
						infoDatabase.row.Cells[_statusIndex].Value = STATUS_UPDATED;
						infoDatabase.row.Cells[_dateIndex].Value = Method.FormatDate(infoDatabase.start, false);
						// If no table of this database matched, start and stop are still
						// DateTime.MinValue, and the date and elapsed come from that value.
						infoDatabase.row.Cells[_elapsedIndex].Value = Method.FormatElapsed(infoDatabase.stop - infoDatabase.start, false);
					}
				}
				if (infoNode.row != null)
				{
					infoNode.row.Cells[0].Value = nodeChecked;
					infoNode.row.Cells[_statusIndex].Value = STATUS_UPDATED;
					infoNode.row.Cells[_dateIndex].Value = Method.FormatDate(infoNode.start, false);
					infoNode.row.Cells[_elapsedIndex].Value = Method.FormatElapsed(infoNode.stop - infoNode.start, false);
				}
			}
		}

		/// <summary>
		/// Only the timer is released; repeated calls do nothing after the first.
		/// </summary>
		public void Dispose()
		{
			if (!_disposed)
			{
                Method.Trace("Dispose");
                if (_timer != null)
				{
					_timer.Dispose();
				}
				_disposed = true;
			}
		}

		/* Private */

		void ClearCurrentData(bool clearSelection)
		{
                // Resets progress cells and state at every level. With clearSelection it also
                // clears the checkboxes and selected flags: Execute passes false to keep the
                // user's choice, and Refresh passes true because it rebuilds the checks from the
                // results. Table rows are always passed to ClearRow, but node and database rows
                // only when present.
                Method.Trace("ClearCurrentData({0})", clearSelection);
                foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
			{
				if (infoNode.row != null)
				{
					ClearRow(infoNode.row, clearSelection);
				}
				// Clearing done and spinner matters because UpdateStatus, DisplayNodeProgress and
				// DisplayProgress skip done items and move spinners based on these flags.
				infoNode.spinner = infoNode.done = false;
				infoNode.start = infoNode.stop = DateTime.MinValue;
				if (clearSelection)
				{
					infoNode.selected = false;
				}
				foreach (WelnetixUpdateInfoDatabase infoDatabase in infoNode.databases)
				{
					if (infoDatabase.row != null)
					{
						ClearRow(infoDatabase.row, clearSelection);
					}
					infoDatabase.spinner = infoDatabase.done = false;
					infoDatabase.start = infoDatabase.stop = DateTime.MinValue;
					if (clearSelection)
					{
						infoDatabase.selected = false;
					}
					foreach (WelnetixUpdateInfoTable infoTable in infoDatabase.tables)
					{
						ClearRow(infoTable.row, clearSelection);
						infoTable.spinner = infoTable.done = false;
						infoTable.rows = infoTable.keywords = 0;
						if (clearSelection)
						{
							infoTable.selected = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Marks every selected row at any level Pending and returns whether any item was selected.
		/// It keeps scanning after the first hit so that all selected rows are marked.
		/// </summary>
		bool PrepareRows()
		{
            Method.Trace("PrepareRows");
            bool anySelected = false;
			foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
			{
				if (infoNode.selected)
				{
					anySelected = true;
					if (infoNode.row != null)
					{
						infoNode.row.Cells[_statusIndex].Value = STATUS_PENDING;
					}
				}
				foreach (WelnetixUpdateInfoDatabase infoDatabase in infoNode.databases)
				{
					if (infoDatabase.selected)
					{
						anySelected = true;
						if (infoDatabase.row != null)
						{
							infoDatabase.row.Cells[_statusIndex].Value = STATUS_PENDING;
						}
					}
					foreach (WelnetixUpdateInfoTable infoTable in infoDatabase.tables)
					{
						if (infoTable.selected)
						{
							anySelected = true;
							infoTable.row.Cells[_statusIndex].Value = STATUS_PENDING;
						}
					}
				}
			}
			return anySelected;
		}

		/// <summary>
		/// Selects and checks every item, then refreshes the choice header of the grid holding the
		/// first node row, of the grid holding the first database row, and of the table grid. The
		/// method reads nodes[0] and databases[0] directly.
		/// </summary>
		void SelectAll()
		{
            Method.Trace("SelectAll");
            foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
			{
				infoNode.selected = true;
				if (infoNode.row != null)
				{
					infoNode.row.Cells[0].Value = true;
					infoNode.row.Cells[_statusIndex].Value = STATUS_PENDING;
				}
				foreach (WelnetixUpdateInfoDatabase infoDatabase in infoNode.databases)
				{
					infoDatabase.selected = true;
					if (infoDatabase.row != null)
					{
						infoDatabase.row.Cells[0].Value = true;
						infoDatabase.row.Cells[_statusIndex].Value = STATUS_PENDING;
					}
					foreach (WelnetixUpdateInfoTable infoTable in infoDatabase.tables)
					{
						infoTable.selected = true;
						infoTable.row.Cells[0].Value = true;
						infoTable.row.Cells[_statusIndex].Value = STATUS_PENDING;
					}
				}
			}
            if (_updateInfo.nodes[0].row != null)
			{
				((AutoSortDataGridView)_updateInfo.nodes[0].row.DataGridView).UpdateChoiceHeaderUI();
			}
			if (_updateInfo.nodes[0].databases[0].row != null)
			{
				((AutoSortDataGridView)_updateInfo.nodes[0].databases[0].row.DataGridView).UpdateChoiceHeaderUI();
			}
			_tables.UpdateChoiceHeaderUI();
		}
		
		/// <summary>
		/// Builds _updateInfo.command from the selection and returns an error message, or null on
		/// success. With more than one node or database the command can only name whole nodes. With
		/// one node and one database it can list individual tables.
		/// </summary>
		string FormatCommand()
		{
            Method.Trace("FormatCommand");
            // For example, with nodes A, B and C where A and C are selected, the loop builds " ON
            // NODES A,C," and the trailing comma is trimmed below, giving the task text followed
            // by " ON NODES A,C".
            if (_updateInfo.nodes.Count > 1 || _updateInfo.nodes[0].databases.Count > 1)
			{
                int nodeCount = 0;
                foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
                {
                    if (infoNode.selected) nodeCount++;
                }
                // When every node is selected, no node list is needed.
                if (nodeCount == _updateInfo.nodes.Count)
                {
                    _updateInfo.command = _updateInfo.task;
                    return null;
                }
                if (nodeCount != 0)
				{
					StringBuilder sbNode = new StringBuilder();
                    if (nodeCount == 1)
						sbNode.Append(" ON NODE ");
					else
						sbNode.Append(" ON NODES ");
					foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
					{
						if (infoNode.selected)
						{
							sbNode.Append(infoNode.odxNode.Name);
							sbNode.Append(",");
							continue;
						}
						// An unselected node must have no selected database or table under it,
						// because the command built here can only name whole nodes.
						string error = null;
						foreach (WelnetixUpdateInfoDatabase infoDatabase in infoNode.databases)
						{
							if (infoDatabase.selected)
							{
								error = "You must select the same database to update for each node";
								break;
							}
							foreach (WelnetixUpdateInfoTable infoTable in infoDatabase.tables)
							{
								if (infoTable.selected)
								{
									error = "You must select the same tables to update for each node";
									break;
								}
							}
							if (error != null)
								break;
						}
						if (error != null)
							return error;
					}
					sbNode.Length -= 1;
					_updateInfo.command = _updateInfo.task + sbNode.ToString();
					return null;
				}
				// Reached when no node is selected but PrepareRows found a selected database or
				// table.
				return "You must select whole nodes to update";
            }
            else if ((_updateInfo.nodes[0].selected) || (_updateInfo.nodes[0].databases[0].selected))
            {
                // With one node and one database, selecting either one means the whole task.
                _updateInfo.command = _updateInfo.task;
            }
			else
			{
				// Otherwise the selected tables are listed: task "X" with Orders and Items gives
				// "X for tables Orders,Items", and with one table gives "X for table Orders".
				// Execute only gets here when PrepareRows found a selection, which in this layout
				// must be a table, so there is a trailing comma to trim.
				StringBuilder sbTables = new StringBuilder();
				int tableCount = 0;
				foreach (WelnetixUpdateInfoTable infoTable in _updateInfo.nodes[0].databases[0].tables)
				{
					if (infoTable.selected)
					{
						sbTables.Append(infoTable.odxTable.Name);
						sbTables.Append(',');
						tableCount++;
					}
				}
				sbTables.Length -= 1;
				_updateInfo.command = string.Format("{0} for {1} {2}", _updateInfo.task, tableCount == 1 ? "table" : "tables", sbTables.ToString());
			}
			return null;
		}

		/// <summary>
		/// Raises Completed only if someone has subscribed.
		/// </summary>
		void OnCompletedTask(EventArgs e)
		{
            Method.Trace("OnCompletedTask");
            if (Completed != null)
			{
				Completed(this, e);
			}
		}

		/// <summary>
		/// Clears the progress, status, date, count and elapsed cells. The checkbox in column 0 is
		/// cleared only when clearSelection is true, and the Name cell is never touched.
		/// </summary>
		void ClearRow(DataGridViewRow row, bool clearSelection)
		{
			if (clearSelection)
			{
				row.Cells[0].Value = false;
			}
			row.Cells[_progressIndex].Value = null;
			row.Cells[_statusIndex].Value = null;
			row.Cells[_dateIndex].Value = null;
			row.Cells[_rowsIndex].Value = null;
			row.Cells[_keywordsIndex].Value = null;
			row.Cells[_elapsedIndex].Value = null;
		}

		/// <summary>
		/// Runs on _executeThread. A CommandTimeout of 0 means ODBC waits without limit, so the
		/// long update is not cut off. The connection from the property is disposed by the using
		/// block when the update ends.
		/// </summary>
		void DoWork_ExecuteUpdate()
		{
            Method.Trace("DoWork_ExecuteUpdate");
            try
			{
				using (OdbcConnection conn = _odxEnvironmentFile.OdbcConnection)
				{
					using (OdbcCommand cmd = new OdbcCommand(null, conn))
					{
						cmd.CommandTimeout = 0;
						cmd.CommandText = "$CONNECTIONID";
						// The value returned by this first command becomes the connection ID that
						// CheckConnectionID waits for. It must come from the same connection
						// before the update runs, because the next ExecuteNonQuery blocks this
						// thread until the task ends.
						_connectionID = cmd.ExecuteNonQuery();
						cmd.CommandText = _updateInfo.command;
						cmd.ExecuteNonQuery();
					}
				}
				// Runs only when the update succeeded, and before _updateDone is set.
				_odxEnvironmentFile.RefreshContent();
			}
			catch (Exception ex)
			{
				// The display thread reads a non-empty _error and stops polling.
				_error = Method.FormatOdbcException(ex);
			}
			// Stopping the timer and setting _updateDone end the display loop, whether the update
			// succeeded or failed.
			_timer.Stop();
			_updateDone = true;
		}

		/// <summary>
		/// Runs on _updateThread. It waits for the connection ID and the task ID, then polls until
		/// the update ends, is cancelled or fails. Polls back off as ticks pass with no change: one
		/// poll per tick for 5 ticks, then one every 3 ticks until 15 more ticks pass, then one
		/// every 5 ticks. Once limit is 0 neither branch matches, so the delta stays 5 until
		/// UpdateStatus reports a change and resets it to 1.
		/// </summary>
		void DoWork_UpdateDisplay()
		{
            Method.Trace("DoWork_UpdateDisplay");
            try
			{
				if (!CheckConnectionID())
					return;
				if (!CheckTaskID())
					return;
				// The node grid is present only when the first node has a row.
				if (_updateInfo.nodes[0].row != null)
				{
					DisplayNodeProgress();
				}
				DisplayProgress();
				int refresh = 0, delta = 1, limit = 5;
				while (!_updateDone)
				{
					if (UpdateStatus())
					{
						refresh = 0;
						delta = 1;
						limit = 5;
					}
					else if (refresh >= limit && limit == 5)
					{
						refresh = 0;
						delta = 3;
						limit = 15;
					}
					else if (refresh >= limit && limit == 15)
					{
						refresh = 0;
						delta = 5;
						limit = 0;
					}
					// Progress is redrawn only while the run is still going; once it ends, CleanUp
					// sets the final state instead.
					if (!_cancelled && !_updateDone && string.IsNullOrEmpty(_error))
					{
						if (_updateInfo.nodes[0].row != null)
						{
							DisplayNodeProgress();
						}
						DisplayProgress();
					}
					// Waits in 200 ms steps. It leaves early on done, cancel or error, and
					// otherwise after refresh timer ticks reach a multiple of delta.
					while (!_cancelled && !_updateDone && string.IsNullOrEmpty(_error))
					{
						Application.DoEvents();
						Thread.Sleep(200);
						if (_refresh)
						{
							refresh++;
							_refresh = false;
							if ((refresh % delta) == 0)
							{
								break;
							}
						}
					}
					if (_cancelled || !string.IsNullOrEmpty(_error))
						break;
					// Holds the next poll until the table grid can take focus again, or until the
					// run ends.
					CheckFocus();
				}
			}
			catch (Exception ex)
			{
				_error = Method.FormatOdbcException(ex);
			}
			finally
			{
				// CleanUp runs on the UI thread on every exit path, including the early returns
				// when an ID could not be found.
				_tables.Invoke(new MethodInvoker(() => { CleanUp(); }));
			}
		}

		/// <summary>
		/// Called on the UI thread from UpdateStatus when a table reports Processing and has no
		/// spinner. It moves the spinner from the table that last had it to this one. Only one node
		/// is scanned: the first whose tables include a row placed in a grid, since a row outside a
		/// grid has a negative Index.
		/// </summary>
		void DisplayProgress(WelnetixUpdateInfoTable tblStatus)
		{
            Method.Trace("DisplayProgress({0})", tblStatus.odxTable.Name);
            if (tblStatus.row.Index >= 0)
			{
				WelnetixUpdateInfoTable currentTable = null;
				bool before = false;
				foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
				{
					foreach (WelnetixUpdateInfoDatabase infoDatabase in infoNode.databases)
					{
						foreach (WelnetixUpdateInfoTable infoTable in infoDatabase.tables)
						{
							if (!before && infoTable.row.Index < 0)
								break;
							before = true;
							if (infoTable.spinner)
							{
								currentTable = infoTable;
								break;
							}
						}
					}
					if (before)
					{
						break;
					}
				}
				if (currentTable != null)
				{
					// The table that lost the spinner goes back to Pending with no date, because
					// its finish has not been reported yet.
					currentTable.row.Cells[_statusIndex].Value = STATUS_PENDING;
					currentTable.row.Cells[_dateIndex].Value = null;
					_tables.AnimateImage(_progressIndex, currentTable.row.Index, Properties.Resources.progress, false);
					currentTable.spinner = false;
				}
				_tables.AnimateImage(_progressIndex, tblStatus.row.Index, Properties.Resources.progress, true);
				tblStatus.spinner = true;
			}
			tblStatus.row.Cells[_statusIndex].Value = STATUS_UPDATING;
			// _updateInfo.time keeps the date text of the first table to start in this run.
			// UpdateStatus has already written that table's date cell before calling here.
			if (_updateInfo.time == null)
			{
                _updateInfo.time = (string)tblStatus.row.Cells[_dateIndex].Value;
			}
			if (tblStatus.infoDatabase.row != null)
			{
				UpdateDatabaseRow(tblStatus);
			}
		}

		/// <summary>
		/// Keeps the database rows in step with the table that just started, judging a database as
		/// started by a non-null Date cell. Databases under other nodes that are done get that
		/// node's stop time. Other started databases in this node end at this table's start. This
		/// table's database gets its start, Updating status and spinner if it has no date yet.
		/// </summary>
		void UpdateDatabaseRow(WelnetixUpdateInfoTable tblStatus)
		{
            Method.Trace("UpdateDatabaseRow({0})", tblStatus.odxTable.Name);
            foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
			{
				if (infoNode != tblStatus.infoDatabase.infoNode) //ignore current node
				{
					if (infoNode.done) //complete previous nodes
					{
						foreach (WelnetixUpdateInfoDatabase infoDatabase in infoNode.databases)
						{
							if (infoDatabase.row.Cells[_dateIndex].Value != null && !infoDatabase.done)
							{
								infoDatabase.done = true;
								infoDatabase.stop = infoNode.stop;
								CleanUpRow(infoDatabase.row, STATUS_UPDATED, infoDatabase.start, infoDatabase.stop, infoDatabase.spinner);
								infoDatabase.spinner = false;
							}
						}
					}
					continue;
				}
				foreach (WelnetixUpdateInfoDatabase infoDatabase in infoNode.databases)
				{
					if (infoDatabase != tblStatus.infoDatabase)
					{
						if (infoDatabase.row.Cells[_dateIndex].Value != null && !infoDatabase.done)
						{
							infoDatabase.done = true;
							// For example, if the previous database started at 10:00 and this
							// table starts at 10:05, the previous database shows 5 minutes.
							infoDatabase.stop = tblStatus.start;
							CleanUpRow(infoDatabase.row, STATUS_UPDATED, infoDatabase.start, infoDatabase.stop, infoDatabase.spinner);
							infoDatabase.spinner = false;
						}
						continue;
					}
					if (infoDatabase.row.Cells[_dateIndex].Value == null)
					{
						infoDatabase.start = tblStatus.start;
						infoDatabase.row.Cells[_statusIndex].Value = STATUS_UPDATING;
						infoDatabase.row.Cells[_dateIndex].Value = Method.FormatDate(infoDatabase.start, false);
						if (!infoDatabase.spinner && infoDatabase.row.Index >= 0)
						{
							AutoSortDataGridView tables = (AutoSortDataGridView)infoDatabase.row.DataGridView;
							tables.AnimateImage(_progressIndex, infoDatabase.row.Index, Properties.Resources.progress, true);
							infoDatabase.spinner = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Called from the display thread to choose the next table to show as updating. The scan
		/// covers the same single node as DisplayProgress(table). A table updated after the
		/// spinning one sets wasComplete, and the first selected, unfinished table after the last
		/// updated one becomes nextTable. For example, with A spinning, B updated and C selected, A
		/// goes back to Pending and C starts.
		/// </summary>
		void DisplayProgress()
		{
            Method.Trace("DisplayProgress");
            WelnetixUpdateInfoTable currentTable = null;
			WelnetixUpdateInfoTable nextTable = null;
			bool wasComplete = false;
			bool before = false;
			foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
			{
				foreach (WelnetixUpdateInfoDatabase infoDatabase in infoNode.databases)
				{
					foreach (WelnetixUpdateInfoTable infoTable in infoDatabase.tables)
					{
						if (!before && infoTable.row.Index < 0)
							break;
						before = true;
						if (infoTable.spinner)
						{
							currentTable = infoTable;
						}
						else if (infoTable.updated)
						{
							nextTable = null;
							wasComplete = currentTable != null;
						}
						else if (infoTable.selected && !infoTable.done && nextTable == null)
						{
							nextTable = infoTable;
						}
					}
				}
				if (before)
					break;
			}
			if (wasComplete)
			{
				currentTable.row.Cells[_statusIndex].Value = STATUS_PENDING;
				currentTable.row.Cells[_dateIndex].Value = null;
				_tables.AnimateImage(_progressIndex, currentTable.row.Index, Properties.Resources.progress, false);
				currentTable.spinner = false;
			}
			if (currentTable == null || wasComplete)
			{
				if (nextTable != null)
				{
					// With a node grid, the next table waits until DisplayNodeProgress has given
					// its node a start time. Its start then comes from the node, or from now if
					// there is no node grid, while its Date cell always shows now.
					if (nextTable.infoDatabase.infoNode.row == null || nextTable.infoDatabase.infoNode.start != DateTime.MinValue)
					{
						nextTable.start = nextTable.infoDatabase.infoNode.start != DateTime.MinValue ? nextTable.infoDatabase.infoNode.start : DateTime.Now;
						nextTable.row.Cells[_dateIndex].Value = Method.FormatDate(DateTime.Now, false);
						nextTable.row.Cells[_statusIndex].Value = STATUS_UPDATING;
						if (nextTable.row.Index >= 0)
						{
							_tables.AnimateImage(_progressIndex, nextTable.row.Index, Properties.Resources.progress, true);
							nextTable.spinner = true;
						}
						if (nextTable.infoDatabase.row != null)
						{
							UpdateDatabaseRow(nextTable);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the task's detail rows and updates the row of each named node that is not done
		/// yet, on the UI thread. Invoke is synchronous, so the reader is still on the current row
		/// when the delegate reads the start time. Processing starts the node's spinner; any other
		/// state marks the node done, with Inapplicable shown as Skipped and empty or Completed
		/// shown as Updated.
		/// </summary>
		void DisplayNodeProgress()
		{
            Method.Trace("DisplayNodeProgress");
            string strNode;
			try
			{
				WelnetixOdbcReader reader = _odxEnvironmentFile.OdxConnection.ExecuteReader(string.Format(_sqlTaskStatus1, _updateInfo.taskID));
				while (reader.Read())
				{
                    string strState = reader.GetString(0);
                    if (!String.IsNullOrEmpty(strState)) strState = strState.Trim();
                    if (strState != "Pending")
					{
						strNode = reader.GetString(1);
                        if (!String.IsNullOrEmpty(strNode)) strNode = strNode.Trim();
                        WelnetixUpdateInfoNode currentNode = null;
						foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
						{
                            if (strNode == infoNode.odxNode.Name)
							{
								currentNode = infoNode;
								break;
							}
						}
						if (currentNode != null && !currentNode.done)
						{
							// Stops reading once another thread has recorded an error.
							if (!string.IsNullOrEmpty(_error))
								break;
							_tables.Invoke(new MethodInvoker(() =>
											{
												AutoSortDataGridView nodes = (AutoSortDataGridView)currentNode.row.DataGridView;
                                                if (strState == "Processing")
												{
													if (currentNode.row.Index >= 0)
													{
														nodes.ScrollRowIntoView(currentNode.row);
													}
													currentNode.start = reader.GetDateTime(2);
													currentNode.row.Cells[_dateIndex].Value = Method.FormatDate(currentNode.start ,false);
													currentNode.row.Cells[_statusIndex].Value = STATUS_UPDATING;
													if (!currentNode.spinner && currentNode.row.Index >= 0)
													{
														nodes.AnimateImage(_progressIndex, currentNode.row.Index, Properties.Resources.progress, true);
														currentNode.spinner = true;
													}
													return;
												}
                                                if (strState == "Inapplicable")
                                                {
                                                    strState = "Skipped";
                                                }
                                                else
                                                {
                                                    if (currentNode.row.Index >= 0)
                                                    {
                                                        nodes.ScrollRowIntoView(currentNode.row);
                                                    }
                                                    if (String.IsNullOrEmpty(strState) || (strState == "Completed"))
                                                    {
                                                        strState = STATUS_UPDATED;
                                                    }
                                                    currentNode.start = reader.GetDateTime(2);
                                                    currentNode.row.Cells[_dateIndex].Value = Method.FormatDate(currentNode.start, false);
                                                }
												currentNode.done = true;
												// On this path the node's stop is still the MinValue
												// set by ClearCurrentData, so CleanUpRow measures
												// the elapsed time up to now.
												CleanUpRow(currentNode.row, strState, currentNode.start, currentNode.stop, currentNode.spinner);
												currentNode.spinner = false;
											}));
						}
					}
				}
			}
			catch (Exception ex)
			{
				_error = Method.FormatOdbcException(ex);
			}
		}

		/// <summary>
		/// Waits up to 50 × 100 ms, about 5 seconds, for the execute thread to publish the
		/// connection ID; 0 means it is not known yet.
		/// </summary>
		bool CheckConnectionID()
		{
            Method.Trace("CheckConnectionID");
            for(int loop = 0; _connectionID == 0 && loop < 50; loop++)
			{
				Thread.Sleep(100);
			}
			if (_connectionID == 0)
			{
				_error = "Unable to get connection ID";
			}
			return _connectionID != 0;
		}

		/// <summary>
		/// Tries up to 50 times, sleeping 100 ms after each empty answer. A query error records
		/// _error and stops at once. If the tries run out, it returns false without setting _error.
		/// </summary>
		bool CheckTaskID()
		{
            Method.Trace("CheckTaskID");
            int loop = 0;
            while (_updateInfo.taskID == 0 && loop < 50)
            {
                try
                {
                    WelnetixOdbcReader reader = _odxEnvironmentFile.OdxConnection.ExecuteReader(string.Format(_sqlTaskID, _connectionID));
                    if (reader.Read())
                    {
                        _updateInfo.taskID = reader.GetInt32(0);
                    }
                    if (_updateInfo.taskID == 0)
                    {
                        Thread.Sleep(100);
                        loop++;
                    }
                }
                catch (Exception ex)
                {
                    _error = Method.FormatOdbcException(ex);
                    break;
                }
            }
			return _updateInfo.taskID != 0;
        }

        /// <summary>
        /// The loop runs on the UI thread through Invoke, so the display thread blocks until the
        /// grid can focus or the run ends; Application.DoEvents keeps the UI handling messages
        /// meanwhile.
        /// </summary>
        void CheckFocus()
		{
            Method.Trace("CheckFocus");
            _tables.Invoke(new MethodInvoker(() =>
									 {
										while (true)
										{
											if (_cancelled || !string.IsNullOrEmpty(_error) || _updateDone)
											{
												break;
											}
											if (_tables.CanFocus)
											{
												return;
											}
											Application.DoEvents();
											Thread.Sleep(200);
										}
									 }));
		}

		/// <summary>
		/// The query runs on the calling thread, but the rows are read and the grid is changed
		/// inside one Invoke on the UI thread. When called from CleanUp, which is already on that
		/// thread, Invoke runs the delegate directly. Returns true when any table started or
		/// finished in this poll.
		/// </summary>
		bool UpdateStatus()
		{
            Method.Trace("UpdateStatus");
            bool changed = false;
			try
			{
				WelnetixOdbcReader reader = _odxEnvironmentFile.OdxConnection.ExecuteReader(string.Format(_sqlTaskStatus2, _connectionID, _updateInfo.taskID, _updateInfo.task));
				_tables.Invoke(new MethodInvoker(() =>
				{
					while (reader.Read())
					{
                        string strState = reader.GetString(0);
                        if (!string.IsNullOrEmpty(strState)) strState = strState.Trim();
                        if (strState != "Pending")
						{
                            string strNode = reader.GetString(1);
                            if (!string.IsNullOrEmpty(strNode)) strNode = strNode.Trim();
                            string strObject = reader.GetString(2);
                            if (!string.IsNullOrEmpty(strObject)) strObject = strObject.Trim();
                            string strDatabase = null;
                            int seperator = strObject.IndexOf('.');
                            if (seperator != -1)
                            {
                                strDatabase = strObject.Substring(0, seperator);
                                strObject = strObject.Substring(seperator + 1);
                            }
                            WelnetixUpdateInfoTable currentTable = null;
							foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
							{
                                // Without node rows, the first node is searched; with them, only
                                // the node whose name matches. The break below ends the search
                                // after the first node it enters.
                                if (infoNode.row == null || infoNode.odxNode.Name == strNode)
								{
									foreach (WelnetixUpdateInfoDatabase infoDatabase in infoNode.databases)
									{
                                        if ((strDatabase == null) || (infoDatabase.odxDatabase.Name == strDatabase))
                                        {
                                            foreach (WelnetixUpdateInfoTable infoTable in infoDatabase.tables)
                                            {
                                                if (strObject == infoTable.odxTable.Name)
                                                {
                                                    currentTable = infoTable;
                                                    break;
                                                }
                                            }
                                            if (currentTable != null)
                                            {
                                                break;
                                            }
                                        }
									}
									break;
								}
							}
							// Each poll returns all detail rows again, so tables already done are
							// skipped to avoid redoing their rows.
							if (currentTable != null && !currentTable.done)
							{
								if (!string.IsNullOrEmpty(_error))
									break;
                                // A Processing table gets its date and, if it has no spinner yet,
                                // takes the spinner through DisplayProgress(table). The continue
                                // leaves it not done, so later polls keep checking it.
                                if (strState == "Processing")
								{
									if (currentTable.row.Index >= 0)
									{
										_tables.ScrollRowIntoView(currentTable.row);
									}
									currentTable.start = reader.GetDateTime(3);
									currentTable.row.Cells[_dateIndex].Value = Method.FormatDate(currentTable.start, false);
									if (!currentTable.spinner)
									{
										changed = true;
										DisplayProgress(currentTable);
									}
									continue;
								}
                                if (strState == "Inapplicable")
                                {
                                    if (_updateInfo.task.Contains("INDEXES"))
                                    {
                                        strState = "Not indexed";
                                    }
                                    else if (_updateInfo.task.Contains("DELIMITED"))
                                    {
                                        strState = "No delimited files";
                                    }
                                    else
                                    {
                                        strState = "Unknown";
                                    }
                                }
                                else
                                {
                                    if (currentTable.row.Index >= 0)
                                    {
                                        _tables.ScrollRowIntoView(currentTable.row);
                                    }
                                    if (String.IsNullOrEmpty(strState) || (strState == "Completed"))
                                    {
                                        strState = STATUS_UPDATED;
                                    }
                                    // The updated flag is what DisplayProgress() looks for when it
                                    // picks the next table to start.
                                    currentTable.updated = true;
                                    currentTable.start = reader.GetDateTime(3);
                                    currentTable.rows = reader.GetInt64(4);
                                    currentTable.keywords = reader.GetInt64(5);
                                    currentTable.row.Cells[_dateIndex].Value = Method.FormatDate(currentTable.start, false);
                                    currentTable.row.Cells[_rowsIndex].Value = Method.FormatNumber(currentTable.rows);
                                    currentTable.row.Cells[_keywordsIndex].Value = Method.FormatNumber(currentTable.keywords);
                                    currentTable.row.Cells[_elapsedIndex].Value = reader.GetElapsed(6);
                                }
								// Inapplicable tables are marked done too, but without counts or
								// elapsed time.
								changed = true;
								currentTable.done = true;
								currentTable.row.Cells[_statusIndex].Value = strState;
								if (currentTable.spinner)
								{
									_tables.AnimateImage(_progressIndex, currentTable.row.Index, Properties.Resources.progress, false);
									currentTable.spinner = false;
								}
                                // Only a table that finished as Updated gets the check image.
                                if (strState == STATUS_UPDATED)
                                {
                                    currentTable.row.Cells[_progressIndex].Value = Resources.check;
                                }
							}
						}
					}
					// Refreshes the database and node totals after each poll's rows.
					UpdateMaster();
				}));
			}
			catch (Exception ex)
			{
				_error = Method.FormatOdbcException(ex);
			}
			return changed;
		}

		/// <summary>
		/// Sums the rows and keywords of each database's tables and of each node. For example,
		/// tables with 100 and 250 rows give 350 on their database row. A zero total leaves the
		/// cell as it was, so rows with nothing counted stay blank.
		/// </summary>
		void UpdateMaster()
		{
            Method.Trace("UpdateMaster");
            long nRows, nNodeRows;
			long nKeywords, nNodeKeywords;
			foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
			{
			    nNodeRows = 0;
			    nNodeKeywords = 0;
			    foreach (WelnetixUpdateInfoDatabase infoDatabase in infoNode.databases)
				{
					nRows = nKeywords = 0;
					foreach (WelnetixUpdateInfoTable infoTable in infoDatabase.tables)
					{
						nRows += infoTable.rows;
						nKeywords += infoTable.keywords;
						nNodeRows += infoTable.rows;
						nNodeKeywords += infoTable.keywords;
					}
					if (infoDatabase.row != null)
					{
						if (nRows != 0)
						{
							infoDatabase.row.Cells[_rowsIndex].Value = Method.FormatNumber(nRows);
						}
						if (nKeywords != 0)   
						{
							infoDatabase.row.Cells[_keywordsIndex].Value = Method.FormatNumber(nKeywords);
						}
					}
				}
				if (infoNode.row != null)
				{
					if (nNodeRows != 0)
					{
					    infoNode.row.Cells[_rowsIndex].Value = Method.FormatNumber(nNodeRows);
					}
				    if (nNodeKeywords != 0)
				    {
				        infoNode.row.Cells[_keywordsIndex].Value = Method.FormatNumber(nNodeKeywords);
				    }
				}
			}
		}

		/// <summary>
		/// Runs on the UI thread at the end. A final UpdateStatus picks up tables that finished
		/// after the last poll, unless the run was cancelled or failed. With a status label, the
		/// label and the elapsed button report the whole run; without one, each node and database
		/// row is closed. Then every selected table that is still not done gets a final status. The
		/// timer is stopped if the execute thread did not stop it, and Completed is raised.
		/// </summary>
		void CleanUp()
		{
            Method.Trace("CleanUp");
            if (!_cancelled && string.IsNullOrEmpty(_error))
			{
				try
				{
					UpdateStatus();
				}
				catch (Exception ex)
				{
					_error = Method.FormatOdbcException(ex);
				}
			}
			if (_status != null)
			{
				if (_cancelled)
				{
					_status.Text = "Indexing was cancelled";
				}
				else if (!string.IsNullOrEmpty(_error))
				{
					_status.Text = _error;
				}
				else
				{
					_status.Text = string.Format("Indexes were successfully built in {0}", Method.FormatElapsed(_timer.TotalSeconds, true));
				}
				_elapsed.Text = "Complete!";
            }
            else
            {
                foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
                {
                    if (infoNode.row != null)
                    {
                        CleanUpRow(infoNode.row, STATUS_UPDATED, infoNode.start, infoNode.stop, infoNode.spinner);
                    }
                    foreach (WelnetixUpdateInfoDatabase infoDatabase in infoNode.databases)
                    {
                        if (infoDatabase.row != null)
                        {
                            CleanUpRow(infoDatabase.row, STATUS_UPDATED, infoDatabase.start, infoDatabase.stop, infoDatabase.spinner);
                        }
                    }
                }
            }
            bool isIndexTask = _updateInfo.task.Contains("INDEXES");
			bool isDelimitedTask = _updateInfo.task.Contains("DELIMITED");
			foreach (WelnetixUpdateInfoNode infoNode in _updateInfo.nodes)
			{
				foreach (WelnetixUpdateInfoDatabase infoDatabase in infoNode.databases)
				{
					foreach (WelnetixUpdateInfoTable infoTable in infoDatabase.tables)
					{
						if (!infoTable.done && infoTable.selected)
						{
							// Scrolls only to rows that lie below the first row shown.
							if (infoTable.row.Index >= 0 && infoTable.row.Index > _tables.FirstDisplayedScrollingRowIndex)
							{
								_tables.ScrollRowIntoView(infoTable.row);
							}
							if (_cancelled)
							{
								infoTable.row.Cells[_statusIndex].Value = "Cancelled";
							}
							else if (!string.IsNullOrEmpty(_error))
							{
								infoTable.row.Cells[_statusIndex].Value = "Error";
							}
							else if (isIndexTask)
							{
								// For an index task, a table whose row Tag is an OdxTable with no
								// indexes is shown as Not indexed.
								OdxTable odxTable = infoTable.row.Tag as OdxTable;
								if (odxTable != null && odxTable.Indexes.Length == 0)
								{
									infoTable.row.Cells[_statusIndex].Value = "Not indexed";
								}
								else
								{
									infoTable.row.Cells[_statusIndex].Value = "Unknown";
								}
							}
							else if (isDelimitedTask)
							{
								infoTable.row.Cells[_statusIndex].Value = "No delimited files";
							}
							else
							{
								infoTable.row.Cells[_statusIndex].Value = "Unknown";
							}
							infoTable.row.Cells[_dateIndex].Value = null;
							if (infoTable.spinner)
							{
								_tables.AnimateImage(_progressIndex, infoTable.row.Index, Properties.Resources.progress, false);
								infoTable.spinner = false;
							}
						}
					}
				}
			}
			if (!_updateDone)
			{
				_timer.Stop();
				_updateDone = true;
			}
			OnCompletedTask(EventArgs.Empty);
		}

		/// <summary>
		/// The status shown is Cancelled first, then the error text, then the given state. A stop
		/// of MinValue is replaced by now to get the elapsed time. The spinner is stopped, and the
		/// check image shown, only when the row had a spinner.
		/// </summary>
		void CleanUpRow(DataGridViewRow row, string strState, DateTime start, DateTime stop, bool spinner)
		{
			Method.Trace("CleanUpRow({0},{1},{2},{3}", row.Cells[1].Value, start, stop, spinner);
			string strStatus = _cancelled ? "Cancelled" : (!string.IsNullOrEmpty(_error) ? _error : strState);
			row.Cells[_statusIndex].Value = strStatus;
			if (stop == DateTime.MinValue)
            {
                stop = DateTime.Now;
            }
			row.Cells[_elapsedIndex].Value = Method.FormatElapsed(stop - start, false);
			if (spinner)
			{
				AutoSortDataGridView updates = (AutoSortDataGridView)row.DataGridView;
				updates.AnimateImage(_progressIndex, row.Index, Properties.Resources.progress, false);
                if (strStatus == STATUS_UPDATED)
                {
                    row.Cells[_progressIndex].Value = Resources.check;
                }
			}
		}

		/* Data */

		AutoSortDataGridView _tables;
		/// <summary>
		/// Optional. When set, CleanUp writes the overall result here instead of closing node and
		/// database rows.
		/// </summary>
		Label _status;
		/// <summary>
		/// Optional. When set, the timer shows the total run time here instead of per-row elapsed
		/// times.
		/// </summary>
		Button _elapsed;
        /// <summary>
        /// Column positions in the table grid, read once by the constructor. The node and database
        /// grids are addressed with the same indexes.
        /// </summary>
        int _nameIndex, _progressIndex, _statusIndex, _dateIndex, _rowsIndex, _keywordsIndex, _elapsedIndex;

		/// <summary>
		/// The node, database and table tree shared by the UI thread and both worker threads;
		/// replaced on each Execute or Refresh.
		/// </summary>
		WelnetixUpdateInfo _updateInfo;
        WelnetixEnvironmentFile _odxEnvironmentFile;

		bool _disposed;
		WelnetixTimer _timer;
		/// <summary>
		/// New threads are created on every Execute; Cancel aborts only the execute thread.
		/// </summary>
		Thread _executeThread, _updateThread;

		/// <summary>
		/// These flags are written on one thread and read on others, so they are volatile.
		/// </summary>
		volatile bool _cancelled;
		/// <summary>
		/// 0 means the execute thread has not reported its connection ID yet.
		/// </summary>
		volatile int _connectionID;
		volatile bool _updateDone;
		/// <summary>
		/// A non-empty value means a failure; any thread can set it, and it ends polling and
		/// changes final statuses.
		/// </summary>
		volatile string _error;
		/// <summary>
		/// Set by each timer tick and cleared by the display loop, which counts ticks to pace its
		/// polls.
		/// </summary>
		volatile bool _refresh;
	}
}

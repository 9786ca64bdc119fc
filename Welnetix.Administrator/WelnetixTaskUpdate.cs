/*
 * Runs a server-side update task (indexes, statistics, rollups, search or delimited data) over
 * selected nodes, databases and tables, and shows its progress in a three-level grid. Execute
 * checks the selection, builds one command string, then starts a worker thread that runs the
 * command and a second thread that polls the server's task tables to fill in the grid. The threads
 * share state through volatile fields: the connection ID that the worker publishes, the command
 * that Cancel can interrupt, the done flag and any captured exception. The polling thread then
 * does a final pass and raises Completed. RefreshHistory rebuilds the same grid from the server's
 * records of a finished task.
 */
namespace Welnetix.Administrator
{
	#region Using Directives

	using System;
	using System.Windows.Forms;
	using System.Data;
	using System.Data.Odbc;
	using System.Threading;
	using System.Text;

	#endregion

	class WelnetixTaskUpdate : IDisposable
	{
		/// <summary>
		/// Task texts. Each one is both the start of the command sent to the server and the task
		/// type matched in the status queries.
		/// </summary>
		public const string TASK_UPDATE_INDEXES = "UPDATE INDEXES";
		public const string TASK_UPDATE_STATISTICS = "UPDATE STATISTICS";
		public const string TASK_UPDATE_ROLLUPS = "UPDATE ROLLUPS";
		public const string TASK_UPDATE_POWERSEARCH = "UPDATE POWERSEARCH";
		public const string TASK_UPDATE_DELIMITED = "UPDATE DELIMITED";
		/// <summary>
		/// Finds the task ID started on a given connection ({0}). It looks in both current and past
		/// tasks, so a task that has already finished is still found.
		/// </summary>
		private const string _sqlTaskID = "select $TASKID\r\n                                          from $CURRENT_TASKS\r\n                                         where $CONNECTIONID = {0}\r\n                                         union all\r\n                                        select $TASKID\r\n                                          from $PAST_TASKS\r\n                                         where $CONNECTIONID = {0}";
		/// <summary>
		/// Live progress of tasks that are still running. {0} is the client connection ID, {1} the
		/// task ID and {2} the task type, which must already be passed through QuoteLiteral. The
		/// columns are state, node, object, start time, rows, keywords and elapsed, and
		/// UpdateProgress and RefreshHistory read them in that order.
		/// </summary>
		private const string _sqlTaskStatus1 = "select T1.$STATE,\r\n                                                    T3.$NODE, \r\n                                                    T1.$OBJECT,\r\n                                                    T1.$START_TIME,\r\n                                                    T1.$ROWS_PROCESSED,\r\n                                                    T1.$KEYWORDS_PROCESSED,\r\n                                                    T1.$ELAPSED \r\n                                               from $CURRENT_TASK_DETAILS T1\r\n                                               join $CURRENT_TASKS T2\r\n                                                 on T1.$TASKID = T2.$TASKID\r\n                                               join $CURRENT_CONNECTIONS T3\r\n                                                 on T2.$CONNECTIONID = T3.$CONNECTIONID\r\n                                              where (T3.$CLIENT_CONNECTIONID = {0}\r\n                                                 or T1.$TASKID = {1})\r\n                                                and T2.$TASK_TYPE = '{2}'";
		/// <summary>
		/// Same columns and parameters as _sqlTaskStatus1, but read from the past-task tables.
		/// CleanUp uses it to catch tasks that finished before any live poll saw them.
		/// </summary>
		private const string _sqlTaskStatus2 = "select T1.$STATE,\r\n                                                    T3.$NODE, \r\n                                                    T1.$OBJECT,\r\n                                                    T1.$START_TIME,\r\n                                                    T1.$ROWS_PROCESSED,\r\n                                                    T1.$KEYWORDS_PROCESSED,\r\n                                                    T1.$ELAPSED \r\n                                               from $PAST_TASK_DETAILS T1\r\n                                               join $PAST_TASKS T2\r\n                                                 on T1.$TASKID = T2.$TASKID\r\n                                               join $PAST_CONNECTIONS T3\r\n                                                 on T2.$CONNECTIONID = T3.$CONNECTIONID\r\n                                              where (T3.$CLIENT_CONNECTIONID = {0}\r\n                                                 or T1.$TASKID = {1})\r\n                                                and T2.$TASK_TYPE = '{2}'";
		/// <summary>
		/// History query used by RefreshHistory. {0} is a task ID, and rows match either that task
		/// or any task whose client connection is the connection that ran it. {1} is the quoted
		/// task type.
		/// </summary>
		private const string _sqlTaskStatus3 = "select T1.$STATE,\r\n                                                    T3.$NODE, \r\n                                                    T1.$OBJECT,\r\n                                                    T1.$START_TIME,\r\n                                                    T1.$ROWS_PROCESSED,\r\n                                                    T1.$KEYWORDS_PROCESSED,\r\n                                                    T1.$ELAPSED \r\n                                               from $PAST_TASK_DETAILS T1\r\n                                               join $PAST_TASKS T2\r\n                                                 on T1.$TASKID = T2.$TASKID\r\n                                               join $PAST_CONNECTIONS T3\r\n                                                 on T2.$CONNECTIONID = T3.$CONNECTIONID\r\n                                              where (T3.$CLIENT_CONNECTIONID IN\r\n                                                      (select $CONNECTIONID \r\n                                                         from $PAST_TASKS \r\n                                                        where $TASKID = {0}) \r\n                                                 or T1.$TASKID = {0})\r\n                                                and T2.$TASK_TYPE = '{1}'";
		/// <summary>
		/// Status texts written into the grid's Status column. CleanUpRow compares against
		/// STATUS_UPDATED to decide whether to show the check image.
		/// </summary>
		private const string STATUS_PENDING = "Pending...";
		private const string STATUS_UPDATING = "Updating...";
		private const string STATUS_UPDATED = "Updated";
		private EventHandler _started;
		private EventHandler _completed;
		private WelnetixDataGridView _tables;
		private Label _status;
		private Button _elapsed;
		private int _nameIndex;
		private int _progressIndex;
		private int _statusIndex;
		private int _dateIndex;
		private int _rowsIndex;
		private int _keywordsIndex;
		private int _elapsedIndex;
		private WelnetixTaskUpdateInfo _updateInfo;
		private WelnetixEnvironmentFile _odxEnvironmentFile;
		private bool _disposed;
		/// <summary>
		/// Drives the elapsed-time display while an update runs. Execute starts it, and whichever
		/// of the worker or CleanUp finishes first stops it.
		/// </summary>
		private WelnetixTimer _timer;
		private Thread _executeThread;
		private Thread _progressThread;
		/// <summary>
		/// These volatile fields are written by the worker thread, the progress thread and the UI
		/// thread (Cancel). StopProcessing reads three of them to end the polling loops.
		/// </summary>
		private volatile bool _cancelled;
		private volatile int _connectionID;
		private volatile bool _updateDone;
		private volatile Exception _exception;
		/// <summary>
		/// Set only while the worker is inside its ODBC calls, so Cancel can cancel the command
		/// instead of aborting the thread.
		/// </summary>
		private volatile OdbcCommand _command;

		public WelnetixTaskUpdate( WelnetixEnvironmentFile envFile, WelnetixDataGridView tables, Label status = null, Button elapsed = null )
		{
			WelnetixMethod.Trace( "WelnetixTaskUpdate" );

			_odxEnvironmentFile = envFile;
			_tables = tables;
			_status = status;
			_elapsed = elapsed;
			// Column positions are looked up by header name once, so the grid must contain Name,
			// Progress, Status, Date, Rows, Keywords and Elapsed columns. Column 0 is used
			// elsewhere as the selection checkbox.
			_nameIndex = tables.Columns["Name"].Index;
			_progressIndex = tables.Columns["Progress"].Index;
			_statusIndex = tables.Columns["Status"].Index;
			_dateIndex = tables.Columns["Date"].Index;
			_rowsIndex = tables.Columns["Rows"].Index;
			_keywordsIndex = tables.Columns["Keywords"].Index;
			_elapsedIndex = tables.Columns["Elapsed"].Index;

			_timer = new WelnetixTimer();
			// On each tick, a standalone Elapsed button only gets the timer's text. Otherwise row
			// elapsed times are refreshed, but only while the grid can take focus, so that no
			// cells are touched while a modal form is up.
			_timer.Timer += ( s, a ) =>
			{
				// If we want to this while a modal form is running, we
				// need to support the various objects directly.
				if( _elapsed != null )
				{
					_elapsed.Text = a.Time;
				}
				else if( _tables.CanFocus )
				{
					ExecuteTimer();
				}
			};
		}

		public WelnetixTaskUpdateInfo Info
		{
			get { return _updateInfo; }
		}

		public event EventHandler Started
		{
			add { _started += value; }
			remove { _started -= value; }
		}

		public event EventHandler Completed
		{
			add { _completed += value; }
			remove { _completed -= value; }
		}

		/// <summary>
		/// The selection state in updateInfo must be set before the call. The method returns as
		/// soon as the threads start, and completion is reported later through Completed.
		/// </summary>
		public void Execute( WelnetixTaskUpdateInfo updateInfo )
		{
			WelnetixMethod.Trace( "Execute" );

			_updateInfo = updateInfo;

			// Clears the previous results but keeps the checkboxes and selected flags, because
			// PrepareRows and FormatCommand read them next.
			ClearCurrentData( false );

			// Resets the task outputs and the shared thread flags. CheckTaskID and
			// CheckConnectionID wait for these to become non-zero again.
			_updateInfo.command = null;
			_updateInfo.taskID = 0;
			_updateInfo.time = null;

			_cancelled = false;
			_connectionID = 0;
			_updateDone = false;
			_exception = null;

			// New threads are created on every run, so Cancel always aborts the thread that
			// belongs to the current run.
			_executeThread = new Thread( DoWork_ExecuteUpdate );
			_progressThread = new Thread( DoWork_ExecuteProgress );

			// Asumming that we are have selected at least one table.
			if( PrepareRows() == false )
			{
				// If we haven't, we can populate the tables with everything.
				if( WelnetixMessageBox.Prompt( "Update Confirmation", "Do you want to update all tables?" ) == false )
				{
					WelnetixMessageBox.Info( "Select the tables you want to update by clicking on the checkbox on the individual table.", "VelriTra" );
					OnCompletedTask( EventArgs.Empty );
					return;
				}
				// The user agreed to update everything. Every level is checked, the rows are
				// marked Pending, and the bare task text is sent with no scope.
				SelectAll();
				PrepareRows();
				_updateInfo.command = _updateInfo.task;
			}
			else
			{
				// FormatCommand returns a message when the selection cannot be run as one command. In
				// that case nothing is run and the caller is told the run is complete.
				string msg = FormatCommand();
				if( string.IsNullOrWhiteSpace( msg ) == false )
				{
					WelnetixMessageBox.Error( msg );
					OnCompletedTask( EventArgs.Empty );
					return;
				}
			}

			// Adds a thread limit to the command, so maxThreads 4 gives, for example, "UPDATE
			// INDEXES WITH MAX_THREADS=4". When maxThreads is 1, no clause is added.
			if( _updateInfo.maxThreads != 1 )
			{
				_updateInfo.command += string.Format( " WITH MAX_THREADS={0}", _updateInfo.maxThreads );
			}

			if( _started != null )
			{
				_started( this, EventArgs.Empty );
			}

			// The timer starts before the threads, so the elapsed display covers the whole run.
			// The progress thread itself waits until the worker publishes the connection ID.
			_timer.Start();
			_executeThread.Start();
			_progressThread.Start();
		}

		public void Cancel()
		{
			WelnetixMethod.Trace( "Cancel" );

			if( MessageBox.Show( "Do you want to cancel the current update?", "Confirmation", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) == DialogResult.OK )
			{
				// The progress thread sees this flag through StopProcessing and leaves its wait
				// loop within about 200 ms.
				_cancelled = true;
				if( _command != null )
				{
					// The command is running on the server, so it is cancelled through ODBC. The
					// worker then fails out of ExecuteNonQuery, and the failure is stored as
					// _exception.
					_command.Cancel();
				}
				else
				{
					// No command is in flight yet (or it has finished), so the worker thread
					// itself is stopped.
					_executeThread.Abort();
				}
			}
		}

		public void RefreshHistory( WelnetixTaskUpdateInfo updateInfo )
		{
			WelnetixMethod.Trace( "Refresh" );

			// Unlike Execute, this clears the checkboxes as well. The loops below then tick only
			// the tables found in the task's history, and the cast of Cells[0].Value to bool
			// relies on every table cell having been set to false here.
			_updateInfo = updateInfo;

			ClearCurrentData( true );

			if( updateInfo.taskID == 0 )
			{
				return;
			}

			// History is read from the past-task tables only, and a taskID of 0 leaves the grid
			// empty.
			string sql = string.Format( _sqlTaskStatus3, updateInfo.taskID, QuoteLiteral( updateInfo.task ) );
			WelnetixOdbcReader reader = _odxEnvironmentFile.OdxConnection.ExecuteReader( sql );
			while( reader.Read() )
			{
				string state = reader.GetString( 0 );
				if( string.IsNullOrWhiteSpace( state ) == false ) state = state.Trim();
				string node = reader.GetString( 1 );
				if( string.IsNullOrWhiteSpace( node ) == false ) node = node.Trim();
				string obj = reader.GetString( 2 );
				if( string.IsNullOrWhiteSpace( obj ) == false ) obj = obj.Trim();
				string db = null;

				// The object may carry a database prefix, split at the first dot: "sales.orders"
				// gives db "sales" and obj "orders". With no dot, db stays null and matches every
				// database.
				int p = obj.IndexOf( '.' );
				if( p != -1 )
				{
					db = obj.Substring( 0, p );
					obj = obj.Substring( p + 1 );
				}

				foreach( WelnetixTaskUpdateInfo.NodeInfo nodeInfo in _updateInfo.nodes )
				{
					// A blank node name matches every node. Otherwise only the node with that
					// exact name is searched.
					if( string.IsNullOrWhiteSpace( node ) == false && nodeInfo.odxNode.Name != node ) continue;
					foreach( WelnetixTaskUpdateInfo.DatabaseInfo dbInfo in nodeInfo.databases )
					{
						if( db != null && dbInfo.odxDatabase.Name != db ) continue;
						foreach( WelnetixTaskUpdateInfo.TableInfo tabInfo in dbInfo.tables )
						{
							// The first table with this name in each matching database takes the
							// row. The break below leaves only the table loop, so the same name in
							// another database that passes the filter is also filled.
							if( tabInfo.odxTable.Name != obj ) continue;

							tabInfo.row.Cells[0].Value = true;

							if( state == "Inapplicable" )
							{
								// If its inapplicable, its considered to be completed.
								if( _updateInfo.task == TASK_UPDATE_INDEXES )
								{
									state = "Not indexed";
								}
								else
								{
									state = "Not applicable";
								}
							}
							else
							{
								if( string.IsNullOrWhiteSpace( state ) || state == "Completed" )
								{
									state = STATUS_UPDATED;
								}

								// Only applicable rows carry usable timing and counts.
								// Inapplicable tables keep only their status text and add nothing
								// to the totals.
								DateTime s = reader.GetDateTime( 3 );
								tabInfo.rowCount = reader.GetInt64( 4 );
								tabInfo.kwdCount = reader.GetInt64( 5 );

								tabInfo.row.Cells[_dateIndex].Value = WelnetixMethod.FormatDate( s, false );
								tabInfo.row.Cells[_rowsIndex].Value = WelnetixMethod.FormatNumber( tabInfo.rowCount );
								tabInfo.row.Cells[_keywordsIndex].Value = WelnetixMethod.FormatNumber( tabInfo.kwdCount );
								tabInfo.row.Cells[_elapsedIndex].Value = reader.GetElapsed( 6 );

								// These will got further up the tree each time.
								DateTime e = s.AddSeconds( reader.GetDouble( 6 ) );
								// Database and node totals take the earliest start and the latest
								// end (start plus elapsed seconds). For example, a table starting
								// at 10:00:00 that ran 30 s and one starting at 10:00:20 that ran
								// 60 s give a span of 10:00:00 to 10:01:20, shown as 1:20.
								if( nodeInfo.start == DateTime.MinValue || nodeInfo.start > s) nodeInfo.start = s;
								if( nodeInfo.stop == DateTime.MinValue || nodeInfo.stop < e) nodeInfo.stop = e;
								nodeInfo.rowCount += tabInfo.rowCount;
								nodeInfo.kwdCount += tabInfo.kwdCount;
								if( dbInfo.start == DateTime.MinValue || dbInfo.start > s) dbInfo.start = s;
								if( dbInfo.stop == DateTime.MinValue || dbInfo.stop < e) dbInfo.stop = e;
								dbInfo.rowCount += tabInfo.rowCount;
								dbInfo.kwdCount += tabInfo.kwdCount;
							}

							tabInfo.row.Cells[_statusIndex].Value = state;
							break;
						}
					}
				}
			}

			// A second pass sets each database checkbox only when all of its tables were ticked.
			// The node checkbox is cleared as soon as any database with a row has an unticked
			// table.
			foreach( WelnetixTaskUpdateInfo.NodeInfo nodeInfo in _updateInfo.nodes )
			{
				bool nodeSelected = true;

				foreach( WelnetixTaskUpdateInfo.DatabaseInfo dbInfo in nodeInfo.databases )
				{
					if( dbInfo.row == null ) continue;

					bool done = true;
					foreach( WelnetixTaskUpdateInfo.TableInfo tabInfo in dbInfo.tables )
					{
						if( (bool)tabInfo.row.Cells[0].Value == false )
						{
							done = nodeSelected = false;
							break;
						}
					}
					dbInfo.row.Cells[0].Value = done;

					// Database and node rows always show Updated here, whatever the states of
					// their tables were.
					dbInfo.row.Cells[_statusIndex].Value = STATUS_UPDATED;
					dbInfo.row.Cells[_dateIndex].Value = WelnetixMethod.FormatDate( dbInfo.start, false );
					dbInfo.row.Cells[_rowsIndex].Value = WelnetixMethod.FormatNumber( dbInfo.rowCount );
					dbInfo.row.Cells[_keywordsIndex].Value = WelnetixMethod.FormatNumber( dbInfo.kwdCount );
					dbInfo.row.Cells[_elapsedIndex].Value = WelnetixMethod.FormatTime( dbInfo.stop - dbInfo.start );
				}

				if( nodeInfo.row != null )
				{
					nodeInfo.row.Cells[0].Value = nodeSelected;

					nodeInfo.row.Cells[_statusIndex].Value = STATUS_UPDATED;
					nodeInfo.row.Cells[_dateIndex].Value = WelnetixMethod.FormatDate( nodeInfo.start, false );
					nodeInfo.row.Cells[_rowsIndex].Value = WelnetixMethod.FormatNumber( nodeInfo.rowCount );
					nodeInfo.row.Cells[_keywordsIndex].Value = WelnetixMethod.FormatNumber( nodeInfo.kwdCount );
					nodeInfo.row.Cells[_elapsedIndex].Value = WelnetixMethod.FormatTime( nodeInfo.stop - nodeInfo.start );
				}
			}
		}

		public void Dispose()
		{
			// Only the timer is released. A second call does nothing because of the _disposed
			// flag.
			if( _disposed == false )
			{
				WelnetixMethod.Trace( "Dispose" );

				if( _timer != null )
				{
					_timer.Dispose();
				}

				_disposed = true;
			}
		}

		/// <summary>
		/// Doubles single quotes so that a value can sit inside the '...' literals of the status
		/// queries, so A'B becomes A''B. Null passes through unchanged.
		/// </summary>
		private static string QuoteLiteral( string value )
		{
			return value == null ? null : value.Replace( "'", "''" );
		}

		/// <summary>
		/// Resets the grid cells and per-level run state (spinner, done, start and stop, counts)
		/// for every node, database and table. Node and database rows may be null, but table rows
		/// are always used.
		/// </summary>
		private void ClearCurrentData( bool clearSelection )
		{
			WelnetixMethod.Trace( "ClearCurrentData({0})", clearSelection );

			foreach( WelnetixTaskUpdateInfo.NodeInfo nodeInfo in _updateInfo.nodes )
			{
				if( nodeInfo.row != null )
				{
					ClearRow( nodeInfo.row, clearSelection );
				}
				// done must go back to false here, because UpdateProgress and ExecuteTimer skip
				// items that are already done.
				nodeInfo.spinner = nodeInfo.done = false;
				nodeInfo.start = nodeInfo.stop = DateTime.MinValue;
				nodeInfo.rowCount = nodeInfo.kwdCount = 0;
				if( clearSelection ) nodeInfo.selected = false;

				foreach( WelnetixTaskUpdateInfo.DatabaseInfo dbInfo in nodeInfo.databases )
				{
					if( dbInfo.row != null )
					{
						ClearRow( dbInfo.row, clearSelection );
					}
					dbInfo.spinner = dbInfo.done = false;
					dbInfo.start = dbInfo.stop = DateTime.MinValue;
					dbInfo.rowCount = dbInfo.kwdCount = 0;
					if( clearSelection ) dbInfo.selected = false;

					foreach( WelnetixTaskUpdateInfo.TableInfo tabInfo in dbInfo.tables )
					{
						ClearRow( tabInfo.row, clearSelection );
						tabInfo.spinner = tabInfo.done = false;
						tabInfo.start = DateTime.MinValue;
						tabInfo.rowCount = tabInfo.kwdCount = 0;
						if( clearSelection ) tabInfo.selected = false;
					}
				}
			}
		}

		/// <summary>
		/// Marks every selected node, database and table row as Pending. It returns true if
		/// anything at any level is selected, which is how Execute detects an empty selection.
		/// </summary>
		private bool PrepareRows()
		{
			WelnetixMethod.Trace( "PrepareRows" );

			bool selected = false;
			foreach( WelnetixTaskUpdateInfo.NodeInfo nodeInfo in _updateInfo.nodes )
			{
				if( nodeInfo.selected )
				{
					selected = true;
					if( nodeInfo.row != null )
					{
						nodeInfo.row.Cells[_statusIndex].Value = STATUS_PENDING;
					}
				}

				foreach( WelnetixTaskUpdateInfo.DatabaseInfo dbInfo in nodeInfo.databases )
				{
					if( dbInfo.selected )
					{
						selected = true;
						if( dbInfo.row != null )
						{
							dbInfo.row.Cells[_statusIndex].Value = STATUS_PENDING;
						}
					}

					foreach( WelnetixTaskUpdateInfo.TableInfo tabInfo in dbInfo.tables )
					{
						if( tabInfo.selected )
						{
							selected = true;
							tabInfo.row.Cells[_statusIndex].Value = STATUS_PENDING;
						}
					}
				}
			}
			return selected;
		}

		/// <summary>
		/// Selects every node, database and table, both in the info objects and in the checkbox
		/// cells.
		/// </summary>
		private void SelectAll()
		{
			WelnetixMethod.Trace( "SelectAll" );

			foreach( WelnetixTaskUpdateInfo.NodeInfo nodeInfo in _updateInfo.nodes )
			{
				nodeInfo.selected = true;
				if( nodeInfo.row != null ) nodeInfo.row.Cells[0].Value = true;

				foreach( WelnetixTaskUpdateInfo.DatabaseInfo dbInfo in nodeInfo.databases )
				{
					dbInfo.selected = true;
					if( dbInfo.row != null ) dbInfo.row.Cells[0].Value = true;

					foreach( WelnetixTaskUpdateInfo.TableInfo tabInfo in dbInfo.tables )
					{
						tabInfo.row.Cells[0].Value = true;
						tabInfo.selected = true;
					}
				}
			}

			// Refreshes the header checkbox of each of the three grids. nodes[0] and its
			// databases[0] must exist.
			if( _updateInfo.nodes[0].row != null ) ((WelnetixDataGridView)_updateInfo.nodes[0].row.DataGridView).UpdateChoiceHeaderUI();
			if( _updateInfo.nodes[0].databases[0].row != null ) ((WelnetixDataGridView)_updateInfo.nodes[0].databases[0].row.DataGridView).UpdateChoiceHeaderUI();
			_tables.UpdateChoiceHeaderUI();
		}

		/// <summary>
		/// Builds _updateInfo.command from the selection, and returns an error message instead when
		/// the selection cannot be expressed as one command. When there are several nodes or
		/// databases, only whole-node scopes are allowed. A single node with a single database may
		/// instead name tables.
		/// </summary>
		private string FormatCommand()
		{
			WelnetixMethod.Trace( "FormatCommand" );

			// Several nodes, or one node holding several databases. In the single-node case the
			// count is 0 or 1, so either the plain task runs or the whole-nodes message is
			// returned.
			if( _updateInfo.nodes.Count > 1 || _updateInfo.nodes[0].databases.Count > 1 )
			{
				int count = 0;
				foreach( WelnetixTaskUpdateInfo.NodeInfo nodeInfo in _updateInfo.nodes )
				{
					if( nodeInfo.selected ) count++;
				}

				// If they are all selected, we can update all nodes.
				if( count == _updateInfo.nodes.Count )
				{
					_updateInfo.command = _updateInfo.task;
				}
				else if( count != 0 )
				{
					StringBuilder s = new StringBuilder();
					// For example, with nodes A, B and C where A and C are selected, the result is
					// "UPDATE INDEXES ON NODES A,C".
					if( count == 1 )
					{
						s.Append( " ON NODE " );
					}
					else
					{
						s.Append( " ON NODES " );
					}

					// At this point we need to check to make sure that every node has the same database selected.
					foreach( WelnetixTaskUpdateInfo.NodeInfo nodeInfo in _updateInfo.nodes )
					{
						if( nodeInfo.selected )
						{
							s.Append( nodeInfo.odxNode.Name );
							s.Append( "," );
						}
						else
						{
							// An unselected node must have nothing selected below it. Any selected
							// database or table there means the selection is partial, and it is
							// rejected.
							string msg = null;
							foreach( WelnetixTaskUpdateInfo.DatabaseInfo dbInfo in nodeInfo.databases)
							{
								if( dbInfo.selected )
								{
									msg = "You must select the same database to update for each node";
									break;
								}
								foreach( WelnetixTaskUpdateInfo.TableInfo tabInfo in dbInfo.tables )
								{
									if( tabInfo.selected )
									{
										msg = "You must select the same tables to update for each node";
										break;
									}
								}
								if( msg != null ) break;
							}
							if( msg != null ) return msg;
						}
					}
					// Removes the trailing comma. At least one node was appended, because count is
					// not zero in this branch.
					s.Length -= 1;
					_updateInfo.command = _updateInfo.task + s.ToString();
				}
				else
				{
					return "You must select whole nodes to update";
				}
			}
			else if( _updateInfo.nodes[0].selected || _updateInfo.nodes[0].databases[0].selected )
			{
				// With one node and one database, selecting either level means the whole database,
				// so no scope is added.
				_updateInfo.command = _updateInfo.task;
			}
			else
			{
				// Names the selected tables, for example "UPDATE INDEXES for tables T1,T2".
				// PrepareRows has already confirmed that at least one table is selected, so the
				// builder is never empty when its last comma is removed.
				StringBuilder s = new StringBuilder();
				int count = 0;
				foreach( WelnetixTaskUpdateInfo.TableInfo tabInfo in _updateInfo.nodes[0].databases[0].tables )
				{
					if( tabInfo.selected )
					{
						s.Append( tabInfo.odxTable.Name );
						s.Append( ',' );
						count++;
					}
				}
				s.Length -= 1;
				_updateInfo.command = string.Format( "{0} for {1} {2}", _updateInfo.task, count == 1 ? "table" : "tables", s.ToString() );
			}

			return null;
		}

		/// <summary>
		/// Raises Completed on the calling thread. That is the UI thread from Execute, but the
		/// progress thread when called from CleanUp.
		/// </summary>
		private void OnCompletedTask( EventArgs e )
		{
			WelnetixMethod.Trace( "OnCompletedTask" );

			if( _completed != null )
			{
				_completed( this, e );
			}
		}

		/// <summary>
		/// Blanks the result cells of a row. The checkbox in column 0 is cleared only when
		/// clearSelection is true.
		/// </summary>
		private void ClearRow( DataGridViewRow row, bool clearSelection )
		{
			if( clearSelection ) row.Cells[0].Value = false;
			row.Cells[_progressIndex].Value = null;
			row.Cells[_statusIndex].Value = null;
			row.Cells[_dateIndex].Value = null;
			row.Cells[_rowsIndex].Value = null;
			row.Cells[_keywordsIndex].Value = null;
			row.Cells[_elapsedIndex].Value = null;
		}

		/// <summary>
		/// Worker thread body. It runs the update synchronously and signals the end through
		/// _updateDone or _exception, which the progress thread polls.
		/// </summary>
		private void DoWork_ExecuteUpdate()
		{
			WelnetixMethod.Trace( "DoWork_ExecuteUpdate" );

			try
			{
				// A CommandTimeout of 0 removes the ODBC time limit, because an update can run for
				// a long time.
				using( OdbcConnection odbcConn = _odxEnvironmentFile.OdbcConnection )
				using( OdbcCommand odbcCmd = new OdbcCommand( null, odbcConn ) )
				{

					_command = odbcCmd;

					// First we get the connection identifier for this connection.
					odbcCmd.CommandTimeout = 0;
					odbcCmd.CommandText = "$CONNECTIONID";
					// The value returned by this call is taken as the connection ID.
					// CheckConnectionID waits for it to become non-zero before polling.
					_connectionID = odbcCmd.ExecuteNonQuery();

					// Now we execute the procedure that indexes the tables.
					odbcCmd.CommandText = _updateInfo.command;
					// Blocks until the server finishes the whole task. Meanwhile the progress
					// thread watches it through the status queries.
					odbcCmd.ExecuteNonQuery();
				}

				_command = null;

				// The environment's content is refreshed only after a successful run.
				_odxEnvironmentFile.RefreshContent();
			}
			catch( Exception e )
			{
				// The error is kept for CleanUp to report. Setting it also ends the progress loop
				// through StopProcessing.
				_exception = e;
			}
			finally
			{
				_command = null;
			}

			// This should be fine, we are done.
			_timer.Stop();
			// Setting _updateDone after stopping the timer ends the polling loop, which then moves
			// on to CleanUp.
			_updateDone = true;
		}

		/// <summary>
		/// Shows a live elapsed time (now minus start) for every node, database and table that has
		/// started but is not done yet.
		/// </summary>
		private void ExecuteTimer()
		{
			WelnetixMethod.Trace( "ExecuteTimer" );

			foreach( WelnetixTaskUpdateInfo.NodeInfo nodeInfo in _updateInfo.nodes )
			{
				if( nodeInfo.row != null && nodeInfo.done == false && nodeInfo.start != DateTime.MinValue )
				{
					nodeInfo.row.Cells[_elapsedIndex].Value = WelnetixMethod.FormatTime( DateTime.Now - nodeInfo.start );
				}
				foreach( WelnetixTaskUpdateInfo.DatabaseInfo dbInfo in nodeInfo.databases )
				{
					if( dbInfo.row != null && dbInfo.done == false && dbInfo.start != DateTime.MinValue )
					{
						dbInfo.row.Cells[_elapsedIndex].Value = WelnetixMethod.FormatTime( DateTime.Now - dbInfo.start );
					}
					foreach( WelnetixTaskUpdateInfo.TableInfo tabInfo in dbInfo.tables )
					{
						if( tabInfo.done == false && tabInfo.start != DateTime.MinValue )
						{
							tabInfo.row.Cells[_elapsedIndex].Value = WelnetixMethod.FormatTime( DateTime.Now - tabInfo.start );
						}
					}
				}
			}
		}

		/// <summary>
		/// True once the worker has finished, the user has cancelled, or either thread has captured
		/// an error.
		/// </summary>
		private bool StopProcessing()
		{
			return _updateDone || _cancelled || _exception != null;
		}

		/// <summary>
		/// Progress thread body. It waits for the connection and task IDs, polls the live status
		/// query with back-off until StopProcessing holds, and always finishes with CleanUp, even
		/// when an ID could not be found.
		/// </summary>
		private void DoWork_ExecuteProgress()
		{
			WelnetixMethod.Trace( "DoWork_ExecuteProgress" );

			string sql = null;

			try
			{
				// Let's get the connection identifier.
				if( CheckConnectionID() == false ) return;

				// Now let's try to get the task identifier.
				if( CheckTaskID() == false ) return;

				// Let's keep track of how many times we don't get results in a row, if we
				// don't get results in a row, we can decrease our timeout, so we don't 
				// slam the database.
				int missed = 0;
				// We want to do it more frequently initially.
				int timeout = 5;

				// The query is formatted once, because the connection ID, task ID and task do not
				// change during the run.
				sql = string.Format( _sqlTaskStatus1, _connectionID, _updateInfo.taskID, QuoteLiteral( _updateInfo.task ) );
				while( StopProcessing() == false )
				{
					if( UpdateProgress( sql, false ) )
					{
						missed = 0;
						timeout = 5;
					}
					else if( missed >= timeout )
					{
						// Back-off is measured in 200 ms ticks. After 5 empty polls one second
						// apart, the gap grows to 3 s. After 15 more empty polls it grows to 5 s
						// and stays there, and any change resets it to 1 s.
						missed = 0;
						if( timeout == 5 ) timeout = 15;
						else if( timeout == 15 ) timeout = 25;
					}

					// Due to the cancel button we need to check a bit more frequently.
					for( int i = 0; i < timeout; i++ )
					{
						// The wait is split into 200 ms sleeps so that cancellation or completion
						// is noticed quickly.
						Thread.Sleep( 200 );
						if( StopProcessing() ) break;
					}
					// This runs after a successful poll too, so the count starts at 1 for the next
					// round.
					missed++;

					// We need to make sure we don't keep a modal form from doing anything.
					CheckFocus();
				}
			}
			catch( Exception e )
			{
				_exception = e;
			}
			finally
			{
				CleanUp();
			}
		}

		/// <summary>
		/// Runs one status query and applies each row to the matching table, then rolls the results
		/// up into databases and nodes. It returns true if any cell changed, which drives the
		/// back-off in DoWork_ExecuteProgress and the repeat loop in CleanUp. Errors are stored in
		/// _exception rather than thrown.
		/// </summary>
		private bool UpdateProgress( string sql, bool cleanUp )
		{
			WelnetixMethod.Trace( "UpdateProgress" );

			bool update = false;

			try
			{
				WelnetixOdbcReader reader = _odxEnvironmentFile.OdxConnection.ExecuteReader( sql );
				while( reader.Read() )
				{
					// During the final cleanup passes, every row is read even though processing
					// has stopped.
					if( cleanUp == false && StopProcessing() )
					{
						break;
					}

					// Get the status. This will tell us what do to. It's also trimmed.
					string state = reader.GetString( 0 );
					if( string.IsNullOrWhiteSpace( state ) == false )
					{
						state = state.Trim();
					}

					// Tables that have not started yet are left showing Pending.
					if( state == "Pending" ) continue;

					// Now get the node.
					string node = reader.GetString( 1 );
					if( string.IsNullOrWhiteSpace( node ) == false )
					{
						node = node.Trim();
					}

					// Now get the object. This may include the database.
					string obj = reader.GetString( 2 );
					if( string.IsNullOrWhiteSpace( obj ) == false )
					{
						obj = obj.Trim();
					}
					string db = null;

					// The object is split at the first dot into a database and a table name, as in
					// RefreshHistory.
					int p = obj.IndexOf( '.' );
					if( p != -1 )
					{
						db = obj.Substring( 0, p );
						obj = obj.Substring( p + 1 );
					}

					// Find the table.
					WelnetixTaskUpdateInfo.TableInfo tableInfo = null;
					// A node with no grid row accepts any node name. A node with a row must match
					// the reported node name.
					foreach( WelnetixTaskUpdateInfo.NodeInfo nodeInfo in _updateInfo.nodes )
					{
						if( nodeInfo.row != null && nodeInfo.odxNode.Name != node ) continue;
						foreach( WelnetixTaskUpdateInfo.DatabaseInfo dbInfo in nodeInfo.databases )
						{
							if( db != null && db != dbInfo.odxDatabase.Name ) continue;
							foreach( WelnetixTaskUpdateInfo.TableInfo tabInfo in dbInfo.tables )
							{
								if( obj == tabInfo.odxTable.Name ) 
								{
									tableInfo = tabInfo;
									break;
								}
							}
							if( tableInfo != null ) break;
						}
						break;
					}

					// Just in case we've received the same row twice.
					if( tableInfo == null || tableInfo.done )
					{
						// Finished tables are ignored, so repeated rows from several cleanup
						// passes do not restart spinners or change statuses.
						continue;
					}

					// If the table is inapplicable, we're done.
					if( state == "Inapplicable" )
					{
						// An inapplicable table counts as done, with no date, counts or spinner.
						tableInfo.row.Cells[_statusIndex].Value = _updateInfo.task == TASK_UPDATE_INDEXES ? "Not indexed" : "Not applicable";
						tableInfo.done = update = true;
						continue;
					}

					// We want to make sure we can see this row.
					if( tableInfo.row.Index >= 0 )
					{
						// A row whose Index is negative is not in a grid, so there is nothing to
						// scroll to.
						_tables.ScrollRowIntoView( tableInfo.row );
					}

					// The first time a table is seen running, its start date is recorded. The
					// first start also becomes the start of its database and node (which switch to
					// Updating) and the task's overall time.
					if( tableInfo.start == DateTime.MinValue )
					{
						tableInfo.row.Cells[_dateIndex].Value = WelnetixMethod.FormatDate( tableInfo.start = reader.GetDateTime( 3 ), false );
						if( tableInfo.dbInfo.row != null && tableInfo.dbInfo.start == DateTime.MinValue )
						{
							tableInfo.dbInfo.row.Cells[_dateIndex].Value = WelnetixMethod.FormatDate( tableInfo.dbInfo.start = tableInfo.start, false );
							tableInfo.dbInfo.row.Cells[_statusIndex].Value = STATUS_UPDATING;
						}
						if( tableInfo.dbInfo.nodeInfo.row != null && tableInfo.dbInfo.nodeInfo.start == DateTime.MinValue )
						{
							tableInfo.dbInfo.nodeInfo.row.Cells[_dateIndex].Value = WelnetixMethod.FormatDate( tableInfo.dbInfo.nodeInfo.start = tableInfo.start, false );
							tableInfo.dbInfo.nodeInfo.row.Cells[_statusIndex].Value = STATUS_UPDATING;
						}
						if( _updateInfo.time == null ) _updateInfo.time = WelnetixMethod.FormatDate( tableInfo.start, false );
						update = true;
					}

					// Let's see what we need to update.
					long rowCount = reader.GetInt64( 4 );
					long kwdCount = reader.GetInt64( 5 );
					// Counts are written only when they change, so an unchanged poll returns false
					// and lets the back-off grow.
					if( rowCount != tableInfo.rowCount || kwdCount != tableInfo.kwdCount )
					{
						tableInfo.row.Cells[_rowsIndex].Value = WelnetixMethod.FormatNumber( tableInfo.rowCount = rowCount );
						tableInfo.row.Cells[_keywordsIndex].Value = WelnetixMethod.FormatNumber( tableInfo.kwdCount = kwdCount );
						update = true;
					}

					// The status.
					if( string.IsNullOrWhiteSpace( state ) || state == "Completed" )
					{
						if( tableInfo.spinner )
						{
							tableInfo.dgv.AnimateImage( tableInfo.row.Cells[_progressIndex], false );
							tableInfo.spinner = false;
						}

						// If it is, we want to stop
						tableInfo.row.Cells[_statusIndex].Value = STATUS_UPDATED;
						tableInfo.row.Cells[_elapsedIndex].Value = reader.GetElapsed( 6 );
						tableInfo.row.Cells[_progressIndex].Value = WelnetixResources.check;
						tableInfo.done = update = true;
					}
					else
					{
						// We are updating
						tableInfo.row.Cells[_statusIndex].Value = state;
						// A running table, together with its database and node, gets an animated
						// progress image. The spinner flags make sure the animation is started
						// only once per row.
						if( tableInfo.spinner == false )
						{
							tableInfo.dgv.AnimateImage( tableInfo.row.Cells[_progressIndex], true );
							tableInfo.spinner = true;
						}

						if( tableInfo.dbInfo.row != null && tableInfo.dbInfo.spinner == false )
						{
							tableInfo.dbInfo.dgv.AnimateImage( tableInfo.dbInfo.row.Cells[_progressIndex], true );
							tableInfo.dbInfo.spinner = true;
						}

						if( tableInfo.dbInfo.nodeInfo.row != null && tableInfo.dbInfo.nodeInfo.spinner == false )
						{
							tableInfo.dbInfo.nodeInfo.dgv.AnimateImage( tableInfo.dbInfo.nodeInfo.row.Cells[_progressIndex], true );
							tableInfo.dbInfo.nodeInfo.spinner = true;
						}
					}
				}

				// If we updated anything, let's update the nodes and the databases.
				if( update )
				{
					// Rolls up unfinished nodes. Each node is assumed done, then marked not done
					// if any database still has an unfinished table. A database that is already
					// done adds its stored totals instead of being summed again.
					foreach( WelnetixTaskUpdateInfo.NodeInfo nodeInfo in _updateInfo.nodes )
					{
						if( nodeInfo.done ) continue;
						nodeInfo.done = true;

						long rowCount = 0;
						long kwdCount = 0;

						foreach( WelnetixTaskUpdateInfo.DatabaseInfo dbInfo in nodeInfo.databases )
						{
							if( dbInfo.done )
							{
								rowCount += dbInfo.rowCount;
								kwdCount += dbInfo.kwdCount;
								continue;
							}

							dbInfo.done = true;

							long dbRowCount = 0, dbKwdCount = 0;
							foreach( WelnetixTaskUpdateInfo.TableInfo tabInfo in dbInfo.tables )
							{
								if( tabInfo.done == false ) dbInfo.done = false;
								dbRowCount += tabInfo.rowCount;
								dbKwdCount += tabInfo.kwdCount;
							}
							rowCount += dbRowCount;
							kwdCount += dbKwdCount;

							// For example, a database with three tables of which two are done
							// stays not done, so its node also stays not done and keeps its
							// spinner.
							if( dbInfo.done == false ) nodeInfo.done = false;

							if( dbInfo.row != null )
							{
								dbInfo.row.Cells[_rowsIndex].Value = WelnetixMethod.FormatNumber( dbRowCount );
								dbInfo.row.Cells[_keywordsIndex].Value = WelnetixMethod.FormatNumber( dbKwdCount );

								if( dbInfo.done )
								{
									if( dbInfo.spinner )
									{
										dbInfo.dgv.AnimateImage( dbInfo.row.Cells[_progressIndex], false );
										dbInfo.spinner = false;
									}
									dbInfo.row.Cells[_statusIndex].Value = STATUS_UPDATED;
									dbInfo.row.Cells[_progressIndex].Value = WelnetixResources.check;
									// Database totals are stored only once the database is done,
									// because the done branch above reads them from here.
									dbInfo.rowCount = dbRowCount;
									dbInfo.kwdCount = dbKwdCount;
								}
							}
						}

						if( nodeInfo.row != null )
						{
							nodeInfo.row.Cells[_rowsIndex].Value = WelnetixMethod.FormatNumber( rowCount );
							nodeInfo.row.Cells[_keywordsIndex].Value = WelnetixMethod.FormatNumber( kwdCount );

							if( nodeInfo.done && nodeInfo.spinner ) 
							{
								nodeInfo.dgv.AnimateImage( nodeInfo.row.Cells[_progressIndex], false );
								nodeInfo.spinner = false;
								nodeInfo.row.Cells[_statusIndex].Value = STATUS_UPDATED;
								nodeInfo.row.Cells[_progressIndex].Value = WelnetixResources.check;
							}
						}
					}
				}
			}
			catch( Exception e )
			{
				_exception = e;
			}

			return update;
		}

		/// <summary>
		/// Waits up to 50 × 100 ms, about 5 seconds, for the worker to publish the connection ID.
		/// If none arrives, an error is recorded, which makes CleanUp report a failure.
		/// </summary>
		private bool CheckConnectionID()
		{
			WelnetixMethod.Trace( "CheckConnectionID" );

			// Wait for the update thread to return the connection identifier.
			for( int i = 0; _connectionID == 0 && i < 50; i++ )
			{
				// The worker writes _connectionID, and because the field is volatile this loop
				// sees the new value.
				Thread.Sleep( 100 );
			}
			if( _connectionID == 0 )
			{
				_exception = new Exception("Unable to get connection ID");
			}
			return _connectionID != 0;
		}

		/// <summary>
		/// Looks up the task started on this connection, trying up to 50 times with 100 ms pauses.
		/// A query error is stored and ends the attempts at once.
		/// </summary>
		private bool CheckTaskID()
		{
			WelnetixMethod.Trace( "CheckTaskID" );

			for( int i = 0; _updateInfo.taskID == 0 && i < 50; i++ )
			{
				try
				{
					WelnetixOdbcReader reader = _odxEnvironmentFile.OdxConnection.ExecuteReader( string.Format( _sqlTaskID, _connectionID ) );
					if( reader.Read() ) _updateInfo.taskID = reader.GetInt32( 0 );
					if( _updateInfo.taskID == 0 ) 
					{
						Thread.Sleep( 100 );
					}
				}
				catch( Exception e )
				{
					_exception = e;
					break;
				}
			}
			return _updateInfo.taskID != 0;
		}

		/// <summary>
		/// While the grid cannot take focus, for example behind a modal form, this thread pumps
		/// messages and holds off further grid updates until focus returns or processing stops.
		/// </summary>
		private void CheckFocus()
		{
			WelnetixMethod.Trace( "CheckFocus" );

			while( _tables.CanFocus == false && StopProcessing() == false )
			{
				Application.DoEvents();
				Thread.Sleep( 200 );
			}
		}

		private void CleanUp()
		{
			// Repeats the live query until a pass changes nothing, then runs the past-task query
			// once, so that tasks that finished between polls still get their final values. It
			// then reports the outcome and raises Completed.
			WelnetixMethod.Trace( "CleanUp" );

			// We can process this again, but just the current state will be fine.
			string sql = string.Format( _sqlTaskStatus1, _connectionID, _updateInfo.taskID, QuoteLiteral( _updateInfo.task ) );
			while( UpdateProgress( sql, true ) ) ;


			// If the table is ready within a split second, we have not logged this task.
			sql = string.Format( _sqlTaskStatus2, _connectionID, _updateInfo.taskID, QuoteLiteral( _updateInfo.task ) );
			UpdateProgress( sql, true );

			// With a status label, only a summary line is shown. Cancellation takes precedence
			// over an error, and success shows the timer's total time.
			if( _status != null )
			{
				if( _cancelled )
				{
					_status.Text = "Indexing was cancelled";
				}
				else if( _exception != null )
				{
					_status.Text = WelnetixMethod.FormatOdbcException(_exception);
				}
				else
				{
					_status.Text = string.Format( "Indexes were successfully built in {0}", WelnetixMethod.FormatElapsed( _timer.TotalSeconds, true ) );
				}
				_elapsed.Text = "Complete!";
			}
			else
			{
				// Without a label, unfinished rows are closed out, or every node and database row
				// when an error occurred. Only the first of those rows offers the clickable error
				// message.
				bool showClick = true;
				foreach( WelnetixTaskUpdateInfo.NodeInfo nodeInfo in _updateInfo.nodes )
				{
					if( nodeInfo.row != null )
					{
						if( nodeInfo.done == false || _exception != null )
						{
							CleanUpRow( nodeInfo.dgv, nodeInfo.row, nodeInfo.start, nodeInfo.spinner, showClick );
							showClick = false;
						}
					}

					foreach( WelnetixTaskUpdateInfo.DatabaseInfo dbInfo in nodeInfo.databases )
					{
						if( dbInfo.row != null )
						{
							if( dbInfo.done == false || _exception != null )
							{
								CleanUpRow( dbInfo.dgv, dbInfo.row, dbInfo.start, dbInfo.spinner, showClick );
								showClick = false;
							}
						}
						foreach( WelnetixTaskUpdateInfo.TableInfo tabInfo in dbInfo.tables )
						{
							// If we have multiple tables to update, we could get an exception
							// before we've completed one or more waiting tables.
							if( tabInfo.done == false && tabInfo.selected )
							{
								// Selected tables that never finished get a final status but no
								// clickable error.
								CleanUpRow( tabInfo.dgv, tabInfo.row, tabInfo.start, tabInfo.spinner, false );
							}
						}
					}
				}
			}

			// The worker may still be running (for example after an ID lookup failed), so the
			// timer is stopped here and the run is marked done.
			if( _updateDone == false )
			{
				_timer.Stop();
				_updateDone = true;
			}

			OnCompletedTask( EventArgs.Empty );
		}

		/// <summary>
		/// Gives a row its final state. Cancelled takes precedence over an error, and an error over
		/// Updated. The elapsed time is cleared on error, or otherwise set to now minus start if
		/// the row had started.
		/// </summary>
		private void CleanUpRow( WelnetixDataGridView dgv, DataGridViewRow row, DateTime start, bool spinner, bool showClick )
		{
			WelnetixMethod.Trace( "CleanUpRow({0},{1},{2}", row.Cells[1].Value, start, spinner );

			// We want to stop the spinner, by changing the data.
			// Let's change the state too, at least to something that
			// lets us know that it has been updated.
			string state = _cancelled ? "Cancelled" : _exception != null ? showClick ? "Click here to see the error." : "Error" : STATUS_UPDATED;
			row.Cells[_statusIndex].Value = state;
			// The exception object is stored in the cell Tag only for the row offering "Click here
			// to see the error.", so a click on that row can find it.
			row.Cells[_statusIndex].Tag = showClick ? _exception : null;

			// The elapsed time.
			if( _exception != null )
			{
				row.Cells[_elapsedIndex].Value = null;
			}
			else if( start != DateTime.MinValue )
			{
				row.Cells[_elapsedIndex].Value = WelnetixMethod.FormatTime( DateTime.Now - start );
			}

			// Update the animated progress gif after the status is set.
			if( spinner )
			{
				dgv.AnimateImage( row.Cells[_progressIndex], false );
				// The check image replaces the stopped spinner only on success. Cancelled or
				// failed rows keep whatever image the stopped animation leaves.
				if( state == STATUS_UPDATED ) row.Cells[_progressIndex].Value = WelnetixResources.check;
			}
		}
	}
}

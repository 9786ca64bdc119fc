/*
 * Wraps one OdbcCommand and at most one open reader on the connection owned by an OmniSearchOdbc
 * instance, with a statement number used to tag queries for explain plans. Every execution goes
 * through ExecuteSql, which ensures the connection is open, closes the previous reader, reuses or
 * creates the command, and retries once when the owner reports a dropped connection. The reader
 * accessors time each driver call with the owner's clock, set HasError on failure and rethrow.
 * Side queries run on their own short-lived command so the main reader stays open.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Text;

namespace Welnetix.OmniSearch.Configuration {
    /// <summary>
    /// Helper methods for conducting ODBC operations.  Replaces CompositeData, but these methods do not
    /// perform Response.Flush() operations, and instead are coded so Flush can be performed asynchronously.
    /// This supports Comet-like behaviors for returning a query status.
    /// Use this class independent of the library files and CompositeData.
    /// </summary>
    public class OmniSearchOdbcStatement : IDisposable {
        /// <summary>
        /// ColumnCount, HasRows and ResultSet need an open reader from ExecuteQuery. ResultSet
        /// loads the rows the reader has not yet read, so a later Read finds none of them.
        /// </summary>
        public int ColumnCount { get { return Reader.FieldCount; } }
        public bool HasRows { get { return Reader.HasRows; } }
        public DataTable ResultSet {
            get {
                var dt = new DataTable();
                dt.Load(Reader);
                return dt;
            }
        }
        public string ExplainPlan { get; set; }
        /// <summary>
        /// Cleared at the start of ExecuteQuery and set by any failing reader call before the
        /// exception is rethrown.
        /// </summary>
        public bool HasError { get; set; }
        private OdbcCommand Command { get; set; }
        private OdbcDataReader Reader { get; set; }
        private OmniSearchOdbc Odbc { get; set; }

        private bool InProgress { get; set; }
        /// <summary>
        /// Number 0 is never added as a $STMT_NUMBER tag, as with the XmlContent statement; the
        /// owner's list numbers its statements from 1.
        /// </summary>
        private int StatementNumber { get; set; }

        public OmniSearchOdbcStatement(OmniSearchOdbc odbc, int number = 0) {
            Odbc = odbc;
            StatementNumber = number;
        }
        /// <summary>
        /// The object stays reusable: Command is set to null and the next ExecuteSql recreates it.
        /// </summary>
        public void Dispose() {
            CloseReader();
            if (Command != null) {
                try {
                    Command.Dispose();
                }
                catch (Exception) {
                }
                Command = null;
            }
        }
        /// <summary>
        /// The running command is cancelled and the open reader is closed.
        /// </summary>
        public void Cancel() {
            if (Command != null) {
                Command.Cancel();
            }
            CloseReader();
        }

        // Query Execution
        public int ExecuteNonQuery(string sql) {
            var count = 0;
            // The lambda may run twice if the connection dropped; count holds the result of the
            // last run.
            ExecuteSql(sql, () => count = Command.ExecuteNonQuery());
            return count;
        }
        public void ExecuteQuery(string sql, bool explainplan = false) {
            try {
                HasError = false;
                ExplainPlan = null;
                // An explain plan requested on statement 0 still runs, without a tag on the query.
                if (explainplan && StatementNumber != 0) {
                    sql = AppendStatementNumber(sql);
                }
                ExecuteSql(sql, () => Reader = Command.ExecuteReader());
                Odbc.CheckStatus();
                // The plan runs on a separate command; an error while fetching it becomes the plan
                // text instead of an exception.
                if (explainplan) {
                    GetExplainPlan();
                }
            }
            catch (Exception) {
                HasError = true;
                throw;
            }
        }
        /// <summary>
        /// The output is discarded, and errors are caught inside GetResultSet.
        /// </summary>
        public void TriggerStatementInfo() {
            GetResultSet("$STATEMENTINFO", true);
        }

        public bool Read() {
            if (Reader == null) {
                return false;
            }
            try {
                Odbc.StartClock();
                return Reader.Read();
            }
            catch (Exception) {
                HasError = true;
                throw;
            }
            finally {
                Odbc.StopClock();
                Odbc.TraceClock();
            }
        }
        /// <summary>
        /// Unlike Read, this is not timed and does not trim, and it needs an open reader.
        /// </summary>
        public string ReadToEnd() {
            var str = new StringBuilder();
            while (Reader.Read()) {
                str.Append(Reader.GetString(0));
            }
            return str.ToString();
        }

        /// <summary>
        /// Returns the value as an object or null.
        /// </summary>
        /// <param name="i"></param>
        /// <param name="trim">Trim any trailing spaces</param>
        /// <returns>Returns null for <see cref="System.DBNull"/> values</returns>
        public object GetValue(int i, bool trim = true) {
            // A missing reader and DBNull both give null; Trim removes leading as well as trailing
            // whitespace.
            if (Reader == null) {
                return null;
            }
            try {
                Odbc.StartClock();
                var value = Reader.GetValue(i);
                if (value != null) {
                    if (value.GetType() == typeof(DBNull)) {
                        value = null;
                    }
                    else {
                        if (trim && value is string) {
                            value = ((string)value).Trim();
                        }
                    }
                }
                return value;
            }
            catch (Exception) {
                HasError = true;
                throw;
            }
            finally {
                Odbc.StopClock();
                Odbc.TraceClock();
            }
        }
        /// <summary>
        /// Convert.ToString turns null into an empty string, so DBNull reads as "".
        /// </summary>
        public string GetString(int i, bool trim = true) {
            var str = Convert.ToString(GetValue(i, trim));
            if (trim && !string.IsNullOrWhiteSpace(str)) {
                str = str.Trim();
            }
            return str;
        }
        /// <summary>
        /// Convert maps null to the type's default, so DBNull reads as 0 here and in GetInt64 and
        /// GetDouble, and as DateTime.MinValue in GetDateTime.
        /// </summary>
        public int GetInt32(int i) {
            return Convert.ToInt32(GetValue(i));
        }
        public long GetInt64(int i) {
            return Convert.ToInt64(GetValue(i));
        }
        public DateTime GetDateTime(int i) {
            return Convert.ToDateTime(GetValue(i));
        }
        public double GetDouble(int i) {
            return Convert.ToDouble(GetValue(i));
        }
        /// <remarks>ODXGet...TIME can return labels such as TIMESTAMP as a DOUBLE</remarks>
        public string GetElapsed(int i) {
            // Seconds become ticks: 3725.4 gives "1:02:05" and 65 gives "1:05". Whole days are not
            // shown, so 90000 gives "1:00:00".
            var elapsed = new TimeSpan((long)(GetDouble(i) * TimeSpan.TicksPerSecond));
            if (elapsed.Hours == 0) {
                return string.Format("{0}:{1:00}", elapsed.Minutes, elapsed.Seconds);
            }
            else {
                return string.Format("{0}:{1:00}:{2:00}", elapsed.Hours, elapsed.Minutes, elapsed.Seconds);
            }
        }
        public long GetBytes(int i, long dataIndex, byte[] buffer, int bufferIndex, int length) {
            return Reader.GetBytes(i, dataIndex, buffer, bufferIndex, length);
        }
        /// <summary>
        /// Returns the type of a field.
        /// </summary>
        /// <returns>The field type or null when no reader is open.</returns>
        public Type GetFieldType(int i) {
            if (Reader == null) {
                return null;
            }
            try {
                Odbc.StartClock();
                return Reader.GetFieldType(i);
            }
            catch (Exception) {
                HasError = true;
                throw;
            }
            finally {
                Odbc.StopClock();
                Odbc.TraceClock();
            }
        }
        /// <summary>
        /// Returns a copy of the schema for the current query.
        /// </summary>
        public DataTable GetSchemaTable() {
            if (Reader == null) {
                return null;
            }
            DataTable tbl = null;
            try {
                Odbc.StartClock();
                tbl = Reader.GetSchemaTable();
            }
            catch (Exception) {
                HasError = true;
                throw;
            }
            finally {
                Odbc.StopClock();
                Odbc.TraceClock();
            }
            return tbl;
        }


        #region Private methods
        /// <summary>
        /// Searching an uppercased copy matches WITH in any case. With number 2, "select a from t
        /// with x" becomes "select a from t with  $STMT_NUMBER=2 x", and a query without WITH gets
        /// " WITH $STMT_NUMBER=2" appended.
        /// </summary>
        private string AppendStatementNumber(string sql) {
            var pos = sql.ToUpper().IndexOf(" WITH ");
            if (pos != -1) {
                sql = string.Format("{0} $STMT_NUMBER={1} {2}", sql.Substring(0, pos + 6), StatementNumber, sql.Substring(pos + 6));
            }
            else {
                sql = string.Format("{0} WITH $STMT_NUMBER={1}", sql, StatementNumber);
            }
            return sql;
        }
        private void GetExplainPlan() {
            if (!HasError) {
                ExplainPlan = GetResultSet(string.Format("$EXPLAINPLAN with $STMT_NUMBER={0} COUNTS oaexplainplan:PAGEWIDTH=120", StatementNumber), false);
            }
        }
        /// <summary>
        /// Uses its own command and reader so this statement's reader stays open. Rows are joined
        /// with newlines, any exception's message is appended instead of thrown, and Connect is not
        /// called.
        /// </summary>
        private string GetResultSet(string sql, bool trim) {
            var resultSet = new StringBuilder();
            OdbcCommand command = null;
            OdbcDataReader reader = null;
            try {
                command = new OdbcCommand(sql, Odbc.Connection);
                reader = command.ExecuteReader();
                while (reader.Read()) {
                    var info = reader.GetString(0);
                    if (trim) {
                        info = info.Trim();
                    }
                    resultSet.Append(info);
                    resultSet.Append(Environment.NewLine);
                }
            }
            catch (Exception ex) {
                resultSet.Append(ex.Message);
            }
            finally {
                if (reader != null) {
                    reader.Close();
                }
                if (command != null) {
                    command.Dispose();
                }
            }
            return resultSet.ToString();
        }
        private void ExecuteSql(string sql, Action task) {
            try {
                // The trace is written before connecting, so the SQL is logged even when Connect
                // fails.
                Odbc.WriteTrace(sql);
                Odbc.Connect();
                Odbc.UpdateStatus(OmniSearchData.ExecuteSqlMsg);
                CloseReader();

                // If blocked, try to cancel
                if (InProgress) {
                    try { Command.Cancel(); }
                    catch (Exception) { }
                    InProgress = false;
                    Odbc.Connect();
                }

                if (Command == null) {
                    Command = new OdbcCommand();
                    Command.CommandTimeout = 0; // Disable command timeout
                }
                // This is assigned on every execution because Disconnect and Connect replace the
                // owner's connection.
                Command.Connection = Odbc.Connection;
                Command.CommandText = sql;
                InProgress = true;
                task();
            }
            catch (Exception ex) {
                // Errors other than a dropped connection are rethrown unchanged. For a dropped one
                // the owner has already reconnected, and Disconnect disposed the listed
                // statements, clearing their Command. The command is therefore rebuilt against the
                // new connection and the task runs once more; a second failure propagates.
                if (!Odbc.IsConnectionDropped(ex)) {
                    throw;
                }
                if (Command == null) {
                    Command = new OdbcCommand();
                    Command.CommandTimeout = 0;
                }
                Command.Connection = Odbc.Connection;
                Command.CommandText = sql;
                task();
            }
            finally {
                InProgress = false;
            }
        }
        /// <summary>
        /// Close errors are ignored so that cleanup in Cancel, Dispose and ExecuteSql can continue.
        /// </summary>
        private void CloseReader() {
            if (Reader != null) {
                try {
                    Reader.Close();
                }
                catch (Exception) {
                }
                Reader = null;
            }
        }
        #endregion
    }
}

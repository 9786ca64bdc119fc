/*
 * Wraps one ODBC command and data reader for a configured connection, opening the connection only
 * when needed and, each time it opens, applying the global SET options and then the power-search
 * setting. ExecuteReader makes sure the connection is open through CheckConnection, closes any
 * earlier reader and runs the SQL. If the error message marks a dropped connection, it reconnects
 * and retries once. Read, GetValue, GetFieldType and GetSchemaTable time their ODBC calls on the
 * shared clock and copy it into the trace after each call. The row accessors return false, null,
 * an empty string or zero once Cancel or Close has cleared the reader. Progress messages go to the
 * composite data's view when one was supplied.
 */
namespace Welnetix.OmniSearch.Configuration
{
    public class OmniSearchDataReader
    {
        private System.Data.Odbc.OdbcCommand _command;
        private System.Data.Odbc.OdbcDataReader _reader;
        private Welnetix.OmniSearch.Configuration.connectionsTypeConnection _data;
        private Welnetix.OmniSearch.Configuration.OmniSearchData _compositeData;
        private Welnetix.OmniSearch.Configuration.globalTypeOption[] _globalOptions;
        private Welnetix.OmniSearch.Configuration.searchTypeOptionsValues _searchOptions;
        private Welnetix.OmniSearch.Configuration.OmniSearchTraceData _trace;
        private Welnetix.OmniSearch.Configuration.OmniSearchClock _clock;
        /// <summary>
        /// Set just before the command executes and cleared in ExecuteReader's finally block. A
        /// call that finds it set cancels the running command before reusing it.
        /// </summary>
        private bool _inProgress;

        public System.Data.Odbc.OdbcCommand OdbcCommand
        {
            get
            {
                return this._command;
            }
        }

        public System.Data.Odbc.OdbcDataReader OdbcReader
        {
            get
            {
                return this._reader;
            }
        }

        public bool HasRows
        {
            get
            {
                return this._reader.HasRows;
            }
        }

        /// <summary>
        /// Only stores the references. No connection is opened until Connect or ExecuteReader calls
        /// CheckConnection.
        /// </summary>
        public OmniSearchDataReader(Welnetix.OmniSearch.Configuration.connectionsTypeConnection connection, Welnetix.OmniSearch.Configuration.OmniSearchData compositeData, Welnetix.OmniSearch.Configuration.globalTypeOption[] options, Welnetix.OmniSearch.Configuration.searchTypeOptionsValues searchOptions, Welnetix.OmniSearch.Configuration.OmniSearchTraceData trace, Welnetix.OmniSearch.Configuration.OmniSearchClock clock)
        {
            this._data = connection;
            this._compositeData = compositeData;
            this._globalOptions = options;
            this._searchOptions = searchOptions;
            this._trace = trace;
            this._clock = clock;
        }

        public void Connect()
        {
            this.CheckConnection();
        }

        public void Disconnect()
        {
            // Only the connection is closed; the command object is kept, so the next
            // CheckConnection reopens on it and reapplies the options. Errors from Close are
            // ignored.
            if (this._command != null)
            {
                try
                {
                    this._command.Connection.Close();
                }
                catch (System.Exception)
                {
                }
            }
        }

        public void Close()
        {
            if (this._reader != null)
            {
                // The connection stays open, so the command can be reused without reconnecting.
                this._reader.Close();
                this._reader = null;
            }
        }

        public void Cancel()
        {
            // The reader reference is dropped first, so later Read and Get calls see
            // no reader.
            System.Data.Odbc.OdbcDataReader reader = this._reader;
            this._reader = null;
            if (this._command != null)
            {
                this._command.Cancel();
            }
            if (reader != null)
            {
                reader.Close();
            }
        }

        public void SetSearchOptions(Welnetix.OmniSearch.Configuration.searchTypeOptionsValues options)
        {
            this._searchOptions = options;
            // Applied at once only on an open connection. Otherwise the stored options are applied
            // by CheckConnection when it next opens.
            if (this._command != null && this._command.Connection.State == System.Data.ConnectionState.Open)
            {
                this.ExecuteSearchOptions();
            }
        }

        public void ExecuteReader(string sql)
        {
            try
            {
                try
                {
                    // CheckConnection may run SET statements through the same command, which
                    // overwrite CommandText. This is why the SQL is assigned only afterwards.
                    this.CheckConnection();
                    if (this._compositeData != null)
                    {
                        this._compositeData.View.UpdateStatus(Welnetix.OmniSearch.Configuration.OmniSearchData.ExecuteSqlMsg);
                    }
                    if (this._reader != null)
                    {
                        // Any earlier result set is closed before the command is reused for the
                        // new query.
                        this._reader.Close();
                        this._reader = null;
                    }
                    if (this._inProgress)
                    {
                        try
                        {
                            this._command.Cancel();
                        }
                        catch (System.Exception)
                        {
                        }
                        // The connection is checked again after the cancel, so it is reopened if
                        // it is no longer open.
                        this.CheckConnection();
                    }
                    this._command.CommandText = sql;
                    this._inProgress = true;
                    this._reader = this._command.ExecuteReader();
                }
                catch (System.Exception err)
                {
                    // IsConnectionDropped has already reconnected by the time it returns true. Any
                    // other error is rethrown as a new exception with the same message and the
                    // original as its inner exception.
                    if (!this.IsConnectionDropped(err))
                    {
                        throw new System.Exception(err.Message, err);
                    }
                    // This is a single retry. If it fails, that exception propagates as it is,
                    // without wrapping or another attempt.
                    this._command.CommandText = sql;
                    this._reader = this._command.ExecuteReader();
                }
            }
            finally
            {
                // The flag is cleared on success and on failure, so a later call does not cancel a
                // command that has finished.
                this._inProgress = false;
            }
            if (this._compositeData != null)
            {
                // Reached only when a reader was obtained, since every failure path throws before
                // this point.
                this._compositeData.View.CheckStatus();
            }
        }

        public bool Read()
        {
            // The field is copied to a local so that a concurrent Cancel, which sets the field to
            // null, cannot change the reader between the null check and its use.
            System.Data.Odbc.OdbcDataReader reader = this._reader;
            if (reader == null)
            {
                return false;
            }
            try
            {
                // The try/finally stops the clock and updates the trace even when the ODBC call
                // throws.
                this._clock.StartODBC();
                return reader.Read();
            }
            finally
            {
                this._clock.StopODBC();
                this._trace.SetClock(this._clock);
            }
        }

        public object GetValue(int i)
        {
            System.Data.Odbc.OdbcDataReader reader = this._reader;
            if (reader == null)
            {
                return null;
            }
            try
            {
                this._clock.StartODBC();
                return reader.GetValue(i);
            }
            finally
            {
                this._clock.StopODBC();
                this._trace.SetClock(this._clock);
            }
        }

        /// <summary>
        /// Lets callers time work outside these wrappers. Unlike the timed accessors, these do not
        /// copy the clock into the trace.
        /// </summary>
        public void StartClock()
        {
            this._clock.StartODBC();
        }

        public void StopClock()
        {
            this._clock.StopODBC();
        }

        public string GetString(int i)
        {
            System.Data.Odbc.OdbcDataReader reader = this._reader;
            if (reader != null)
            {
                // This call and GetLong are not timed. Without a reader they return an empty
                // string and 0 instead of throwing.
                return reader.GetString(i);
            }
            return string.Empty;
        }

        public long GetLong(int i)
        {
            System.Data.Odbc.OdbcDataReader reader = this._reader;
            if (reader != null)
            {
                return reader.GetInt64(i);
            }
            return 0;
        }

        public System.Type GetFieldType(int i)
        {
            System.Data.Odbc.OdbcDataReader reader = this._reader;
            if (reader == null)
            {
                return null;
            }
            try
            {
                this._clock.StartODBC();
                return reader.GetFieldType(i);
            }
            finally
            {
                this._clock.StopODBC();
                this._trace.SetClock(this._clock);
            }
        }

        public System.Data.DataTable GetSchemaTable()
        {
            System.Data.Odbc.OdbcDataReader reader = this._reader;
            if (reader == null)
            {
                return null;
            }
            System.Data.DataTable table = null;
            try
            {
                this._clock.StartODBC();
                table = reader.GetSchemaTable();
            }
            finally
            {
                this._clock.StopODBC();
                this._trace.SetClock(this._clock);
            }
            return table;
        }

        private bool IsConnectionDropped(System.Exception err)
        {
            // This is a plain substring test on the message for either of the two markers. On a
            // match the connection is closed and reopened before returning. If reopening throws,
            // that exception leaves the caller's catch block.
            bool dropped = err.Message.Contains("[U4598]") || err.Message.Contains("[U459C]");
            if (dropped)
            {
                this.Disconnect();
                this.CheckConnection();
            }
            return dropped;
        }

        private void CheckConnection()
        {
            if (this._command == null)
            {
                // The first call creates the command with a connection that has no connection
                // string; the string is set below.
                this._command = new System.Data.Odbc.OdbcCommand();
                this._command.Connection = new System.Data.Odbc.OdbcConnection();
            }
            else
            {
                if (this._command.Connection.State == System.Data.ConnectionState.Open)
                {
                    return;
                }
                // For states other than Open, Closed or Broken, the running command is cancelled
                // before the connection is opened again.
                if (this._command.Connection.State != System.Data.ConnectionState.Broken && this._command.Connection.State != System.Data.ConnectionState.Closed)
                {
                    this._command.Cancel();
                }
            }
            if (this._command.Connection.State != System.Data.ConnectionState.Open)
            {
                if (this._compositeData != null)
                {
                    this._compositeData.View.UpdateStatus(Welnetix.OmniSearch.Configuration.OmniSearchData.ConnectEnvMsg);
                }
                string connectionString = this._data.connectionString;
                // A string that does not begin with "DRIVER" is treated as an environment name and
                // given the default driver prefix. For example, "PROD" becomes
                // "DRIVER={Welnetix};ENV=PROD". The check is case sensitive.
                if (!connectionString.StartsWith("DRIVER"))
                {
                    connectionString = "DRIVER={Welnetix};ENV=" + connectionString;
                }
                this._command.Connection.ConnectionString = connectionString;
                this._command.Connection.Open();
                if (this._compositeData != null)
                {
                    this._compositeData.View.CheckStatus();
                }
                // Global options run before search options, each as a separate non-query on the
                // shared command. CommandText is left holding the last SET statement.
                if (this._globalOptions != null)
                {
                    this.ExecuteGlobalOptions();
                }
                if (this._searchOptions != null)
                {
                    this.ExecuteSearchOptions();
                }
                if (this._compositeData != null)
                {
                    this._compositeData.View.CheckStatus();
                }
            }
        }

        private void ExecuteGlobalOptions()
        {
            foreach (Welnetix.OmniSearch.Configuration.globalTypeOption option in this._globalOptions)
            {
                // For example, an option named X with value 1 produces "SET X 1". Name and value
                // are inserted exactly as stored, without quoting.
                this._command.CommandText = string.Format("SET {0} {1}", option.name, option.value);
                this._command.ExecuteNonQuery();
            }
        }

        private void ExecuteSearchOptions()
        {
            if (this._searchOptions.PowerSearch)
            {
                // With PowerSearch true, a list that is null, empty or exactly "DEFAULT" (case
                // sensitive) gives "SET POWERSEARCH ON". A list of "A,B" gives "SET POWERSEARCH
                // A,B". With PowerSearch false the list is ignored and OFF is sent.
                if (string.IsNullOrEmpty(this._searchOptions.PowerSearchList) || this._searchOptions.PowerSearchList == "DEFAULT")
                {
                    this._command.CommandText = "SET POWERSEARCH ON";
                }
                else
                {
                    this._command.CommandText = "SET POWERSEARCH " + this._searchOptions.PowerSearchList;
                }
            }
            else
            {
                this._command.CommandText = "SET POWERSEARCH OFF";
            }
            this._command.ExecuteNonQuery();
        }
    }
}

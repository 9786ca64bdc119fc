/*
 * Manages one ODBC connection and a list of numbered statement objects that all run on it. Connect
 * builds the driver connection string from ConnectionString, As and Options, opens it, optionally
 * sends a RECONNECT command through the first statement, and then runs the PostConnect callback.
 * Statements call back into this class to reconnect, write trace lines, report status to the
 * optional OmniSearchData view, and time driver calls with the optional clock. When an error
 * carries one of two dropped-connection codes, IsConnectionDropped disconnects and reconnects so
 * the statement can retry once.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Net;
using System.Text;

namespace Welnetix.OmniSearch.Configuration {
    /// <summary>
    /// Helper methods for conducting ODBC operations.  Replaces CompositeData, but these methods do not
    /// perform Response.Flush() operations, and instead are coded so Flush can be performed asynchronously.
    /// This supports Comet-like behaviors for returning a query status.
    /// Use this class independent of the library files and CompositeData.
    /// </summary>
    public class OmniSearchOdbc {
        /// <summary>
        /// Either a full ODBC string starting with DRIVER or an environment string such as
        /// "[srv:1234]db"; it must be non-null before GetHostName, GetDatasource or Connect parse
        /// it.
        /// </summary>
        public string ConnectionString { get; set; }
        /// <summary>
        /// When As or Options is non-blank, Connect opens with a reduced string and then sends
        /// RECONNECT "datasource" AS As WITH Options.
        /// </summary>
        public string As { get; set; }
        public string Options { get; set; }
        public bool IsConnected { get { return Connection != null && Connection.State == System.Data.ConnectionState.Open; } }
        /// <summary>
        /// Runs on a throwaway statement numbered 0, so the readers of the listed statements stay
        /// untouched; the first column of each row is trimmed and concatenated in row order.
        /// </summary>
        public string XmlContent {
            get {
                // Possible to use SQL directly
                Connect();
                using (var stmt = new OmniSearchOdbcStatement(this, 0)) {
                    stmt.ExecuteQuery("select $line from $environment_xml with $no_monitor", false);
                    var xml = new StringBuilder();
                    while (stmt.Read()) {
                        xml.Append(stmt.GetString(0, true));
                    }
                    return xml.ToString();
                }
            }
        }
        /// <summary>
        /// Used only on the RECONNECT path, where it is passed to the driver as CLIENTTRACEFILE.
        /// </summary>
        protected string ServerTraceFile { get; set; }
        /// <summary>
        /// Each of these collaborators is null-checked before use, so the parameterless constructor
        /// works without them.
        /// </summary>
        private OmniSearchData CompositeData { get; set; }
        private OmniSearchTraceData Trace { get; set; }
        private OmniSearchClock Clock { get; set; }
        private Action PostConnect { get; set; }
        private string ClientTraceFile { get; set; }
        /// <summary>
        /// Disconnect sets this to null and Connect creates a new one, so statements assign it to
        /// their command before every execution.
        /// </summary>
        internal OdbcConnection Connection { get; set; }
        /// <summary>
        /// Index 0 is created by the constructor with statement number 1 and serves
        /// ExecuteNonQuery, ExecuteQuery and Cancel(0).
        /// </summary>
        private List<OmniSearchOdbcStatement> Statements { get; set; }

        public OmniSearchOdbc() {
            Statements = new List<OmniSearchOdbcStatement>();
            Statements.Add(new OmniSearchOdbcStatement(this, 1));
        }
        public OmniSearchOdbc(string connectionString, OmniSearchData compositeData, OmniSearchTraceData trace, OmniSearchClock clock, Action postConnect)
            : this() {
            ConnectionString = connectionString;
            CompositeData = compositeData;
            Trace = trace;
            Clock = clock;
            PostConnect = postConnect;
        }
        /// <summary>
        /// Unlike Connect, this runs postConnect at once, whether or not a connection is open.
        /// </summary>
        public void Initialize(OmniSearchData compositeData, OmniSearchTraceData trace, OmniSearchClock clock, Action postConnect) {
            CompositeData = compositeData;
            Trace = trace;
            Clock = clock;
            PostConnect = postConnect;
            if (postConnect != null) {
                postConnect();
            }
        }
        /// <summary>
        /// Takes the text after '[' up to ':' or, if there is no colon, up to ']': "[srv:1234]db"
        /// and "[srv]db" both give "srv". With no bracket, or for a loopback name, the local DNS
        /// host name is returned.
        /// </summary>
        public string GetHostName() {
            var source = ConnectionString;
            var openBracket = source.IndexOf('[');
            if (openBracket == -1) {
                return Dns.GetHostName();
            }
            var nameEnd = source.IndexOf(':', openBracket);
            if (nameEnd == -1) {
                nameEnd = source.IndexOf(']');
            }
            if (nameEnd == -1) {
                return Dns.GetHostName();
            }
            var name = source.Substring(openBracket + 1, nameEnd - openBracket - 1);
            if (name.ToUpper() == "LOCALHOST" || name == "127.0.0.0" || name == "127.0.0.1") {
                return Dns.GetHostName();
            }
            return name;
        }
        /// <summary>
        /// For example, "[srv:1234]db" gives "db"; a string without ']' is returned whole.
        /// </summary>
        public string GetDatasource() {
            var source = ConnectionString;
            var closeBracket = source.IndexOf(']');
            if (closeBracket == -1) {
                return source;
            }
            return source.Substring(closeBracket + 1);
        }
        public void Connect() {
            if (Connection == null) {
                Connection = new OdbcConnection();
            }
            if (Connection.State == System.Data.ConnectionState.Open) {
                return;
            }
            // A state other than open, closed or broken means the connection is still busy, so the
            // first statement's command is cancelled and its reader closed before the state is
            // checked again.
            if (Connection.State != System.Data.ConnectionState.Broken && Connection.State != System.Data.ConnectionState.Closed) {
                Cancel(0);
            }
            if (Connection.State == System.Data.ConnectionState.Open) {
                return;
            }
            UpdateStatus(OmniSearchData.ConnectEnvMsg);

            var connectionString = ConnectionString;
            if (!connectionString.StartsWith("DRIVER")) {
                connectionString = "DRIVER={Welnetix};ENV=" + connectionString;
            }
            var reconnectSql = new StringBuilder();
            var localConnect = new StringBuilder();
            if (string.IsNullOrWhiteSpace(Options) && string.IsNullOrWhiteSpace(As)) {
                localConnect.Append(connectionString);
            }
            else {
                // Of the ';'-separated items only DRIVER and ENV are kept for the open; any other
                // item is dropped.
                var items = connectionString.Split(';');
                reconnectSql.Append("RECONNECT ");
                foreach (var str in items) {
                    if (str.StartsWith("DRIVER=")) {
                        if (localConnect.Length != 0) {
                            localConnect.Append(';');
                        }
                        localConnect.Append(str);
                    }
                    else if (str.StartsWith("ENV=")) {
                        localConnect.Append(";ENV=");
                        // For ENV=[srv:1234]db the open string gets ENV=[srv:1234] plus the fixed
                        // suffix, and "db" goes quoted into RECONNECT, giving RECONNECT "db" AS u
                        // when As is "u". With no ']' in the value, end is -1, so the whole value
                        // is quoted.
                        var tmp = str.Substring(4);
                        var end = tmp.IndexOf(']');
                        if (end != -1) {
                            localConnect.Append(tmp.Substring(0, end + 1));
                        }
                        reconnectSql.Append(string.Format("\"{0}\"", tmp.Substring(end + 1)));
                        localConnect.Append("welnetix&SETCWD=OFF");
                    }
                }
                if (!string.IsNullOrWhiteSpace(ServerTraceFile)) {
                    localConnect.Append(string.Format(";CLIENTTRACEFILE='{0}'", ServerTraceFile));
                }
                if (!string.IsNullOrWhiteSpace(As)) {
                    reconnectSql.Append(string.Format(" AS {0}", As));
                }
                if (!string.IsNullOrWhiteSpace(Options)) {
                    reconnectSql.Append(string.Format(" WITH {0}", Options));
                }
            }
            Connection.ConnectionString = localConnect.ToString();
            // Open must come first: ExecuteNonQuery goes through ExecuteSql, which calls Connect
            // again and returns at once only because the connection is already open.
            Connection.Open();
            if (reconnectSql.Length != 0) {
                WriteTrace(reconnectSql.ToString());
                ExecuteNonQuery(reconnectSql.ToString());
            }
            else {
                WriteTrace(localConnect.ToString());
            }

            if (PostConnect != null) {
                PostConnect();
            }
        }
        /// <summary>
        /// The statements are disposed but stay in the list, because each one recreates its command
        /// on its next execution. Errors while closing are ignored, and the next Connect starts
        /// with a new connection object.
        /// </summary>
        public void Disconnect() {
            foreach (var stmt in Statements) {
                stmt.Dispose();
            }
            if (Connection != null) {
                try {
                    if (Connection.State != System.Data.ConnectionState.Closed && Connection.State != System.Data.ConnectionState.Broken) {
                        Connection.Close();
                    }
                }
                catch (Exception) {
                }
                Connection = null;
            }
        }
        public void Cancel(int index) {
            if (index < Statements.Count) {
                Statements[index].Cancel();
            }
        }
        public int ExecuteNonQuery(string sql) {
            return Statements[0].ExecuteNonQuery(sql);
        }
        /// <summary>
        /// Returns the shared first statement; the next execution on it closes this reader.
        /// </summary>
        public OmniSearchOdbcStatement ExecuteQuery(string sql) {
            Statements[0].ExecuteQuery(sql, false);
            return Statements[0];
        }
        /// <summary>
        /// An existing index returns the same object every time. Otherwise a new statement numbered
        /// index + 1 is appended to the end of the list, which keeps index and number aligned when
        /// indexes are requested in order.
        /// </summary>
        public OmniSearchOdbcStatement GetStatement(int index) {
            OmniSearchOdbcStatement stmt = null;
            if (index < Statements.Count) {
                stmt = Statements[index];
            }
            else {
                stmt = new OmniSearchOdbcStatement(this, index + 1);
                Statements.Add(stmt);
            }
            return stmt;
        }
        /// <summary>
        /// Unwraps one level of AggregateException and splits the message into lines on CRLF or CR.
        /// A line equal to the one before it is skipped, and a line containing "ERROR [U" is cut 14
        /// characters past the marker, so "ERROR [U4598] " and any text before it are removed. The
        /// remaining lines are joined with CRLF.
        /// </summary>
        public static string GetOdxOdbcMessage(Exception ex) {
            if (ex is AggregateException) {
                ex = ex.InnerException;
            }
            var odxMessage = ex.Message.Replace("\r\n", "\r").Split('\r');
            var message = new StringBuilder();
            for (var i = 0; i < odxMessage.Length; i++) {
                if (i <= 0 || odxMessage[i] != odxMessage[i - 1]) {
                    var msg = odxMessage[i];
                    var pos = msg.IndexOf("ERROR [U");
                    if (pos != -1) {
                        msg = msg.Substring(pos + 14);
                    }
                    if (i > 0) {
                        message.Append("\r\n");
                    }
                    message.Append(msg);
                }
            }
            return message.ToString();
        }
        /// <summary>
        /// Timer wrapper for tracking how long ODBC has executed (lower-level than .NET)
        /// </summary>
        internal void StartClock() {
            if (Clock != null) {
                Clock.StartODBC();
            }
        }
        /// <summary>
        /// Stop ODBC timer
        /// </summary>
        internal void StopClock() {
            if (Clock != null) {
                Clock.StopODBC();
            }
        }
        /// <summary>
        /// Creates a trace entry that shows the order operations are called.
        /// This has nothing to do with timers; it assumes StartClock()/StopClock() have been called.
        /// </summary>
        internal void TraceClock() {
            if (Trace != null && Clock != null) {
                Trace.SetClock(Clock);
            }
        }
        internal void UpdateStatus(string message) {
            if (CompositeData != null) {
                CompositeData.View.UpdateStatus(message);
            }
        }
        internal void CheckStatus() {
            if (CompositeData != null) {
                CompositeData.View.CheckStatus();
            }
        }
        /// <summary>
        /// Checks for dropped connections.
        /// Reconnects automatically.
        /// </summary>
        /// <returns>True: command should be executed again</returns>
        internal bool IsConnectionDropped(Exception err) {
            // Any other error returns false so the caller rethrows it; a failure inside Connect
            // propagates from here.
            var connectionDropped = err.Message.Contains("[U4598]") || err.Message.Contains("[U459C]");
            if (connectionDropped) {
                Disconnect();
                Connect();
            }
            return connectionDropped;
        }
        /// <summary>
        /// Appends to the configured client trace file.
        /// </summary>
        internal void WriteTrace(string msg) {
            // While no trace path is set, the environment variable is read again on every call.
            // The file is then opened in append mode for each message, and each message is
            // followed by a *** line.
            if (string.IsNullOrWhiteSpace(ClientTraceFile)) {
                ClientTraceFile = Environment.GetEnvironmentVariable("ODXADMIN_TRACEFILE");
            }
            if (!string.IsNullOrWhiteSpace(ClientTraceFile)) {
                using (var file = new StreamWriter(ClientTraceFile, true)) {
                    file.WriteLine(msg);
                    file.WriteLine("***");
                }
            }
        }

    }
}

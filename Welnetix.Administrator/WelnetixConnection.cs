/*
 * Wraps one ODBC connection to a Welnetix host, opened through the monitor file "welnetix", and
 * offers query helpers on top of it. Connect opens the connection through GetOdbcConnection, with
 * or without a status dialog, creates a single shared OdbcCommand, then reads the version rows,
 * derives the license type and core count from them, and loads the default usage profiles. Every
 * query passes through PrepareCommand, which reopens a closed connection and closes the previous
 * reader, so each reader should be consumed before the next query. GetOpenConnections and
 * GetOpenStatements turn the monitor tables into DataTables whose Indent column marks grid node
 * rows and their parents. Disconnect releases the reader, the command and the connection, in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using System.IO;

namespace Welnetix.Administrator
{
    // WelnetixConnection Class.
    // Provides a means to connect to Welnetix to obtain environment information.
    // Supports both local and remote access Welnetix.
    // Connects Welnetix using ODBC connection.
    // Encapsulates all ODBC related calls, including connect, disconnect, select and not-query
    // Alleviates the need to manage ODBC related tasks in the WelnetixAdministrator.
    class WelnetixConnection
    {
        /// <summary>
        /// Port the constructor uses when it is given 0.
        /// </summary>
        public const int DEFAULT_ADMIN_PORT = 7555;
        public const int DEFAULT_ENV_PORT = 7555;        
        
        /// <summary>
        /// Holds one row of the $VERSIONS result, with columns 0 to 3 mapped to Tag, Product,
        /// VersionNo and Info in that order. GetLicenseType reads the Info text of the LIC_TYPE
        /// row, and GetTotalCores reads the VersionNo of the TOTAL_CORES row.
        /// </summary>
        internal class WelnetixVersion
        {
            public string Tag;
            public string Product;
            public int VersionNo;
            public string Info;
        }        
        
        //
        // Connection Properties.
        //

        public string HostName { get { return _hostName; } } private string _hostName;
        /// <summary>
        /// The setter can change the port after construction. GetOdbcConnection reads the field
        /// each time it builds a connection string, so a new value takes effect on the next
        /// connect.
        /// </summary>
        public int Port { get { return _port; } set { _port = value; } }  private int _port;
        /// <summary>
        /// Null until Connect has run. After that it is an array that is empty, or partly filled,
        /// if the $VERSIONS query failed.
        /// </summary>
        public WelnetixVersion[] Versions { get { return _versions; } } private WelnetixVersion[] _versions;
        /// <summary>
        /// Null until Connect has run. When any usage rows exist, an empty string sits at index 0
        /// ahead of them.
        /// </summary>
        public string[] Usages { get { return _usages; } } private string[] _usages;
        /// <summary>
        /// Stays 0 until Connect has run, because the constructor does not set it. After Connect it
        /// is at least the default of 1 unless the server reports another value.
        /// </summary>
        public int TotalCores { get { return _totalCores; } } private int _totalCores;
        /// <summary>
        /// True only when the host name passed to the constructor equals Dns.GetHostName() exactly,
        /// so an alias or a differently cased name counts as remote.
        /// </summary>
        public bool IsLocal { get { return _isLocal; } } private bool _isLocal;
        /// <summary>
        /// Checks only that a connection object exists, not its State. PrepareCommand checks
        /// whether the connection is actually open.
        /// </summary>
        public bool IsConnected { get { return (_odbcConnection != null); } }
        /// <summary>
        /// 0 until Connect has run, and also 0 when the LIC_TYPE text matches none of the phrases
        /// GetLicenseType knows.
        /// </summary>
        public int LicenseType { get { return _licenseType; } } private int _licenseType;
        /// <summary>
        /// When this is not blank, it is added to the connection string as CLIENTTRACEFILE on the
        /// next connect.
        /// </summary>
        public string TraceFile { get { return _traceFile; } set { _traceFile = value; } } private string _traceFile;        

        //
        // License type check.
        //

        public bool IsEnterpriseLicense        
        {
            get
            {
                // Both the plain enterprise type and the enterprise class type count as enterprise
                // here.
                return (_licenseType == Welnetix.Library.OdxDL.OACLI_LICENSE_TYPE_ENTERPRISE ||
                        _licenseType == Welnetix.Library.OdxDL.OACLI_LICENSE_TYPE_ENTERPRISE_CLASS);
            }
        }
        
        public bool IsStaterLicense        
        {
            get
            {
                return (_licenseType == Welnetix.Library.OdxDL.OACLI_LICENSE_TYPE_STARTER);
            }
        }

        public bool IsSmallBusinessLicense        
        {
            get
            {
                return (_licenseType == Welnetix.Library.OdxDL.OACLI_LICENSE_TYPE_SMALL_BUSINESS);
            }
        }        
        
        //
        // ODBC Connectivity Information.
        // Contains all the necessary information to manage ODBC connectivity for a connection.
        // 

        private OdbcConnection _odbcConnection;
        /// <summary>
        /// One command object is reused for every query. PrepareCommand only replaces its
        /// CommandText.
        /// </summary>
        private OdbcCommand _odbcCommand;
        /// <summary>
        /// The reader from the most recent ExecuteReader. It is shared with the WelnetixOdbcReader
        /// wrapper handed to the caller.
        /// </summary>
        private OdbcDataReader _odbcReader;
        
        //
        // Constructor.
        //
                       
        public WelnetixConnection(string hostName, int port)
        {
            _hostName = hostName;
            // A port of 0 selects the default, so new WelnetixConnection("srv1", 0) connects on
            // port 7555. Any other value is kept as given.
            _port = port == 0 ? DEFAULT_ADMIN_PORT : port;
            _versions = null;
            // Decides once, at construction, whether relative paths may be resolved locally in
            // CreateFullPath.
            _isLocal = (hostName == Dns.GetHostName());
            _licenseType = 0;
            _traceFile = null;
        }

        //
        // This is the generalized procedure that creates the ODBC connection string.
        // A dialog is passed before the connection is initiated to update messages in the dialog.
        //

        public OdbcConnection GetOdbcConnection(WelnetixDialogStatus dlg, string filename)
        {
            // Do not connect to an environment node.

            if (filename.EndsWith("]") && filename.Contains("["))
            {
                // A name such as "db.env[n1]", which ends in "]" and contains "[", is refused.
                // GetOpenConnections and GetOpenStatements produce this same bracketed form for
                // grid node rows.
                throw new Exception("Connecting to an environment node is not allowed.");
            }

            // Declared outside the try so the catch can dispose it. If the failure comes before
            // the object is created, conn is still null, and the resulting exception inside the
            // catch is swallowed by the empty inner catch.
            OdbcConnection conn = null;
            
            try
            {
                if (dlg != null)
                {
                    // Reports progress only when a dialog is supplied. The silent connect passes
                    // null.
                    dlg.UpdateMessage("Connecting to {0}...", WelnetixMethod.GetShortFilename(filename));
                }

                // For host "srv1", port 7555 and file "welnetix", the string built below is
                // "DRIVER=WELNETIX;ENV=[srv1:7555]welnetix&$NO_MONITOR,SETCWD=OFF". When a trace
                // file is set, ";CLIENTTRACEFILE='<path>'" is added after it.
                StringBuilder connStr = new StringBuilder();

                // Create the ODBC connection string.

                connStr.Append(string.Format("DRIVER=WELNETIX;ENV=[{0}:{1}]{2}",
                                _hostName,
                                _port,
                                filename));

                // These options are appended only for the exact name "welnetix". Any other file
                // name ends the ENV value with the name itself.
                if (filename.Equals("welnetix"))
                {
                    connStr.Append("&$NO_MONITOR,SETCWD=OFF");
                }

                // The trace file path is wrapped in single quotes as given, with no escaping.
                if (!string.IsNullOrWhiteSpace(_traceFile))
                {
                    connStr.Append(";CLIENTTRACEFILE='");
                    connStr.Append(_traceFile);
                    connStr.Append("'");
                }

                // Connect to Welnetix.

                conn = new OdbcConnection(connStr.ToString());
                // Open is the step that actually contacts the server, so connection and timeout
                // failures surface here.
                conn.Open();
            }
            catch (Exception e)
            {
                try
                {
                    conn.Dispose();
                    conn = null;
                }
                catch (Exception)
                {
                }
                
                // Handle exception message.

                if (Welnetix.Library.OdxDL.IsException(e, Welnetix.Library.OdxDL.OACLI_MSG_CONNECTION_FAILED) ||
                    Welnetix.Library.OdxDL.IsException(e, Welnetix.Library.OdxDL.OACLI_MSG_TIMEOUT_OCCURRED))
                {
                    // Connection-failed and timeout errors, recognized by OdxDL.IsException, are
                    // replaced with a message naming the host and port, and the original is kept
                    // as the inner exception.
                    throw new Exception(string.Format("Welnetix is not running on {0} port {1}.", _hostName, _port), e);
                }

                // Every other error is rethrown unchanged, with its original stack.
                throw;
            }

            // On success the caller owns the opened connection. Connect stores it in
            // _odbcConnection.
            return conn;
        }

        //
        // WelnetixExecute methods. Handles all ODBC connection related functions.
        //

        public WelnetixOdbcReader ExecuteReader(string sql)
        {
            // Makes sure there is an open connection and a command, and closes any earlier reader,
            // before the new text is set.
            PrepareCommand(sql);            

            // Runs the ODBC query.

            _odbcReader = _odbcCommand.ExecuteReader();

            // Converts the ODBC reader into a generic Welnetix reader.
            
            return new WelnetixOdbcReader(_odbcReader);
        }

        /// <summary>
        /// Shares the command and the preparation steps with ExecuteReader. The result is the
        /// provider's affected-row count.
        /// </summary>
        public int ExecuteNonQuery(string sql)
        {
            PrepareCommand(sql);

            // Executes the non-query command.

            return _odbcCommand.ExecuteNonQuery();            
        }

        // Obtains information about the connection.

        public override string ToString()
        {
            // Only the host name is shown. The port is not part of it.
            return _hostName;
        }

        //
        // Connect and Disconnect methods. Handles all ODBC connection special features.
        //

        ////////////////////////////////////////////////////
        // Disconnect
        // Disconnects connection from Welnetix.
        ////////////////////////////////////////////////////  

        public void Disconnect()
        {
            // Only disconnect from Welnetix if Welnetix was connected to begin with.
            
            if (_odbcConnection != null && IsConnected)
            {
                // Closes the Welnetix ODBC Reader.

                if (_odbcReader != null)
                {
                    // The reader is closed before the command and the connection are disposed,
                    // since it reads through them.
                    _odbcReader.Close();
                    _odbcReader.Dispose();
                    _odbcReader = null;
                }

                // Closed the Welnetix ODBC Command.

                if (_odbcCommand != null)
                {
                    _odbcCommand.Dispose();
                    _odbcCommand = null;
                }
                
                // Closes the Welnetix ODBC Connection.
                
                _odbcConnection.Close();
                // After this, IsConnected is false, and the next Execute call reconnects silently
                // through PrepareCommand.
                _odbcConnection.Dispose();
                _odbcConnection = null;
            }
        }

        ////////////////////////////////////////////////////
        // Connect
        // Connects Welnetix to the host.
        ////////////////////////////////////////////////////  

        public void Connect(bool silent = false)
        {
            // All administration work goes through the monitor file "welnetix".
            string monitorFile = "welnetix";
            // Assigned either directly or inside the dialog's delegate. It is read only after the
            // dialog has closed.
            OdbcConnection conn = null;
            
            if (silent)
            {
                // A silent connect shows no dialog, so any exception from GetOdbcConnection goes
                // straight to the caller. PrepareCommand relies on this path.
                conn = GetOdbcConnection(null, monitorFile);
            }
            else
            {
                // Using a dialog box, Welnetix will attempt to connect to the host.
                // If there is a problem, it will throw an exception.

                using (WelnetixDialogStatus dlg = new WelnetixDialogStatus(monitorFile))
                {
                    // The connect runs inside the dialog's ShowDialog call, and the delegate
                    // captures conn so the opened connection is available once the dialog returns.
                    dlg.ShowDialog(delegate() { conn = GetOdbcConnection(dlg, monitorFile); });
                }
            }

            // These fields are assigned before any query runs, because GetVersions and the later
            // calls go through PrepareCommand, which would otherwise call Connect again.
            _odbcConnection = conn;
            // A new command is bound to the new connection, so PrepareCommand can reuse it without
            // creating one.
            _odbcCommand = new OdbcCommand(null, _odbcConnection);
            // Starts with no open reader. License type and core count are both derived from
            // _versions, so GetVersions must run first, and it returns an array rather than null
            // even on failure.
            _odbcReader = null;

            // Retrieve Welnetix version, build, and license information.

            _versions = GetVersions();
            
            // Obtain the license of the connection.

            _licenseType = GetLicenseType(_versions);

            // Reads selected usage profiles.
            
            _usages = GetUsages();

            // Reads all cores of the gridbase.
            
            _totalCores = GetTotalCores(_versions);
        }

        // Recognizes the local versus non-local Welnetix connection.

        public string CreateFullPath(string path)
        {
            // DirectoryInfo resolves a relative path against this process's current directory, so
            // this is applied only for a local host. Remote paths and absolute paths come back
            // unchanged.
            if (_isLocal && WelnetixMethod.IsRelativePath(path))
            {
                path = new DirectoryInfo(path).FullName;
            }

            return path;
        }

        //
        // Compare if two connections are on the same host or not.
        //

        public bool IsSameHost(WelnetixConnection source)
        {
            // Compares host names only, with an exact string compare. Two connections to different
            // ports on one host count as the same host.
            return HostName == source.HostName;
        }

        //
        // Drop environment
        //

        public void DropEnvironment(string filename)
        {
            // Double quotes in the name are doubled for the quoted identifier, so a"b becomes
            // "a""b". A null name becomes an empty one.
            ExecuteNonQuery(string.Format("drop environment if exists in \"{0}\"", (filename ?? string.Empty).Replace("\"", "\"\"")));
        }

        //
        // Create an environment. This will return the environment id.
        //

        public string CreateEnvironment(string sql)
        {
            // The text is sent with a "$" prefix, in the same form used for the $VERSIONS and
            // $FILEID commands. The result is the first column of the first row, or null when no
            // row comes back.
            WelnetixOdbcReader odbcReader = ExecuteReader("$" + sql);            

            // Obtains the connection environment ID as a string.

            if (!odbcReader.Read())
            {
                return null;
            }

            return odbcReader.GetString(0);
        }

        //
        // Get File ID of a file.
        //
        
        public string GetFileID(string filename)
        {
            // Unlike the Execute methods, this does not reconnect. It returns null when no
            // connection is held.
            if (_odbcConnection == null)
            {
                return null;
            }

            try
            {
                // The file name is inserted after "$FILEID," as given, with no quoting or
                // escaping.
                WelnetixOdbcReader odbcReader = ExecuteReader(string.Format("$FILEID,{0}", filename));

                if (!odbcReader.Read())
                {
                    return null;
                }

                return odbcReader.GetString(0);
            }
            catch (Exception e)
            {
                // An error whose message carries the code [U2785] yields null, the same as an
                // empty result. Any other error is rethrown.
                if (e.Message.Contains("[U2785]"))
                {
                    return null;
                }
                else
                {
                    throw;
                }
            }
        }

        public bool SameFile(string file1, string file2)
        {
            // Each file is looked up with its own GetFileID query. A null ID arises when the
            // connection is absent or no ID is found, so the outcome for nulls rests on how
            // WelnetixMethod.SameString treats them.
            return WelnetixMethod.SameString(GetFileID(file1), GetFileID(file2));                                            
        }

        //
        // Retrieves file contents from a Welnetix connection.
        // Returns nothing if the filename is not a valid filename.
        //
        
        public byte[] GetBinaryFileContent(string filename, int size)
        {
            // Make sure Welnetix is connected to execute commands.
            
            if (_odbcConnection == null)
            {
                // Returns an empty array without trying to reconnect when no connection is held.
                return new byte[] { };
            }

            // Single quotes in the name are doubled. The size goes into the type text, so size
            // 1024 asks for 'blob(1024)'.
            WelnetixOdbcReader odbcReader = ExecuteReader(string.Format("select $retrieve_file('{0}', 'blob({1})') from $welnetix", 
                                                                        (filename ?? string.Empty).Replace("'", "''"),
                                                                        size));

            if (odbcReader.Read())
            {
                // The buffer always holds exactly size bytes. The count returned by GetBytes is
                // not used, so shorter content leaves zero bytes at the end.
                byte[] buffer = new byte[size];

                // The bytes are read through the wrapped OdbcDataReader directly, starting at
                // offset 0 of column 0.
                odbcReader.OdbcReader.GetBytes(0, 0, buffer, 0, size);

                return buffer;
            }

            return new byte[] { };
        }

        /// <summary>
        /// The text counterpart of GetBinaryFileContent. It requests 'clob(size)', escapes the name
        /// the same way, and returns an empty string when there is no connection or no row.
        /// </summary>
        public string GetFileContent(string filename, int size)
        {
            // Make sure Welnetix is connected to execute commands.
            
            if (_odbcConnection == null)
            {
                return string.Empty;
            }

            WelnetixOdbcReader odbcReader = ExecuteReader(string.Format("select $retrieve_file('{0}', 'clob({1})') from $welnetix", 
                                                                        (filename ?? string.Empty).Replace("'", "''"),
                                                                        size));

            if (odbcReader.Read())
            {
                // Only the first column of the first row is returned.
                return odbcReader.GetString(0);
            }

            return string.Empty;
        }

        //
        // V5 Monitor Tool GetOpenConnection method.
        //
        
        public static int CONN_INDENT = 0,
                          CONN_ENVFILE = 1,
                          CONN_TYPE = 2,
                          CONN_PID = 3,
                          CONN_CLIENTPID = 4,
                          CONN_CLIENT = 5,
                          CONN_PORT = 6,
                          CONN_START = 7,
                          CONN_ID = 8,
                          CONN_CLIENTCID = 9,
                          CONN_ENVROLE = 10,
                          CONN_ENVID = 11,
                          CONN_LAST = 12,
                          CONN_STATE = 13,
                          CONN_HOST = 14,
                          CONN_NODE = 15;

        /// <summary>
        /// Runs a single query over $CURRENT_CONNECTIONS, which is self-joined to reach the client
        /// connection and joined to $ENVIRONMENTS for the file name. It copies the rows into a
        /// DataTable, keeping all of them when environId is 0 and only that environment's rows
        /// otherwise. The CONN_ constants are the ordinals of the select list, and CONN_INDENT
        /// doubles as the DataTable column index because Indent is column 0 in both. Errors are
        /// shown in a message box, and whatever was filled is returned.
        /// </summary>
        public System.Data.DataTable GetOpenConnections(WelnetixDialogStatus dlg = null, int environId = 0)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // Grid node rows get INDENT 2. MAJOR_SORT keeps a connection next to the rows that
            // share its client connection id, and POOL rows get 2147483647 so they sort last.
            // DBINSTAL rows that have a client connection are excluded. The two sort columns are
            // never read by the loop.
            string sql = @"select    case when C1.$ROLE = 'GRID_NODE' then 2 
                                            else 0 end INDENT, 
                                        E.$FILENAME, 
                                        C1.$TYPE, 
                                        C1.$PID, 
                                        C1.$CLIENT_PID, 
                                        C1.$CLIENT_HOST, 
                                        C1.$PORT, 
                                        C1.$START_TIME, 
                                        C1.$CONNECTIONID, 
                                        C1.$CLIENT_CONNECTIONID, 
                                        C1.$ROLE,
                                        C1.$ENVIRONMENTID, 
                                        C1.$LAST_ACTIVITY, 
                                        C1.$STATE, 
                                        C1.$HOST, 
                                        C1.$NODE, 
                                        case when C2.$CLIENT_CONNECTIONID > 0 then C2.$CLIENT_CONNECTIONID 
                                             when C1.$CLIENT_CONNECTIONID > 0 then C1.$CLIENT_CONNECTIONID 
                                             when C1.$TYPE = 'POOL' then 2147483647 
                                             else C1.$CONNECTIONID end MAJOR_SORT_CONNECTIONID, 
                                        case when C1.$ROLE = 'GRID_CONTROLLER' then 0 
                                             when C1.$TYPE = 'DBINSTAL' then C1.$CLIENT_CONNECTIONID 
                                             else C1.$CONNECTIONID end MINOR_SORT_CONNECTIONID
                              from      $CURRENT_CONNECTIONS C1 
                              left join $CURRENT_CONNECTIONS C2 
                                        on C1.$CLIENT_CONNECTIONID = C2.$CONNECTIONID 
                              left join $ENVIRONMENTS E 
                                        on C1.$ENVIRONMENTID = E.$ENVIRONMENTID 
                              where     not (C1.$TYPE = 'DBINSTAL' and C1.$CLIENT_CONNECTIONID > 0)
                              order by  MAJOR_SORT_CONNECTIONID, C1.$ENVIRONMENTID, 
                                        MINOR_SORT_CONNECTIONID, INDENT";
            try
            {
                if (dlg != null)
                {
                    dlg.UpdateMessage("Retrieving connections information...");
                }

                // The dialog, when supplied, shows progress before the query runs. The reader must
                // be fully read before any other query runs on this connection.
                WelnetixOdbcReader odbcReader = ExecuteReader(sql);

                // Add columns.

                dataTable.Columns.Add("Indent", typeof(int));
                // The table has 14 columns, in the order Rows.Add fills them. The host and node
                // query columns are not stored; the node is folded into EnvFile instead.
                dataTable.Columns.Add("EnvFile", typeof(string));
                dataTable.Columns.Add("Type", typeof(string));
                dataTable.Columns.Add("PID", typeof(int));
                dataTable.Columns.Add("ClientPID", typeof(int));
                dataTable.Columns.Add("Client", typeof(string));
                dataTable.Columns.Add("Port", typeof(int));
                dataTable.Columns.Add("Start", typeof(DateTime));
                dataTable.Columns.Add("ID", typeof(int));
                dataTable.Columns.Add("ClientCID", typeof(int));
                dataTable.Columns.Add("EnvRole", typeof(string));
                dataTable.Columns.Add("EnvID", typeof(int));
                dataTable.Columns.Add("Last", typeof(DateTime));
                dataTable.Columns.Add("State", typeof(string));

                while (odbcReader.Read())
                {
                    // Get the first column.

                    int indent = odbcReader.GetInt32(CONN_INDENT);
                    
                    // Get the client host.

                    string client = odbcReader.GetString(CONN_CLIENT);
                    int clientPID;  // Client PID must follow the client value.
                    
                    // A root row with a client host keeps that host and its client PID. A grid
                    // node row, or a row with a blank client, shows the connection's own host with
                    // PID 0.
                    if (!string.IsNullOrWhiteSpace(client) && indent != 2)
                    {
                        clientPID = odbcReader.GetInt32(CONN_CLIENTPID);
                    }
                    else
                    {
                        client = odbcReader.GetString(CONN_HOST);
                        clientPID = 0;
                    }
                    
                    // Surrounding double quotes are stripped from the environment file name.
                    string fn = odbcReader.GetString(CONN_ENVFILE).Trim(new char[] { '\"' });

                    if (indent == 2)
                    {
                        // Grid node rows are prefixed with four spaces, so they appear indented
                        // under their root.
                        fn = "    " + fn;
                    }

                    DateTime start = odbcReader.GetDateTime(CONN_START);
                    int id = odbcReader.GetInt32(CONN_ID);
                    int pid = odbcReader.GetInt32(CONN_PID);
                    string type = odbcReader.GetString(CONN_TYPE);
                    
                    // When connection type is not sql (ODBC, JDBC, GRID), clear out CLIENT.
                    
                    if (type != "ODBC" && type != "JDBC" && type != "GRID")
                    {
                        // This runs after the host fallback above, so for any type other than
                        // ODBC, JDBC or GRID the client is blank, even where the host was
                        // substituted.
                        client = String.Empty;
                    }

                    string envRole = odbcReader.GetString(CONN_ENVROLE);
                    int envid = odbcReader.GetInt32(CONN_ENVID);
                    
                    // If environId is zero, list all environments, otherwise just list the particular environment.
                    
                    if (environId == 0 || envid == environId)
                    {
                        // These columns are read only for rows that pass the environment filter.
                        DateTime last = odbcReader.GetDateTime(CONN_LAST);
                        string state = odbcReader.GetString(CONN_STATE);
                        int clientCID = odbcReader.GetInt32(CONN_CLIENTCID);
                        int port = odbcReader.GetInt32(CONN_PORT);
                        
                        string node = odbcReader.GetString(CONN_NODE);

                        if (!string.IsNullOrWhiteSpace(node))
                        {
                            // A node is appended in brackets, so "db.env" on node "n1" becomes
                            // "db.env[n1]".
                            fn = string.Format("{0}[{1}]", fn, node);
                        }
                        
                        // The values must follow the column order declared above, since the row is
                        // filled by position.
                        dataTable.Rows.Add(new object[] { indent, 
                                                          fn,
                                                          type, 
                                                          pid, 
                                                          clientPID,
                                                          client, 
                                                          port, 
                                                          start, 
                                                          id, 
                                                          clientCID,
                                                          envRole, 
                                                          envid, 
                                                          last, 
                                                          state });

                        // When a node row lands directly after a root row with indent 0, that root
                        // is raised to 1. Rows 0,2,2 become 1,2,2, and a root with no node after
                        // it keeps 0. The check looks only at the previous row in the table, after
                        // filtering.
                        if (indent == 2 && dataTable.Rows.Count > 1 && (int) dataTable.Rows[dataTable.Rows.Count - 2][CONN_INDENT] == 0)
                        {
                            dataTable.Rows[dataTable.Rows.Count - 2][CONN_INDENT] = 1;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including a column read, is shown to the user, and the rows added
                // so far are still returned.
                WelnetixMessageBox.Error(e);
            }

            return dataTable;
        }

        //
        // V5 Monitor Tool GetOpenStatements method.
        //
        
        public static int STMT_INDENT = 0,
                          STMT_ENVFILE = 1,
                          STMT_SQL = 2,
                          STMT_RETRIEVED = 3,
                          STMT_ELAPSED = 4,
                          STMT_STATE = 5,
                          STMT_ID = 6,
                          STMT_CONNID = 7,
                          STMT_CLIENTCID = 8,
                          STMT_START = 9,
                          STMT_LAST = 10,
                          STMT_TYPE = 11,
                          STMT_CPU = 12,
                          STMT_ERROR = 13,
                          STMT_NODE = 14,
                          STMT_ENVID = 15;
        
        /// <summary>
        /// Works like GetOpenConnections, but over a UNION ALL of $CURRENT_STATEMENTS and
        /// $CURRENT_TASKS joined to their connections. Task rows supply $TASKID as the ID and
        /// $TASK_TYPE as the type. The STMT_ constants are the select-list ordinals, and
        /// STMT_INDENT is also the DataTable index of the Indent column.
        /// </summary>
        public System.Data.DataTable GetOpenStatements(WelnetixDialogStatus dlg = null, int environId = 0)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // Both halves share the INDENT and sort expressions with the connections query. The
            // final ordering leaves out the environment id, sorting by major id, minor id and then
            // indent.
            string sql = @"select    case when C1.$ROLE = 'GRID_NODE' then 2 
                                            else 0 end INDENT, 
                                        E.$FILENAME, 
                                        S.$SQL_STATEMENT, 
                                        S.$RETRIEVED, 
                                        S.$ELAPSED, 
                                        S.$STATE, 
                                        S.$STATEMENTID, 
                                        C1.$CONNECTIONID, 
                                        C1.$CLIENT_CONNECTIONID,
                                        S.$START_TIME, 
                                        S.$LAST_ACTIVITY, 
                                        S.$STATEMENT_TYPE, 
                                        S.$CPU, 
                                        S.$ERROR, 
                                        C1.$NODE, 
                                        E.$ENVIRONMENTID,
                                        case when C2.$CLIENT_CONNECTIONID > 0 then C2.$CLIENT_CONNECTIONID 
                                             when C1.$CLIENT_CONNECTIONID > 0 then C1.$CLIENT_CONNECTIONID 
                                             when C1.$TYPE = 'POOL' then 2147483647 
                                             else C1.$CONNECTIONID end MAJOR_SORT_CONNECTIONID, 
                                        case when C1.$ROLE = 'GRID_CONTROLLER' then 0 
                                             when C1.$TYPE = 'DBINSTAL' then C1.$CLIENT_CONNECTIONID 
                                             else C1.$CONNECTIONID end MINOR_SORT_CONNECTIONID
                              from      $CURRENT_STATEMENTS S 
                              join      $CURRENT_CONNECTIONS C1
                                        on S.$CONNECTIONID = C1.$CONNECTIONID 
                              left join $CURRENT_CONNECTIONS C2 
                                        on C1.$CLIENT_CONNECTIONID = C2.$CONNECTIONID 
                              left join $ENVIRONMENTS E 
                                        on C1.$ENVIRONMENTID = E.$ENVIRONMENTID 
                              where     not (C1.$TYPE = 'DBINSTAL' and C1.$CLIENT_CONNECTIONID > 0)
                              union all
                              select    case when C1.$ROLE = 'GRID_NODE' then 2 
                                            else 0 end INDENT, 
                                        E.$FILENAME, 
                                        S.$SQL_STATEMENT, 
                                        S.$RETRIEVED, 
                                        S.$ELAPSED, 
                                        S.$STATE, 
                                        S.$TASKID, 
                                        C1.$CONNECTIONID, 
                                        C1.$CLIENT_CONNECTIONID,
                                        S.$START_TIME, 
                                        S.$LAST_ACTIVITY, 
                                        S.$TASK_TYPE, 
                                        S.$CPU, 
                                        S.$ERROR, 
                                        C1.$NODE, 
                                        E.$ENVIRONMENTID,
                                        case when C2.$CLIENT_CONNECTIONID > 0 then C2.$CLIENT_CONNECTIONID 
                                             when C1.$CLIENT_CONNECTIONID > 0 then C1.$CLIENT_CONNECTIONID 
                                             when C1.$TYPE = 'POOL' then 2147483647 
                                             else C1.$CONNECTIONID end MAJOR_SORT_CONNECTIONID, 
                                        case when C1.$ROLE = 'GRID_CONTROLLER' then 0 
                                             when C1.$TYPE = 'DBINSTAL' then C1.$CLIENT_CONNECTIONID 
                                             else C1.$CONNECTIONID end MINOR_SORT_CONNECTIONID
                              from      $CURRENT_TASKS S 
                              join      $CURRENT_CONNECTIONS C1
                                        on S.$CONNECTIONID = C1.$CONNECTIONID 
                              left join $CURRENT_CONNECTIONS C2 
                                        on C1.$CLIENT_CONNECTIONID = C2.$CONNECTIONID 
                              left join $ENVIRONMENTS E 
                                        on C1.$ENVIRONMENTID = E.$ENVIRONMENTID 
                              where     not (C1.$TYPE = 'DBINSTAL' and C1.$CLIENT_CONNECTIONID > 0)
                              order by  MAJOR_SORT_CONNECTIONID, MINOR_SORT_CONNECTIONID, INDENT";

            try
            {
                if (dlg != null)
                {
                    dlg.UpdateMessage("Retrieving statements information...");
                }

                WelnetixOdbcReader odbcReader = ExecuteReader(sql);

                // The table has 13 columns, filled by position in Rows.Add. The error, node and
                // environment id columns are read but not stored as their own columns.
                dataTable.Columns.Add("Indent", typeof(int));
                dataTable.Columns.Add("EnvFile", typeof(string));
                dataTable.Columns.Add("Sql", typeof(string));
                dataTable.Columns.Add("Rows", typeof(int));
                dataTable.Columns.Add("Elapsed", typeof(string));
                dataTable.Columns.Add("State", typeof(string));
                dataTable.Columns.Add("ID", typeof(int));
                dataTable.Columns.Add("ConnID", typeof(int));
                dataTable.Columns.Add("ClientCID", typeof(int));
                dataTable.Columns.Add("Start", typeof(DateTime));
                dataTable.Columns.Add("Last", typeof(DateTime));
                dataTable.Columns.Add("Type", typeof(string));
                dataTable.Columns.Add("CPU", typeof(string));

                while (odbcReader.Read())
                {
                    // Rows whose SQL text is blank are skipped before any other column is read.
                    string sql2 = odbcReader.GetString(STMT_SQL);

                    // Only display if the client has an sql statement.

                    if (!string.IsNullOrWhiteSpace(sql2))
                    {
                        int indent = odbcReader.GetInt32(STMT_INDENT);
                        string fn = odbcReader.GetString(STMT_ENVFILE).Trim(new char[] { '\"' });

                        // If its indent is not zero (root) then indent environment file.

                        if (indent != 0)
                        {
                            // Unlike the connections list, any non-zero indent gets the four-space
                            // prefix.
                            fn = "    " + fn;
                        }

                        long rows = odbcReader.GetInt64(STMT_RETRIEVED);
                        string elapsed = odbcReader.GetElapsed(STMT_ELAPSED);
                        string state = odbcReader.GetString(STMT_STATE);
                        int id = odbcReader.GetInt32(STMT_ID);
                        int connid = odbcReader.GetInt32(STMT_CONNID);
                        int clientCID = odbcReader.GetInt32(STMT_CLIENTCID);
                        DateTime start = odbcReader.GetDateTime(STMT_START);
                        DateTime last = odbcReader.GetDateTime(STMT_LAST);
                        string type = odbcReader.GetString(STMT_TYPE);
                        string cpu = odbcReader.GetElapsed(STMT_CPU);
                        // The error value only feeds the State text below. It is not stored as a
                        // column.
                        int error = odbcReader.GetInt32(STMT_ERROR);
                        
                        // Must resolve the error state before determining if the statement is finished.
                        
                        if (error != 0 && error != Welnetix.Library.OdxDL.OACLI_MSG_END_OF_DATA && string.IsNullOrWhiteSpace(state))
                        {
                            // The error number replaces State only when State is blank and the
                            // error is neither 0 nor end-of-data. Error -5 with an empty state
                            // shows "Error: -5".
                            state = string.Format("Error: {0}", error);
                        }

                        string node = odbcReader.GetString(STMT_NODE);

                        if (!string.IsNullOrWhiteSpace(node))
                        {
                            fn = string.Format("{0}[{1}]", fn, node);
                        }

                        int envid = odbcReader.GetInt32(STMT_ENVID);

                        // If environId is zero, list all environments, otherwise just list the particular environment.

                        if (environId == 0 || envid == environId)
                        {
                            // The thirteen values must match the declared column order.
                            dataTable.Rows.Add(new object[] { indent,
                                fn,
                                sql2,
                                rows,
                                elapsed,
                                state,
                                id,
                                connid,
                                clientCID,
                                start,
                                last,
                                type,
                                cpu
                        });

                            // Marks the root row just before a node row as 1, as in
                            // GetOpenConnections, but here any non-zero indent counts as a node
                            // row.
                            if (indent != 0 && dataTable.Rows.Count > 1 && (int)dataTable.Rows[dataTable.Rows.Count - 2][STMT_INDENT] == 0)
                            {
                                dataTable.Rows[dataTable.Rows.Count - 2][STMT_INDENT] = 1;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure is shown in a message box, and the partly filled table is returned.
                WelnetixMessageBox.Error(e);
            }

            return dataTable;
        }

        // 
        // Prepares a command.
        //
        
        private void PrepareCommand(string sql)
        {
            // Make sure that once the Welnetix ODBC connection is opened.

            if (_odbcConnection == null || _odbcConnection.State != ConnectionState.Open)
            {
                // A missing or non-open connection triggers a silent Connect. That recreates the
                // command and reruns the version, license, usage and core queries before this
                // query continues.
                Connect(true);
            }
            else if (_odbcCommand == null)
            {
                // Reached only when the connection is open but no command exists yet. The new
                // command is bound to the current connection.
                _odbcCommand = new OdbcCommand(null, _odbcConnection);
            }
            else if (_odbcReader != null)
            {
                // Dispose command object from previous execution.

                _odbcReader.Close();
                // Closes the reader left from the previous ExecuteReader before the command is
                // reused with new text.
                _odbcReader.Dispose();
                _odbcReader = null;
            }

            // Set the command text.

            _odbcCommand.CommandText = sql;
        }

        //
        // Obtains the Welnetix versions of a connection.
        // 

        private WelnetixVersion[] GetVersions()
        {
            // Starts empty so that any failure returns the rows read so far, which may be none,
            // and never null.
            List<WelnetixVersion> versions = new List<WelnetixVersion>();
            
            try
            {
                // Run the $versions command.

                WelnetixOdbcReader odbcReader = ExecuteReader("$VERSIONS");

                // Format each row into WelnetixVersion class.

                while (odbcReader.Read())
                {
                    WelnetixVersion ver = new WelnetixVersion();

                    // Columns are read by position, 0 to 3, in the order the command returns them.
                    ver.Tag = odbcReader.GetString(0);
                    ver.Product = odbcReader.GetString(1);
                    ver.VersionNo = odbcReader.GetInt32(2);
                    ver.Info = odbcReader.GetString(3);

                    versions.Add(ver);
                }
            }
            catch (Exception)
            {
            }

            return versions.ToArray();            
        }

        //
        // Obtains the license type of a connection.
        //
        
        private int GetLicenseType(WelnetixVersion[] versions)
        {
            // 0 means no known license. It stays 0 when there is no LIC_TYPE row or its text
            // matches none of the phrases below.
            int license = 0;

            foreach (var version in versions)
            {
                if (version.Tag == "LIC_TYPE")
                {
                    // Longer phrases are tested before the shorter ones they contain. "Enterprise
                    // Class" would otherwise match "Enterprise", and "Extended Trial" would match
                    // "Trial".
                    if (version.Info.Contains("Extended Trial"))
                    {
                        license = Welnetix.Library.OdxDL.OACLI_LICENSE_TYPE_EXTENDED_TRIAL;
                    }
                    else if (version.Info.Contains("Trial"))
                    {
                        license = Welnetix.Library.OdxDL.OACLI_LICENSE_TYPE_TRIAL;
                    }
                    else if (version.Info.Contains("Enterprise Class"))
                    {
                        license = Welnetix.Library.OdxDL.OACLI_LICENSE_TYPE_ENTERPRISE_CLASS;
                    }
                    else if (version.Info.Contains("Starter"))
                    {
                        license = Welnetix.Library.OdxDL.OACLI_LICENSE_TYPE_STARTER;
                    }
                    else if (version.Info.Contains("Small Business"))
                    {
                        license = Welnetix.Library.OdxDL.OACLI_LICENSE_TYPE_SMALL_BUSINESS;
                    }
                    else if (version.Info.Contains("Enterprise"))
                    {
                        license = Welnetix.Library.OdxDL.OACLI_LICENSE_TYPE_ENTERPRISE;
                    }

                    // Only the first LIC_TYPE row is considered, whether or not its text matched.
                    break;
                }
            }

            return license;
        }

        //
        // Get selected usage profiles from the default list in $usages table.
        //
        
        private string[] GetUsages()
        {
            // A failure anywhere returns the profiles read so far, possibly none.
            List<string> usages = new List<string>();

            try
            {
                // Run the select query.

                WelnetixOdbcReader odbcReader = ExecuteReader("select $usage from $usages where $list='DEFAULT'");

                // Format each row into string.

                while (odbcReader.Read())
                {
                    string u = odbcReader.GetString(0);
                    
                    // Non-blank values are trimmed. Blank or null values are added unchanged.
                    if (!string.IsNullOrWhiteSpace(u))
                    {
                        u = u.Trim();
                    }

                    usages.Add(u);
                }

                if (usages.Count > 0)
                {
                    // An empty string is placed ahead of the profiles only when at least one was
                    // read. With no rows the array stays empty.
                    usages.Insert(0, string.Empty);
                }
            }
           catch (Exception)
            {
            }

            return usages.ToArray();
        }

        //
        // Obtains the total cores of the gridbase.
        //
        
        private int GetTotalCores(WelnetixVersion[] versions)
        {
            // Defaults to 1 when no TOTAL_CORES row exists. Otherwise the value is taken from that
            // row's VersionNo column.
            int cores = 1;

            foreach (var version in versions)
            {
                if (version.Tag == "TOTAL_CORES")
                {
                    cores = version.VersionNo;
                    break;
                }
            }

            return cores;
        }
    }
}

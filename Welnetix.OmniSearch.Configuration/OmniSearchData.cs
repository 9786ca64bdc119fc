/*
 * Holds the state of one search session and coordinates its configuration, connections, display
 * panels, timing and tracing. An Initialize overload fills an embedded XML template with a
 * connection string, writes it to a temp file and reads it into the configuration, optionally
 * connecting at once. CreateRuntimeControl then picks a display, builds its controls and returns
 * its content. Each user action ends in PerformEventCompleted, which recomputes criteria and row
 * count across the display's panels, pre-renders them and fills count and timing tokens in literal
 * text. Queries go through GetConnection, which re-initializes the chosen connection with the
 * shared options, clock and trace on every lookup.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Web;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;

using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Configuration
{
    [Serializable()]
    public class OmniSearchData
    {
        //-------------------
        //-- Properties
        //-------------------
        #region Properties

        public string DefaultCollapseImage { get { return string.Format("App_Themes/{0}/images/tree_collapse.gif", _theme); } }
        /// <summary>
        /// Each image path is rebuilt on every read from the theme stored by Initialize. Before
        /// that _theme is null and string.Format yields an empty segment, as in
        /// App_Themes//images/tree_expand.gif.
        /// </summary>
        public string DefaultExpandImage { get { return string.Format("App_Themes/{0}/images/tree_expand.gif", _theme); } }
        public string DefaultNoExpandImage { get { return string.Format("App_Themes/{0}/images/tree_item.gif", _theme); } }
        public string DefaultSelectedImage { get { return string.Format("App_Themes/{0}/images/tree_visited_item.gif", _theme); } }
        public string DefaultMinimizeImage { get { return string.Format("App_Themes/{0}/images/minimize.gif", _theme); } }
        public string DefaultMaximizeImage { get { return string.Format("App_Themes/{0}/images/maximize.gif", _theme); } }
        public string DefaultPanelHelpImage { get { return string.Format("App_Themes/{0}/images/panel_help.gif", _theme); } }
        public string DefaultPanelCloseImage { get { return string.Format("App_Themes/{0}/images/panel_close.gif", _theme); } }
        public string DefaultPanelCollapseImage { get { return string.Format("App_Themes/{0}/images/panel_collapse.gif", _theme); } }
        public string DefaultPanelExpandImage { get { return string.Format("App_Themes/{0}/images/panel_expand.gif", _theme); } }
        public string DefaultProgressImage { get { return string.Format("App_Themes/{0}/images/progress.gif", _theme); } }
        public string DefaultUpArrowImage { get { return string.Format("App_Themes/{0}/images/up_arrow.gif", _theme); } }
        public string DefaultDownArrowImage { get { return string.Format("App_Themes/{0}/images/down_arrow.gif", _theme); } }

        /// <summary>
        /// Every read has a side effect: it returns the current counter and then increments it.
        /// Successive reads give osctl0, osctl1, osctl2 and so on until ResetUniqueControlID sets
        /// the counter back to zero. Any extra read, even for logging, consumes an ID.
        /// </summary>
        public string UniqueControlID { get { return string.Format("osctl{0}", _controlCount++); } }

        public config               Configuration               { get { return _configuration; } }

        /// <summary>
        /// Returns false when the configuration has no global section, so a missing section
        /// switches tracing off instead of throwing. The configuration itself must already be
        /// loaded by Initialize.
        /// </summary>
        public bool                 Tracing                     { get { return Configuration.global != null && Configuration.global.tracing; } }

        public bool                 ReadOnly                    { get { return _readOnly; } set { _readOnly = value; } }

        /// <summary>
        /// Changing the ID disconnects the old connection, if there is one, before the ID is
        /// swapped, because GetConnection resolves by the current ID; the new one is then
        /// connected. Setting the same value does nothing.
        /// </summary>
        public string               CurrentConnectionID         { get { return _currentConnectionID; } set { if (_currentConnectionID != value) { if (_currentConnectionID != null) GetConnection().PerformDisconnect(); _currentConnectionID = value; GetConnection().PerformConnect(); } } }
        /// <summary>
        /// Resolves the current connection ID through GetConnection. Each read therefore
        /// re-initializes that connection, and it throws when no ID is set.
        /// </summary>
        public connectionsTypeConnection DefaultConnection      { get { return GetConnection(); } }

        /// <summary>
        /// RowCount and Criteria read values that PerformEventCompleted stores on the display. They
        /// need a display chosen by CreateRuntimeControl and reflect the last completed event.
        /// </summary>
        public long                 RowCount                    { get { return _display.RowCount; } }

        public string               Criteria                    { get { return _display.Criteria; } }

        /// <summary>
        /// Before a display exists, the clock lives in _clock. Once a display is set and has no
        /// clock, the held one is handed to it and _clock is cleared, so timing gathered during
        /// Initialize carries over and later reads all go to the display. A display that already
        /// has a clock keeps it, and _clock is left as it is.
        /// </summary>
        public OmniSearchClock      Clock
        {
            get
            {
                if (_display == null)
                {
                    if (_clock == null)
                    {
                        _clock = new OmniSearchClock();
                    }
                    return _clock;
                }
                else
                {
                    if (_display.Clock == null)
                    {
                        _display.Clock = _clock;
                        // Null here means no clock was kept before the display existed, so the
                        // display gets a fresh one.
                        if (_display.Clock == null)
                        {
                            _display.Clock = new OmniSearchClock();
                        }
                        else
                        {
                            _clock = null;
                        }
                    }
                    return _display.Clock;
                }
            }
        }

        /// <summary>
        /// Follows the same hand-over as Clock. Trace data held before a display exists moves to
        /// the first display that has no trace of its own, and the private field is cleared.
        /// </summary>
        public OmniSearchTraceData  Trace
        {
            get
            {
                if (_display == null)
                {
                    if (_trace == null)
                    {
                        _trace = new OmniSearchTraceData();
                    }
                    return _trace;
                }
                else
                {
                    if (_display.Trace == null)
                    {
                        _display.Trace = _trace;
                        if (_display.Trace == null)
                        {
                            _display.Trace = new OmniSearchTraceData();
                        }
                        else
                        {
                            _trace = null;
                        }
                    }
                    return _display.Trace;
                }
            }
        }

        public searchTypeOptionsValues SearchOptions
        {
            get
            {
                if (_display == null)
                {
                    if (_searchOptions == null)
                    {
                        _searchOptions = new searchTypeOptionsValues();
                    }
                    return _searchOptions;
                }
                else
                {
                    // Options set before a display existed are handed to the display on first
                    // read. If none were set, the display gets the default options.
                    if (_display.SearchOptions == null)
                    {
                        _display.SearchOptions = _searchOptions ?? new searchTypeOptionsValues();
                        _searchOptions = null;
                    }
                    return _display.SearchOptions;
                }
            }

            // With a display, the value goes straight to it and any pre-display options are
            // dropped, so the getter cannot later hand stale options over.
            set
            {
                if (_display == null)
                {
                    _searchOptions = value;
                }
                else
                {
                    _display.SearchOptions = value;
                    _searchOptions = null;
                }
            }
        }

        /// <summary>
        /// Set only by InitializeDebug, which runs when the configuration turns debugging on. Until
        /// then it is null, and WriteException falls back to the log under the data folder named by
        /// the environment.
        /// </summary>
        public string               DebugFile { get; private set; }

        /// <summary>
        /// Each ID is taken from UniqueControlID on first read and then cached, so it stays fixed
        /// even after ResetUniqueControlID. The two IDs differ because each first read consumes its
        /// own counter value.
        /// </summary>
        public string               CommonCssID { get { return (_commonCssID ?? (_commonCssID = UniqueControlID)); } }
        public string               CssID { get { return (_cssID ?? (_cssID = UniqueControlID)); } }

        /// <summary>
        /// Assigning a display redirects Clock, Trace and SearchOptions to that display's own
        /// values.
        /// </summary>
        public displaysTypeDisplay  Display     { get { return _display; } set { _display = value; } }

        public IOmniSearchView      View        { get; private set; }

        /// <summary>
        /// Read by ExecuteMultipleQueries: when false, the first failing statement stops the batch.
        /// </summary>
        public bool                 ErrorContinue { get; set; }

        #endregion

        //-------------------
        //-- Public methods
        //-------------------
        #region Public methods
        public OmniSearchData() { }

        /// <summary>
        /// Builds a configuration from the embedded template for an environment file, optionally on
        /// a remote host, and loads it through the four-argument overload. The temp file exists
        /// only for the length of the call.
        /// </summary>
        public void Initialize(string envFile, string host, string port, IOmniSearchView omniSearchView, string theme)
        {
            string filename = null;

            try
            {
                using (Stream s = Assembly.GetAssembly(this.GetType()).GetManifestResourceStream("Welnetix.OmniSearch.Configuration.OmniSearchTemplate.xml"))
                {
                    using (StreamReader reader = new StreamReader(s))
                    {
                        // With no host, the environment file is used alone; otherwise host, port
                        // and file are combined. For example, host srv, port 5000 and file
                        // main.env give [srv:5000]main.env.
                        string cnstr = host == null ? envFile : string.Format("[{0}:{1}]{2}", host, port, envFile);
                        string xml = reader.ReadToEnd().Replace("#CONNECTION_STRING#", cnstr);
                        // GetTempFileName creates the empty file, so filename is set before
                        // writing and the finally block removes it even if writing or loading
                        // fails.
                        filename = Path.GetTempFileName();
                        using (StreamWriter writer = new StreamWriter(filename, false))
                        {
                            writer.Write(xml);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(filename))
                {
                    // Clearing the configuration forces the next overload to read the new file
                    // instead of keeping one loaded earlier.
                    _configuration = null;
                    Initialize(filename, omniSearchView, theme, null);
                }
            }
            finally
            {
                // The temp file is removed whether loading succeeded or threw.
                if (!string.IsNullOrEmpty(filename))
                {
                    File.Delete(filename);
                }
            }
        }

        /// <summary>
        /// Follows the same template flow as the environment overload, but the connection string
        /// comes from an existing ODBC object. That object is also passed on, so the default
        /// connection can use it when it connects on load.
        /// </summary>
        public void Initialize(OmniSearchOdbc odbc, IOmniSearchView omniSearchView, string theme)
        {
            string filename = null;

            try
            {
                using (Stream s = Assembly.GetAssembly(this.GetType()).GetManifestResourceStream("Welnetix.OmniSearch.Configuration.OmniSearchTemplate.xml"))
                {
                    using (StreamReader reader = new StreamReader(s))
                    {
                        // The template is XML, so each & in the ODBC string is written as &amp; to
                        // keep the file parseable. For example, a=1&b=2 becomes a=1&amp;b=2 and
                        // reads back as the original.
                        string xml = reader.ReadToEnd().Replace("#CONNECTION_STRING#", odbc.ConnectionString.Replace("&", "&amp;"));
                        filename = Path.GetTempFileName();
                        using (StreamWriter writer = new StreamWriter(filename, false))
                        {
                            writer.Write(xml);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(filename))
                {
                    _configuration = null;
                    Initialize(filename, omniSearchView, theme, odbc);
                }
            }
            finally
            {
                if (!string.IsNullOrEmpty(filename))
                {
                    File.Delete(filename);
                }
            }
        }

        /// <summary>
        /// Theme and view are replaced on every call, but the file is read only while no
        /// configuration is loaded. A second call with a configuration already loaded ignores
        /// configFile and only resets timing and tracing.
        /// </summary>
        public void Initialize(string configFile, IOmniSearchView omniSearchView, string theme, OmniSearchOdbc odbc)
        {
            _theme = theme;
            View = omniSearchView;

            if (_configuration == null)
            {
                if (string.IsNullOrEmpty(configFile))
                {
                    throw new Exception("No configuration");
                }

                _configuration = config.Read(configFile);
                // The default connection becomes current directly through the field, bypassing the
                // CurrentConnectionID setter, so nothing is disconnected or connected here.
                _currentConnectionID = _configuration.connections.defaultConnection;

                // Connects at once only when the configuration names a default connection and
                // marks its type, as specified, as connect-on-load. The status calls around the
                // connect let the view report progress.
                if (_currentConnectionID != null && _configuration.connections.defaultConnectionTypeSpecified && _configuration.connections.defaultConnectionType == defaultConnectionTypeType.CONNECTONLOAD)
                {
                    View.UpdateStatus(ConnectEnvMsg);
                    // Only this call forwards the odbc object; later GetConnection lookups pass
                    // null for it.
                    GetConnection(odbc: odbc).PerformConnect();
                    View.CheckStatus();
                }
            }

            // Clock and Trace are reset on every call. With no display yet, these are the
            // privately held instances that a display later takes over.
            Clock.Reset();
            Trace.Reset();
        }

        /// <summary>
        /// Must follow Initialize, since it needs the loaded configuration and the view. Setting
        /// _display here switches Clock, Trace and SearchOptions over to the chosen display before
        /// its controls are built.
        /// </summary>
        public object CreateRuntimeControl(string displayID, bool firstTime)
        {
            WriteDebug("-> OmniSearchData.CreateRuntimeControl");

            if (Configuration.displays == null)
            {
                throw new Exception("No controls to display");
            }

            _display = Configuration.FindDisplay(displayID, true);
            _display.CreateRuntimeControl(this, Tracing);

            // Only on the first build is the default connection connected, repeating the
            // connect-on-load test made in Initialize.
            if (firstTime)
            {
                if (Configuration.connections.defaultConnection != null && Configuration.connections.defaultConnectionTypeSpecified && Configuration.connections.defaultConnectionType == defaultConnectionTypeType.CONNECTONLOAD)
                {
                    View.UpdateStatus(ConnectEnvMsg);
                    GetConnection().PerformConnect();
                    View.CheckStatus();
                }
            }

            View.UpdateStatus(BuildEngineMsg);

            // Debug logging is turned on here and never turned off by this class. InitializeDebug
            // picks the file and writes a header line, and later WriteDebug calls append to it;
            // the entry message at the top of the first call is therefore not logged.
            if (Configuration.global.debug)
            {
                _debugOn = true;
                InitializeDebug();
            }

            Trace.Check();

            WriteDebug("<- OmniSearchData.CreateRuntimeControl");

            return _display.Content;
        }

        /// <summary>
        /// Offers the table to each panel in turn and stops at the first one that accepts it.
        /// Returns false when none does or the display has no panels.
        /// </summary>
        public bool AddRuntimeControl(string tableName)
        {
            bool added = false;

            foreach (panelsTypePanel panel in _display.Panels)
            {
                added = panel.AddRuntimeControl(this, tableName);
                if (added)
                {
                    break;
                }
            }
            return added;
        }

        public void EditRuntimeControl()
        {
            foreach (panelsTypePanel panel in _display.Panels)
            {
                panel.EditRuntimeControl();
            }
        }

        /// <summary>
        /// Runs after every user change, and its steps depend on order. Criteria are stored before
        /// panels handle the event, and the row count is taken after panels have updated, so
        /// pre-rendering sees that count. Tokens are replaced last so %COUNT% and the timing tokens
        /// show final values.
        /// </summary>
        public void PerformEventCompleted(bool countChanged)
        {
            WriteDebug("-> OmniSearchData.PerformEventCompleted");

            OmniSearchEventArgs args = new OmniSearchEventArgs(this, countChanged);

            _display.Criteria = GetCriteria(null);

            foreach (panelsTypePanel panel in _display.Panels)
            {
                panel.PerformEventCompleted(args);
            }

            _display.RowCount = GetRowCount();

            foreach (panelsTypePanel panel in _display.Panels)
            {
                panel.PreRenderControl(args);
            }

            ReplaceTokens();

            if (Tracing)
            {
                // The trace panel gets one more pre-render after token replacement, but only when
                // tracing is on and the panel is found. A missing panel is skipped instead of
                // raising.
                panelsTypePanel panel = FindPanel(OmniSearchTracePanel, false);
                if (panel != null)
                {
                    panel.PreRenderControl(args);
                }
            }

            // The view's count-changed event fires only when the caller says the count changed.
            // Reset and setting changes pass true; a save passes false.
            if (countChanged)
            {
                View.ExecuteCountChangedEvent();
            }

            // Writing the whole display content needs both debug and debugOutput set. DebugFile
            // was set by InitializeDebug if CreateRuntimeControl ran with debug on.
            if (Configuration.global.debug && Configuration.global.debugOutput)
            {
                View.WriteDebugOutput(DebugFile, _display.Content);
            }

            WriteDebug("<- OmniSearchData.PerformEventCompleted");
        }

        public void UnloadControl()
        {
            foreach (panelsTypePanel panel in _display.Panels)
            {
                panel.UnloadControl();
            }
        }

        /// <summary>
        /// Each panel clears its own search, then the event completes with a count change and
        /// SetFocus receives null.
        /// </summary>
        public void PerformResetSearch()
        {
            foreach (panelsTypePanel panel in _display.Panels)
            {
                panel.ResetSearch(this);
            }
            PerformEventCompleted(true);
            SetFocus(null);
        }

        /// <summary>
        /// The search is built from the current display's panels but stored under the displayID
        /// given, then written to the file. overwrite is passed to Write unchanged.
        /// </summary>
        public void PerformSaveSearch(string xmlFilename, string displayID, bool overwrite)
        {
            Configuration.SaveSearch(displayID, _display.Panels).Write(xmlFilename, overwrite);
            PerformEventCompleted(false);
        }

        public void PerformLoadSearch(string xmlFilename, bool readOnly)
        {
            throw new Exception("Feature not yet implemented");
        }

        /// <summary>
        /// Asks each panel of the display to find the ID and returns the first hit. With mustExist
        /// false a miss returns null; otherwise it throws with the panel ID.
        /// </summary>
        public panelsTypePanel FindPanel(string panelID, bool mustExist)
        {
            panelsTypePanel panel = null;
            foreach (panelsTypePanel p in _display.Panels)
            {
                panel = p.FindPanel(panelID);
                if (panel != null)
                {
                    break;
                }
            }
            if (panel == null && mustExist)
            {
                throw new Exception("No panel: " + panelID);
            }
            return panel;
        }

        /// <summary>
        /// Returns the panel already on the display if one matches. Otherwise it takes the panel's
        /// definition from the configuration and appends it to the display.
        /// </summary>
        public panelsTypePanel AddPanel(string panelID)
        {
            panelsTypePanel panel = FindPanel(panelID, false);
            if (panel == null)
            {
                panel = Configuration.FindPanel(panelID);
                _display.Panels.Add(panel);
            }
            return panel;
        }

        /// <summary>
        /// Times one query on the ODBC clock and records it in the trace, even when the query
        /// throws. Newlines become spaces and leading whitespace is trimmed, since TrimStart with
        /// an empty array removes white space.
        /// </summary>
        public OmniSearchOdbcStatement ExecuteQuery(string sql, string connectionID)
        {
            WriteDebug("OmniSearch Data Access Begin Query: " + sql);

            Clock.StartODBC();
            OmniSearchOdbc odbc = GetConnection(connectionID: connectionID).Odbc;
            try
            {
                // With roll-up off, the option clause is appended before execution. The trace
                // entry in finally records this extended text, newlines included.
                if (!SearchOptions.RollUp)
                {
                    sql += " with opt=NO_ROLLUP";
                }
                return GetConnection(connectionID: connectionID).Odbc.ExecuteQuery(sql.Replace('\n', ' ').TrimStart(new char[] { }));
            }
            finally
            {
                Clock.StopODBC();
                Trace.Add(sql, Clock);
                WriteDebug("OmniSearch Data Access End Query");
            }
        }

        /// <summary>
        /// Runs a batch of statements one by one on numbered statements from the connection's ODBC
        /// object, reporting through progress as index, message and a flag that is true while
        /// running. The returned array holds one statement for each piece that was executed or
        /// failed.
        /// </summary>
        public OmniSearchOdbcStatement[] ExecuteMultipleQueries(string sql, string connectionID, Action<int, string, bool> progress)
        {
            // The batch is split on each ';' outside quoted text, and blank pieces are dropped.
            // The kept statements are packed to the front of the array and n counts them.
            string[] sqls = SplitStatements(sql.Replace('\n', ' ').TrimStart(new char[] { }));
            // For example, select a; select ';' ; splits into select a, select ';' and a blank
            // piece. So n is 2, and only sqls[0] and sqls[1] are used afterwards.
            int n = 0;
            for (int i = 0; i < sqls.Length; i++)
            {
                string s = sqls[i].Trim();
                if (!string.IsNullOrWhiteSpace(s))
                {
                    sqls[n++] = s;
                }
            }

            OmniSearchOdbc odbc = GetConnection(connectionID: connectionID).Odbc;
            List<OmniSearchOdbcStatement> stmts = new List<OmniSearchOdbcStatement>();
            for (int i = 0; i < n; i++)
            {
                string msg;
                string sqli = sqls[i];
                // Statements are fetched by position: the first non-blank piece runs on statement
                // 0, the second on statement 1, and so on.
                OmniSearchOdbcStatement stmt = odbc.GetStatement(i);
                try
                {
                    Clock.StartODBC();
                    if (progress != null)
                    {
                        // Messages are numbered from 1 only when the batch has more than one
                        // statement; a single query gets the plain wording.
                        msg = n > 1 ? string.Format("Query {0}: Executing...", i + 1) : "Executing query...";
                        progress(i, msg, true);
                    }
                    stmt.ExecuteQuery(sqli, true);
                    if (progress != null)
                    {
                        msg = n > 1 ? string.Format("Query {0}: Completed", i + 1) : "Query completed";
                        progress(i, msg, false);
                    }
                }
                catch (Exception e)
                {
                    if (progress != null)
                    {
                        // The error text gets a final period unless it already ends in a period or
                        // a caret. For example, *E* syntax error becomes *E* syntax error.
                        msg = string.Format("*E* {0}", OmniSearchOdbc.GetOdxOdbcMessage(e));
                        if (!msg.EndsWith(".") && !msg.EndsWith("^"))
                        {
                            msg += ".";
                        }
                        msg = n > 1 ? string.Format("Query {0}: {1}", i + 1, msg) : msg;
                        progress(i, msg, false);
                    }
                    // Setting i to n ends the loop after the finally block runs. The failed
                    // statement is still timed, traced and returned, but no later piece runs.
                    if (!ErrorContinue)
                    {
                        i = n;
                    }
                }
                finally
                {
                    Clock.StopODBC();
                    Trace.Add(sqli, Clock);
                    stmts.Add(stmt);
                }
            }
            // A batch with no non-blank pieces still returns one statement, taken from position 0
            // and not executed, so callers never get an empty array.
            if (stmts.Count == 0)
            {
                stmts.Add(odbc.GetStatement(0));
            }
            return stmts.ToArray();
        }

        /// <summary>
        /// Splits on each semicolon outside single- or double-quoted text. A quote opens only when
        /// none is open and closes at the same character, so a doubled quote, as in 'it''s', closes
        /// and reopens and the text stays intact. An unclosed quote keeps the rest as one piece,
        /// and a trailing semicolon leaves a final empty piece: a;b; gives a, b and an empty
        /// string.
        /// </summary>
        private static string[] SplitStatements(string sql)
        {
            List<string> sqls = new List<string>();
            char quote = '\0';
            int start = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (quote != '\0')
                {
                    if (c == quote) quote = '\0';
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (c == ';')
                {
                    sqls.Add(sql.Substring(start, i - start));
                    start = i + 1;
                }
            }
            sqls.Add(sql.Substring(start));
            return sqls.ToArray();
        }

        /// <summary>
        /// Disconnects every configured connection, not only the current one; the current ID is
        /// left unchanged.
        /// </summary>
        public void CloseAllConnections()
        {
            foreach (connectionsTypeConnection c in Configuration.connections.connection)
            {
                c.PerformDisconnect();
            }
        }

        /// <summary>
        /// Writes only after CreateRuntimeControl has turned debugging on; before that, messages
        /// are dropped.
        /// </summary>
        public void WriteDebug(string msg)
        {
            if (_debugOn)
            {
                WriteDebug(DebugFile, msg);
            }
        }

        /// <summary>
        /// Unlike WriteDebug, this is not gated by the debug flag. With no DebugFile, it falls back
        /// to the log file under the WELNETIX_DATA folder.
        /// </summary>
        public void WriteException(Exception e)
        {
            WriteException(DebugFile, e);
        }

        /// <summary>
        /// Starts at frame 1 to skip WriteStack itself and stops before frame 11, so at most ten
        /// callers are listed as Type:Method lines. Output goes through WriteDebug, so it appears
        /// only when debugging is on.
        /// </summary>
        public void WriteStack()
        {
            StringBuilder sb = new StringBuilder(256);
            sb.Append("Stack Traces:\n");

            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
            System.Diagnostics.StackFrame[] sf = st.GetFrames();
            int nFrames = Math.Min(sf.Length, 11);
            for (int i = 1; i < nFrames; i++)
            {
                System.Reflection.MethodBase mb = sf[i].GetMethod();
                sb.Append(string.Format("  {0}:{1}\n", (mb.ReflectedType != null) ? mb.ReflectedType.Name : string.Empty, mb.Name));
            }
            WriteDebug(sb.ToString());
        }

        public void AddReplacementControl(object ctl)
        {
            _display.AddReplacementControl(ctl);
        }

        /// <summary>
        /// Asks panels in order and uses the first non-negative count. When every panel returns a
        /// negative value, or there are no panels, the result is 0.
        /// </summary>
        public long GetRowCount()
        {
            long rowCount = -1;
            foreach (panelsTypePanel panel in _display.Panels)
            {
                long n = panel.GetRowCount(this);
                if (n >= 0)
                {
                    rowCount = n;
                    break;
                }
            }
            if (rowCount == -1)
            {
                rowCount = 0; // no count control yet or error
            }
            return rowCount;
        }

        /// <summary>
        /// Each panel appends its part to one shared builder in panel order, and caller is
        /// forwarded to every panel. An empty result is returned as null rather than an empty
        /// string, and PerformEventCompleted stores that as the display criteria.
        /// </summary>
        public string GetCriteria(OmniSearchControlItem caller)
        {
            StringBuilder sql = new StringBuilder();
            foreach (panelsTypePanel panel in _display.Panels)
            {
                panel.GetCriteria(this, sql, caller);
            }
            return sql.Length == 0 ? null : sql.ToString();
        }

        public void SetFocus(object ctl)
        {
            View.SetFocus(ctl);
        }

        /// <summary>
        /// Deep-copies an object graph by serializing it to memory and reading it back. Every
        /// object in the graph must be serializable, or Serialize throws.
        /// </summary>
        public static object BinaryClone(object source)
        {
            object clone = null;

            IFormatter formatter = new BinaryFormatter();
            using (Stream stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Seek(0, SeekOrigin.Begin);
                clone = formatter.Deserialize(stream);
                stream.Close();
            }
            return clone;
        }

        /// <summary>
        /// A null file name falls back to the OMNISEARCH_DEBUGFILE environment variable; if that is
        /// also unset, nothing is written. Each line is appended with the local long time, and the
        /// file is opened and closed per message.
        /// </summary>
        public static void WriteDebug(string debugFile, string msg)
        {
            if (debugFile == null)
            {
                debugFile = Environment.GetEnvironmentVariable(DEBUG_FILENAME);
            }
            if (debugFile != null)
            {
                using (StreamWriter sw = new StreamWriter(debugFile, true))
                {
                    sw.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(), msg);
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// With no file given, the log goes to logs/OmniSearch.log under the WELNETIX_DATA folder,
        /// and nothing is written when that variable is unset. The loop then logs the message and
        /// stack trace of the exception and of each inner exception in turn, outermost first.
        /// </summary>
        public static void WriteException(string debugFile, Exception e)
        {
            if (string.IsNullOrEmpty(debugFile))
            {
                string odxData = Environment.GetEnvironmentVariable(WELNETIX_DATA);
                if (string.IsNullOrEmpty(odxData))
                {
                    return;
                }
                debugFile = string.Format("{0}/logs/OmniSearch.log", odxData);
            }
            do
            {
                OmniSearchData.WriteDebug(debugFile, e.Message);
                OmniSearchData.WriteDebug(debugFile, e.StackTrace);
                Exception inner = e.InnerException;
                e = inner;
            }
            while (e != null);
        }

        /// <summary>
        /// Setting changes are treated as a count change, so the view's count-changed event always
        /// fires.
        /// </summary>
        public void PerformSettingChanges()
        {
            PerformEventCompleted(true);
        }

        /// <summary>
        /// args has the form controlID~argument: osctl3~abc goes to control osctl3 with abc, and
        /// osctl3 alone passes null. Parts after a second ~ are ignored, and an unknown control ID
        /// returns null.
        /// </summary>
        public string RaiseCallbackEvent(string args)
        {
            string[] parms = args.Split(new char[] { '~' });

            //locate the control
            controlsTypeControl ctrl = null;
            foreach (panelsTypePanel panel in _display.Panels)
            {
                ctrl = panel.FindControl(parms[0]);
                if (ctrl != null)
                {
                    break;
                }
            }
            if (ctrl == null)
            {
                return null;
            }
            else
            {
                return ctrl.RaiseCallbackEvent(this, parms.Length > 1 ? parms[1] : null);
            }
        }
        /// <summary>
        /// Pushes the current search options to every configured connection, not only the current
        /// one.
        /// </summary>
        public void SetPowerSearch()
        {
            foreach (connectionsTypeConnection conn in Configuration.connections.connection)
            {
                conn.SetSearchOptions(SearchOptions);
            }
        }

        /// <summary>
        /// Only restarts numbering. The cached CommonCssID and CssID keep their values, and IDs
        /// issued after the reset can repeat ones handed out before it.
        /// </summary>
        public void ResetUniqueControlID()
        {
            _controlCount = 0;
        }

        #endregion
        //--------------------
        //-- Internal methods
        //--------------------
        #region Internal methods

        internal connectionsTypeConnection GetConnection(string connectionID = null, OmniSearchOdbc odbc = null)
        {
            // A null ID means the current connection; with none set, the call throws.
            if (connectionID == null)
            {
                connectionID = _currentConnectionID;
                if (connectionID == null)
                {
                    throw new Exception("Connection ID is required.");
                }
            }
            connectionsTypeConnection conn = null;
            foreach (connectionsTypeConnection c in Configuration.connections.connection)
            {
                if (c.connectionID == connectionID)
                {
                    conn = c;
                    // The match is re-initialized on every lookup with the global options and the
                    // current search options, trace and clock, so each lookup hands the connection
                    // whatever those properties return at that moment. Only the first entry with
                    // the ID is used.
                    conn.Initialize(this, Configuration.global.options, SearchOptions, Trace, Clock, odbc);
                    break;
                }
            }
            if (conn == null)
            {
                throw new Exception("Invalid connection ID: " + connectionID);
            }

            return conn;
        }
        #endregion
        //--------------------
        //-- Private methods
        //--------------------
        #region Private methods

        private void ReplaceTokens()
        {
            // Displays without replacement controls skip token handling.
            if (_display.ReplacementControls == null)
            {
                return;
            }

            foreach (object obj in _display.ReplacementControls)
            {
                string text = View.GetLiteralText(obj);

                // Scans the literal text for each %, checks which token starts there and replaces
                // it. Replace swaps every occurrence of that token at once, and pos++ then moves
                // past this %, so unknown % text is left as is.
                for (int pos = 0; pos >= 0; pos++)
                {
                    pos = text.IndexOf('%', pos);
                    if (pos == -1)
                    {
                        break;
                    }

                    string s = text.Substring(pos);

                    if (s.StartsWith(TOKEN_COUNT))
                    {
                        // N0 formats with the culture's group separator and no decimals: 1234
                        // becomes 1,234 in an English culture.
                        text = text.Replace(TOKEN_COUNT, RowCount.ToString("N0"));
                    }
                    else if (s.StartsWith(TOKEN_ODBC_TIME))
                    {
                        text = text.Replace(TOKEN_ODBC_TIME, Clock.GetElapsedTime(OmniSearchClockType.ODBC, false));
                    }
                    else if (s.StartsWith(TOKEN_OMNISEARCH_TIME))
                    {
                        text = text.Replace(TOKEN_OMNISEARCH_TIME, Clock.GetElapsedTime(OmniSearchClockType.Overhead, false));
                    }
                    else if (s.StartsWith(TOKEN_TOTAL_TIME))
                    {
                        text = text.Replace(TOKEN_TOTAL_TIME, Clock.GetElapsedTime(OmniSearchClockType.Total, false));
                    }
                    else if (s.StartsWith(TOKEN_CUMULATIVE_ODBC_TIME))
                    {
                        text = text.Replace(TOKEN_CUMULATIVE_ODBC_TIME, Clock.GetElapsedTime(OmniSearchClockType.ODBC, true));
                    }
                    else if (s.StartsWith(TOKEN_CUMULATIVE_OMNISEARCH_TIME))
                    {
                        text = text.Replace(TOKEN_CUMULATIVE_OMNISEARCH_TIME, Clock.GetElapsedTime(OmniSearchClockType.Overhead, true));
                    }
                    else if (s.StartsWith(TOKEN_CUMULATIVE_TOTAL_TIME))
                    {
                        text = text.Replace(TOKEN_CUMULATIVE_TOTAL_TIME, Clock.GetElapsedTime(OmniSearchClockType.Total, true));
                    }
                    else if (s.StartsWith(TOKEN_COUNT_STRING))
                    {
                        // The count-string form is handled one occurrence at a time at pos, unlike
                        // the plain tokens.
                        text = ReplaceCountString(text, pos);
                    }
                }

                View.SetLiteralText(obj, text);
            }
        }

        /// <summary>
        /// Returns the first control of the given type across the display's panels, in panel order,
        /// or null.
        /// </summary>
        private controlsTypeControl FindControl(ItemChoiceType2 type)
        {
            controlsTypeControl ctrl = null;
            foreach (panelsTypePanel panel in _display.Panels)
            {
                ctrl = panel.FindControl(type);
                if (ctrl != null)
                {
                    break;
                }
            }
            return ctrl;
        }

        /// <summary>
        /// Replaces one %COUNT_STRING(zero,one,many) form at start with the form chosen by the row
        /// count; 14 skips the 14-character opening %COUNT_STRING(. With a count of 5,
        /// %COUNT_STRING("No rows","One row","%COUNT% rows") picks the third form, turns it into "5
        /// rows", strips the quotes and leaves 5 rows. A missing ) or any number of forms other
        /// than three leaves the text unchanged.
        /// </summary>
        private string ReplaceCountString(string text, int start)
        {
            //get the parameters
            int end = text.IndexOf(')', start);
            if (end == -1)
            {
                return text;
            }
            string[] parms = text.Substring(start + 14, end - start - 14).Split(new char[] { ',' });
            if (parms.Length != 3)
            {
                return text;
            }

            //evaluate the typical cases
            int index = _display.RowCount == 0 ? 0 : _display.RowCount == 1 ? 1 : 2;
            string s = parms[index].Replace(TOKEN_COUNT, _display.RowCount.ToString("N0"));
            s = s.Replace("\"", "");

            //replace the string
            return text.Substring(0, start) + s + text.Substring(end + 1);
        }

        /// <summary>
        /// Reads one select item through the native library into a 1024-character buffer. The
        /// status handle is allocated first and freed in finally, whatever happens.
        /// </summary>
        public string GetSelectItem(string sql, string options, int itemNumber)
        {
            StringBuilder buff = new StringBuilder(1024);
            IntPtr dlStatus = NewStatus();
            try
            {
                //make first call to see if the buffer is large enough
                if (GetSelectItem(sql, options, dlStatus, itemNumber, buff.Capacity, buff) != 0)
                {
                    //It was not, reset the capacity and make second call
                    OAStatus status = new OAStatus(dlStatus);
                    // The capacity becomes the status info value plus two. A second non-zero
                    // return raises the native error message copied into the status.
                    buff.Capacity = status.info + 2;
                    if (GetSelectItem(sql, options, dlStatus, itemNumber, buff.Capacity, buff) != 0)
                    {
                        //this is an unexpected error, throw exception
                        status.CopyFrom(dlStatus);
                        throw new Exception(status.ErrorMessage);
                    }
                }
            }
            finally
            {
                DeleteStatus(dlStatus);
            }

            return buff.ToString();
        }

        /// <summary>
        /// Copies the name into a 2048-character buffer that the native call rewrites in place. On
        /// a non-zero return, or any exception, the original name is returned unchanged.
        /// </summary>
        private string Translate(string filename)
        {
            IntPtr dlStatus;

            dlStatus = NewStatus();
            try
            {
                StringBuilder b = new StringBuilder(2048);
                b.Append(filename);
                if (Translate(b, b.Capacity, dlStatus) == 0)
                {
                    filename = b.ToString();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                DeleteStatus(dlStatus);
            }
            return filename;
        }
        /// <summary>
        /// Picks the debug file from the configuration, then the OMNISEARCH_DEBUGFILE variable,
        /// then OmniSearch.log in the working directory. Only a configured or environment name goes
        /// through Translate. A header line is appended to mark each initialization in the log.
        /// </summary>
        private void InitializeDebug()
        {
            DebugFile = _configuration.global.debugFilename;
            if (string.IsNullOrEmpty(DebugFile))
            {
                DebugFile = Environment.GetEnvironmentVariable(DEBUG_FILENAME);
            }
            if (string.IsNullOrEmpty(DebugFile))
            {
                DebugFile = "OmniSearch.log";
            }
            else
            {
                DebugFile = Translate(DebugFile);
            }

            using (StreamWriter sw = new StreamWriter(DebugFile, true))
            {
                sw.WriteLine("[{0}] --------------------------- Initialization -----------------", DateTime.Now.ToString());
                sw.Close();
            }
        }

        #endregion

        //------------------
        //-- Data members
        //------------------

        protected int               _controlCount;
        /// <summary>
        /// Loaded once by the four-argument Initialize and cleared by the other overloads to force
        /// a reload.
        /// </summary>
        protected config            _configuration;
        protected bool              _readOnly;
        /// <summary>
        /// Changed through CurrentConnectionID, except that Initialize sets it directly from the
        /// configuration's default connection.
        /// </summary>
        protected string            _currentConnectionID;
        /// <summary>
        /// _clock, _trace and _searchOptions hold values only while no display is set. The property
        /// getters move them to the first display that lacks its own.
        /// </summary>
        protected OmniSearchClock   _clock;
        protected OmniSearchTraceData _trace;
        protected searchTypeOptionsValues _searchOptions;
        protected string            _commonCssID;
        protected string            _cssID;
        protected displaysTypeDisplay _display;
        protected string            _theme;
        /// <summary>
        /// Set once CreateRuntimeControl finds debugging enabled; it gates the instance WriteDebug.
        /// </summary>
        protected bool              _debugOn;

        //-------------------------------
        //-- Constants/static variables
        //-------------------------------
        public static string InitializeMsg = "Initializing...";
        /// <summary>
        /// Status texts shown through View.UpdateStatus. Being static and writable, a change
        /// applies to every instance.
        /// </summary>
        public static string ConnectEnvMsg = "Connecting to environment...";
        public static string OpenQueryMsg = "Opening query file...";
        public static string GetSchemaMsg = "Getting schema information...";
        public static string BuildEngineMsg = "Building query engine...";
        public static string ExecuteSqlMsg = "Executing query...";

        //----------------------
        //-- CSS class defaults
        //----------------------
        public static string ControlTitleCss    = "omniSearch-c-ttl omniSearch-c-ttlX";
        /// <summary>
        /// Each default pairs a base class with an X-suffixed class in one class attribute value.
        /// </summary>
        public static string ControlTopTextCss  = "omniSearch-c-topTxt omniSearch-c-topTxtX";
        public static string ControlHelpTextCss = "omniSearch-c-hlpTxt omniSearch-c-hlpTxtX";
        public static string ControlContentCss  = "omniSearch-c-con omniSearch-c-conX";
        public static string ControlCenterTextCss =   "omniSearch-c-ctrTxt omniSearch-c-ctrTxtX";
        public static string ControlBottomTextCss = "omniSearch-c-btmTxt omniSearch-c-btmTxtX";
        public static string ControlValueCss    = "omniSearch-c-val omniSearch-c-valX";
        public static string ControlCountCss    = "omniSearch-c-cnt omniSearch-c-cntX";
        public static string CloseHelpCss       = "omniSearch-close-hlp";

        /// <summary>
        /// Panel ID looked up by PerformEventCompleted for the extra trace pre-render when tracing
        /// is on.
        /// </summary>
        public static string OmniSearchTracePanel   = "OmniSearch_TracePanel";
        public static string OmniSearchTraceControl = "OmniSearch_TraceControl";

        public static string TOKEN_CRITERIA                 = "%CRITERIA%";
        public static string TOKEN_DISPLAYVALUE             = "%DISPLAYVALUE%";
        public static string TOKEN_VALUE                    = "%VALUE%";
        public static string TOKEN_LATITUDE                 = "%LATITUDE%";
        public static string TOKEN_LONGITUDE                = "%LONGITUDE%";
        public static string TOKEN_DISTANCE                 = "%DISTANCE%";
        /// <summary>
        /// ReplaceTokens substitutes this token on its own and also inside each chosen count-string
        /// form.
        /// </summary>
        public static string TOKEN_COUNT                    = "%COUNT%";
        public static string TOKEN_ODBC_TIME                = "%ODBC_TIME%";
        public static string TOKEN_OMNISEARCH_TIME          = "%OMNISEARCH_TIME%";
        public static string TOKEN_TOTAL_TIME               = "%TOTAL_TIME%";
        public static string TOKEN_CUMULATIVE_ODBC_TIME     = "%CUMULATIVE_ODBC_TIME%";
        public static string TOKEN_CUMULATIVE_OMNISEARCH_TIME = "%CUMULATIVE_OMNISEARCH_TIME%";
        public static string TOKEN_CUMULATIVE_TOTAL_TIME    = "%CUMULATIVE_TOTAL_TIME%";
        /// <summary>
        /// The 14-character length of this prefix is the offset ReplaceCountString uses to reach
        /// the first form.
        /// </summary>
        public static string TOKEN_COUNT_STRING             = "%COUNT_STRING(";

        /// <summary>
        /// Always-true and always-false SQL predicates.
        /// </summary>
        public static string CRITERIA_ALL                   = "1 = 1";
        public static string CRITERIA_NONE                  = "1 = 0";
        public static int    ACOM_INITIAL_ROWS              = 25;

        /// <summary>
        /// Names of the environment variables read for the debug file and the data folder.
        /// </summary>
        private static string DEBUG_FILENAME                = "OMNISEARCH_DEBUGFILE";
        private static string WELNETIX_DATA                  = "WELNETIX_DATA";

        private const int DL_TRANSLATE_REMOTE_ERROR = 1;

        /// <summary>
        /// Every status handle from NewStatus is released with DeleteStatus in a finally block by
        /// the callers here.
        /// </summary>
        [DllImport("odxdl.dll", EntryPoint = "dl_status_new", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern IntPtr NewStatus();

        [DllImport("odxdl.dll", EntryPoint = "dl_status_delete", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void DeleteStatus(IntPtr status);

        /// <summary>
        /// Called by the managed GetSelectItem, which treats any non-zero return as a sign that a
        /// larger buffer is needed.
        /// </summary>
        [DllImport("odxdl.dll", EntryPoint = "dl_node_select_item", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int GetSelectItem(string sql, string options, IntPtr status, int itemNumber, int bufferSize, StringBuilder buffer);

        /// <summary>
        /// Rewrites the buffer in place; Translate treats only a zero return as success.
        /// </summary>
        [DllImport("odxdl.dll", EntryPoint = "dl_translate", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int Translate(StringBuilder buffer, int size, IntPtr status);

        /// <summary>
        /// OAStatus is here to provide an interop representation of OmniAccess' native status
        /// structure that is returned when an error occurs during odbc calls. Through this, we get
        ///  some more detailed error reporting on the specific native and os error codes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class OAStatus
        {
            /// <summary>
            /// data is allocated to the 32 elements declared by its SizeConst before the first
            /// copy.
            /// </summary>
            public OAStatus(IntPtr dlStatus)
            {
                data = new Int32[32];
                CopyFrom(dlStatus);
            }

            public void CopyFrom(IntPtr dlStatus)
            {
                CopyStatus(this, dlStatus);
            }

            /// <summary>
            /// Asks the native library for the text of this status with a 255-character limit,
            /// which fits the 256-character buffer along with its terminator.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    StringBuilder buff = new StringBuilder(256);
                    GetErrorMessage(this, "MAXLEN=255", buff);
                    return buff.ToString();
                }
            }

            /// <summary>
            /// Fields are marshaled in declaration order with the fixed sizes given. Their order,
            /// types and sizes must stay as declared for the native copy routines to fill them
            /// correctly.
            /// </summary>
            public Int32 error;
            public Int32 warn;
            /// <summary>
            /// GetSelectItem reads info to size its second buffer.
            /// </summary>
            public Int32 info;
            public UInt32 bufflen;
            public Int64 count;
            public Int32 pid;
            public Int32 tid;
            public Int32 transaction;
            public Int32 instance;
            public Int32 cursor;
            public Int32 cpu;
            public Int32 elapsed;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public Int32[] data;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public Int64[] data64;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string buffer;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string native_error;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string location;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string context;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs0;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs2;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs3;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs4;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs5;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs6;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs7;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string host;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 948)]
            public string reserved;

            /// <summary>
            /// The two CopyStatus overloads differ in direction. This one fills the managed object
            /// from a native status; the last one copies the managed object back to a native
            /// handle.
            /// </summary>
            [DllImport("odxdl.dll", EntryPoint = "dl_status_copy_to_oastatus", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            private static extern void CopyStatus([In, Out] OAStatus target, IntPtr source);

            [DllImport("odxoa.dll", EntryPoint = "oaerror", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            private static extern IntPtr GetErrorMessage([In, Out] OAStatus status, string options, StringBuilder buffer);

            [DllImport("odxdl.dll", EntryPoint = "dl_status_copy_from_oastatus", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            private static extern void CopyStatus(IntPtr target, [In, Out] OAStatus source);
        }
    }
}

/*
 * Hosts one query tab. The page shows either the designer's connection picker with three
 * query-type buttons, or the runtime control built by its OmniSearchData, which replaces that
 * layout entirely. One of the Initialize overloads must run first, because they set the owner, the
 * configuration list and, except for the placeholder overload, the composite data that most
 * members dereference. Connecting and schema loading run inside lambdas handed to the owner's
 * ExecuteTask, usually followed by the owner's CheckStatus. The configuration list is extended by
 * AddConfiguration and mirrored in the combo box, and title changes are announced through
 * UpdateUI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
    [ToolboxItem(false)]
    public partial class OmniSearchPage : UserControl
    {
        #region Constructor, Destructor

        public OmniSearchPage()
        {
            InitializeComponent();

            Dock = DockStyle.Fill;
            Padding = new Padding(5);

            // Widens the drop-down list to fit long configuration entries; see OnComboBoxDropDown.
            cbConnection.DropDown += OnComboBoxDropDown;
        }

        #endregion Constructor, Destructor

        /// <summary>
        /// Path the page saves to and takes its title from. ChangeContent also overwrites it with
        /// the tab text.
        /// </summary>
        private string _configFile;
        /// <summary>
        /// Schema built from the connection's XML content. SQL pages leave it null until
        /// Environment is first read.
        /// </summary>
        private Metadata.OdxEnvironment _environment;
        private OmniSearch _owner;

        /// <summary>
        /// Read through the default connection of the composite data, so it needs an Initialize
        /// overload, OpenConnection or ChangeContent to have built that data.
        /// </summary>
        public string ConnectionString
        {
            get { return _compositeData.DefaultConnection.WelnetixConnectionString; }
        }

        public string ConfigFile
        {
            get { return _configFile; }
        }

        /// <summary>
        /// Loads lazily: SQL pages skip the schema during Initialize, so the first read connects
        /// and builds it through GetSchema.
        /// </summary>
        public Metadata.OdxEnvironment Environment
        {
            get
            {
                if (_environment == null) GetSchema();
                return _environment;
            }
        }

        private bool _isModified;

        public bool IsModified
        {
            get { return _isModified; }
            set
            {
                // The guard keeps a repeated assignment of the same value from raising UpdateUI
                // again.
                if (_isModified != value)
                {
                    _isModified = value;
                    UpdateTitle();
                }
            }
        }

        public bool IsNewQuery
        {
            get;
            private set;
        }

        /// <summary>
        /// Set true when a page is opened from a file or its content is switched; nothing in this
        /// class resets it.
        /// </summary>
        public bool IsChanged
        {
            get;
            private set;
        }

        /// <summary>
        /// True unless the page is both a new query and modified. For example, a saved page
        /// (IsNewQuery false) reports true even with unsaved edits.
        /// </summary>
        public bool IsEmpty
        {
            get { return !IsNewQuery || !_isModified; }
        }

        private OmniSearchData _compositeData;

        public OmniSearchData Data
        {
            get { return _compositeData; }
        }

        private string _toolTipText;

        public string ToolTipText
        {
            get { return _toolTipText; }
            set
            {
                _toolTipText = value;
            }
        }

        /// <summary>
        /// Raised by UpdateTitle, whether or not the text actually changed.
        /// </summary>
        public event EventHandler UpdateUI;

        #region Methods

        /// <summary>
        /// Opens a saved query file. A missing file throws before any task starts. The designer
        /// layout is discarded in favour of the runtime control for the stored query, and the
        /// page's data is registered in the configuration list.
        /// </summary>
        internal void Initialize(OmniSearch owner, string configFile, List<OmniSearch.Configuration> configs)
        {
            _owner = owner;
            _configFile = configFile;
            _configs = configs;

            var fi = new FileInfo(configFile);
            if (!fi.Exists) throw new Exception(string.Format("{0} does not exist.", configFile));

            _owner.ExecuteTask(null, OmniSearchData.OpenQueryMsg, () =>
            {
                _compositeData = new OmniSearchData();
                _compositeData.Initialize(configFile, owner, null, null);
            });

            _owner.CheckStatus();

            Controls.Clear();
            Controls.Add((Control)_compositeData.CreateRuntimeControl(null, true));
 
            AddConfiguration();

            UpdateTitle();

            IsNewQuery = false;
            IsChanged = true;
        }

        /// <summary>
        /// Creates a new query page from a connection. The schema is loaded only for non-SQL query
        /// types, and the status message differs to match. ExecuteTask receives the composite data
        /// as it was before the lambda replaces it.
        /// </summary>
        internal void Initialize(OmniSearch owner, string envFile, string host, string port,
            List<OmniSearch.Configuration> configs, QueryType queryType, int queryCount)
        {
            _owner = owner;
            _configs = configs;

            string status = (queryType == QueryType.SQL ? OmniSearchData.InitializeMsg : OmniSearchData.GetSchemaMsg);
            _owner.ExecuteTask(_compositeData, status, () =>
            {
                _owner.SkipStatusUpdate = true;
                _compositeData = new OmniSearchData();
                _compositeData.Initialize(envFile, host, port, owner, null);
                _owner.CheckStatus();
                _owner.SkipStatusUpdate = false;

                var odbc = _compositeData.DefaultConnection.Odbc;
                odbc.Connect();
                _owner.CheckStatus();

                if (queryType != QueryType.SQL)
                {
                    _environment = new Metadata.OdxEnvironment();
                    _environment.Initialize(odbc.XmlContent);
                    _owner.CheckStatus();
                }

                _owner.UpdateStatus(OmniSearchData.BuildEngineMsg);
            });
            _owner.CheckStatus();

            // Without a configuration list there is nothing to pick from, so the connection
            // controls are hidden. Otherwise this connection is found or added and then selected.
            if (_configs == null)
            {
                labelConnection.Visible = false;
                cbConnection.Visible = false;
                llNewConnection.Visible = false;
            }
            else
            {
                InitializeCombo(AddConfiguration());
            }

            // With queryCount 3 the tab reads Query3.xml; ChangeContent later copies this text
            // into _configFile.
            Text = string.Format("Query{0}.xml", queryCount);
            ToolTipText = null;
            IsNewQuery = true;
            if (queryType != QueryType.Unknown) ChangeContent(queryType);
        }

        /// <summary>
        /// Same flow as the connection overload, but it starts from an existing ODBC object, which
        /// is swapped inside the task for the default connection's ODBC object. No configuration
        /// list is kept, so the picker is hidden and Text starts empty.
        /// </summary>
        internal void Initialize(OmniSearch owner, OmniSearchOdbc odbc, QueryType queryType)
        {
            _owner = owner;
            _configs = null;

            string status = (queryType == QueryType.SQL ? OmniSearchData.InitializeMsg : OmniSearchData.GetSchemaMsg);
            _owner.ExecuteTask(_compositeData, status, () =>
            {
                _owner.SkipStatusUpdate = true;
                _compositeData = new OmniSearchData();
                _compositeData.Initialize(odbc, owner, null);
                _owner.CheckStatus();
                _owner.SkipStatusUpdate = false;

                odbc = _compositeData.DefaultConnection.Odbc;
                odbc.Connect();
                _owner.CheckStatus();

                if (queryType != QueryType.SQL)
                {
                    _environment = new Metadata.OdxEnvironment();
                    _environment.Initialize(odbc.XmlContent);
                    _owner.CheckStatus();
                }

                _owner.UpdateStatus(OmniSearchData.BuildEngineMsg);
            });
            _owner.CheckStatus();

            labelConnection.Visible = false;
            cbConnection.Visible = false;
            llNewConnection.Visible = false;

            Text = string.Empty;
            ToolTipText = null;
            IsNewQuery = true;
            if (queryType != QueryType.Unknown) ChangeContent(queryType);
        }

        /// <summary>
        /// Used by the Environment getter. The finally clears SkipStatusUpdate even when connecting
        /// or building the schema throws, so the flag is not left set.
        /// </summary>
        private void GetSchema()
        {
            _owner.ExecuteTask(_compositeData, OmniSearchData.GetSchemaMsg, () =>
            {
                _owner.SkipStatusUpdate = true;
                try
                {
                    var odbc = _compositeData.DefaultConnection.Odbc;
                    odbc.Connect();
                    _owner.CheckStatus();

                    _environment = new Metadata.OdxEnvironment();
                    _environment.Initialize(odbc.XmlContent);
                    _owner.CheckStatus();

                    _owner.UpdateStatus(OmniSearchData.BuildEngineMsg);
                }
                finally
                {
                    _owner.SkipStatusUpdate = false;
                }
            });
            _owner.CheckStatus();
        }

        /// <summary>
        /// Placeholder "+" tab. No data is created here; the first query-type button connects
        /// through the selected configuration.
        /// </summary>
        internal void Initialize(OmniSearch owner, List<OmniSearch.Configuration> configs)
        {
            _owner = owner;
            _configs = configs;

            InitializeCombo();

            Text = "+";
            ToolTipText = "New Query";
            IsNewQuery = true;
        }

        /// <summary>
        /// Acts only while the designer layout is still shown, that is, before ChangeContent or a
        /// file load replaced it. Selects the last configuration; with an empty list Count - 1 is
        /// -1, which leaves nothing selected.
        /// </summary>
        internal void InitializeCombo()
        {
            if (Controls.Contains(tlpMain))
            {
                InitializeCombo(_configs.Count - 1);
            }
        }

        /// <summary>
        /// Forwarded only when the data already has a display.
        /// </summary>
        internal void PerformEventCompleted(bool countChanged)
        {
            if (_compositeData.Display != null)
            {
                _compositeData.PerformEventCompleted(countChanged);
            }
        }

        /// <summary>
        /// Focuses the first editable control found, with the caret placed at the end of any text.
        /// </summary>
        internal void SetActiveControl()
        {
            Control ctl = GetInputControl(Controls);
            if (ctl != null) ctl.Focus();
        }

        internal void CloseAllConnections()
        {
            if (_compositeData != null)
            {
                _compositeData.CloseAllConnections();
            }
        }

        /// <summary>
        /// A null or blank filename saves to the current path, while a different name becomes the
        /// new path. Both flags are cleared after the write.
        /// </summary>
        internal void Write(string filename)
        {
            bool titleNeedsUpdate = IsModified;
            if (!string.IsNullOrWhiteSpace(filename))
            {
                if (filename != _configFile) titleNeedsUpdate = true;
                _configFile = filename;
            }

            _compositeData.Configuration.Write(_configFile, true);
            IsNewQuery = IsModified = false;
            // IsModified only calls UpdateTitle when its value changes, so a save that renames an
            // unmodified page would leave the old tab title; titleNeedsUpdate forces the refresh in that case.
            if (titleNeedsUpdate) UpdateTitle();
        }

        internal void ExportQuery()
        {
            // The export needs the "ac_result" (ActiveCount) or "ps_result" (PowerSearch) control
            // of the page's display holding a result set, and it throws if that is missing.
            string resultID = _compositeData.Display.displayID == "power_search" ? "ps_result" : "ac_result";
            // Any display other than power_search, including sql, is looked up as ac_result.
            controlsTypeControl cntl = _compositeData.Configuration.FindControl(resultID, false);
            if (cntl == null) throw new Exception("Internal error, unable to find the result control");
            dataResultSetType dataCntl = cntl.Item as dataResultSetType;
            if (dataCntl == null) throw new Exception("Internal error, unable to find the data result set object");

            dataCntl.ExportQuery(_compositeData);
        }

        /// <summary>
        /// The title is the file name without its directory, plus "*" while modified: a path ending
        /// in Query3.xml gives Query3.xml*. With no path the text is left as it is, but UpdateUI is
        /// still raised.
        /// </summary>
        private void UpdateTitle()
        {
            if (!string.IsNullOrEmpty(_configFile))
            {
                var fi = new FileInfo(_configFile);
                Text = string.Format("{0}{1}", fi.Name, (_isModified ? "*" : string.Empty));
                ToolTipText = null;
            }
            OnUpdateUI();
        }

        private void OnUpdateUI()
        {
            if (UpdateUI != null) UpdateUI(this, EventArgs.Empty);
        }

        /// <summary>
        /// Depth-first search for the first TextBox, RichTextBox or TreeView. The exact type
        /// comparison means derived types do not match and are searched through instead.
        /// </summary>
        private Control GetInputControl(Control.ControlCollection ctls)
        {
            Control ctl = null;
            foreach (Control c in ctls)
            {
                var t = c.GetType();
                if (t == typeof(TextBox) || t == typeof(RichTextBox) || t == typeof(TreeView))
                {
                    ctl = c;
                    var rtf = c as RichTextBox;
                    if (rtf != null)
                    {
                        rtf.SelectionStart = rtf.Text.Length;
                        break;
                    }
                    var txt = c as TextBox;
                    if (txt != null)
                    {
                        txt.SelectionStart = txt.Text.Length;
                        break;
                    }
                    break;
                }
                // A non-matching control is searched through its children; a null result lets the
                // loop go on to the next sibling.
                ctl = GetInputControl(c.Controls);
                if (ctl != null) break;
            }
            return ctl;
        }

        /// <summary>
        /// Sets the drop-down width to the widest measured item text, but never narrower than the
        /// combo box itself; the Graphics object is disposed afterwards.
        /// </summary>
        private void OnComboBoxDropDown(object sender, EventArgs e)
        {
            var cb = sender as ComboBox;
            if (cb == null) return;

            using (Graphics g = this.CreateGraphics())
            {
                int width = cb.Width;
                foreach (object obj in cb.Items)
                    width = Math.Max(((int)g.MeasureString(obj.ToString(), cb.Font).Width), width);

                cb.DropDownWidth = width;
            }
        }

        /// <summary>
        /// List passed in by Initialize. AddConfiguration appends to it, and InitializeCombo copies
        /// its entries into the combo box.
        /// </summary>
        private List<OmniSearch.Configuration> _configs;

        private void InitializeCombo(int selectedIndex)
        {
            cbConnection.Items.Clear();
            foreach (var cfg in _configs)
                cbConnection.Items.Add(cfg);
            cbConnection.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Finds this page's data in the list, matching by reference or by equal connection string,
        /// and appends a new entry holding the current environment if nothing matches. Returns the
        /// entry's index: with two entries and no match, cnt ends at 2, the index of the new entry.
        /// </summary>
        private int AddConfiguration()
        {
            int cnt;
            for (cnt = 0; cnt < _configs.Count; cnt++)
            {
                if (_configs[cnt].CompositeData == _compositeData ||
                    _configs[cnt].CompositeData.DefaultConnection.WelnetixConnectionString == _compositeData.DefaultConnection.WelnetixConnectionString)
                {
                    break;
                }
            }
            if (cnt == _configs.Count)
            {
                var cfg = new OmniSearch.Configuration() { CompositeData = _compositeData, Environment = _environment };
                _configs.Add(cfg);
            }

            return cnt;
        }

        #endregion Methods

        #region UI Events

        /// <summary>
        /// Cancelling the dialog leaves the page untouched. Otherwise the page's data is replaced
        /// by the new connection, which is then registered and selected.
        /// </summary>
        private void llNewConnection_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var dlg = new OmniSearchDlgConnect();
            if (dlg.ShowDialog(this) != DialogResult.OK) return;

            OpenConnection(dlg.Filename, dlg.Host, dlg.Port, null);

            InitializeCombo(AddConfiguration());
        }

        private void btnActive_Click(object sender, EventArgs e)
        {
            ChangeContent(QueryType.ActiveCount);
        }

        private void btnPower_Click(object sender, EventArgs e)
        {
            ChangeContent(QueryType.PowerSearch);
        }

        private void btnSql_Click(object sender, EventArgs e)
        {
            ChangeContent(QueryType.SQL);
        }

        /// <summary>
        /// Unknown maps to a null type, which is passed on to CreateRuntimeControl.
        /// </summary>
        private void ChangeContent(QueryType queryType)
        {
            string type;
            switch (queryType)
            {
                case QueryType.ActiveCount: type = "active_count"; break;
                case QueryType.PowerSearch: type = "power_search"; break;
                case QueryType.SQL: type = "sql"; break;
                default: type = null; break;
            }

            IsChanged = true;

            // A placeholder page has no data yet, so it connects through the selected
            // configuration and reuses that configuration's cached environment. With nothing
            // selected it only restores the default cursor and returns, though IsChanged is
            // already set.
            if (_compositeData == null)
            {
                var cfg = cbConnection.SelectedItem as OmniSearch.Configuration;
                if (cfg == null)
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                OpenConnection(cfg.CompositeData.DefaultConnection.WelnetixConnectionString, null, null, cfg.Environment);
            }

            Controls.Clear();
            Controls.Add((Control)_compositeData.CreateRuntimeControl(type, true));
            _compositeData.PerformEventCompleted(true);
            // The tab text becomes the path, so Query3.xml keeps its title through UpdateTitle. An
            // empty Text, as the ODBC overload sets, makes UpdateTitle leave the title alone.
            _configFile = Text;
            UpdateTitle();

            SetActiveControl();
        }

        /// <summary>
        /// Replaces the page's data with a new connection; ChangeContent passes a stored connection
        /// string as envFile. The schema is fetched only when no environment is supplied, and
        /// otherwise the given one is reused.
        /// </summary>
        private void OpenConnection(string envFile, string host, string port, Metadata.OdxEnvironment env)
        {
            _owner.ExecuteTask(null, OmniSearchData.ConnectEnvMsg, () =>
            {
                _compositeData = new OmniSearchData();
                _compositeData.Initialize(envFile, host, port, _owner, null);

                var odbc = _compositeData.DefaultConnection.Odbc;
                odbc.Connect();

                if (env == null)
                {
                    _owner.UpdateStatus(OmniSearchData.GetSchemaMsg);

                    _environment = new Metadata.OdxEnvironment();
                    _environment.Initialize(odbc.XmlContent);
                }
                else
                {
                    _environment = env;
                }
            });
        }

        #endregion UI Events
    }
}

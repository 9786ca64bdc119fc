/*
 * Holds the administrator's user settings and saves and loads them as XML through XmlSerializer.
 * The settings cover list limits, working directories, recently used files and hosts, main form
 * placement, splitter position, a datasource prompt flag and a saved host tree. Read deserializes
 * a file and rebuilds Host records from the Node-based TreeView data; on any failure it returns a
 * fresh default instance. Write creates the target directory and overwrites the file, and ignores
 * errors. SaveTreeView captures the live tree into Host and File records. Each *Specified property
 * follows XmlSerializer's convention: its member is written only when that property is true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace Welnetix.Administrator.Utilities
{
    #region Settings

    /// <summary>
    /// XmlSerializer needs the public parameterless constructor below.
    /// </summary>
    [Serializable()]
    public class AdministratorSettings
    {
        /// <summary>
        /// Starts at 5 recent files and 10 window files; the setters cap both at their MAX_ values.
        /// </summary>
        private int _numberOfRecentFiles = 5;
        private int _numberOfWindowFiles = 10;
        private bool _restoreTreeView = true;
        private string _environmentDirectory;
        private string _configurationDirectory;
        private List<string> _recentEnvironment;
        private List<string> _recentConfiguration;
        private List<string> _recentHost;
        private FormStartPosition _formStartPosition = FormStartPosition.WindowsDefaultLocation;
        private FormWindowState _formState = FormWindowState.Normal;
        private Size _formSize;
        private Point _formLocation;
        private int _splitterDistance;
        private bool _skipDSPrompt;
        private Host[] _hosts;
        private Node[] _treeView;

        /// <summary>
        /// Public static but not constant, so other code can change the caps. AddRecentFile trims
        /// using MAX_RECENT_FILES, not NumberOfRecentFiles.
        /// </summary>
        public static int MAX_RECENT_FILES = 20;
        public static int MAX_WINDOW_FILES = 20;

        public AdministratorSettings()
        {
            // constructor needed for serialization
        }

        #region Properties

        public int NumberOfRecentFiles
        {
            get { return _numberOfRecentFiles; }
            set
            {
                // Caps only from above: 30 becomes 20, while 0 or a negative number is stored
                // unchanged.
                _numberOfRecentFiles = (value <= MAX_RECENT_FILES) ? value : MAX_RECENT_FILES;
            }
        }
        public int NumberOfWindowFiles
        {
            get { return _numberOfWindowFiles; }
            set
            {
                _numberOfWindowFiles = (value <= MAX_WINDOW_FILES) ? value : MAX_WINDOW_FILES;
            }
        }
        public bool RestoreTreeView
        {
            get { return _restoreTreeView; }
            set { _restoreTreeView = value; }
        }
        public string EnvironmentDirectory
        {
            get { return _environmentDirectory; }
            set { _environmentDirectory = value; }
        }
        public string ConfigurationDirectory
        {
            get { return _configurationDirectory; }
            set { _configurationDirectory = value; }
        }
        public List<string> RecentEnvironment
        {
            get 
            {
                // Created on first read, so callers and the *Specified checks never see a null
                // list.
                if (_recentEnvironment == null)
                {
                    _recentEnvironment = new List<string>();
                }
                return _recentEnvironment;
            }
            set { _recentEnvironment = value; }
        }
        public List<string> RecentConfiguration
        {
            get
            {
                if (_recentConfiguration == null)
                {
                    _recentConfiguration = new List<string>();
                }
                return _recentConfiguration;
            }
            set { _recentConfiguration = value; }
        }
        public List<string> RecentHost
        {
            get
            {
                if (_recentHost == null)
                {
                    _recentHost = new List<string>();
                }
                return _recentHost;
            }
            set { _recentHost = value; }
        }
        public FormStartPosition FormStartPosition
        {
            get { return _formStartPosition; }
            set { _formStartPosition = value; }
        }
        public FormWindowState FormState
        {
            get { return _formState; }
            set { _formState = value; }
        }
        public Size FormSize
        {
            get { return _formSize; }
            set { _formSize = value; }
        }
        public Point FormLocation
        {
            get { return _formLocation; }
            set { _formLocation = value; }
        }
        public int SplitterDistance
        {
            get { return _splitterDistance; }
            set { _splitterDistance = value; }
        }
        public bool SkipDatasourcePrompt
        {
            get { return _skipDSPrompt; }
            set { _skipDSPrompt = value; }
        }
        /// <summary>
        /// Excluded from the XML itself. XmlSerializer writes SkipDatasourcePrompt only when it is
        /// true, and the empty setter makes reading the file leave the flag alone.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool SkipDatasourcePromptSpecified
        {
            get { return _skipDSPrompt; }
            set { }
        }
        public Host[] Hosts
        {
            get { return _hosts; }
            set { _hosts = value; }
        }
        public Node[] TreeView
        {
            get { return _treeView; }
            set { _treeView = value; }
        }
        #endregion // Properties

        #region Methods

        #region Settings Methods

        /// <summary>
        /// Any exception is swallowed, whether from a missing file, unreadable XML or the node
        /// conversion. The finally block guarantees a non-null result, so callers always get
        /// settings, falling back to defaults.
        /// </summary>
        public static AdministratorSettings Read(string filename)
        {
            AdministratorSettings settings = null;
            try
            {
                // The file name is resolved through AdministratorHost.File.GetFullPath, the same
                // way Write resolves it.
                string path = AdministratorHost.File.GetFullPath(filename);
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(AdministratorSettings));
                    settings = (AdministratorSettings)xs.Deserialize(fs);
                    fs.Close();
                    // Runs after deserializing, so Hosts is rebuilt from any TreeView data in the
                    // file. That replaces a Hosts array read from the file whenever the tree
                    // yields at least one host.
                    settings.ConvertNodesToHosts();
                }
            }
            catch (Exception)
            {
                // user has a corrupted admin file
            }
            finally
            {
                if (settings == null)
                {
                    settings = new AdministratorSettings();
                }
            }
            return settings;
        }

        /// <summary>
        /// FileMode.Create truncates an existing file. All errors are swallowed, so a failed save
        /// goes unnoticed by the caller.
        /// </summary>
        public void Write(string filename)
        {
            try
            {
                string path = AdministratorHost.File.GetFullPath(filename);
                System.IO.FileInfo fi = new System.IO.FileInfo(path);
                // The directory is created first so that a first save into a new folder can open
                // the file.
                System.IO.Directory.CreateDirectory(fi.DirectoryName);
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    XmlSerializer xs = new XmlSerializer( typeof(AdministratorSettings) );
                    xs.Serialize(fs, this);
                    fs.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion // Settings Methods

        #region TreeView Methods

        public void SaveTreeView(TreeNodeCollection nodes)
        {
            // Clears the Node-form tree so that only the Host form is written from now on.
            _treeView = null;
            List<Host> treeView = new List<Host>();
            // Each top-level node becomes one Host. Children are matched by exact text, and a
            // child with any other text is ignored.
            foreach (TreeNode node in nodes)
            {
                Host host = new Host();
                host.Name = node.Text;
                treeView.Add(host);
                List<File> environments = new List<File>();
                List<File> configurations = new List<File>();
                foreach (TreeNode child in node.Nodes)
                {
                    if (child.Text == "Welnetix Environments")
                    {
                        foreach (TreeNode file in child.Nodes)
                        {
                            File environment = new File();
                            environment.Name = file.Text;
                            environments.Add(environment);
                            AdministratorTreeNode adminNode = file as AdministratorTreeNode;
                            // Only AdministratorTreeNode entries carry a file location and port;
                            // any other node type keeps only its name.
                            if (adminNode != null)
                            {
                                environment.Location = adminNode.GetFileName();
                                environment.Port = adminNode.GetPortNumber();
                            }
                        }
                        // Skips the configuration check, since a child can match only one of the
                        // two texts.
                        continue;
                    }
                    if (child.Text == "OmniSearch Configurations")
                    {
                        foreach (TreeNode file in child.Nodes)
                        {
                            File configuration = new File();
                            configuration.Name = file.Text;
                            configurations.Add(configuration);
                            AdministratorTreeNode adminNode = file as AdministratorTreeNode;
                            if (adminNode != null)
                            {
                                // Configurations record a location but no port.
                                configuration.Location = adminNode.GetFileName();
                            }
                        }
                    }
                }
                // The arrays stay null when empty, so XmlSerializer omits those elements.
                if (environments.Count != 0)
                {
                    host.WelnetixEnvironments = environments.ToArray();
                }
                if (configurations.Count != 0)
                {
                    host.OmniSearchConfigurations = configurations.ToArray();
                }
            }
            // When no nodes are given, _hosts is left as it was rather than cleared.
            if (treeView.Count != 0)
            {
                _hosts = treeView.ToArray();
            }
        }

        #endregion // Tree View Methods

        #region Recent File Methods

        [XmlIgnore]
        public bool RecentFilesSpecified
        {
            // True when either recent list has entries; the setter ignores input, so reading the
            // XML cannot change it.
            get { return (RecentEnvironment.Count != 0 || RecentConfiguration.Count != 0); }
            set { }
        }
        [XmlIgnore]
        public bool RecentHostsSpecified
        {
            get { return (RecentHost.Count != 0); }
            set { }
        }
        /// <summary>
        /// Keeps a most-recent-first list, chosen by file type. For example, with [A, B, C], adding
        /// C removes it at index 2 and inserts it at the front, giving [C, A, B]. Adding A, which
        /// is already at index 0, changes nothing. A new name goes to the front, and the last entry
        /// is dropped when the count exceeds MAX_RECENT_FILES.
        /// </summary>
        public void AddRecentFile(AdministratorHost.File hostFile)
        {
            List<string> list = (hostFile.GetFileType() == AdministratorHost.File.FileType.Environment ? RecentEnvironment : RecentConfiguration);
            string name = hostFile.CompleteName;
            int i = list.IndexOf(name);
            if (i != 0)
            {
                if (i != -1)
                {
                    list.RemoveAt(i);
                }
                list.Insert(0, name);
                if (list.Count > MAX_RECENT_FILES)
                {
                    list.RemoveAt(list.Count - 1);
                }
            }
        }
        /// <summary>
        /// Appends at the end only when the name is absent; there is no reordering and no cap.
        /// </summary>
        public void AddRecentHost(string hostName)
        {
            if (!RecentHost.Contains(hostName))
            {
                RecentHost.Add(hostName);
            }
        }

        #endregion // Recent File Methods

        #region Form Position Methods

        /// <summary>
        /// Stores only the window state, not size or location. A minimized form is recorded as
        /// Normal so that it is not restored minimized.
        /// </summary>
        public void SaveFormPosition(Form form)
        {
            _formState = (form.WindowState != FormWindowState.Minimized ? form.WindowState : FormWindowState.Normal);
        }
        /// <summary>
        /// Location and size are applied only when the saved start position is not
        /// WindowsDefaultLocation.
        /// </summary>
        public void SetFormPosition(Form form)
        {
            if (_formStartPosition != FormStartPosition.WindowsDefaultLocation)
            {
                // A negative coordinate on either axis leaves the form where it is.
                if (_formLocation.X >= 0 && _formLocation.Y >= 0)
                {
                    form.Location = _formLocation;
                }
                // Raises the stored size to the form's minimum, e.g. a saved 0x0 with a minimum of
                // 800x600 becomes 800x600. This also changes _formSize itself.
                if (_formSize.Width < form.MinimumSize.Width)
                {
                    _formSize.Width = form.MinimumSize.Width;
                }
                if (_formSize.Height < form.MinimumSize.Height)
                {
                    _formSize.Height = form.MinimumSize.Height;
                }
                form.Size = _formSize;
                form.StartPosition = _formStartPosition;
            }
            // The window state is applied in every case, after any size and location changes.
            form.WindowState = _formState;
        }

        #endregion // Form Position Methods

        #region Node Methods

        /// <summary>
        /// Maps the Node tree under TreeView into Host and File records. It copies names and ports
        /// but never a Location, and it leaves _treeView in place.
        /// </summary>
        private void ConvertNodesToHosts()
        {
            if (_treeView == null)
            {
                return;
            }
            List<Host> hosts = new List<Host>();
            foreach (Node host in _treeView)
            {
                Host _host = new Host();
                _host.Name = host.Text;
                hosts.Add(_host);
                // A host node without children still yields a Host, with both file arrays left
                // null.
                if (host.Nodes != null)
                {
                    List<File> environments = new List<File>();
                    List<File> configurations = new List<File>();
                    foreach (Node sub in host.Nodes)
                    {
                        if (sub.Text == "Welnetix Environments")
                        {
                            if (sub.Nodes != null)
                            {
                                foreach (Node source in sub.Nodes)
                                {
                                    File environment = new File();
                                    environment.Name = source.Text;
                                    environment.Port = source.Port;
                                    environments.Add(environment);
                                }
                            }
                        }
                        else if (sub.Text == "OmniSearch Configurations" && sub.Nodes != null)
                        {
                            foreach (Node source in sub.Nodes)
                            {
                                File configuration = new File();
                                configuration.Name = source.Text;
                                configuration.Port = source.Port;
                                configurations.Add(configuration);
                            }
                        }
                    }
                    if (environments.Count != 0)
                    {
                        _host.WelnetixEnvironments = environments.ToArray();
                    }
                    if (configurations.Count != 0)
                    {
                        _host.OmniSearchConfigurations = configurations.ToArray();
                    }
                }
            }
            // Hosts is replaced only when at least one node exists, so a TreeView element with no
            // node entries keeps the deserialized Hosts.
            if (hosts.Count != 0)
            {
                Hosts = hosts.ToArray();
            }
        }

        #endregion // Node Methods

        #endregion // Methods

        #region Internal use Classes

        /// <summary>
        /// One host with its environment and configuration files; each array is null when it has no
        /// entries.
        /// </summary>
        public class Host
        {
            private string _name;
            private File[] _environments;
            private File[] _configurations;

            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }
            public int Port { get; set; }
            public File[] WelnetixEnvironments
            {
                get { return _environments; }
                set { _environments = value; }
            }
            public File[] OmniSearchConfigurations
            {
                get { return _configurations; }
                set { _configurations = value; }
            }
        }

        public class File
        {
            private string _name;
            private string _location;
            private int _port;

            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }
            public string Location
            {
                get { return _location; }
                set { _location = value; }
            }
            public int Port
            {
                get { return _port; }
                set { _port = value; }
            }
            /// <summary>
            /// A port of 0 counts as unset and is left out of the XML.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public bool PortSpecified
            {
                get { return (_port != 0); }
                set { }
            }
        }

        public class Node
        {
            private string _text;
            private bool _expanded;
            private bool _selected;
            private int _port;
            private Node[] _nodes;

            public string Text
            {
                get { return _text; }
                set { _text = value; }
            }
            public bool Expanded
            {
                get { return _expanded; }
                set { _expanded = value; }
            }
            /// <summary>
            /// Expanded is written only when true; the empty setter ignores values read from XML.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public bool ExpandedSpecified
            {
                get { return _expanded; }
                set { }
            }
            public bool Selected
            {
                get { return _selected; }
                set { _selected = value; }
            }
            /// <summary>
            /// Selected is written only when true, the same way Expanded is.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public bool SelectedSpecified
            {
                get { return _selected; }
                set { }
            }
            public int Port
            {
                get { return _port; }
                set { _port = value; }
            }
            /// <summary>
            /// A port of 0 is omitted; ConvertNodesToHosts copies the read value, which is 0 when
            /// the element is absent.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public bool PortSpecified
            {
                get { return (_port != 0); }
                set { }
            }
            public Node[] Nodes
            {
                get { return _nodes; }
                set { _nodes = value; }
            }
        }

        #endregion // Internal use Classes
    }

    #endregion // Settings
}

using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Welnetix.Administrator.Utilities;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Open Environment: 009's file dialog (host, port, file name; Browse on the local host) for an
    /// environment file on a host. The dialog hands the file to the main window, which opens it
    /// and shows it in the explorer; the file is then OdxEnvironmentFile.
    /// </summary>
    internal class WelnetixDialogOpen : AdministratorFileDialog
    {
        private HostFile _hostFile;
        private WelnetixConnection _connection;

        public WelnetixEnvironmentFile OdxEnvironmentFile { get { return _hostFile.OdxEnvironmentFile; } }

        // New Query: an environment file already open in the explorer is used as it is.
        public bool UseOpenFile { get; set; }

        public WelnetixDialogOpen(WelnetixController controller)
        {
        }

        public void InitializeDialog(List<WelnetixConnection> connections, WelnetixConnection connection)
        {
            _hostFile = new HostFile(connections);
            _connection = connection;
        }

        public new DialogResult ShowDialog(IWin32Window owner)
        {
            return ShowOpenFileDialog(Program.MainForm, _hostFile, _connection.HostName, null);
        }

        /// <summary>
        /// An environment file on a host, reached through that host's connection.
        /// </summary>
        internal class HostFile : AdministratorHost.File
        {
            private List<WelnetixConnection> _connections;

            public WelnetixEnvironmentFile OdxEnvironmentFile { get; set; }

            public HostFile(List<WelnetixConnection> connections)
            {
                _connections = connections;
            }

            public override FileType GetFileType()
            {
                return FileType.Environment;
            }

            /// <summary>
            /// The file must exist on the host.
            /// </summary>
            public override void Read()
            {
                WelnetixConnection connection = GetConnection();
                FullName = connection.CreateFullPath(FullName);
                if (string.IsNullOrEmpty(connection.GetFileID(FullName)))
                {
                    throw new FileNotFoundException(string.Format("Cannot find {0} on {1}", FullName, connection.HostName));
                }
                OdxEnvironmentFile = new WelnetixEnvironmentFile(connection, FullName);
            }

            /// <summary>
            /// Save As: a file of this name on the chosen host takes the content; WelnetixDialogSave
            /// then saves it.
            /// </summary>
            public override void Write()
            {
                WelnetixEnvironmentFile target = new WelnetixEnvironmentFile(GetConnection(), FullName);
                target.CopyContent(OdxEnvironmentFile.OdxEnvironment);
                OdxEnvironmentFile = target;
            }

            private WelnetixConnection GetConnection()
            {
                WelnetixConnection connection = _connections.Find(c => c.HostName == Connection.HostName && c.Port == Connection.Port)
                    ?? new WelnetixConnection(Connection.HostName, Connection.Port);
                if (!connection.IsConnected) { connection.Connect(true); }
                return connection;
            }
        }
    }
}

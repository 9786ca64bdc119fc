using System;
using System.Data.Odbc;
using System.IO;
using System.Net;
using Welnetix.OmniAccess;

namespace Welnetix.Administrator.Utilities
{
    /// <summary>
    /// A Welnetix host known to the main window, and the files kept on hosts (environment,
    /// configuration, query...) that the file dialog opens and saves.
    /// </summary>
    public class AdministratorHost
    {
        public string HostName { get; private set; }

        public AdministratorHost(string hostName)
        {
            HostName = hostName;
        }

        /// <summary>
        /// Where a file lives: a host name and the port its server listens on.
        /// </summary>
        public class HostConnection
        {
            public string HostName { get; set; }
            public int Port { get; set; }

            public bool IsLocal
            {
                get { return HostName == Dns.GetHostName(); }
            }

            public void Connect(string hostName, int port)
            {
                if (!OdxNS.IsOdxNetRunning(hostName, port))
                {
                    throw new Exception("Welnetix is not running on " + hostName + " port " + port);
                }
                HostName = hostName;
                Port = port;
            }
        }

        public class File
        {
            public enum FileType { Environment, Configuration, Odbc, Sql, Log, All, WelnetixQuery }

            public HostConnection Connection { get; } = new HostConnection();

            public string FullName { get; set; }

            public string CompleteName
            {
                get { return String.Format("[{0}:{1}]{2}", Connection.HostName, Connection.Port, FullName); }
            }

            public virtual FileType GetFileType()
            {
                return FileType.All;
            }

            public virtual void Read()
            {
            }

            public virtual void Write()
            {
            }

            // Files are moved through the host's monitor connection, at most this many bytes.
            private const int MAX_FILE_SIZE = 1048576;
            private string _localName;

            /// <summary>
            /// The local copy of the host's file, in the temporary folder.
            /// </summary>
            protected string LocalName
            {
                get { return _localName ?? (_localName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(FullName))); }
            }

            private OdbcConnection OpenMonitor()
            {
                OdbcConnection conn = new OdbcConnection(String.Format("DRIVER=WELNETIX;ENV=[{0}:{1}]welnetix&$NO_MONITOR,SETCWD=OFF", Connection.HostName, Connection.Port));
                conn.Open();
                return conn;
            }

            /// <summary>
            /// Copies the host's file to <see cref="LocalName"/>; "DELETE" first removes a copy left from before.
            /// </summary>
            protected void DownloadFile(string option)
            {
                if (option == "DELETE") { DeleteLocalFile(); }
                using (OdbcConnection conn = OpenMonitor())
                using (OdbcCommand cmd = new OdbcCommand("select $retrieve_file(?, 'clob(" + MAX_FILE_SIZE + ")') from $welnetix", conn))
                {
                    cmd.Parameters.AddWithValue("file", FullName);
                    System.IO.File.WriteAllText(LocalName, (string)cmd.ExecuteScalar());
                }
            }

            /// <summary>
            /// Saves <see cref="LocalName"/> as the host's file, or as <paramref name="fileName"/> when one is given.
            /// </summary>
            protected void UploadFile(string fileName)
            {
                using (OdbcConnection conn = OpenMonitor())
                using (OdbcCommand cmd = new OdbcCommand(String.Format("$SAVEFILE,A,0,{0};{1}", fileName ?? FullName, System.IO.File.ReadAllText(LocalName)), conn))
                {
                    cmd.ExecuteNonQuery();
                }
            }

            protected void DeleteLocalFile()
            {
                System.IO.File.Delete(LocalName);
            }

            /// <summary>
            /// A name without a folder is kept in the user's application data folder.
            /// </summary>
            public static string GetFullPath(string filename)
            {
                if (Path.IsPathRooted(filename)) { return filename; }
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Welnetix", filename);
            }
        }
    }
}

using System;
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

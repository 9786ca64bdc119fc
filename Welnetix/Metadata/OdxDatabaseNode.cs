using System;
using System.Data.OleDb;
using System.Globalization;
using System.Text;


namespace Welnetix.Metadata {
    /// <summary>
    /// Defines database node with a connection.
    /// </summary>
    public partial class OdxDatabaseNode {

        /// <summary>
        /// Database where this node belongs.
        /// </summary>
        public OdxDatabase Database;

        /// <summary>
        /// Environment node referenced by database node.
        /// </summary>
        public OdxEnvironmentNode Node;
         
        /// <summary>
        /// Database type.
        /// </summary>
        public OdxDatabaseType DatabaseType;
        
        /// <summary>
        /// Database subtype for ODBC.
        /// </summary>
        public OdxDatabaseSubType DatabaseSubType;
        
        /// <summary>
        /// Version string for PervasiveSQL.
        /// </summary>
        public string Version;

        /// <summary>
        /// Index directory. Drivespec at the beginning must be locaL (not a network share).
        /// For controller node, this is where the index files will be cached.
        /// </summary>
        public string IndexDirectory;

        /// <summary>
        /// Options for index maintenance.
        /// </summary>
        public OdxIndexMaintenanceType IndexMaintenance;

        /// <summary>
        /// Database physical. For PervasiveSQL and Access, this is the path to the database.
        /// For SQLServer, this is the server address. Server naming recommendation is to
        /// use UNC (universal naming convention) eg. \\the-server-name, or to use the 
        /// server's IP address eg. //192.168.0.144.
        /// Begin this string with either FILEDSN= or DSN= to have the connection read from 
        /// ODBC.Connection.Physical.
        /// </summary>
        public string Physical;

        /// <summary>
        /// Username for database login.
        /// </summary>
        public string User;

        /// <summary>
        /// Password for database login.
        /// </summary>
        public string Password;

        /// <summary>
        /// Internal. Not used.
        /// </summary>
        public ulong NumKeywords;

        /// <summary>
        /// Internal. Not used.
        /// </summary>
        public uint BuildElapsed;

        /// <summary>
        /// Internal. Not used.
        /// </summary>
        public DateTime DateBuilt;

        /// <summary>
        /// Internal. Not used.
        /// </summary>
        public ulong TableFilesize;

        /// <summary>
        /// Internal. Not used.
        /// </summary>
        public ulong IndexFilesize;

        /// <summary>
        /// Internal. Used by OdxDatabase.InsertBefore, Module1, OdxDatabase only. Constructor with data.
        /// </summary>
        internal OdxDatabaseNode(OdxDatabase db, OdxEnvironmentNode envNode) {
            // Defaults for a node added at run time: unknown type, maintenance WELNETIX, empty
            // strings and zero statistics, so CreateDDL writes only the node name and type.
            Database = db;
            Node = envNode;
            DatabaseType = OdxDatabaseType.UNKNOWN;
            DatabaseSubType = OdxDatabaseSubType.UNKNOWN;
            Version = string.Empty;
            IndexDirectory = string.Empty;
            // WELNETIX is the default that CreateDDL leaves out, so a new node emits no
            // index_maintenance clause.
            IndexMaintenance = OdxIndexMaintenanceType.WELNETIX;
            Physical = string.Empty;
            User = string.Empty;
            Password = string.Empty;
            NumKeywords = 0;
            BuildElapsed = 0;
            DateBuilt = System.DateTime.MinValue;
            TableFilesize = 0;
            IndexFilesize = 0;
        }
        /// <summary>
        /// Internal. Used by constructors only.
        /// </summary>
        internal OdxDatabaseNode(OdxDatabase db, System.Xml.XmlElement node) {
            Database = db;
            // Database must be set before UpdateData fills the remaining fields.
            UpdateData(false, node);
        }
        /// <summary>
        /// Internal. Used by Module1 only.
        /// </summary>
        internal OdxDatabaseNode() {
        }
        /// <summary>
        /// Internal. Creates DDL statement for database node.
        /// </summary>
        internal void CreateDDL(StringBuilder sb) {
            // Clauses with empty values are left out, so an unconfigured node produces little more
            // than "type X ".
            if (Node != null) {
                if (!string.IsNullOrEmpty(Node.Name)) {
                    sb.Append(string.Format("node \"{0}\" ", Node.Name));
                }
            }
            sb.Append(string.Format("type {0} ", DatabaseType));
            // Subtype is written only for ODBC and only when known.
            if (DatabaseType == OdxDatabaseType.ODBC) {
                if(DatabaseSubType != OdxDatabaseSubType.UNKNOWN) {
                    sb.Append(string.Format("subtype {0} ", DatabaseSubType));
                }
            }
            if (!string.IsNullOrEmpty(Physical)) {
                // Prefix test ignores case; the prefix is stripped and the rest written as a dsn
                // or filedsn clause, e.g. "DSN=Sales" gives dsn "Sales". 8 and 4 are the lengths
                // of "FILEDSN=" and "DSN=".
                if (Physical.StartsWith("FILEDSN=", true, CultureInfo.CurrentCulture)) {
                    sb.Append(string.Format("filedsn \"{0}\" ", Physical.Substring(8).Replace("\"", "\"\"")));
                }
                else if (Physical.StartsWith("DSN=", true, CultureInfo.CurrentCulture)) {
                    sb.Append(string.Format("dsn \"{0}\" ", Physical.Substring(4).Replace("\"", "\"\"")));
                }
                else {
                    sb.Append(string.Format("physical \"{0}\" ", Physical.Replace("\"", "\"\"")));
                }
            }
            if (!string.IsNullOrEmpty(User)) {
                sb.Append(string.Format("user \"{0}\" ", User.Replace("\"", "\"\"")));
            }
            if (!string.IsNullOrEmpty(Password)) {
                // The password is written into the statement text, its double quotes doubled as in
                // the other quoted values.
                sb.Append(string.Format("password \"{0}\" ", Password.Replace("\"", "\"\"")));
            }
            if (!string.IsNullOrEmpty(Version)) {
                sb.Append(string.Format("version \"{0}\" ", Version));
            }
            if (!string.IsNullOrEmpty(IndexDirectory)) {
                sb.Append(string.Format("index_directory \"{0}\" ", IndexDirectory.Replace("\"", "\"\"")));
            }
            if (IndexMaintenance != OdxIndexMaintenanceType.WELNETIX) {
                sb.Append(string.Format("index_maintenance {0} ", IndexMaintenance));
            }
        }

        internal void Clone(OdxDatabase db, OdxDatabaseNode target) {
            target.Database = db;
            // The environment node is looked up by name in the target's environment so the clone
            // refers to that environment's objects. If the name is not found there, Node ends up
            // null.
            target.Node = Node == null ? null : db.Environment.FindNode(Node.Name);


            target.DatabaseType = this.DatabaseType;
            target.DatabaseSubType = this.DatabaseSubType;
            target.Version = this.Version;
            target.IndexDirectory = this.IndexDirectory;
            target.IndexMaintenance = this.IndexMaintenance;
            target.Physical = this.Physical;
            target.User = this.User;
            target.Password = this.Password;
            target.NumKeywords = this.NumKeywords;
            target.BuildElapsed = this.BuildElapsed;
            target.DateBuilt = this.DateBuilt;
            target.TableFilesize = this.TableFilesize;
            target.IndexFilesize = this.IndexFilesize;
        }
    }
}

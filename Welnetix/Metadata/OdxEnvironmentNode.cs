using System;
using System.Data.OleDb;
using System.Text;

namespace Welnetix.Metadata {
    /// <summary>
    /// Defines environment node.
    /// </summary>
   public partial class OdxEnvironmentNode {

        /// <summary>
        /// Owner environment of this node.
        /// </summary>
        public OdxEnvironment Environment;

        /// <summary>
        /// System temporary number assigned to this node.
        /// </summary>
        public uint Number;
        
        /// <summary>
        /// Logical name of node.
        /// </summary>
        public string Name;
        
        /// <summary>
        /// Node type.
        /// </summary>
        public OdxEnvironmentNodeType Type;

        /// <summary>
        /// Connection string for node. Begin this string with either FILEDSN= or DSN= 
        /// to have the connection read from ODBC.Connection.Physical.
        /// </summary>
        public string ConnectionString;

        public override string ToString() {
            return Name;
        }

        internal OdxEnvironmentNode(OdxEnvironment env, System.Xml.XmlElement node) {
            Environment = env;
            UpdateData(false, node);
        }
        internal OdxEnvironmentNode() {
        }
        internal void CreateDDL(System.Text.StringBuilder sb) {
            // Writes name and type, and the connection string only when it is set.
            sb.Append(string.Format("node \"{0}\" {1} ", Name, Type));
            if (!string.IsNullOrEmpty(ConnectionString)) {
                sb.Append(string.Format("connectionstring \"{0}\" ", ConnectionString));
            }
        }
        /// <summary>
        /// Copies every field and points the copy at env, not at the source environment.
        /// </summary>
        internal void Clone(OdxEnvironment env, OdxEnvironmentNode target) {
            target.Environment = env;
            target.Number = this.Number;
            target.Name = this.Name;
            target.Type = this.Type;
            target.ConnectionString = this.ConnectionString;
        }
    }
}

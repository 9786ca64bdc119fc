/*
 * Holds the progress state of one task run: its task, command, ID, time texts and thread limit,
 * plus a tree of environment nodes, their databases and their tables. Each level keeps a reference
 * to its parent and the grid view and row that show it. Each level also keeps a start time,
 * rowCount and kwdCount, and selected, spinner and done flags. ToString returns the time text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Welnetix.Metadata;

namespace Welnetix.Administrator
{
    class WelnetixTaskUpdateInfo
    {
        public string task;
        public string command;
        public int taskID;
        public string time;
        public string elapsed;
        /// <summary>
        /// Defaults to 1 unless another limit is assigned.
        /// </summary>
        public int maxThreads = 1;
        public override string ToString()
        {
            // A null time gives an empty string, so ToString never returns null.
            return time != null ? time : String.Empty;
        }

        public List<NodeInfo> nodes = new List<NodeInfo>();
        
        /// <summary>
        /// NodeInfo
        /// </summary>
        internal class NodeInfo
        {
            public OdxEnvironmentNode odxNode;
            public WelnetixDataGridView dgv;
            public DataGridViewRow row;
            public DateTime start;
            public long rowCount;
            public long kwdCount;
            public DateTime stop;
            public bool selected;
            public bool spinner;
            public bool done;

            public List<DatabaseInfo> databases;

            /// <summary>
            /// Start and stop begin at DateTime.MinValue, and the database list starts out empty,
            /// so databases can be added right after construction.
            /// </summary>
            public NodeInfo(OdxEnvironmentNode node)
            {
                this.odxNode = node;
                start = DateTime.MinValue;
                stop = DateTime.MinValue;
                databases = new List<DatabaseInfo>();
            }
        }

        /// <summary>
        /// DatabaseInfo
        /// </summary>
        internal class DatabaseInfo
        {
            public NodeInfo nodeInfo;
            public OdxDatabase odxDatabase;
            public WelnetixDataGridView dgv;
            public DataGridViewRow row;
            public DateTime start;
            public long rowCount;
            public long kwdCount;
            
            public DateTime stop;
            public bool selected;
            public bool spinner;
            public bool done;

            public List<TableInfo> tables;

            /// <summary>
            /// Same setup as NodeInfo: both times begin at DateTime.MinValue and the table list
            /// starts out empty, ready for TableInfo entries that point back here.
            /// </summary>
            public DatabaseInfo(NodeInfo node, OdxDatabase db)
            {
                this.nodeInfo = node;
                this.odxDatabase = db;
                start = DateTime.MinValue;
                stop = DateTime.MinValue;
                tables = new List<TableInfo>();
            }
        }

        /// <summary>
        /// TableInfo
        /// </summary>
        internal class TableInfo
        {
            public DatabaseInfo dbInfo;
            public OdxTable odxTable;
            public DateTime start;
            public long rowCount;
            public long kwdCount;
            public WelnetixDataGridView dgv;
            public DataGridViewRow row;
            public bool selected;
            public bool spinner;
            public bool done;

            /// <summary>
            /// Only a start time is kept at this level; this class has no stop field.
            /// </summary>
            public TableInfo(DatabaseInfo db, OdxTable tbl)
            {
                this.dbInfo = db;
                this.odxTable = tbl;
                start = DateTime.MinValue;
            }
        }
    }
}

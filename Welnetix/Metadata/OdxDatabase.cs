using System;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Text;


namespace Welnetix.Metadata {
    /// <summary>
    /// Welnetix database.
    /// </summary>
    public partial class OdxDatabase {

        /// <summary>
        /// Welnetix environment. The owner of this database.
        /// </summary>
        public OdxEnvironment Environment;

        /// <summary>
        /// System number assigned to the database.
        /// </summary>
        public uint Number;

        /// <summary>
        /// Logical name of database.
        /// </summary>
        public string Name;
        
        /// <summary>
        /// Index directory for controller. Begin this string with either FILEDSN= or DSN= 
        /// to have the connection read from ODBC.Connection.Physical.
        /// </summary>
        public string ControllerIndexDirectory;
        
        /// <summary>
        /// Database nodes array.
        /// </summary>
        public OdxDatabaseNode[] Nodes;
        
        /// <summary>
        /// Index groups.
        /// </summary>
        public OdxIndexGroup[] IndexGroups;

        /// <summary>
        /// Multi table index groups. Set by OdxDatabase.SetupMultiTableIndexGroups.
        /// </summary>
        public OdxIndexGroup[] MultiTableIndexGroups;
        
        /// <summary>
        /// Tables array.
        /// </summary>
        public OdxTable[] Tables;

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

        public override string ToString() {
            return Name;
        }

        /// <summary>
        /// Find <see cref="OdxDatabaseNode">Database node</see> in database.
        /// </summary>
        /// <param name="nodeName">Name of database node.</param>
        /// <returns>Database node object, or null if not found.</returns>
        public OdxDatabaseNode FindNode(string nodeName) {
            // Only database nodes with an environment node attached can match; comparison is
            // ordinal and case-sensitive.
            OdxDatabaseNode dbnode = null;
            foreach (var n in Nodes) {
                if (n.Node != null && n.Node.Name.Equals(nodeName)) {
                    dbnode = n;
                    break;
                }
            }
            return dbnode;
        }

        /// <summary>
        /// Find <see cref="OdxTable">table</see> in database.
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns>If found, OdxTable object, otherwise null.</returns>
        public OdxTable FindTable(string tableName) {
            OdxTable result = null;
            foreach (OdxTable tbl in Tables) {
                // Exact, case-sensitive name match; the first table found wins.
                if (tbl.Name.Equals(tableName)) {
                    result = tbl;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Add existing <see cref="OdxTable">table</see> object to database.
        /// </summary>
        public void AddTable(OdxTable odxTable) {
            // lengthen tables array first
            int len = Tables.Length;
            // A new array is built rather than resized in place; duplicates are not checked.
            OdxTable[] tbls = new OdxTable[len+1];
            for (int i = 0; i < Tables.Length; ++i)
                tbls[i] = Tables[i];
            tbls[tbls.Length-1] = odxTable;
            Tables = tbls;
        }

        /// <summary>
        /// Add new <see cref="OdxTable">table</see> to database.
        /// </summary>
        public OdxTable AddTable() {
            OdxTable tbl = new OdxTable(this);
            AddTable(tbl);
            return tbl;
        }
        
        /// <summary>
        /// Deletes from database table.
        /// </summary>
        /// <param name="odxTable"><see cref="OdxTable">Table</see> to be deleted.</param>
        public void DeleteTable(OdxTable odxTable) {
            // References held elsewhere are removed first, while the table's own links are still
            // intact.
            odxTable.DeleteReferences();

            List<OdxTable> newTables = new List<OdxTable>();
            // Rebuild Database.Tables
            foreach (OdxTable syncTbl in Tables) {
                if (!ReferenceEquals(syncTbl, odxTable))
                    newTables.Add(syncTbl);
            }
            // assign database tables
            Tables = newTables.ToArray();
        }

        /// <summary>
        /// Let the database use the specified table array.
        /// </summary>
        public void ChangeTables(OdxTable[] list) {
            // Makes each table point back at this database before the array is swapped in.
            foreach(OdxTable tbl in list)
                tbl.Database = this;
            Tables = list;
        }

        /// <summary>
        /// Fix all references on tables.
        /// </summary>
        public void FixReferences() {
            foreach (OdxTable tbl in Tables) {
                tbl.FixReferences();
            }
        }

        /// <summary>
        /// Internal. Used by OdxEnvironment.CreateDDL only.
        /// </summary>
        internal void CreateDDL(string fileName, List<string> list) {
            // Statement order is database, then tables, then multi-table groups, so each group
            // follows the tables it names. Single-table groups are not emitted here.
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("create database \"{0}\" ", Name));
            if (!string.IsNullOrEmpty(ControllerIndexDirectory))
                sb.Append(string.Format("controller index_directory \"{0}\" ", ControllerIndexDirectory));
            foreach (OdxDatabaseNode dbn in Nodes)
                dbn.CreateDDL(sb);
            sb.Append(string.Format("in \"{0}\";\n", fileName));
            list.Add(sb.ToString());
            foreach(OdxTable tbl in Tables) {
                // One builder is reused; clearing it keeps each statement separate in the list.
                sb.Length = 0;
                tbl.CreateDDL(fileName, sb);
                list.Add(sb.ToString());
            }
            foreach (OdxIndexGroup idxGrp in MultiTableIndexGroups) {
                sb.Length = 0;
                idxGrp.CreateDDL(fileName, sb);
                list.Add(sb.ToString());
            }
        }

        /// <summary>
        /// Create DDL statement(s) for the database. Each statement ends with a semi-colon.
        /// </summary>
        /// <param name="fileName">File name of database file used in index group.</param>
        public string[] CreateDDL(string fileName) {
            List<string> list = new List<string>();
            CreateDDL(fileName, list);
            return list.ToArray();
        }

        /// <summary>
        /// Internal. Create database object with actual database.
        /// </summary>
        internal OdxDatabase(OdxEnvironment env, System.Xml.XmlElement db) {
            Environment = env;
            UpdateData(false, db);
            // References are resolved only after every table and group has been read.
            UpdateReferences();
        }
        
        /// <summary>
        /// Internal. Used by OdxEnvironment only.
        /// </summary>
        internal OdxDatabase() {
        }

        /// <summary>
        /// Fix required references if earlier reading of database was unsuccessful.
        /// </summary>
        internal void UpdateReferences() {
            // Order matters: group owner tables must be resolved before SetupMultiTableIndexGroups
            // reads them, and that must run before each table sets up its groups and foreign
            // references.
            foreach (OdxIndexGroup idxGrp in IndexGroups) {
                idxGrp.UpdateReferences();
            }
            foreach (OdxTable odxTable in Tables) {
                odxTable.UpdateReferences();
            }
            SetupMultiTableIndexGroups();
            foreach (OdxTable odxTable in Tables) {
                odxTable.SetupIndexGroups();
                odxTable.SetupForeignReferences();
            }
        }

        /// <summary>
        /// Internal. Used by OdxDatabaseNode and OdxEnvironment only.
        /// </summary>
        internal void AddNode(OdxEnvironmentNode envNode) {
            // Assumes at least one node. A first node with no environment node counts as the
            // unassigned single node: it gets the new node and all per-table, index and column
            // first nodes are filled in, instead of a second node being added.
            OdxDatabaseNode newNode = Nodes[0];
            if (newNode.Node == null) {
                newNode.Node = envNode;
                // The controller index directory is taken from the first node as soon as that node
                // is assigned.
                ControllerIndexDirectory = Nodes[0].IndexDirectory;
                // update tables
                foreach (OdxTable tbl in Tables) {
                    // update database nodes
                    tbl.Nodes[0].Node = envNode;
                    // update index nodes
                    foreach (OdxIndex idx in tbl.Indexes) {
                        // Indexes and columns may have no nodes; only the first one is updated
                        // when present.
                        if(idx.Nodes.Length > 0)
                            idx.Nodes[0].Node = envNode;
                    }
                    // update column nodes, one per column
                    foreach (OdxColumn col in tbl.Columns) {
                        if(col.Nodes.Length > 0)
                            col.Nodes[0].Node = envNode;
                    }
                }
            }
            else {
                // create the new database node
                OdxDatabaseNode newDbNode = new OdxDatabaseNode(this, envNode);
                // assign by array copy the old nodes plus new node
                int len = Nodes.Length;
                OdxDatabaseNode[] dbNodes = new OdxDatabaseNode[len + 1];
                for (int i = 0; i < Nodes.Length; ++i)
                    dbNodes[i] = Nodes[i];
                dbNodes[dbNodes.Length - 1] = newDbNode;
                Nodes = dbNodes;
            }
        }

        /// <summary>
        /// Internal. Used by OdxDatabaseNode and OdxEnvironment only.
        /// </summary>
        internal void DeleteNode(OdxEnvironmentNode envNode) {
            // delete database node reference from tables
            foreach (OdxTable tbl in Tables)
                tbl.DeleteNode(envNode);
            // With a single node the node entry is kept but unassigned, mirroring AddNode. With
            // several, the matching entries are removed by name.
            switch (Nodes.Length) {
                case 0: break;
                case 1: {
                    Nodes[0].Node = null;
                    ControllerIndexDirectory = string.Empty;
                    break;
                }
                default: {
                    // create new database nodes
                    List<OdxDatabaseNode> newdbnodes = new List<OdxDatabaseNode>();
                    foreach (OdxDatabaseNode odxDbNode in Nodes) {
                        OdxEnvironmentNode odxEnvNode = odxDbNode.Node;
                        // Entries with no environment node are dropped as well as the matching
                        // one.
                        if (odxEnvNode != null) {
                            if (!odxEnvNode.Name.Equals(envNode.Name))
                                newdbnodes.Add(odxDbNode);
                        }
                    }
                    // assign new database nodes
                    Nodes = newdbnodes.ToArray();
                    break;
                }
            }
        }
        
        /// <summary>
        /// Internal. Used by OdxDatabase.Add only.
        /// </summary>
        internal void AddIndexGroup(OdxIndexGroup indexGroup) {
            List<OdxIndexGroup> groups = new List<OdxIndexGroup>(IndexGroups);
            groups.Add(indexGroup);
            IndexGroups = groups.ToArray();
        }

        /// <summary>
        /// Internal. Deletes reference to <see cref="OdxIndexGroup">index group</see> from database.
        /// </summary>
        /// <param name="indexGroup">Index group to be deleted from database reference.</param>
        internal void DeleteIndexGroup(OdxIndexGroup indexGroup) {
            // Both arrays are updated, since a group may sit in both.
            IndexGroups = RemoveIndexGroup(IndexGroups, indexGroup);
            MultiTableIndexGroups = RemoveIndexGroup(MultiTableIndexGroups, indexGroup);
        }

        /// <summary>
        /// Internal. Deletes references to list of <see cref="OdxIndexGroup">index groups</see> from database.
        /// </summary>
        /// <param name="indexGroups">Array of index groups to be deleted from database reference.</param>
        internal void DeleteIndexGroups(OdxIndexGroup[] indexGroups) {
            // Matched groups are first set to null, then each array is compacted once, and only if
            // it changed. Matching is by name.
            bool removedSingle = false;
            bool removedMulti = false;
            foreach (OdxIndexGroup deleteIdxGrp in indexGroups) {
                for (int i = 0; i < IndexGroups.Length; ++i) {
                    OdxIndexGroup idxGrp = IndexGroups[i];
                    if (idxGrp != null && deleteIdxGrp.Name.Equals(idxGrp.Name)) {
                        IndexGroups[i] = null;
                        removedSingle = true;
                    }
                }
                for (int i = 0; i < MultiTableIndexGroups.Length; ++i) {
                    OdxIndexGroup idxGrp = MultiTableIndexGroups[i];
                    if (idxGrp != null && deleteIdxGrp.Name.Equals(idxGrp.Name)) {
                        MultiTableIndexGroups[i] = null;
                        removedMulti = true;
                    }
                }
            }
            if (removedSingle) {
                List<OdxIndexGroup> newidxgrps = new List<OdxIndexGroup>();
                foreach (OdxIndexGroup idxGrp in IndexGroups) {
                    if (idxGrp != null) {
                        newidxgrps.Add(idxGrp);
                    }
                }
                IndexGroups = newidxgrps.ToArray();
            }
            if (removedMulti) {
                List<OdxIndexGroup> newidxgrps = new List<OdxIndexGroup>();
                foreach (OdxIndexGroup idxGrp in MultiTableIndexGroups) {
                    if (idxGrp != null) {
                        newidxgrps.Add(idxGrp);
                    }
                }
                MultiTableIndexGroups = newidxgrps.ToArray();
            }
        }

        /// <summary>
        /// Internal. Clones this instance into a new OdxDatabase.
        /// </summary>
        internal void Clone(OdxEnvironment env, OdxDatabase target) {
            target.Environment = env;
            target.Number = this.Number;
            target.Name = this.Name;
            target.ControllerIndexDirectory = this.ControllerIndexDirectory;
            target.NumKeywords = this.NumKeywords;
            target.BuildElapsed = this.BuildElapsed;
            target.DateBuilt = this.DateBuilt;
            target.TableFilesize = this.TableFilesize;
            target.IndexFilesize = this.IndexFilesize;
            // Nodes and groups are cloned before tables, and references are resolved only after
            // everything is copied, so lookups find the target's objects.
            target.Nodes = new OdxDatabaseNode[this.Nodes.Length];
            for(int i = 0; i < Nodes.Length; ++i) {
                var node = new OdxDatabaseNode();
                target.Nodes[i] = node;
                this.Nodes[i].Clone(target, node);
            }
            target.IndexGroups = new OdxIndexGroup[this.IndexGroups.Length];
            for (int i = 0; i < IndexGroups.Length; ++i) {
                var node = new OdxIndexGroup();
                target.IndexGroups[i] = node;
                this.IndexGroups[i].Clone(target, node);
            }
            target.Tables = new OdxTable[this.Tables.Length];
            for (int i = 0; i < Tables.Length; ++i) {
                var node = new OdxTable();
                target.Tables[i] = node;
                this.Tables[i].Clone(target, node);
            }
            
            // Rebuilds owner, index and multi-table links against the target's own objects.
            target.UpdateReferences();
        }

        /// <summary>
        /// Internal. Clone this database to DbEdit.Odef form to form. 
        /// This will ensure new array even though objects are just reference types.
        /// </summary>
        internal void UnsortTables() {
            // Builds a new array ordered so every parent table comes before its children; the
            // tables themselves are not copied.
            OdxTable[] newtables = new OdxTable[Tables.Length];
            for (int i = 0; i < newtables.Length; ++i)
                newtables[i] = null;
            foreach (OdxTable odxTable in Tables)
                MoveParentTable(odxTable, newtables);
            Tables = newtables;
        }
         
        /// <summary>
        /// A group is multi-table only if it has an owner table and one of its indexes belongs to
        /// another table; groups with no owner always count as single-table.
        /// </summary>
        private void SetupMultiTableIndexGroups() {
            if (IndexGroups.Length == 0) {
                MultiTableIndexGroups = new OdxIndexGroup[0];
                return;
            }

            List<OdxIndexGroup> multiTableIndexGroups = new List<OdxIndexGroup>();
            foreach (OdxIndexGroup idxGrp in IndexGroups) {
                idxGrp.SingleTable = true;
                if (idxGrp.OwnerTable != null) {
                    foreach (var idxGrpIdx in idxGrp.Indexes) {
                        if (!idxGrpIdx.Index.Table.Name.Equals(idxGrp.OwnerTable.Name)) {
                            idxGrp.SingleTable = false;
                            break;
                        }
                    }
                }
                
                if (!idxGrp.SingleTable)
                    multiTableIndexGroups.Add(idxGrp);
            }
            MultiTableIndexGroups = multiTableIndexGroups.ToArray();
        }

        /// <summary>
        /// Recursive depth-first placement: parents first, then this table in the first free slot,
        /// skipped if already placed. A cycle in ParentTables would recurse without end.
        /// </summary>
        private void MoveParentTable(OdxTable odxTable, OdxTable[] arr) {
            foreach (OdxTable subTable in odxTable.ParentTables)
                MoveParentTable(subTable, arr);
            for (int i = 0; i < arr.Length; ++i) {
                if (arr[i] == null) {
                    arr[i] = odxTable;
                    break;
                }
                if(arr[i] == odxTable)
                    break;
            }
        }
    }
}

using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;

namespace Welnetix.OmniAccess.EA
{
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "Welnetix")]
    public class databasesType
    {
        internal static databasesTypeDatabase[] Empty = new databasesTypeDatabase[0];
        
        private string numDatabasesField;

        private databasesTypeDatabase[] databaseField;

        #region Internal Members

        internal databasesTypeDatabase[] GetDatabases()
        {
            if (this.database != null)
            {
                return this.database;
            }
            return Empty;
        }

        internal void SetEnvironment(environmentType env)
        {
            foreach (databasesTypeDatabase db in GetDatabases())
            {
                db.Environment = env;
            }
        }

        internal void AddDatabase(databasesTypeDatabase db)
        {
            List<databasesTypeDatabase> dbs = ToList();
            dbs.Add(db);
            this.database = dbs.ToArray();
            this.numDatabases = dbs.Count.ToString();
        }

        internal void DeleteDatabase(databasesTypeDatabase db)
        {
            List<databasesTypeDatabase> dbs = ToList();
            dbs.Remove(db);
            this.database = dbs.ToArray();
            this.numDatabases = dbs.Count.ToString();
        }

        #region Lookup Functions

        internal databasesTypeDatabase GetDatabase(string name)
        {
            databasesTypeDatabase db = null;

            // match on name
            foreach (databasesTypeDatabase candidate in GetDatabases())
            {
                if (candidate.name == name)
                {
                    db = candidate;
                    break;
                }
            }

            return db;
        }

        #endregion

        internal void UpdateStatistics(databasesType source)
        {
            foreach (databasesTypeDatabase db in source.GetDatabases())
            {
                databasesTypeDatabase dbTgt = GetDatabase(db.name);
                if (dbTgt != null)
                {
                    dbTgt.UpdateStatistics(db);
                }
            }
        }

        internal bool HasWelnetixIndexes()
        {
            bool hasWelnetixIndexes = false;
            foreach (databasesTypeDatabase db in GetDatabases())
            {
                if (db.HasWelnetixIndexes())
                {
                    hasWelnetixIndexes = true;
                    break;
                }
            }
            return hasWelnetixIndexes;
        }

        #endregion

        #region Private Members

        private List<databasesTypeDatabase> ToList()
        {
            List<databasesTypeDatabase> dbs = new List<databasesTypeDatabase>();
            if (this.database != null && this.database.Length > 0)
            {
                dbs.AddRange(this.database);
            }
            return dbs;
        }

        #endregion

        #region Public Properties

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "positiveInteger")]
        public string numDatabases
        {
            get
            {
                return this.numDatabasesField;
            }
            set
            {
                this.numDatabasesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("database")]
        public databasesTypeDatabase[] database
        {
            get
            {
                return this.databaseField;
            }
            set
            {
                this.databaseField = value;
            }
        }

        #endregion
    }
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "Welnetix")]
    public class databasesTypeDatabase
    {
        #region Internal members

        internal databasesTypeDatabase()
        {
        }

        #endregion

        #region Public Members

        public databasesTypeDatabase(environmentType env)
        {
            _environment = env;
        }
        
        public databaseNodesTypeNode[] GetNodes()
        {
            if (this.nodes != null)
            {
                return this.nodes.GetNodes();
            }
            return databaseNodesType.Empty;
        }

        public void AddNode(databaseNodesTypeNode node)
        {
            if (this.nodes == null)
            {
                this.nodes = new databaseNodesType();
            }
            this.nodes.AddNode(node);
        }

        public void SetDefaultNode(string name, string envFileName)
        {
            this.number = "1";
            this.name = name;
            databaseNodesTypeNode node;
            if (this.nodes == null)
            {
                node = new databaseNodesTypeNode(this);
                node.nodeNumber = "1";
                node.nodeName = string.Empty;
                this.AddNode(node);
            }
            else
            {
                node = GetDefaultNode();
            }
            FileInfo fi = new FileInfo(envFileName);
            node.indexDirectory = fi.DirectoryName + Path.DirectorySeparatorChar + "idx" + Path.DirectorySeparatorChar;
        }

        public databaseNodesTypeNode GetDefaultNode()
        {
            return this.nodes.node[0];
        }

        public tablesTypeTable[] GetTables()
        {
            return GetTables(false);
        }

        public tablesTypeTable[] GetTables(bool includeDeleted)
        {
            if (this.tables != null)
            {
                return this.tables.GetTables(includeDeleted);
            }
            return tablesType.Empty;
        }

        public int GetTableCount()
        {
            return GetTableCount(false);
        }

        public int GetTableCount(bool includeDeleted)
        {
            if (this.tables != null)
            {
                return GetTables(includeDeleted).Length;
            }
            return 0;
        }

        public tablesTypeTable GetTable(string name)
        {
            if (this.tables != null)
            {
                return this.tables.GetTable(name);
            }
            return null;
        }

        public string[] GetPrimaryTables()
        {
            if (this.tables != null)
            {
                return this.tables.GetPrimaryTables();
            }
            return new string[0];
        }

        public void AddTable(tablesTypeTable tbl)
        {
            tbl.Database = this;
            if (this.tables == null)
            {
                this.tables = new tablesType();
            }
            this.tables.AddTable(tbl);
        }

        public void DeleteTable(tablesTypeTable tbl)
        {
            DeleteTable(tbl, false);
        }

        public void DeleteTable(tablesTypeTable tbl, bool permanent)
        {
            if (this.tables != null)
            {
                this.tables.DeleteTable(tbl, permanent);
            }
        }

        public void RestoreTable(tablesTypeTable tbl)
        {
            if (tables != null)
            {
                this.tables.RestoreTable(tbl);
            }
        }

        public void ClearTables()
        {
            this.tables = null;
        }

        public void CopyTables(tablesTypeTable[] array)
        {
            if (array == null)
            {
                this.tables = null;
                return;
            }
            if (this.tables == null)
            {
                this.tables = new tablesType();
            }
            this.tables.table = array;
            this.tables.numTables = array.Length.ToString();
            this.tables.SetDatabase(this);
            this.tables.DeleteWelnetixTableType();
        }

        public bool HasWelnetixIndexes()
        {
            return tables != null && tables.HasWelnetixIndexes();
        }

        public void UpdateStatistics(databasesTypeDatabase source)
        {
            if (this.tables != null && source.tables != null)
            {
                this.tables.UpdateStatistics(source.tables);
            }
            if (this.nodes != null && source.nodes != null)
            {
                this.nodes.UpdateStatistics(source.nodes);
            }
        }

        #endregion

        #region Private Members

        private environmentType _environment = null;

        private bool _buildInProgress = false;

        private int _buildCount = 0;

        private object _buildKey = new object();

        private string nameField;

        private databasesTypeDatabaseStatistics statisticsField;

        private applicationType applicationField;

        private documentationType documentationField;

        private databaseNodesType nodesField;
        
        private indexGroupsType indexGroupsField;
        
        private tablesType tablesField;
        
        private string numberField;

        #endregion

        #region Public Properties

        /// <remarks/>
        [XmlIgnore]
        public environmentType Environment
        {
            get 
            {
                return this._environment;
            }
            set 
            {
                _environment = value;
                if (this.nodes != null)
                {
                    this.nodes.SetDatabase(this);
                }
                if (this.tables != null)
                {
                    this.tables.SetDatabase(this);
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public databasesTypeDatabaseController controller { get; set; }

        /// <remarks/>
        public databasesTypeDatabaseStatistics statistics
        {
            get
            {
                return this.statisticsField;
            }
            set
            {
                this.statisticsField = value;
            }
        }
        
        /// <remarks/>
        public applicationType application
        {
            get
            {
                return this.applicationField;
            }
            set
            {
                this.applicationField = value;
            }
        }
        
        /// <remarks/>
        public documentationType documentation
        {
            get
            {
                return this.documentationField;
            }
            set
            {
                this.documentationField = value;
            }
        }
        
        /// <remarks/>
        public databaseNodesType nodes
        {
            get
            {
                return this.nodesField;
            }
            set
            {
                this.nodesField = value;
            }
        }
        
        /// <remarks/>
        public indexGroupsType indexGroups
        {
            get
            {
                return this.indexGroupsField;
            }
            set
            {
                this.indexGroupsField = value;
            }
        }
        
        /// <remarks/>
        public tablesType tables
        {
            get
            {
                return this.tablesField;
            }
            set
            {
                this.tablesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "positiveInteger")]
        public string number
        {
            get
            {
                return this.numberField;
            }
            set
            {
                this.numberField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public bool BuildInProgress
        {
            get 
            {
                return this._buildInProgress; 
            }
            set 
            {
                this._buildInProgress = value;
                this._environment.SetBuildCount(value);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public int BuildCount
        {
            get
            {
                return this._buildCount;
            }
        }

        public void SetBuildCount(bool inProgress)
        {
            lock (this._buildKey)
            {
                if (inProgress)
                {
                    this._buildCount += 1;
                }
                else
                {
                    this._buildCount -= 1;
                    if (this._buildCount < 0)
                    {
                        this._buildCount = 0;
                    }
                }
                this._environment.SetBuildCount(inProgress);
            }
        }
        #endregion

        #region Clone

        public databasesTypeDatabase Clone()
        {
            return (databasesTypeDatabase)MemberwiseClone();
        }

        #endregion
    }
}

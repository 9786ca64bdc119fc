namespace Welnetix.OmniAccess.EA
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    [System.Xml.Serialization.XmlRootAttribute("environment", Namespace="Welnetix", IsNullable=false)]
    public class environmentType {
        
        private event System.EventHandler _modifiedChanged;
        
        private bool _modified = false;
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] XAttributes;

        public event System.EventHandler ModifiedChanged {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this._modifiedChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this._modifiedChanged -= value;
            }
        }
        
        private string nameField;
        
        private string masterEnvironmentHostField;
        
        private string masterEnvironmentFilenameField;
        
        private environmentTypeGlobalSettings globalSettingsField;
        
        private applicationType applicationField;
        
        private documentationType documentationField;
        
        private environmentNodesType nodesField;
        
        private databasesType databasesField;
        
        private string numberField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string masterEnvironmentHost {
            get {
                return this.masterEnvironmentHostField;
            }
            set {
                this.masterEnvironmentHostField = value;
            }
        }
        
        public string masterEnvironmentFilename {
            get {
                return this.masterEnvironmentFilenameField;
            }
            set {
                this.masterEnvironmentFilenameField = value;
            }
        }
        
        public environmentTypeGlobalSettings globalSettings {
            get {
                return this.globalSettingsField;
            }
            set {
                this.globalSettingsField = value;
            }
        }
        
        public string options { get; set; }
        
        public applicationType application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }
        
        public documentationType documentation {
            get {
                return this.documentationField;
            }
            set {
                this.documentationField = value;
            }
        }
        
        public environmentNodesType nodes {
            get {
                return this.nodesField;
            }
            set {
                this.nodesField = value;
            }
        }
        
        public databasesType databases {
            get {
                return this.databasesField;
            }
            set {
                this.databasesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        private int _buildCount = 0;
        
        private object _buildKey = new object();

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int BuildCount {
            get { return this._buildCount; }
        }
        public void SetBuildCount(bool inProgress)
        {
            lock (this._buildKey)
            {
                if (inProgress)
                    this._buildCount++;
                else
                {
                    this._buildCount--;
                    if (this._buildCount < 0)
                        this._buildCount = 0;
                }
            }
        }
        
        public void Initialize()
        {
            if (this.databases != null)
                this.databases.SetEnvironment(this);
        }

        public void UpdateStatistics(environmentType source)
        {
            if (this.databases != null && source.databases != null)
                this.databases.UpdateStatistics(source.databases);
        }

        public databasesTypeDatabase[] GetDatabases()
        {
            if (this.databases != null)
                return this.databases.GetDatabases();
            else
                return databasesType.Empty;
        }

        public int GetDatabaseCount()
        {
            return this.GetDatabases().Length;
        }

        public databasesTypeDatabase GetFirstDatabase()
        {
            databasesTypeDatabase[] dbs = this.GetDatabases();
            if (dbs.Length == 0)
                return new databasesTypeDatabase();
            else
                return dbs[0];
        }

        public void AddDatabase(databasesTypeDatabase db)
        {
            if (this.databases == null)
                this.databases = new databasesType();
            this.databases.AddDatabase(db);
        }

        public void DeleteDatabase(databasesTypeDatabase db)
        {
            if (this.databases != null)
                this.databases.DeleteDatabase(db);
        }

        public void SetDefaultDatabase(string fileName)
        {
            databasesTypeDatabase db;
            if (this.GetDatabaseCount() == 0)
            {
                db = new databasesTypeDatabase(this);
                this.AddDatabase(db);
            }
            else
                db = this.GetFirstDatabase();

            db.SetDefaultNode(this.name, fileName);
        }

        public static environmentType Read(string filename)
        {
            environmentType env = null;
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                env = environmentType.Read(fs);
                fs.Close();
            }
            return env;
        }

        public static environmentType Read(System.IO.FileStream stream)
        {
            environmentType env = null;
            string welnetixHome = System.Environment.GetEnvironmentVariable("WELNETIX_HOME");
            string welnetixXml = string.Format("{0}/config/Welnetix.xsd", welnetixHome);
            if (System.IO.File.Exists(welnetixXml) == false)
                throw new System.Exception(string.Format("{0} does not exists.", welnetixXml));
            XmlSerializer serializer = environmentType.CreateSerializer();

            System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
            settings.ValidationType = System.Xml.ValidationType.Schema;
            settings.Schemas.Add(null, welnetixXml);

            using (System.Xml.XmlReader xr = System.Xml.XmlReader.Create(stream, settings))
            {
                env = (environmentType)serializer.Deserialize(xr);
                xr.Close();
            }
            return env;
        }

        public void Write(string filename, bool overwrite)
        {
            System.IO.FileMode mode = (overwrite) ? System.IO.FileMode.Create : System.IO.FileMode.CreateNew;
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, mode, System.IO.FileAccess.Write))
            {
                this.Write(fs);
                fs.Close();
            }
        }

        public void Write(System.IO.FileStream fs)
        {
            XmlSerializer ser = environmentType.CreateSerializer();
            ser.Serialize(fs, this);
        }

        public bool IsModified()
        {
            return this._modified;
        }
        public void SetModified(bool modified)
        {
            this._modified = modified;
            if (this._modifiedChanged != null)
            {
                this._modifiedChanged(this, System.EventArgs.Empty);
            }
        }

        public bool HasWelnetixIndexes()
        {
            return (this.databases != null && this.databases.HasWelnetixIndexes());
        }

        private static void UnknownNodeError(object sender, XmlNodeEventArgs e)
        {
            throw new System.Exception(string.Format("Unknown Node Name: {0} at line {1} position {2}", e.Name, e.LineNumber, e.LinePosition));
        }

        private static void UnknownAttributeError(object sender, XmlAttributeEventArgs e)
        {
            throw new System.Exception(string.Format("Unknown Attribute Name: {0} with a value of {1} at line {2} position {3}", e.Attr.Name, e.Attr.Value, e.LineNumber, e.LinePosition));
        }

        private static XmlSerializer CreateSerializer()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(environmentType));
            serializer.UnknownNode += new XmlNodeEventHandler(environmentType.UnknownNodeError);
            serializer.UnknownAttribute += new XmlAttributeEventHandler(environmentType.UnknownAttributeError);
            return serializer;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public class tablesType {
        internal static tablesTypeTable[] Empty = new tablesTypeTable[0];

        private tablesTypeTable[] _all;

        internal tablesTypeTable[] GetTables(bool includeDeleted)
        {
            if (includeDeleted && this._all != null)
                return this._all;
            else
            {
                tablesTypeTable[] tbls = this.table;
                if (tbls == null)
                    return Empty;
                else
                    return tbls;
            }
        }

        internal void SetDatabase(databasesTypeDatabase db)
        {
            foreach (tablesTypeTable tbl in this.GetTables(false))
                tbl.Database = db;
        }
        
        internal void AddTable(tablesTypeTable tbl)
        {
            this.table = this.AddTable(this.table, tbl);
            this.numTables = this.table.Length.ToString();
            if (this._all != null)
                this._all = this.AddTable(this._all, tbl);
        }
        
        internal void DeleteTable(tablesTypeTable tbl, bool permanent)
        {
            if (permanent)
            {
                if (this._all != null)
                    this._all = this.DeleteTable(this._all, tbl);
            }
            else
            {
                if (this._all == null)
                    this._all = this.table;
            }
            this.table = this.DeleteTable(this.table, tbl);

            this.numTables = this.table.Length.ToString();
        }

        internal void RestoreTable(tablesTypeTable tbl)
        {
            if (this._all == null)
                this._all = this.table;

            System.Collections.Generic.List<tablesTypeTable> tabs = this.ToList(this.table);
            int idx = 0;
            int i = 0;
            int j = -1;
            while (idx < tabs.Count)
            {
                if (this._all[i] == this.table[idx])
                {
                    idx++;
                    i++;
                    continue;
                }
                if (this._all[i] == tbl)
                {
                    j = idx;
                    break;
                }
                i++;
            }
            if (j == -1)
                tabs.Add(tbl);
            else
                tabs.Insert(j, tbl);
            this.table = tabs.ToArray();
            this.numTables = tabs.Count.ToString();
        }

        internal tablesTypeTable GetTable(string name)
        {
            tablesTypeTable tab = null;
            foreach (tablesTypeTable tbl in this.GetTables(false))
            {
                if (tbl.name == name)
                {
                    tab = tbl;
                    break;
                }
            }
            return tab;
        }

        internal string[] GetPrimaryTables()
        {
            System.Collections.Generic.List<string> tbls = new System.Collections.Generic.List<string>();
            foreach (tablesTypeTable tbl in this.GetTables(false))
            {
                constraintsTypeConstraint constr = tbl.GetConstraint(tableConstraintType.PRIMARY);
                if (constr != null)
                    tbls.Add(tbl.name);
            }

            return tbls.ToArray();
        }

        internal void DeleteWelnetixTableType()
        {
            foreach (tablesTypeTable tbl in this.GetTables(false))
                tbl.welnetixTableTypeSpecified = false;
        }

        internal bool HasWelnetixIndexes()
        {
            bool hasOdxIndexes = false;
            foreach (tablesTypeTable tbl in this.GetTables(false))
            {
                if (tbl.GetOdxIndexCount() != 0)
                {
                    hasOdxIndexes = true;
                    break;
                }
            }
            return hasOdxIndexes;
        }

        internal void UpdateStatistics(tablesType source)
        {
            if (source.table != null)
            {
                foreach (tablesTypeTable tab in source.GetTables(false))
                {
                    tablesTypeTable myTable = this.GetTable(tab.name);
                    if (myTable != null)
                        myTable.UpdateStatistics(tab);
                }
            }
        }

        
        private tablesTypeTable[] AddTable(tablesTypeTable[] source, tablesTypeTable tbl)
        {
            System.Collections.Generic.List<tablesTypeTable> tabs = this.ToList(source);
            tabs.Add(tbl);
            return tabs.ToArray();
        }
        
        private tablesTypeTable[] DeleteTable(tablesTypeTable[] source, tablesTypeTable tbl)
        {
            System.Collections.Generic.List<tablesTypeTable> tabs = this.ToList(source);
            tabs.Remove(tbl);
            return tabs.ToArray();
        }

        private System.Collections.Generic.List<tablesTypeTable> ToList(tablesTypeTable[] array)
        {
            System.Collections.Generic.List<tablesTypeTable> tabs = new System.Collections.Generic.List<tablesTypeTable>();
            if (array != null && array.Length > 0)
                tabs.AddRange(array);
            return tabs;
        }

        private string numTablesField;
        
        private tablesTypeTable[] tableField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string numTables {
            get {
                return this.numTablesField;
            }
            set {
                this.numTablesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("table")]
        public tablesTypeTable[] table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class tablesTypeTable {
        
        private databasesTypeDatabase _database = null;

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] XElements;

        private tablesTypeTableStatistics _stat;
        
        private string nameField;
        
        private string asField;
        
        private tablesTypeTableStatistics statisticsField;
        
        private applicationType applicationField;
        
        private documentationType documentationField;
        
        private tablesTypeTablePrejoinedTables prejoinedTablesField;
        
        private tableNodesType nodesField;
        
        private indexesType indexesField;
        
        private constraintsType constraintsField;
        
        private partitionsType partitionsField;
        
        private columnsType columnsField;
        
        private string nativeRecordLengthField;
        
        private string numberField;
        
        private welnetixDomainType welnetixTableTypeField;

        private bool welnetixTableTypeFieldSpecified;

        private string recordLengthField;
        
        private bool temporaryField;

        private bool temporaryFieldSpecified;

        private tableTypeType typeField;

        private bool typeFieldSpecified;
        
        [System.Xml.Serialization.XmlIgnore]
        public databasesTypeDatabase Database {
            get { return this._database; }
            set { 
                this._database = value;
                if (this.columns != null)
                     this.columns.SetTable(this);
                if (this.constraints != null)
                    this.constraints.SetTable(this);
                if (this.indexes != null)
                    this.indexes.SetTable(this);
                if (this.partitions != null)
                    this.partitions.SetTable(this);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public tableNodesTypeNode DefaultNode
        {
            get
            {
                if (nodes == null)
                {
                    nodes = new tableNodesType();
                    nodes.numNodes = "1";
                    nodes.node = new tableNodesTypeNode[1];
                    nodes.node[0] = new tableNodesTypeNode();
                }
                return nodes.node[0];
            }
        }

        private object _buildKey = new object();

        public tablesTypeTable()
        {
        }
        public tablesTypeTable(databasesTypeDatabase db)
        {
            this._database = db;
        }

        public columnsTypeColumn[] GetColumns()
        {
            return this.GetColumns(false);
        }
        public columnsTypeColumn[] GetColumns(bool includeDeleted)
        {
            if (this.columns != null)
                return this.columns.GetColumns(includeDeleted);
            else
                return columnsType.Empty;
        }
        public int GetColumnCount()
        {
            return this.GetColumnCount(false);
        }
        public int GetColumnCount(bool includeDeleted)
        {
            return this.GetColumns(includeDeleted).Length;
        }

        public columnsTypeColumn GetColumn(string columnName)
        {
            if (this.columns != null)
                return this.columns.GetColumn(columnName);
            return null;
        }

        public void AddColumn(columnsTypeColumn col)
        {
            col.Table = this;
            if (this.columns == null)
                this.columns = new columnsType();
            this.columns.AddColumn(col);
        }

        public void DeleteColumn(columnsTypeColumn col)
        {
            if (this.columns != null)
                this.columns.DeleteColumn(col);
        }

        public void DeleteAllColumns()
        {
            if (this.columns != null)
                this.columns = null;
        }

        public void RestoreColumn(columnsTypeColumn col)
        {
            if (this.columns != null)
                this.columns.RestoreColumn(col);
        }

        public constraintsTypeConstraint[] GetConstraints()
        {
            return this.GetConstraints(false);
        }
        public constraintsTypeConstraint[] GetConstraints(bool includeDeleted)
        {
            if (this.constraints != null)
                return this.constraints.GetConstraints(includeDeleted);
            else
                return constraintsType.Empty;
        }
        public int GetConstraintCount()
        {
            return this.GetConstraintCount(false);
        }
        public int GetConstraintCount(bool includeDeleted)
        {
            return this.GetConstraints(includeDeleted).Length;
        }

        public constraintsTypeConstraint GetConstraint(string name)
        {
            if (this.constraints != null)
                return this.constraints.GetConstraint(name);
            return null;
        }
        public constraintsTypeConstraint GetConstraint(tableConstraintType type)
        {
            if (this.constraints != null)
                return this.constraints.GetConstraint(type);
            return null;
        }

        public void AddConstraint(constraintsTypeConstraint constr)
        {
            constr.Table = this;
            if (this.constraints == null)
                this.constraints = new constraintsType();
            this.constraints.AddConstraint(constr);
        }

        public void DeleteConstraint(constraintsTypeConstraint constr)
        {
            if (this.constraints != null)
                this.constraints.DeleteConstraint(constr);
        }

        public void RestoreConstraint(constraintsTypeConstraint constr)
        {
            if (this.constraints != null)
                this.constraints.RestoreConstraint(constr);
        }

        public string[] GetParentTables()
        {
            if (this.constraints != null)
                return this.constraints.GetParentTables();

            return new string[0];
        }

        public void AddDefaultUniqueKey()
        {
            constraintsTypeConstraint constr = new constraintsTypeConstraint(this);
            constr.type = tableConstraintType.UNIQUE;
            constr.name = "ROWID";
            constr.AddDefaultUniqueKeyColumn();

            this.AddConstraint(constr);
        }

        public indexesTypeIndex[] GetIndexes()
        {
            return this.GetIndexes(false);
        }
        public indexesTypeIndex[] GetIndexes(bool includeDeleted)
        {
            if (this.indexes != null)
                return this.indexes.GetIndexes(includeDeleted);
            else
                return indexesType.Empty;
        }
        public int GetIndexCount()
        {
            return this.GetIndexCount(false);
        }
        public int GetIndexCount(bool includeDeleted)
        {
            return this.GetIndexes(includeDeleted).Length;
        }
        public int GetOdxIndexCount()
        {
            return this.GetOdxIndexCount(false);
        }
        public int GetOdxIndexCount(bool includeDeleted)
        {
            if (this.indexes != null)
                return this.indexes.GetOdxIndexCount(includeDeleted);
            return 0;
        }
        public int GetNativeIndexCount()
        {
            return this.GetNativeIndexCount(false);
        }
        public int GetNativeIndexCount(bool includeDeleted)
        {
            if (this.indexes != null)
                return this.indexes.GetNativeIndexCount(includeDeleted);
            return 0;
        }

        public indexesTypeIndex GetIndex(string name, string ownerTable)
        {
            if (this.indexes != null)
                return this.indexes.GetIndex(name, ownerTable);
            return null;
        }

        public indexesTypeIndex AddIndex(indexTypeType type, string ownerTableName, columnsTypeColumn column)
        {
            indexesTypeIndex idx = new indexesTypeIndex(this);

            idx.welnetixSettings = new indexesTypeIndexWelnetixSettings();
            idx.SetType(type, column);
            idx.name = column.name;
            idx.welnetixSettings.ownerTableName = ownerTableName;
            idx.indexComponents = new indexComponentsType();
            idx.indexComponents.numIndexComponents = "1";
            idx.indexComponents.indexComponent = new indexComponentsTypeIndexComponent[1];
            idx.indexComponents.indexComponent[0] = new indexComponentsTypeIndexComponent();
            idx.indexComponents.indexComponent[0].columnName = column.name;

            this.AddIndex(idx);
            return idx;
        }
        public void AddIndex(indexesTypeIndex idx)
        {
            idx.Table = this;
            if (indexes == null)
                this.indexes = new indexesType();
            this.indexes.AddIndex(idx);
        }
        public void DeleteIndex(indexesTypeIndex idx)
        {
            if (this.indexes != null)
                this.indexes.DeleteIndex(idx);
        }
        public void RestoreIndex(indexesTypeIndex idx)
        {
            if (this.indexes != null)
                this.indexes.RestoreIndex(idx);            
        }
        
        private int _buildCount = 0;

        private bool _buildInProgress = false;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BuildInProgress
        {
            get { return this._buildInProgress; }
            set 
            {
                this._buildInProgress = value;
                this._database.SetBuildCount(value);
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int BuildCount {
            get { return this._buildCount; }
        }
        public void SetBuildCount(bool inProgress)
        {
            lock(this._buildKey)
            {
                if (inProgress)
                    this._buildCount++;
                else
                {
                    this._buildCount--;
                    if (this._buildCount < 0)
                        this._buildCount = 0;
                }
                this._database.SetBuildCount(inProgress);
            }
        }

        private string _buildStatus = null;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string BuildStatus
        {
            get {return this._buildStatus;}
            set { this._buildStatus = value; }
        }
        
        public partitionsTypePartition[] GetPartitions()
        {
            return this.GetPartitions(false);
        }
        public partitionsTypePartition[] GetPartitions(bool includeDeleted)
        {
            if (this.partitions != null)
                return this.partitions.GetPartitions(includeDeleted);
            else
                return partitionsType.Empty;
        }
        public int GetPartitionCount()
        {
            return this.GetPartitionCount(false);
        }
        public int GetPartitionCount(bool includeDeleted)
        {
            return this.GetPartitions(includeDeleted).Length;
        }

        public void AddPartition(partitionsTypePartition part)
        {
            part.Table = this;
            if (this.partitions == null)
                this.partitions = new partitionsType();
            this.partitions.AddPartition(part);
        }
        public void DeletePartition(partitionsTypePartition part)
        {
            if (this.partitions != null)
                this.partitions.DeletePartition(part);
        }
        public void RestorePartition(partitionsTypePartition part)
        {
            if (this.partitions != null)
                this.partitions.RestorePartition(part);            
        }

        private bool _deleted = false;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Deleted { get { return this._deleted; } set { _deleted = value; } }

        public tablesTypeTable Clone()
        {
            return (tablesTypeTable)this.MemberwiseClone();
        }

        public void UpdateStatistics(tablesTypeTable source)
        {
            this._stat = source.statistics;
            if (this.columns != null && source.columns != null)
                this.columns.UpdateStatistics(source.columns);
            if (this.indexes != null && source.indexes != null)
                this.indexes.UpdateStatistics(source.indexes);
            if (this.partitions != null && source.partitions != null)
                this.partitions.UpdateStatistics(source.partitions);
        }

        public int GetCardinality()
        {
            int cardinality = 0;
            if (this._stat != null && this._stat.cardinality != null)
                int.TryParse(this._stat.cardinality, out cardinality);
            return cardinality;
        }

        public int GetRecordLength()
        {
            int length = (this.columns == null) ? 0 : this.columns.GetLength();
            this.nativeRecordLength = length.ToString();
            return length;
        }

        public void AddPrejoinedTable(string ownerTableName, bool userRequested)
        {
            if (this.prejoinedTables == null)
                this.prejoinedTables = new tablesTypeTablePrejoinedTables();
            this.prejoinedTables.Add(ownerTableName, userRequested);
        }

        public void GetConversionStatus(out int error, out int warning)
        {
            error = 0;
            warning = 0;

            if (this.GetColumnCount() == 0)
            {
                error++;
            }
            else
            {
                foreach (columnsTypeColumn column in this.GetColumns())
                {
                    ConversionFlag flag = column.GetConversionStatus().Flag;
                    if (flag == ConversionFlag.Error)
                        error++;
                    else if (flag == ConversionFlag.Warning)
                        warning++;
                }
            }

            if (this.GetConstraintCount() == 0)
            {
                error++;
            }
            else
            {
                if (this.constraints.GetUniqueKeyConversionStatus() != null)
                    error++;
                foreach (constraintsTypeConstraint constr in this.GetConstraints())
                {
                    ConversionFlag flag = constr.GetConversionStatus().Flag;
                    if (flag == ConversionFlag.Error)
                        error++;
                    else if (flag == ConversionFlag.Warning)
                        warning++;
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public string @as {
            get {
                return this.asField;
            }
            set {
                this.asField = value;
            }
        }

        public tablesTypeTableStatistics statistics {
            get {
                return this.statisticsField;
            }
            set {
                this.statisticsField = value;
            }
        }

        public applicationType application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }

        public documentationType documentation {
            get {
                return this.documentationField;
            }
            set {
                this.documentationField = value;
            }
        }

        public tablesTypeTablePrejoinedTables prejoinedTables {
            get {
                return this.prejoinedTablesField;
            }
            set {
                this.prejoinedTablesField = value;
            }
        }

        public tableNodesType nodes {
            get {
                return this.nodesField;
            }
            set {
                this.nodesField = value;
            }
        }

        public indexesType indexes {
            get {
                return this.indexesField;
            }
            set {
                this.indexesField = value;
            }
        }

        public constraintsType constraints {
            get {
                return this.constraintsField;
            }
            set {
                this.constraintsField = value;
            }
        }

        public partitionsType partitions {
            get {
                return this.partitionsField;
            }
            set {
                this.partitionsField = value;
            }
        }

        public columnsType columns {
            get {
                return this.columnsField;
            }
            set {
                this.columnsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string nativeRecordLength {
            get {
                return this.nativeRecordLengthField;
            }
            set {
                this.nativeRecordLengthField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public welnetixDomainType welnetixTableType {
            get {
                return this.welnetixTableTypeField;
            }
            set {
                this.welnetixTableTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool welnetixTableTypeSpecified {
            get {
                return this.welnetixTableTypeFieldSpecified;
            }
            set {
                this.welnetixTableTypeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string recordLength {
            get {
                return this.recordLengthField;
            }
            set {
                this.recordLengthField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool temporary {
            get {
                return this.temporaryField;
            }
            set {
                this.temporaryField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool temporarySpecified {
            get {
                return this.temporaryFieldSpecified;
            }
            set {
                this.temporaryFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public tableTypeType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class tablesTypeTablePrejoinedTables {
        internal static tablesTypeTablePrejoinedTablesPrejoinedTable[] Empty = new tablesTypeTablePrejoinedTablesPrejoinedTable[0];

        internal tablesTypeTablePrejoinedTablesPrejoinedTable[] GetPrejoinedTables()
        {
            tablesTypeTablePrejoinedTablesPrejoinedTable[] tbls = this.prejoinedTable;
            if (tbls == null)
                return Empty;
            else
                return tbls;
        }

        internal void Add(string ownerTableName, bool userRequested)
        {
            foreach (tablesTypeTablePrejoinedTablesPrejoinedTable pt in this.GetPrejoinedTables())
            {
                if (pt.name == ownerTableName)
                    return;
            }
            tablesTypeTablePrejoinedTablesPrejoinedTable tbl = new tablesTypeTablePrejoinedTablesPrejoinedTable();
            tbl.name = ownerTableName;
            tbl.userRequested = userRequested;
            tbl.userRequestedSpecified = true;
            System.Collections.Generic.List<tablesTypeTablePrejoinedTablesPrejoinedTable> tbls = this.ToList();
            tbls.Add(tbl);
            this.prejoinedTable = tbls.ToArray();
            this.numPrejoinedTables = tbls.Count.ToString();
        }

        public void Delete(tablesTypeTablePrejoinedTablesPrejoinedTable tbl)
        {
            System.Collections.Generic.List<tablesTypeTablePrejoinedTablesPrejoinedTable> tbls = this.ToList();
            tbls.Remove(tbl);
            this.prejoinedTable = tbls.ToArray();
            this.numPrejoinedTables = tbls.Count.ToString();
        }

        public tablesTypeTablePrejoinedTablesPrejoinedTable GetTable(string ownerTable)
        {
            tablesTypeTablePrejoinedTablesPrejoinedTable tab = null;
            foreach (tablesTypeTablePrejoinedTablesPrejoinedTable prejoinedTable in this.GetPrejoinedTables())
            {
                if (prejoinedTable.name == ownerTable)
                {
                    tab = prejoinedTable;
                    break;
                }
            }
            return tab;
        }

        private System.Collections.Generic.List<tablesTypeTablePrejoinedTablesPrejoinedTable> ToList()
        {
            System.Collections.Generic.List<tablesTypeTablePrejoinedTablesPrejoinedTable> tbls = new System.Collections.Generic.List<tablesTypeTablePrejoinedTablesPrejoinedTable>();
            if (this.prejoinedTable != null)
                tbls.AddRange(this.prejoinedTable);
            return tbls;
        }

        private string numPrejoinedTablesField;
        
        private tablesTypeTablePrejoinedTablesPrejoinedTable[] prejoinedTableField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string numPrejoinedTables {
            get {
                return this.numPrejoinedTablesField;
            }
            set {
                this.numPrejoinedTablesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("prejoinedTable")]
        public tablesTypeTablePrejoinedTablesPrejoinedTable[] prejoinedTable {
            get {
                return this.prejoinedTableField;
            }
            set {
                this.prejoinedTableField = value;
            }
        }
    }

    public class ConversionStatus
    {
        private ConversionFlag _flag;

        private string _message;

        public ConversionFlag Flag { get { return this._flag; } set { this._flag = value; } }

        public string Message { get { return this._message; } set { this._message = value; } }

        public ConversionStatus(ConversionFlag flag, string message)
        {
            this._flag = flag;
            this._message = message;
        }

        public ConversionStatus(ConversionStatus source)
        {
            this._flag = source.Flag;
            this._message = source.Message;
        }
    }
}

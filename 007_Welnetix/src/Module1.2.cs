using System.Runtime.InteropServices;
using System.Security;

unsafe partial class Module1
{
    /// <summary>
    /// The holder types in this file (std.lp, std.fb, std.fa and so on) keep their owned pointer in
    /// their first 8 bytes, written and read as a long. Every routine below depends on that layout.
    /// This overload stores _Ptr as given, so the holder takes ownership of it and a null _Ptr is
    /// stored as zero. Whatever c held before is overwritten without being freed.
    /// </summary>
    internal static unsafe std.lp* InitEnvironmentHolder(std.lp* c, Welnetix.environmentType* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    /// <summary>
    /// Returns the held pointer without giving up ownership. The caller must not free it, and it
    /// stays valid only while the holder still holds it.
    /// </summary>
    internal static unsafe Welnetix.environmentType* GetHeldEnvironment(std.lp* c)
    {
        return (Welnetix.environmentType*)(*((long*)c));
    }

    internal static unsafe std.fb* InitEnvironmentNodesHolder(std.fb* c, Welnetix.environmentNodesType* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    /// <summary>
    /// Transfer from _Right to c. The pointer is read first, _Right is zeroed next and c is written
    /// last, so exactly one holder owns the object afterwards. If c and _Right are the same holder,
    /// the final write puts the pointer back instead of losing it. Whatever c held before is
    /// overwritten, not freed, so c must be empty or newly made.
    /// </summary>
    internal static unsafe std.fb* InitEnvironmentNodesHolder(std.fb* c, std.fb* _Right) // result in c
    {
        Welnetix.environmentNodesType* t = (Welnetix.environmentNodesType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.environmentNodesType* GetHeldEnvironmentNodes(std.fb* c)
    {
        return (Welnetix.environmentNodesType*)(*((long*)c));
    }

    internal static unsafe std.fa* InitNodeHolder(std.fa* c, Welnetix.node* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    /// <summary>
    /// Transfer with the same order as the InitEnvironmentNodesHolder overload: read, clear the source, then write the
    /// destination.
    /// </summary>
    internal static unsafe std.fa* InitNodeHolder(std.fa* c, std.fa* _Right) // result in c
    {
        Welnetix.node* t = (Welnetix.node*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.node* GetHeldNode(std.fa* c)
    {
        return (Welnetix.node*)(*((long*)c));
    }

    internal static unsafe std.fe* InitDatabasesHolder(std.fe* c, Welnetix.databasesType* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.fe* InitDatabasesHolder(std.fe* c, std.fe* _Right) // result in c
    {
        Welnetix.databasesType* t = (Welnetix.databasesType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.databasesType* GetHeldDatabases(std.fe* c)
    {
        return (Welnetix.databasesType*)(*((long*)c));
    }

    internal static unsafe std.fd* InitDatabaseHolder(std.fd* c, Welnetix.database* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.fd* InitDatabaseHolder(std.fd* c, std.fd* _Right) // result in c
    {
        Welnetix.database* t = (Welnetix.database*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.database* GetHeldDatabase(std.fd* c)
    {
        return (Welnetix.database*)(*((long*)c));
    }

    internal static unsafe std.fi* InitControllerHolder(std.fi* c, Welnetix.controller* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.fi* InitControllerHolder(std.fi* c, std.fi* _Right) // result in c
    {
        Welnetix.controller* t = (Welnetix.controller*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.controller* GetHeldController(std.fi* c)
    {
        return (Welnetix.controller*)(*((long*)c));
    }

    internal static unsafe std.fl* InitDatabaseNodesHolder(std.fl* c, Welnetix.databaseNodesType* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.fl* InitDatabaseNodesHolder(std.fl* c, std.fl* _Right) // result in c
    {
        Welnetix.databaseNodesType* t = (Welnetix.databaseNodesType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.databaseNodesType* GetHeldDatabaseNodes(std.fl* c)
    {
        return (Welnetix.databaseNodesType*)(*((long*)c));
    }

    internal static unsafe std.fk* InitNode1Holder(std.fk* c, Welnetix.node1* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.fk* InitNode1Holder(std.fk* c, std.fk* _Right) // result in c
    {
        Welnetix.node1* t = (Welnetix.node1*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.node1* GetHeldNode1(std.fk* c)
    {
        return (Welnetix.node1*)(*((long*)c));
    }

    internal static unsafe std.fo* InitIndexGroupsHolder(std.fo* c, Welnetix.indexGroupsType* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.fo* InitIndexGroupsHolder(std.fo* c, std.fo* _Right) // result in c
    {
        Welnetix.indexGroupsType* t = (Welnetix.indexGroupsType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.indexGroupsType* GetHeldIndexGroups(std.fo* c)
    {
        return (Welnetix.indexGroupsType*)(*((long*)c));
    }

    internal static unsafe std.fn* InitIndexGroupHolder(std.fn* c, Welnetix.indexGroup* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.fn* InitIndexGroupHolder(std.fn* c, std.fn* _Right) // result in c
    {
        Welnetix.indexGroup* t = (Welnetix.indexGroup*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.indexGroup* GetHeldIndexGroup(std.fn* c)
    {
        return (Welnetix.indexGroup*)(*((long*)c));
    }

    internal static unsafe std.fr* InitTablesHolder(std.fr* c, Welnetix.tablesType* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.fr* InitTablesHolder(std.fr* c, std.fr* _Right) // result in c
    {
        Welnetix.tablesType* t = (Welnetix.tablesType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.tablesType* GetHeldTables(std.fr* c)
    {
        return (Welnetix.tablesType*)(*((long*)c));
    }

    internal static unsafe std.fq* InitTableHolder(std.fq* c, Welnetix.table* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.fq* InitTableHolder(std.fq* c, std.fq* _Right) // result in c
    {
        Welnetix.table* t = (Welnetix.table*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.table* GetHeldTable(std.fq* c)
    {
        return (Welnetix.table*)(*((long*)c));
    }

    internal static unsafe std.fu* InitIndexGroupIndexesHolder(std.fu* c, Welnetix.indexGroupIndexes* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.fu* InitIndexGroupIndexesHolder(std.fu* c, std.fu* _Right) // result in c
    {
        Welnetix.indexGroupIndexes* t = (Welnetix.indexGroupIndexes*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.indexGroupIndexes* GetHeldIndexGroupIndexes(std.fu* c)
    {
        return (Welnetix.indexGroupIndexes*)(*((long*)c));
    }

    internal static unsafe std.ft* InitIndexGroupIndexHolder(std.ft* c, Welnetix.indexGroupIndex* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.ft* InitIndexGroupIndexHolder(std.ft* c, std.ft* _Right) // result in c
    {
        Welnetix.indexGroupIndex* t = (Welnetix.indexGroupIndex*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.indexGroupIndex* GetHeldIndexGroupIndex(std.ft* c)
    {
        return (Welnetix.indexGroupIndex*)(*((long*)c));
    }

    internal static unsafe std.fx* InitPrejoinedTablesHolder(std.fx* c, Welnetix.prejoinedTables* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.fx* InitPrejoinedTablesHolder(std.fx* c, std.fx* _Right) // result in c
    {
        Welnetix.prejoinedTables* t = (Welnetix.prejoinedTables*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.prejoinedTables* GetHeldPrejoinedTables(std.fx* c)
    {
        return (Welnetix.prejoinedTables*)(*((long*)c));
    }

    internal static unsafe std.fw* InitPrejoinedTableHolder(std.fw* c, Welnetix.prejoinedTable* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.fw* InitPrejoinedTableHolder(std.fw* c, std.fw* _Right) // result in c
    {
        Welnetix.prejoinedTable* t = (Welnetix.prejoinedTable*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.prejoinedTable* GetHeldPrejoinedTable(std.fw* c)
    {
        return (Welnetix.prejoinedTable*)(*((long*)c));
    }

    internal static unsafe std.ga* InitTableNodesHolder(std.ga* c, Welnetix.tableNodesType* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.ga* InitTableNodesHolder(std.ga* c, std.ga* _Right) // result in c
    {
        Welnetix.tableNodesType* t = (Welnetix.tableNodesType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.tableNodesType* GetHeldTableNodes(std.ga* c)
    {
        return (Welnetix.tableNodesType*)(*((long*)c));
    }

    internal static unsafe std.fz* InitNode2Holder(std.fz* c, Welnetix.node2* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.fz* InitNode2Holder(std.fz* c, std.fz* _Right) // result in c
    {
        Welnetix.node2* t = (Welnetix.node2*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.node2* GetHeldNode2(std.fz* c)
    {
        return (Welnetix.node2*)(*((long*)c));
    }

    /// <summary>
    /// Reads the same slot as GetHeldNode2; neither call changes ownership.
    /// </summary>
    internal static unsafe Welnetix.node2* PeekHeldNode2(std.fz* c)
    {
        return (Welnetix.node2*)(*((long*)c));
    }

    internal static unsafe std.gd* InitIndexesHolder(std.gd* c, Welnetix.indexesType* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.gd* InitIndexesHolder(std.gd* c, std.gd* _Right) // result in c
    {
        Welnetix.indexesType* t = (Welnetix.indexesType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.indexesType* GetHeldIndexes(std.gd* c)
    {
        return (Welnetix.indexesType*)(*((long*)c));
    }

    internal static unsafe std.gc* InitIndexHolder(std.gc* c, Welnetix.index* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.gc* InitIndexHolder(std.gc* c, std.gc* _Right) // result in c
    {
        Welnetix.index* t = (Welnetix.index*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.index* GetHeldIndex(std.gc* c)
    {
        return (Welnetix.index*)(*((long*)c));
    }

    internal static unsafe std.gg* InitConstraintsHolder(std.gg* c, Welnetix.constraintsType* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.gg* InitConstraintsHolder(std.gg* c, std.gg* _Right) // result in c
    {
        Welnetix.constraintsType* t = (Welnetix.constraintsType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.constraintsType* GetHeldConstraints(std.gg* c)
    {
        return (Welnetix.constraintsType*)(*((long*)c));
    }

    internal static unsafe std.gf* InitConstraintHolder(std.gf* c, Welnetix.constraint* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.gf* InitConstraintHolder(std.gf* c, std.gf* _Right) // result in c
    {
        Welnetix.constraint* t = (Welnetix.constraint*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.constraint* GetHeldConstraint(std.gf* c)
    {
        return (Welnetix.constraint*)(*((long*)c));
    }

    internal static unsafe std.gj* InitPartitionsHolder(std.gj* c, Welnetix.partitionsType* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.gj* InitPartitionsHolder(std.gj* c, std.gj* _Right) // result in c
    {
        Welnetix.partitionsType* t = (Welnetix.partitionsType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.partitionsType* GetHeldPartitions(std.gj* c)
    {
        return (Welnetix.partitionsType*)(*((long*)c));
    }

    internal static unsafe std.gi* InitPartitionHolder(std.gi* c, Welnetix.partition* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.gi* InitPartitionHolder(std.gi* c, std.gi* _Right) // result in c
    {
        Welnetix.partition* t = (Welnetix.partition*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.partition* GetHeldPartition(std.gi* c)
    {
        return (Welnetix.partition*)(*((long*)c));
    }

    internal static unsafe std.gm* InitColumnsHolder(std.gm* c, Welnetix.columnsType* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.gm* InitColumnsHolder(std.gm* c, std.gm* _Right) // result in c
    {
        Welnetix.columnsType* t = (Welnetix.columnsType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.columnsType* GetHeldColumns(std.gm* c)
    {
        return (Welnetix.columnsType*)(*((long*)c));
    }

    internal static unsafe std.gl* InitColumnHolder(std.gl* c, Welnetix.column* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.gl* InitColumnHolder(std.gl* c, std.gl* _Right) // result in c
    {
        Welnetix.column* t = (Welnetix.column*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.column* GetHeldColumn(std.gl* c)
    {
        return (Welnetix.column*)(*((long*)c));
    }

    internal static unsafe std.go* InitWelnetixSettingsHolder(std.go* c, Welnetix.welnetixSettings* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.go* InitWelnetixSettingsHolder(std.go* c, std.go* _Right) // result in c
    {
        Welnetix.welnetixSettings* t = (Welnetix.welnetixSettings*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.welnetixSettings* GetHeldWelnetixSettings(std.go* c)
    {
        return (Welnetix.welnetixSettings*)(*((long*)c));
    }

    internal static unsafe std.gn* InitIndexOptionsHolder(std.gn* c, Welnetix.indexOptionsType* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.gn* InitIndexOptionsHolder(std.gn* c, std.gn* _Right) // result in c
    {
        Welnetix.indexOptionsType* t = (Welnetix.indexOptionsType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.indexOptionsType* GetHeldIndexOptions(std.gn* c)
    {
        return (Welnetix.indexOptionsType*)(*((long*)c));
    }

    internal static unsafe std.gr* InitIndexComponentsHolder(std.gr* c, Welnetix.indexComponentsType* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.gr* InitIndexComponentsHolder(std.gr* c, std.gr* _Right) // result in c
    {
        Welnetix.indexComponentsType* t = (Welnetix.indexComponentsType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.indexComponentsType* GetHeldIndexComponents(std.gr* c)
    {
        return (Welnetix.indexComponentsType*)(*((long*)c));
    }

    internal static unsafe std.gq* InitIndexComponentHolder(std.gq* c, Welnetix.indexComponent* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.gq* InitIndexComponentHolder(std.gq* c, std.gq* _Right) // result in c
    {
        Welnetix.indexComponent* t = (Welnetix.indexComponent*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.indexComponent* GetHeldIndexComponent(std.gq* c)
    {
        return (Welnetix.indexComponent*)(*((long*)c));
    }

    internal static unsafe std.gu* InitConstraintColumnsHolder(std.gu* c, Welnetix.constraintColumns* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.gu* InitConstraintColumnsHolder(std.gu* c, std.gu* _Right) // result in c
    {
        Welnetix.constraintColumns* t = (Welnetix.constraintColumns*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.constraintColumns* GetHeldConstraintColumns(std.gu* c)
    {
        return (Welnetix.constraintColumns*)(*((long*)c));
    }

    internal static unsafe std.gt* InitConstraintColumnHolder(std.gt* c, Welnetix.constraintColumn* _Ptr) // result in c
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe std.gt* InitConstraintColumnHolder(std.gt* c, std.gt* _Right) // result in c
    {
        Welnetix.constraintColumn* t = (Welnetix.constraintColumn*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)c) = (long)t;

        return c;
    }

    internal static unsafe Welnetix.constraintColumn* GetHeldConstraintColumn(std.gt* c)
    {
        return (Welnetix.constraintColumn*)(*((long*)c));
    }

    /// <summary>
    /// Frees the object whose address is in the holder. The slot is not cleared afterwards, so the
    /// holder must not be freed again or read after this. A holder that was released first passes
    /// zero here.
    /// </summary>
    internal static unsafe void FreeHeldLq(std.lq* c)
    {
        delete((void*)(*((long*)c)));
    }

    /// <summary>
    /// Same rule as FreeHeldLq: the slot keeps the freed address, so this may run at most once per held
    /// object.
    /// </summary>
    internal static unsafe void FreeHeldLr(std.lr* c)
    {
        delete((void*)(*((long*)c)));
    }

    internal static unsafe std.ls* cwu(std.ls* c)
    {
        return c;
    }

    internal static unsafe void FreeChars(std.ls* c, sbyte* _Ptr, ulong _Count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe sbyte* AllocateChars(std.ls* c, ulong _Count)
    {
        void* block = null;
        if (_Count != 0ul)
        {
            block = @new(_Count);
            // When allocation fails, ecp runs before null is returned. A null result therefore
            // comes either from a zero count or from this path, and only _Count tells the two
            // apart.
            if (block == null)
            {
                ecp();
                return null;
            }
        }
        return (sbyte*)block;
    }

    /// <summary>
    /// Nothing is read from c; _Dest is returned exactly as passed in.
    /// </summary>
    internal static unsafe std.lu* cwy(std.lt* c, std.lu* _Dest)
    {
        return _Dest;
    }

    internal static unsafe std.lu* cwz(std.lu* c, std.lu* _Dest)
    {
        return _Dest;
    }

    internal static unsafe std.ly* cxe(std.ly* c)
    {
        return c;
    }

    internal static unsafe std.ma* cxg(std.lz* c, std.ma* _Dest)
    {
        return _Dest;
    }

    /// <summary>
    /// Release of the DOM document: c is left holding zero and the caller becomes its owner.
    /// </summary>
    internal static unsafe xercesc_3_1.DOMDocument* ReleaseHeldDomDocument(xsd.cxx.xml.dom.ir* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (xercesc_3_1.DOMDocument*)t;
    }

    /// <summary>
    /// Release: the caller gets the pointer and c is zeroed, so only the caller may free it.
    /// </summary>
    internal static unsafe xsd.cxx.tree._type.dom_info* ReleaseHeldDomInfo(std.er* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (xsd.cxx.tree._type.dom_info*)t;
    }

    /// <summary>
    /// Release: read first, then zeroed, so the returned pointer is the only reference left.
    /// </summary>
    internal static unsafe std.iu* ReleaseHeldIu(std.it* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (std.iu*)t;
    }

    /// <summary>
    /// Reads the first link of the node whose address c holds. SecondLinkOfStoredNode and ThirdLinkOfStoredNode read the slots 8 and 16
    /// bytes further on. The sums are done on the long value, so the offsets are in bytes: for a
    /// node at 0x1000, SecondLinkOfStoredNode yields 0x1008 and ThirdLinkOfStoredNode yields 0x1010.
    /// </summary>
    internal static unsafe std.mg** FirstLinkOfStoredNode(std.iv* c)
    {
        return (std.mg**)(*((long*)c));
    }

    /// <summary>
    /// The 16 is added to the stored address before the cast, so this is a byte offset, not an
    /// element index.
    /// </summary>
    internal static unsafe std.mg** ThirdLinkOfStoredNode(std.iv* c)
    {
        return (std.mg**)(*((long*)c) + 16L);
    }

    internal static unsafe std.mg** SecondLinkOfStoredNode(std.iv* c)
    {
        return (std.mg**)(*((long*)c) + 8L);
    }

    internal static unsafe xsd.cxx.tree._type.identity_comparator* cyg(std.mh* c, xsd.cxx.tree._type.identity_comparator* _Dest)
    {
        return _Dest;
    }

    internal static unsafe std.me* cyh(std.me* c)
    {
        return c;
    }

    internal static unsafe std.mj* cyi(std.mi* c, std.mj* _Dest)
    {
        return _Dest;
    }

    /// <summary>
    /// c and _Count are ignored, and the node is freed whole.
    /// </summary>
    internal static unsafe void FreeLinkedNode(std.mj* c, std.mg* _Ptr, ulong _Count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// The node address is reused as the address of its first link slot, which is the same slot FirstLinkOfStoredNode
    /// reads.
    /// </summary>
    internal static unsafe std.mg** FirstLinkOfNode(std.mg* _Pnode)
    {
        return (std.mg**)_Pnode;
    }

    /// <summary>
    /// Only the node address is kept. _Plist is not stored, so nothing ties the resulting position
    /// to its list.
    /// </summary>
    internal static unsafe std.bw* InitNodePosition(std.bw* c, std.mg* _Pnode, std.mk* _Plist)
    {
        *((long*)c) = (long)_Pnode;
        return c;
    }

    /// <summary>
    /// The element sits 32 bytes past the start of the node. For a node at 0x1000 this returns
    /// 0x1020.
    /// </summary>
    internal static unsafe std.iw* GetConstNodePositionElement(std.bx* c)
    {
        return (std.iw*)(*((long*)c) + 32L);
    }

    /// <summary>
    /// Advances in place through dey and returns the same object, so the caller sees the moved
    /// position. c is passed to dey as std.ml, so both types must keep the node address in their
    /// first 8 bytes.
    /// </summary>
    internal static unsafe std.bx* AdvanceConstNodePosition(std.bx* c)
    {
        dey((std.ml*)c);
        return c;
    }

    /// <summary>
    /// The result is marshalled as a one-byte bool for native callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstNodePositionsEqual(std.bx* c, std.bx* _Right)
    {
        // Compares only the stored node addresses. Positions taken from different lists compare
        // equal when their addresses match, and two null positions compare equal.
        return *((long*)c) == *((long*)_Right);
    }

    internal static unsafe std.mg* GetPositionNode(std.ml* c)
    {
        return (std.mg*)(*((long*)c));
    }

    internal static unsafe void cze(std.ix* c, xsd.cxx.tree.sequence_common.ptr* _First, xsd.cxx.tree.sequence_common.ptr* _Last)
    {
    }

    internal static unsafe std.mm* czf(std.mm* c)
    {
        return c;
    }

    internal static unsafe std.mo* czh(std.mn* c, std.mo* _Dest)
    {
        return _Dest;
    }

    /// <summary>
    /// Returns a fixed limit; c is never read, so the value is the same for every instance.
    /// </summary>
    internal static unsafe ulong SlotCountLimit(std.mo* c)
    {
        return 2305843009213693951ul;
    }

    /// <summary>
    /// Only _Parg is stored; _Pvector is not kept, so the position records no owning container.
    /// </summary>
    internal static unsafe std.cf* InitConstSlotPosition(std.cf* c, xsd.cxx.tree.sequence_common.ptr* _Parg, std._Container_base0* _Pvector)
    {
        *((long*)c) = (long)_Parg;
        return c;
    }

    /// <summary>
    /// Equality is by element address alone; the container each position came from plays no part.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstSlotPositionsEqual(std.cf* c, std.cf* _Right)
    {
        return *((long*)c) == *((long*)_Right);
    }

    /// <summary>
    /// Same as InitConstSlotPosition: only the element address is stored and _Pvector is dropped.
    /// </summary>
    internal static unsafe std.iy* InitSlotPosition(std.iy* c, xsd.cxx.tree.sequence_common.ptr* _Parg, std._Container_base0* _Pvector)
    {
        *((long*)c) = (long)_Parg;
        return c;
    }

    /// <summary>
    /// The comparison comes entirely from dkm. c is never read, so the result does not depend on
    /// any state in the comparator object.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareKeys(std.mr* c, std.eb* _Left, std.eb* _Right)
    {
        return dkm(_Left, _Right);
    }

    /// <summary>
    /// Copies only the first word of c into _Dest. _Dest refers to the same place as c and takes no
    /// ownership.
    /// </summary>
    internal static unsafe std.mt* czs(std.lo* c, std.mt* _Dest)
    {
        *((long*)_Dest) = *((long*)c);
        return _Dest;
    }

    /// <summary>
    /// Whatever dfl returns for _Keyval is stored as given, including the result for a key that is
    /// absent.
    /// </summary>
    internal static unsafe std.mt* PositionForKey(std.lo* c, std.mt* _Dest, std.eb* _Keyval)
    {
        *((long*)_Dest) = (long)dfl(c, _Keyval);
        return _Dest;
    }

    internal static unsafe std.mr* czw(std.lq* c, std.mr* _Dest)
    {
        return _Dest;
    }

    internal static unsafe std.ms* czx(std.ms* c)
    {
        return c;
    }

    /// <summary>
    /// Frees the held object but leaves its address in the slot. The holder must not be used again
    /// afterwards.
    /// </summary>
    internal static unsafe void FreeHeldMv(std.mv* c)
    {
        delete((void*)(*((long*)c)));
    }

    internal static unsafe Welnetix.environmentType* PeekHeldEnvironment(std.lp* c)
    {
        return (Welnetix.environmentType*)(*((long*)c));
    }

    /// <summary>
    /// InitNameHolder takes ownership of _Ptr like InitEnvironmentHolder does: the earlier contents of c are overwritten and not
    /// freed.
    /// </summary>
    internal static unsafe std.jc* InitNameHolder(std.jc* c, Welnetix.nameType* _Ptr)
    {
        *((long*)c) = (long)_Ptr;
        return c;
    }

    internal static unsafe Welnetix.environmentNodesType* PeekHeldEnvironmentNodes(std.fb* c)
    {
        return (Welnetix.environmentNodesType*)(*((long*)c));
    }

    /// <summary>
    /// Release: hands the held pointer to the caller and leaves the holder empty. The caller now
    /// owns the object and must free it. Any later free of this holder passes zero instead of this
    /// object's address. The other two-step readers below (ReleaseHeldDatabases, ReleaseHeldDatabase, ReleaseHeldController, ReleaseHeldTables, ReleaseHeldColumn, ReleaseHeldWelnetixSettings and the
    /// rest) follow the same rule.
    /// </summary>
    internal static unsafe Welnetix.environmentNodesType* ReleaseHeldEnvironmentNodes(std.fb* c)
    {
        // The value must be read before the slot is cleared. With these two lines swapped the
        // caller would get zero and nothing would own the object any more.
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.environmentNodesType*)t;
    }

    internal static unsafe Welnetix.node* PeekHeldNode(std.fa* c)
    {
        return (Welnetix.node*)(*((long*)c));
    }

    /// <summary>
    /// Same read as PeekHeldNode; the holder keeps ownership.
    /// </summary>
    internal static unsafe Welnetix.node* ReadHeldNode(std.fa* c)
    {
        return (Welnetix.node*)(*((long*)c));
    }

    internal static unsafe Welnetix.node* ReleaseHeldNode(std.fa* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.node*)t;
    }

    internal static unsafe Welnetix.databasesType* PeekHeldDatabases(std.fe* c)
    {
        return (Welnetix.databasesType*)(*((long*)c));
    }

    internal static unsafe Welnetix.databasesType* ReleaseHeldDatabases(std.fe* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.databasesType*)t;
    }

    internal static unsafe Welnetix.database* PeekHeldDatabase(std.fd* c)
    {
        return (Welnetix.database*)(*((long*)c));
    }

    internal static unsafe Welnetix.database* ReadHeldDatabase(std.fd* c)
    {
        return (Welnetix.database*)(*((long*)c));
    }

    internal static unsafe Welnetix.database* ReleaseHeldDatabase(std.fd* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.database*)t;
    }

    internal static unsafe Welnetix.controller* PeekHeldController(std.fi* c)
    {
        return (Welnetix.controller*)(*((long*)c));
    }

    internal static unsafe Welnetix.controller* ReleaseHeldController(std.fi* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.controller*)t;
    }

    internal static unsafe Welnetix.databaseNodesType* PeekHeldDatabaseNodes(std.fl* c)
    {
        return (Welnetix.databaseNodesType*)(*((long*)c));
    }

    internal static unsafe Welnetix.databaseNodesType* ReleaseHeldDatabaseNodes(std.fl* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.databaseNodesType*)t;
    }

    internal static unsafe Welnetix.node1* PeekHeldNode1(std.fk* c)
    {
        return (Welnetix.node1*)(*((long*)c));
    }

    internal static unsafe Welnetix.node1* ReadHeldNode1(std.fk* c)
    {
        return (Welnetix.node1*)(*((long*)c));
    }

    internal static unsafe Welnetix.node1* ReleaseHeldNode1(std.fk* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.node1*)t;
    }

    internal static unsafe Welnetix.indexGroupsType* PeekHeldIndexGroups(std.fo* c)
    {
        return (Welnetix.indexGroupsType*)(*((long*)c));
    }

    internal static unsafe Welnetix.indexGroupsType* ReleaseHeldIndexGroups(std.fo* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.indexGroupsType*)t;
    }

    internal static unsafe Welnetix.indexGroup* PeekHeldIndexGroup(std.fn* c)
    {
        return (Welnetix.indexGroup*)(*((long*)c));
    }

    internal static unsafe Welnetix.indexGroup* ReadHeldIndexGroup(std.fn* c)
    {
        return (Welnetix.indexGroup*)(*((long*)c));
    }

    internal static unsafe Welnetix.indexGroup* ReleaseHeldIndexGroup(std.fn* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.indexGroup*)t;
    }

    internal static unsafe Welnetix.tablesType* PeekHeldTables(std.fr* c)
    {
        return (Welnetix.tablesType*)(*((long*)c));
    }

    internal static unsafe Welnetix.tablesType* ReleaseHeldTables(std.fr* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.tablesType*)t;
    }

    internal static unsafe Welnetix.table* PeekHeldTable(std.fq* c)
    {
        return (Welnetix.table*)(*((long*)c));
    }

    internal static unsafe Welnetix.table* ReadHeldTable(std.fq* c)
    {
        return (Welnetix.table*)(*((long*)c));
    }

    internal static unsafe Welnetix.table* ReleaseHeldTable(std.fq* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.table*)t;
    }

    internal static unsafe Welnetix.indexGroupIndexes* PeekHeldIndexGroupIndexes(std.fu* c)
    {
        return (Welnetix.indexGroupIndexes*)(*((long*)c));
    }

    internal static unsafe Welnetix.indexGroupIndexes* ReleaseHeldIndexGroupIndexes(std.fu* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.indexGroupIndexes*)t;
    }

    internal static unsafe Welnetix.indexGroupIndex* PeekHeldIndexGroupIndex(std.ft* c)
    {
        return (Welnetix.indexGroupIndex*)(*((long*)c));
    }

    internal static unsafe Welnetix.indexGroupIndex* ReadHeldIndexGroupIndex(std.ft* c)
    {
        return (Welnetix.indexGroupIndex*)(*((long*)c));
    }

    internal static unsafe Welnetix.indexGroupIndex* ReleaseHeldIndexGroupIndex(std.ft* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.indexGroupIndex*)t;
    }

    internal static unsafe Welnetix.prejoinedTables* PeekHeldPrejoinedTables(std.fx* c)
    {
        return (Welnetix.prejoinedTables*)(*((long*)c));
    }

    internal static unsafe Welnetix.prejoinedTables* ReleaseHeldPrejoinedTables(std.fx* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.prejoinedTables*)t;
    }

    internal static unsafe Welnetix.prejoinedTable* PeekHeldPrejoinedTable(std.fw* c)
    {
        return (Welnetix.prejoinedTable*)(*((long*)c));
    }

    internal static unsafe Welnetix.prejoinedTable* ReadHeldPrejoinedTable(std.fw* c)
    {
        return (Welnetix.prejoinedTable*)(*((long*)c));
    }

    internal static unsafe Welnetix.prejoinedTable* ReleaseHeldPrejoinedTable(std.fw* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.prejoinedTable*)t;
    }

    internal static unsafe Welnetix.tableNodesType* PeekHeldTableNodes(std.ga* c)
    {
        return (Welnetix.tableNodesType*)(*((long*)c));
    }

    internal static unsafe Welnetix.tableNodesType* ReleaseHeldTableNodes(std.ga* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.tableNodesType*)t;
    }

    internal static unsafe Welnetix.node2* ReadHeldNode2(std.fz* c)
    {
        return (Welnetix.node2*)(*((long*)c));
    }

    internal static unsafe Welnetix.node2* ReleaseHeldNode2(std.fz* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.node2*)t;
    }

    internal static unsafe Welnetix.indexesType* PeekHeldIndexes(std.gd* c)
    {
        return (Welnetix.indexesType*)(*((long*)c));
    }

    internal static unsafe Welnetix.indexesType* ReleaseHeldIndexes(std.gd* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.indexesType*)t;
    }

    internal static unsafe Welnetix.index* PeekHeldIndex(std.gc* c)
    {
        return (Welnetix.index*)(*((long*)c));
    }

    internal static unsafe Welnetix.index* ReadHeldIndex(std.gc* c)
    {
        return (Welnetix.index*)(*((long*)c));
    }

    internal static unsafe Welnetix.index* ReleaseHeldIndex(std.gc* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.index*)t;
    }

    internal static unsafe Welnetix.constraintsType* PeekHeldConstraints(std.gg* c)
    {
        return (Welnetix.constraintsType*)(*((long*)c));
    }

    internal static unsafe Welnetix.constraintsType* ReleaseHeldConstraints(std.gg* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.constraintsType*)t;
    }

    internal static unsafe Welnetix.constraint* PeekHeldConstraint(std.gf* c)
    {
        return (Welnetix.constraint*)(*((long*)c));
    }

    internal static unsafe Welnetix.constraint* ReadHeldConstraint(std.gf* c)
    {
        return (Welnetix.constraint*)(*((long*)c));
    }

    internal static unsafe Welnetix.constraint* ReleaseHeldConstraint(std.gf* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.constraint*)t;
    }

    internal static unsafe Welnetix.partitionsType* PeekHeldPartitions(std.gj* c)
    {
        return (Welnetix.partitionsType*)(*((long*)c));
    }

    internal static unsafe Welnetix.partitionsType* ReleaseHeldPartitions(std.gj* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.partitionsType*)t;
    }

    internal static unsafe Welnetix.partition* PeekHeldPartition(std.gi* c)
    {
        return (Welnetix.partition*)(*((long*)c));
    }

    internal static unsafe Welnetix.partition* ReadHeldPartition(std.gi* c)
    {
        return (Welnetix.partition*)(*((long*)c));
    }

    internal static unsafe Welnetix.partition* ReleaseHeldPartition(std.gi* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.partition*)t;
    }

    internal static unsafe Welnetix.columnsType* PeekHeldColumns(std.gm* c)
    {
        return (Welnetix.columnsType*)(*((long*)c));
    }

    internal static unsafe Welnetix.columnsType* ReleaseHeldColumns(std.gm* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.columnsType*)t;
    }

    internal static unsafe Welnetix.column* PeekHeldColumn(std.gl* c)
    {
        return (Welnetix.column*)(*((long*)c));
    }

    internal static unsafe Welnetix.column* ReadHeldColumn(std.gl* c)
    {
        return (Welnetix.column*)(*((long*)c));
    }

    internal static unsafe Welnetix.column* ReleaseHeldColumn(std.gl* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.column*)t;
    }

    internal static unsafe Welnetix.welnetixSettings* PeekHeldWelnetixSettings(std.go* c)
    {
        return (Welnetix.welnetixSettings*)(*((long*)c));
    }

    internal static unsafe Welnetix.welnetixSettings* ReleaseHeldWelnetixSettings(std.go* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.welnetixSettings*)t;
    }

    internal static unsafe Welnetix.indexOptionsType* PeekHeldIndexOptions(std.gn* c)
    {
        return (Welnetix.indexOptionsType*)(*((long*)c));
    }

    internal static unsafe Welnetix.indexOptionsType* ReleaseHeldIndexOptions(std.gn* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.indexOptionsType*)t;
    }

    internal static unsafe Welnetix.indexComponentsType* PeekHeldIndexComponents(std.gr* c)
    {
        return (Welnetix.indexComponentsType*)(*((long*)c));
    }

    internal static unsafe Welnetix.indexComponentsType* ReleaseHeldIndexComponents(std.gr* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.indexComponentsType*)t;
    }

    internal static unsafe Welnetix.indexComponent* PeekHeldIndexComponent(std.gq* c)
    {
        return (Welnetix.indexComponent*)(*((long*)c));
    }

    internal static unsafe Welnetix.indexComponent* ReadHeldIndexComponent(std.gq* c)
    {
        return (Welnetix.indexComponent*)(*((long*)c));
    }

    internal static unsafe Welnetix.indexComponent* ReleaseHeldIndexComponent(std.gq* c)
    {
        long t = *((long*)c);
        *((long*)c) = 0l;
        return (Welnetix.indexComponent*)t;
    }

    internal static unsafe Welnetix.constraintColumns* PeekHeldConstraintColumns(std.gu* c)
    {
        return (Welnetix.constraintColumns*)(*((long*)c));
    }
}

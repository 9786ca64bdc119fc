/*
 * Keeps raw pointers to Welnetix objects, Xerces DOM data and linked nodes inside small holder
 * structs whose first 8 bytes are the pointer, stored and read as a long. Each Welnetix holder
 * type has an initializer that adopts a raw pointer and, for most types, a second initializer that
 * moves the pointer from another holder of the same type and zeroes that source. Get, Peek and
 * Read return the pointer and leave it in place, while Release returns it and zeroes the slot, so
 * ownership passes on by clearing the old slot. Other routines hand a stored address to delete
 * without clearing it, build and compare positions that record only a node or element address, or
 * add a byte offset to a stored node address. The remaining helpers return self or _Dest
 * untouched, or return a fixed limit.
 */
using System.Runtime.InteropServices;
using System.Security;

unsafe partial class Module1
{
    /// <summary>
    /// The holder types in this file (std.lp, std.fb, std.fa and so on) keep their owned pointer in
    /// their first 8 bytes, written and read as a long. Every routine below depends on that layout.
    /// This overload stores _Ptr as given, so the holder takes ownership of it and a null _Ptr is
    /// stored as zero. Whatever self held before is overwritten without being freed.
    /// </summary>
    internal static unsafe std.lp* InitEnvironmentHolder(std.lp* self, Welnetix.environmentType* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        // self comes back unchanged, so the call's result and the holder are the same object; only
        // its first word was written.
        return self;
    }

    /// <summary>
    /// Reads the slot without changing it, so the holder still owns the object afterwards; an empty
    /// or released holder yields null, which callers must check before dereferencing.
    /// </summary>
    internal static unsafe Welnetix.environmentType* GetHeldEnvironment(std.lp* self)
    {
        return (Welnetix.environmentType*)(*((long*)self));
    }

    /// <summary>
    /// Adopts _Ptr like InitEnvironmentHolder does. If another std.fb already holds the address,
    /// the two-holder overload below moves it and clears the source; writing the same address here
    /// would leave both holders holding it.
    /// </summary>
    internal static unsafe std.fb* InitEnvironmentNodesHolder(std.fb* self, Welnetix.environmentNodesType* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    /// <summary>
    /// Transfer from _Right to self. The pointer is read first, _Right is zeroed next and self is written
    /// last, so exactly one holder owns the object afterwards. If self and _Right are the same holder,
    /// the final write puts the pointer back instead of losing it. Whatever self held before is
    /// overwritten, not freed, so self must be empty or newly made.
    /// </summary>
    internal static unsafe std.fb* InitEnvironmentNodesHolder(std.fb* self, std.fb* _Right) // result in self
    {
        // Worked case: _Right holds 0x2000 and self holds 0; afterwards _Right holds 0 and self
        // holds 0x2000. If _Right was already empty, self ends up empty too.
        Welnetix.environmentNodesType* taken = (Welnetix.environmentNodesType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    /// <summary>
    /// A pointer read here before a transfer out of this holder equals what the destination holds
    /// afterwards; reading again after the transfer gives null.
    /// </summary>
    internal static unsafe Welnetix.environmentNodesType* GetHeldEnvironmentNodes(std.fb* self)
    {
        return (Welnetix.environmentNodesType*)(*((long*)self));
    }

    /// <summary>
    /// Passing null builds an empty std.fa holder; GetHeldNode then returns null until a pointer is
    /// written into the slot.
    /// </summary>
    internal static unsafe std.fa* InitNodeHolder(std.fa* self, Welnetix.node* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    /// <summary>
    /// Transfer with the same order as the InitEnvironmentNodesHolder overload: read, clear the source, then write the
    /// destination.
    /// </summary>
    internal static unsafe std.fa* InitNodeHolder(std.fa* self, std.fa* _Right) // result in self
    {
        // Reading into a local first is what lets self and _Right be the same holder; writing self
        // before clearing _Right would, in that case, leave the single shared slot at zero.
        Welnetix.node* taken = (Welnetix.node*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    /// <summary>
    /// Returns the node address as stored; PeekHeldNode and ReadHeldNode perform the identical
    /// read, so any of the three can be used when ownership must stay put.
    /// </summary>
    internal static unsafe Welnetix.node* GetHeldNode(std.fa* self)
    {
        return (Welnetix.node*)(*((long*)self));
    }

    /// <summary>
    /// Adopts _Ptr into a std.fe holder; afterwards PeekHeldDatabases and GetHeldDatabases return
    /// _Ptr, and ReleaseHeldDatabases hands it back while zeroing the slot.
    /// </summary>
    internal static unsafe std.fe* InitDatabasesHolder(std.fe* self, Welnetix.databasesType* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.fe* InitDatabasesHolder(std.fe* self, std.fe* _Right) // result in self
    {
        // Ownership moves here exactly as in the node transfer: afterwards GetHeldDatabases
        // returns null on _Right and the moved pointer on self.
        Welnetix.databasesType* taken = (Welnetix.databasesType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.databasesType* GetHeldDatabases(std.fe* self)
    {
        return (Welnetix.databasesType*)(*((long*)self));
    }

    /// <summary>
    /// Adopts _Ptr; if _Ptr already sits in another holder, both then name the same database
    /// object, and releasing from one leaves the other still holding it.
    /// </summary>
    internal static unsafe std.fd* InitDatabaseHolder(std.fd* self, Welnetix.database* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.fd* InitDatabaseHolder(std.fd* self, std.fd* _Right) // result in self
    {
        // Chained transfers keep a single owner: moving A to B and then B to C leaves only C
        // non-zero.
        Welnetix.database* taken = (Welnetix.database*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.database* GetHeldDatabase(std.fd* self)
    {
        return (Welnetix.database*)(*((long*)self));
    }

    internal static unsafe std.fi* InitControllerHolder(std.fi* self, Welnetix.controller* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.fi* InitControllerHolder(std.fi* self, std.fi* _Right) // result in self
    {
        Welnetix.controller* taken = (Welnetix.controller*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    /// <summary>
    /// GetHeldController and PeekHeldController read the same word, so they return the same
    /// address; neither gives ownership away.
    /// </summary>
    internal static unsafe Welnetix.controller* GetHeldController(std.fi* self)
    {
        return (Welnetix.controller*)(*((long*)self));
    }

    /// <summary>
    /// A null _Ptr gives a std.fl holder whose Get and Peek readers return null and whose Release
    /// returns null and leaves the slot at zero.
    /// </summary>
    internal static unsafe std.fl* InitDatabaseNodesHolder(std.fl* self, Welnetix.databaseNodesType* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.fl* InitDatabaseNodesHolder(std.fl* self, std.fl* _Right) // result in self
    {
        Welnetix.databaseNodesType* taken = (Welnetix.databaseNodesType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.databaseNodesType* GetHeldDatabaseNodes(std.fl* self)
    {
        return (Welnetix.databaseNodesType*)(*((long*)self));
    }

    /// <summary>
    /// Adopts _Ptr; afterwards PeekHeldNode1, ReadHeldNode1 and GetHeldNode1 all return _Ptr until
    /// a transfer or release empties the holder.
    /// </summary>
    internal static unsafe std.fk* InitNode1Holder(std.fk* self, Welnetix.node1* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.fk* InitNode1Holder(std.fk* self, std.fk* _Right) // result in self
    {
        Welnetix.node1* taken = (Welnetix.node1*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.node1* GetHeldNode1(std.fk* self)
    {
        return (Welnetix.node1*)(*((long*)self));
    }

    /// <summary>
    /// Reusing a holder after ReleaseHeldIndexGroups loses nothing here, because release leaves the
    /// slot at zero before this overwrite.
    /// </summary>
    internal static unsafe std.fo* InitIndexGroupsHolder(std.fo* self, Welnetix.indexGroupsType* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.fo* InitIndexGroupsHolder(std.fo* self, std.fo* _Right) // result in self
    {
        Welnetix.indexGroupsType* taken = (Welnetix.indexGroupsType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.indexGroupsType* GetHeldIndexGroups(std.fo* self)
    {
        return (Welnetix.indexGroupsType*)(*((long*)self));
    }

    internal static unsafe std.fn* InitIndexGroupHolder(std.fn* self, Welnetix.indexGroup* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.fn* InitIndexGroupHolder(std.fn* self, std.fn* _Right) // result in self
    {
        // Example: self at 0x3000 holding 0 and _Right holding 0x4000 end with self holding 0x4000
        // and _Right holding 0; the return value is 0x3000, self's own address, not the moved
        // pointer.
        Welnetix.indexGroup* taken = (Welnetix.indexGroup*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.indexGroup* GetHeldIndexGroup(std.fn* self)
    {
        return (Welnetix.indexGroup*)(*((long*)self));
    }

    internal static unsafe std.fr* InitTablesHolder(std.fr* self, Welnetix.tablesType* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.fr* InitTablesHolder(std.fr* self, std.fr* _Right) // result in self
    {
        Welnetix.tablesType* taken = (Welnetix.tablesType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    /// <summary>
    /// Peek and Get on std.fr read the same word, so a pointer read here equals the one
    /// ReleaseHeldTables returns later, as long as nothing writes the slot in between.
    /// </summary>
    internal static unsafe Welnetix.tablesType* GetHeldTables(std.fr* self)
    {
        return (Welnetix.tablesType*)(*((long*)self));
    }

    internal static unsafe std.fq* InitTableHolder(std.fq* self, Welnetix.table* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.fq* InitTableHolder(std.fq* self, std.fq* _Right) // result in self
    {
        Welnetix.table* taken = (Welnetix.table*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.table* GetHeldTable(std.fq* self)
    {
        return (Welnetix.table*)(*((long*)self));
    }

    internal static unsafe std.fu* InitIndexGroupIndexesHolder(std.fu* self, Welnetix.indexGroupIndexes* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.fu* InitIndexGroupIndexesHolder(std.fu* self, std.fu* _Right) // result in self
    {
        Welnetix.indexGroupIndexes* taken = (Welnetix.indexGroupIndexes*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.indexGroupIndexes* GetHeldIndexGroupIndexes(std.fu* self)
    {
        return (Welnetix.indexGroupIndexes*)(*((long*)self));
    }

    internal static unsafe std.ft* InitIndexGroupIndexHolder(std.ft* self, Welnetix.indexGroupIndex* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.ft* InitIndexGroupIndexHolder(std.ft* self, std.ft* _Right) // result in self
    {
        // When _Right is empty all three steps still run: _Right is rewritten with 0 and self
        // becomes 0, dropping any earlier address in self.
        Welnetix.indexGroupIndex* taken = (Welnetix.indexGroupIndex*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.indexGroupIndex* GetHeldIndexGroupIndex(std.ft* self)
    {
        return (Welnetix.indexGroupIndex*)(*((long*)self));
    }

    internal static unsafe std.fx* InitPrejoinedTablesHolder(std.fx* self, Welnetix.prejoinedTables* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.fx* InitPrejoinedTablesHolder(std.fx* self, std.fx* _Right) // result in self
    {
        Welnetix.prejoinedTables* taken = (Welnetix.prejoinedTables*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.prejoinedTables* GetHeldPrejoinedTables(std.fx* self)
    {
        return (Welnetix.prejoinedTables*)(*((long*)self));
    }

    internal static unsafe std.fw* InitPrejoinedTableHolder(std.fw* self, Welnetix.prejoinedTable* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.fw* InitPrejoinedTableHolder(std.fw* self, std.fw* _Right) // result in self
    {
        Welnetix.prejoinedTable* taken = (Welnetix.prejoinedTable*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.prejoinedTable* GetHeldPrejoinedTable(std.fw* self)
    {
        return (Welnetix.prejoinedTable*)(*((long*)self));
    }

    internal static unsafe std.ga* InitTableNodesHolder(std.ga* self, Welnetix.tableNodesType* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.ga* InitTableNodesHolder(std.ga* self, std.ga* _Right) // result in self
    {
        Welnetix.tableNodesType* taken = (Welnetix.tableNodesType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.tableNodesType* GetHeldTableNodes(std.ga* self)
    {
        return (Welnetix.tableNodesType*)(*((long*)self));
    }

    /// <summary>
    /// std.fz has Get, Peek, Read and Release readers; of these, only ReleaseHeldNode2 changes the
    /// slot.
    /// </summary>
    internal static unsafe std.fz* InitNode2Holder(std.fz* self, Welnetix.node2* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.fz* InitNode2Holder(std.fz* self, std.fz* _Right) // result in self
    {
        Welnetix.node2* taken = (Welnetix.node2*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.node2* GetHeldNode2(std.fz* self)
    {
        return (Welnetix.node2*)(*((long*)self));
    }

    /// <summary>
    /// Reads the same slot as GetHeldNode2; neither call changes ownership.
    /// </summary>
    internal static unsafe Welnetix.node2* PeekHeldNode2(std.fz* self)
    {
        return (Welnetix.node2*)(*((long*)self));
    }

    internal static unsafe std.gd* InitIndexesHolder(std.gd* self, Welnetix.indexesType* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.gd* InitIndexesHolder(std.gd* self, std.gd* _Right) // result in self
    {
        // Both parameters are std.gd, so this overload moves a pointer only between holders of
        // that same type.
        Welnetix.indexesType* taken = (Welnetix.indexesType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.indexesType* GetHeldIndexes(std.gd* self)
    {
        return (Welnetix.indexesType*)(*((long*)self));
    }

    internal static unsafe std.gc* InitIndexHolder(std.gc* self, Welnetix.index* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.gc* InitIndexHolder(std.gc* self, std.gc* _Right) // result in self
    {
        // Example: moving from a std.gc that holds 0x9000 into an empty one leaves the source at 0
        // and the destination at 0x9000.
        Welnetix.index* taken = (Welnetix.index*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.index* GetHeldIndex(std.gc* self)
    {
        return (Welnetix.index*)(*((long*)self));
    }

    /// <summary>
    /// The result is self, so GetHeldConstraints can be applied to the return value directly to
    /// read _Ptr back.
    /// </summary>
    internal static unsafe std.gg* InitConstraintsHolder(std.gg* self, Welnetix.constraintsType* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.gg* InitConstraintsHolder(std.gg* self, std.gg* _Right) // result in self
    {
        Welnetix.constraintsType* taken = (Welnetix.constraintsType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.constraintsType* GetHeldConstraints(std.gg* self)
    {
        return (Welnetix.constraintsType*)(*((long*)self));
    }

    internal static unsafe std.gf* InitConstraintHolder(std.gf* self, Welnetix.constraint* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.gf* InitConstraintHolder(std.gf* self, std.gf* _Right) // result in self
    {
        Welnetix.constraint* taken = (Welnetix.constraint*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.constraint* GetHeldConstraint(std.gf* self)
    {
        return (Welnetix.constraint*)(*((long*)self));
    }

    /// <summary>
    /// _Ptr is stored with no check on its value; whatever address is passed is what
    /// GetHeldPartitions returns.
    /// </summary>
    internal static unsafe std.gj* InitPartitionsHolder(std.gj* self, Welnetix.partitionsType* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.gj* InitPartitionsHolder(std.gj* self, std.gj* _Right) // result in self
    {
        Welnetix.partitionsType* taken = (Welnetix.partitionsType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.partitionsType* GetHeldPartitions(std.gj* self)
    {
        return (Welnetix.partitionsType*)(*((long*)self));
    }

    internal static unsafe std.gi* InitPartitionHolder(std.gi* self, Welnetix.partition* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.gi* InitPartitionHolder(std.gi* self, std.gi* _Right) // result in self
    {
        Welnetix.partition* taken = (Welnetix.partition*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.partition* GetHeldPartition(std.gi* self)
    {
        return (Welnetix.partition*)(*((long*)self));
    }

    internal static unsafe std.gm* InitColumnsHolder(std.gm* self, Welnetix.columnsType* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.gm* InitColumnsHolder(std.gm* self, std.gm* _Right) // result in self
    {
        Welnetix.columnsType* taken = (Welnetix.columnsType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.columnsType* GetHeldColumns(std.gm* self)
    {
        return (Welnetix.columnsType*)(*((long*)self));
    }

    internal static unsafe std.gl* InitColumnHolder(std.gl* self, Welnetix.column* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.gl* InitColumnHolder(std.gl* self, std.gl* _Right) // result in self
    {
        Welnetix.column* taken = (Welnetix.column*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.column* GetHeldColumn(std.gl* self)
    {
        return (Welnetix.column*)(*((long*)self));
    }

    /// <summary>
    /// Holds the settings pointer until ReleaseHeldWelnetixSettings hands it out and zeroes this
    /// slot.
    /// </summary>
    internal static unsafe std.go* InitWelnetixSettingsHolder(std.go* self, Welnetix.welnetixSettings* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.go* InitWelnetixSettingsHolder(std.go* self, std.go* _Right) // result in self
    {
        Welnetix.welnetixSettings* taken = (Welnetix.welnetixSettings*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.welnetixSettings* GetHeldWelnetixSettings(std.go* self)
    {
        return (Welnetix.welnetixSettings*)(*((long*)self));
    }

    internal static unsafe std.gn* InitIndexOptionsHolder(std.gn* self, Welnetix.indexOptionsType* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.gn* InitIndexOptionsHolder(std.gn* self, std.gn* _Right) // result in self
    {
        Welnetix.indexOptionsType* taken = (Welnetix.indexOptionsType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.indexOptionsType* GetHeldIndexOptions(std.gn* self)
    {
        return (Welnetix.indexOptionsType*)(*((long*)self));
    }

    internal static unsafe std.gr* InitIndexComponentsHolder(std.gr* self, Welnetix.indexComponentsType* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.gr* InitIndexComponentsHolder(std.gr* self, std.gr* _Right) // result in self
    {
        Welnetix.indexComponentsType* taken = (Welnetix.indexComponentsType*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.indexComponentsType* GetHeldIndexComponents(std.gr* self)
    {
        return (Welnetix.indexComponentsType*)(*((long*)self));
    }

    internal static unsafe std.gq* InitIndexComponentHolder(std.gq* self, Welnetix.indexComponent* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.gq* InitIndexComponentHolder(std.gq* self, std.gq* _Right) // result in self
    {
        Welnetix.indexComponent* taken = (Welnetix.indexComponent*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.indexComponent* GetHeldIndexComponent(std.gq* self)
    {
        return (Welnetix.indexComponent*)(*((long*)self));
    }

    /// <summary>
    /// Adopts _Ptr into std.gu; PeekHeldConstraintColumns and GetHeldConstraintColumns then read it
    /// back without clearing it.
    /// </summary>
    internal static unsafe std.gu* InitConstraintColumnsHolder(std.gu* self, Welnetix.constraintColumns* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.gu* InitConstraintColumnsHolder(std.gu* self, std.gu* _Right) // result in self
    {
        Welnetix.constraintColumns* taken = (Welnetix.constraintColumns*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.constraintColumns* GetHeldConstraintColumns(std.gu* self)
    {
        return (Welnetix.constraintColumns*)(*((long*)self));
    }

    /// <summary>
    /// Adopts _Ptr into std.gt; the transfer overload below moves it on and leaves this holder
    /// empty.
    /// </summary>
    internal static unsafe std.gt* InitConstraintColumnHolder(std.gt* self, Welnetix.constraintColumn* _Ptr) // result in self
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    internal static unsafe std.gt* InitConstraintColumnHolder(std.gt* self, std.gt* _Right) // result in self
    {
        Welnetix.constraintColumn* taken = (Welnetix.constraintColumn*)(*((long*)_Right));
        *((long*)_Right) = 0l;
        *((long*)self) = (long)taken;

        return self;
    }

    internal static unsafe Welnetix.constraintColumn* GetHeldConstraintColumn(std.gt* self)
    {
        return (Welnetix.constraintColumn*)(*((long*)self));
    }

    internal static unsafe void FreeHeldLq(std.lq* self)
    {
        // delete receives whatever the first word holds, including zero for an empty holder; the
        // word itself is not changed here.
        delete((void*)(*((long*)self)));
    }

    /// <summary>
    /// Same rule as FreeHeldLq: the slot keeps the freed address, so this may run at most once per held
    /// object.
    /// </summary>
    internal static unsafe void FreeHeldLr(std.lr* self)
    {
        delete((void*)(*((long*)self)));
    }

    /// <summary>
    /// Returns self without reading or writing it.
    /// </summary>
    internal static unsafe std.ls* cwu(std.ls* self)
    {
        return self;
    }

    /// <summary>
    /// self and _Count are not used; the whole block at _Ptr goes to delete, so _Count has no
    /// effect on what is passed.
    /// </summary>
    internal static unsafe void FreeChars(std.ls* self, sbyte* _Ptr, ulong _Count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe sbyte* AllocateChars(std.ls* self, ulong _Count)
    {
        // block starts as null, so a _Count of 0 skips @new and returns null without calling ecp.
        void* block = null;
        if (_Count != 0ul)
        {
            // Example: a _Count of 24 calls @new(24), and that block is returned as sbyte*.
            block = @new(_Count);
            // On a null result from @new, ecp is called first; if control comes back, null is
            // returned, so callers see null both for a zero count and for a null block from @new.
            if (block == null)
            {
                ecp();
                return null;
            }
        }
        return (sbyte*)block;
    }

    /// <summary>
    /// Nothing is read from self; _Dest is returned exactly as passed in.
    /// </summary>
    internal static unsafe std.lu* cwy(std.lt* self, std.lu* _Dest)
    {
        return _Dest;
    }

    /// <summary>
    /// self is not read; _Dest comes back as passed, with nothing written into it.
    /// </summary>
    internal static unsafe std.lu* cwz(std.lu* self, std.lu* _Dest)
    {
        return _Dest;
    }

    /// <summary>
    /// Returns self unchanged.
    /// </summary>
    internal static unsafe std.ly* cxe(std.ly* self)
    {
        return self;
    }

    /// <summary>
    /// self is ignored and _Dest is returned untouched.
    /// </summary>
    internal static unsafe std.ma* cxg(std.lz* self, std.ma* _Dest)
    {
        return _Dest;
    }

    /// <summary>
    /// Release of the DOM document: self is left holding zero and the caller becomes its owner.
    /// </summary>
    internal static unsafe xercesc_3_1.DOMDocument* ReleaseHeldDomDocument(xsd.cxx.xml.dom.ir* self)
    {
        // The read must come before the zeroing: in the other order the method would return null
        // and the document address would be lost.
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (xercesc_3_1.DOMDocument*)taken;
    }

    /// <summary>
    /// Release: the caller gets the pointer and self is zeroed, so only the caller may free it.
    /// </summary>
    internal static unsafe xsd.cxx.tree._type.dom_info* ReleaseHeldDomInfo(std.er* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (xsd.cxx.tree._type.dom_info*)taken;
    }

    /// <summary>
    /// Release for std.it: its stored value comes back as std.iu* and the slot is zeroed, so the
    /// caller takes over the pointer.
    /// </summary>
    internal static unsafe std.iu* ReleaseHeldIu(std.it* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (std.iu*)taken;
    }

    /// <summary>
    /// Reads the first link of the node whose address self holds. SecondLinkOfStoredNode and ThirdLinkOfStoredNode read the slots 8 and 16
    /// bytes further on. The sums are done on the long value, so the offsets are in bytes: for a
    /// node at 0x1000, SecondLinkOfStoredNode yields 0x1008 and ThirdLinkOfStoredNode yields 0x1010.
    /// </summary>
    internal static unsafe std.mg** FirstLinkOfStoredNode(std.iv* self)
    {
        return (std.mg**)(*((long*)self));
    }

    internal static unsafe std.mg** ThirdLinkOfStoredNode(std.iv* self)
    {
        // No null check is made: an empty holder gives 0x10 here and 0x8 from
        // SecondLinkOfStoredNode rather than null, so callers must test the holder first.
        return (std.mg**)(*((long*)self) + 16L);
    }

    internal static unsafe std.mg** SecondLinkOfStoredNode(std.iv* self)
    {
        return (std.mg**)(*((long*)self) + 8L);
    }

    /// <summary>
    /// self is ignored; _Dest is returned as given.
    /// </summary>
    internal static unsafe xsd.cxx.tree._type.identity_comparator* cyg(std.mh* self, xsd.cxx.tree._type.identity_comparator* _Dest)
    {
        return _Dest;
    }

    /// <summary>
    /// Returns self unchanged.
    /// </summary>
    internal static unsafe std.me* cyh(std.me* self)
    {
        return self;
    }

    /// <summary>
    /// self is not read; _Dest comes back as passed.
    /// </summary>
    internal static unsafe std.mj* cyi(std.mi* self, std.mj* _Dest)
    {
        return _Dest;
    }

    /// <summary>
    /// self and _Count are ignored, and the node is freed whole.
    /// </summary>
    internal static unsafe void FreeLinkedNode(std.mj* self, std.mg* _Ptr, ulong _Count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// The node address is reused as the address of its first link slot, which is the same slot FirstLinkOfStoredNode
    /// reads.
    /// </summary>
    internal static unsafe std.mg** FirstLinkOfNode(std.mg* _Pnode)
    {
        // No offset is added, so a null node gives a null result.
        return (std.mg**)_Pnode;
    }

    /// <summary>
    /// _Plist is not stored; the position carries only the node address in its first word.
    /// </summary>
    internal static unsafe std.bw* InitNodePosition(std.bw* self, std.mg* _Pnode, std.mk* _Plist)
    {
        *((long*)self) = (long)_Pnode;
        return self;
    }

    internal static unsafe std.iw* GetConstNodePositionElement(std.bx* self)
    {
        // The element sits 32 bytes into the node, after the link slots at 0, 8 and 16. Example:
        // node 0x1000 gives 0x1020, and an empty position gives 0x20 rather than null.
        return (std.iw*)(*((long*)self) + 32L);
    }

    /// <summary>
    /// Advances in place through dey and returns the same object, so the caller sees the moved
    /// position. self is passed to dey as std.ml, so both types must keep the node address in their
    /// first 8 bytes.
    /// </summary>
    internal static unsafe std.bx* AdvanceConstNodePosition(std.bx* self)
    {
        dey((std.ml*)self);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstNodePositionsEqual(std.bx* self, std.bx* _Right)
    {
        // Equal only when both positions hold the same node address; no list is recorded, so
        // nothing else is compared.
        return *((long*)self) == *((long*)_Right);
    }

    /// <summary>
    /// Reads the node address from the first word, the layout AdvanceConstNodePosition relies on
    /// when it passes a std.bx as a std.ml.
    /// </summary>
    internal static unsafe std.mg* GetPositionNode(std.ml* self)
    {
        return (std.mg*)(*((long*)self));
    }

    /// <summary>
    /// The body is empty, so self, _First and _Last are neither read nor changed.
    /// </summary>
    internal static unsafe void cze(std.ix* self, xsd.cxx.tree.sequence_common.ptr* _First, xsd.cxx.tree.sequence_common.ptr* _Last)
    {
    }

    /// <summary>
    /// Returns self unchanged.
    /// </summary>
    internal static unsafe std.mm* czf(std.mm* self)
    {
        return self;
    }

    /// <summary>
    /// _Dest comes back as given; self is not used.
    /// </summary>
    internal static unsafe std.mo* czh(std.mn* self, std.mo* _Dest)
    {
        return _Dest;
    }

    /// <summary>
    /// Returns a fixed limit; self is never read, so the value is the same for every instance.
    /// </summary>
    internal static unsafe ulong SlotCountLimit(std.mo* self)
    {
        // The constant equals 2^61 − 1.
        return 2305843009213693951ul;
    }

    /// <summary>
    /// Only _Parg is kept, as the position's first word, and ConstSlotPositionsEqual compares
    /// exactly that word.
    /// </summary>
    internal static unsafe std.cf* InitConstSlotPosition(std.cf* self, xsd.cxx.tree.sequence_common.ptr* _Parg, std._Container_base0* _Pvector)
    {
        *((long*)self) = (long)_Parg;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstSlotPositionsEqual(std.cf* self, std.cf* _Right)
    {
        // Example: two positions built from the same _Parg but with different _Pvector values
        // compare equal, since _Pvector was never stored.
        return *((long*)self) == *((long*)_Right);
    }

    /// <summary>
    /// Same as InitConstSlotPosition: only the element address is stored and _Pvector is dropped.
    /// </summary>
    internal static unsafe std.iy* InitSlotPosition(std.iy* self, xsd.cxx.tree.sequence_common.ptr* _Parg, std._Container_base0* _Pvector)
    {
        *((long*)self) = (long)_Parg;
        return self;
    }

    /// <summary>
    /// The comparison comes entirely from dkm. self is never read, so the result does not depend on
    /// any state in the comparator object.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareKeys(std.mr* self, std.eb* _Left, std.eb* _Right)
    {
        // _Left and _Right reach dkm in the order given, and its answer is returned unchanged.
        return dkm(_Left, _Right);
    }

    /// <summary>
    /// Copies only the first word of self into _Dest. _Dest refers to the same place as self and takes no
    /// ownership.
    /// </summary>
    internal static unsafe std.mt* czs(std.lo* self, std.mt* _Dest)
    {
        *((long*)_Dest) = *((long*)self);
        return _Dest;
    }

    /// <summary>
    /// Whatever dfl returns for self and _Keyval, null included, becomes the first word of _Dest;
    /// this method itself writes nothing into self.
    /// </summary>
    internal static unsafe std.mt* PositionForKey(std.lo* self, std.mt* _Dest, std.eb* _Keyval)
    {
        *((long*)_Dest) = (long)dfl(self, _Keyval);
        return _Dest;
    }

    /// <summary>
    /// _Dest is returned as given; self is not read.
    /// </summary>
    internal static unsafe std.mr* czw(std.lq* self, std.mr* _Dest)
    {
        return _Dest;
    }

    /// <summary>
    /// Returns self unchanged.
    /// </summary>
    internal static unsafe std.ms* czx(std.ms* self)
    {
        return self;
    }

    internal static unsafe void FreeHeldMv(std.mv* self)
    {
        // As in FreeHeldLq, the stored address goes to delete and stays in the slot.
        delete((void*)(*((long*)self)));
    }

    /// <summary>
    /// Same read as GetHeldEnvironment; the holder keeps the pointer.
    /// </summary>
    internal static unsafe Welnetix.environmentType* PeekHeldEnvironment(std.lp* self)
    {
        return (Welnetix.environmentType*)(*((long*)self));
    }

    /// <summary>
    /// InitNameHolder takes ownership of _Ptr like InitEnvironmentHolder does: the earlier contents of self are overwritten and not
    /// freed.
    /// </summary>
    internal static unsafe std.jc* InitNameHolder(std.jc* self, Welnetix.nameType* _Ptr)
    {
        *((long*)self) = (long)_Ptr;
        return self;
    }

    /// <summary>
    /// Identical to GetHeldEnvironmentNodes; nothing is cleared.
    /// </summary>
    internal static unsafe Welnetix.environmentNodesType* PeekHeldEnvironmentNodes(std.fb* self)
    {
        return (Welnetix.environmentNodesType*)(*((long*)self));
    }

    /// <summary>
    /// Release: hands the held pointer to the caller and leaves the holder empty. The caller now
    /// owns the object and must free it. Any later free of this holder passes zero instead of this
    /// object's address. The other two-step readers below (ReleaseHeldDatabases, ReleaseHeldDatabase, ReleaseHeldController, ReleaseHeldTables, ReleaseHeldColumn, ReleaseHeldWelnetixSettings and the
    /// rest) follow the same rule.
    /// </summary>
    internal static unsafe Welnetix.environmentNodesType* ReleaseHeldEnvironmentNodes(std.fb* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.environmentNodesType*)taken;
    }

    /// <summary>
    /// Reads the std.fa slot in place; the pointer returned equals what ReleaseHeldNode would
    /// return next if nothing writes the slot in between.
    /// </summary>
    internal static unsafe Welnetix.node* PeekHeldNode(std.fa* self)
    {
        return (Welnetix.node*)(*((long*)self));
    }

    /// <summary>
    /// Same read as PeekHeldNode; the holder keeps ownership.
    /// </summary>
    internal static unsafe Welnetix.node* ReadHeldNode(std.fa* self)
    {
        return (Welnetix.node*)(*((long*)self));
    }

    /// <summary>
    /// Two calls in a row return the node address first and null second, since the first call
    /// leaves zero behind.
    /// </summary>
    internal static unsafe Welnetix.node* ReleaseHeldNode(std.fa* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.node*)taken;
    }

    internal static unsafe Welnetix.databasesType* PeekHeldDatabases(std.fe* self)
    {
        return (Welnetix.databasesType*)(*((long*)self));
    }

    /// <summary>
    /// On an empty holder this returns null and writes zero over zero, so the slot stays as it was.
    /// </summary>
    internal static unsafe Welnetix.databasesType* ReleaseHeldDatabases(std.fe* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.databasesType*)taken;
    }

    internal static unsafe Welnetix.database* PeekHeldDatabase(std.fd* self)
    {
        return (Welnetix.database*)(*((long*)self));
    }

    internal static unsafe Welnetix.database* ReadHeldDatabase(std.fd* self)
    {
        return (Welnetix.database*)(*((long*)self));
    }

    /// <summary>
    /// Afterwards PeekHeldDatabase, ReadHeldDatabase and GetHeldDatabase on the same holder all
    /// return null.
    /// </summary>
    internal static unsafe Welnetix.database* ReleaseHeldDatabase(std.fd* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.database*)taken;
    }

    internal static unsafe Welnetix.controller* PeekHeldController(std.fi* self)
    {
        return (Welnetix.controller*)(*((long*)self));
    }

    /// <summary>
    /// On a holder already moved out by the two-holder InitControllerHolder this returns null,
    /// since that transfer zeroed it.
    /// </summary>
    internal static unsafe Welnetix.controller* ReleaseHeldController(std.fi* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.controller*)taken;
    }

    internal static unsafe Welnetix.databaseNodesType* PeekHeldDatabaseNodes(std.fl* self)
    {
        return (Welnetix.databaseNodesType*)(*((long*)self));
    }

    /// <summary>
    /// Example: a holder holding 0x5000 returns 0x5000 here and then holds 0.
    /// </summary>
    internal static unsafe Welnetix.databaseNodesType* ReleaseHeldDatabaseNodes(std.fl* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.databaseNodesType*)taken;
    }

    internal static unsafe Welnetix.node1* PeekHeldNode1(std.fk* self)
    {
        return (Welnetix.node1*)(*((long*)self));
    }

    internal static unsafe Welnetix.node1* ReadHeldNode1(std.fk* self)
    {
        return (Welnetix.node1*)(*((long*)self));
    }

    /// <summary>
    /// A pointer moved in with the two-holder InitNode1Holder comes out here unchanged, and the
    /// holder it came from already reads null.
    /// </summary>
    internal static unsafe Welnetix.node1* ReleaseHeldNode1(std.fk* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.node1*)taken;
    }

    internal static unsafe Welnetix.indexGroupsType* PeekHeldIndexGroups(std.fo* self)
    {
        return (Welnetix.indexGroupsType*)(*((long*)self));
    }

    /// <summary>
    /// After this, a transfer out of this holder moves only zero, because the slot is cleared here.
    /// </summary>
    internal static unsafe Welnetix.indexGroupsType* ReleaseHeldIndexGroups(std.fo* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.indexGroupsType*)taken;
    }

    internal static unsafe Welnetix.indexGroup* PeekHeldIndexGroup(std.fn* self)
    {
        return (Welnetix.indexGroup*)(*((long*)self));
    }

    internal static unsafe Welnetix.indexGroup* ReadHeldIndexGroup(std.fn* self)
    {
        return (Welnetix.indexGroup*)(*((long*)self));
    }

    /// <summary>
    /// Returns what PeekHeldIndexGroup and ReadHeldIndexGroup would have returned just before, and
    /// leaves both returning null.
    /// </summary>
    internal static unsafe Welnetix.indexGroup* ReleaseHeldIndexGroup(std.fn* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.indexGroup*)taken;
    }

    internal static unsafe Welnetix.tablesType* PeekHeldTables(std.fr* self)
    {
        return (Welnetix.tablesType*)(*((long*)self));
    }

    /// <summary>
    /// Unlike PeekHeldTables, this writes self, so it does not fit places where the holder must
    /// keep the tables object.
    /// </summary>
    internal static unsafe Welnetix.tablesType* ReleaseHeldTables(std.fr* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.tablesType*)taken;
    }

    internal static unsafe Welnetix.table* PeekHeldTable(std.fq* self)
    {
        return (Welnetix.table*)(*((long*)self));
    }

    internal static unsafe Welnetix.table* ReadHeldTable(std.fq* self)
    {
        return (Welnetix.table*)(*((long*)self));
    }

    /// <summary>
    /// PeekHeldTable, ReadHeldTable and GetHeldTable leave the slot alone; this is the reader here
    /// that takes the table out.
    /// </summary>
    internal static unsafe Welnetix.table* ReleaseHeldTable(std.fq* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.table*)taken;
    }

    internal static unsafe Welnetix.indexGroupIndexes* PeekHeldIndexGroupIndexes(std.fu* self)
    {
        return (Welnetix.indexGroupIndexes*)(*((long*)self));
    }

    /// <summary>
    /// Example: with 0x6000 held this returns 0x6000; PeekHeldIndexGroupIndexes then returns null.
    /// </summary>
    internal static unsafe Welnetix.indexGroupIndexes* ReleaseHeldIndexGroupIndexes(std.fu* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.indexGroupIndexes*)taken;
    }

    internal static unsafe Welnetix.indexGroupIndex* PeekHeldIndexGroupIndex(std.ft* self)
    {
        return (Welnetix.indexGroupIndex*)(*((long*)self));
    }

    internal static unsafe Welnetix.indexGroupIndex* ReadHeldIndexGroupIndex(std.ft* self)
    {
        return (Welnetix.indexGroupIndex*)(*((long*)self));
    }

    /// <summary>
    /// A holder filled from a null _Ptr returns null here and stays at zero.
    /// </summary>
    internal static unsafe Welnetix.indexGroupIndex* ReleaseHeldIndexGroupIndex(std.ft* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.indexGroupIndex*)taken;
    }

    internal static unsafe Welnetix.prejoinedTables* PeekHeldPrejoinedTables(std.fx* self)
    {
        return (Welnetix.prejoinedTables*)(*((long*)self));
    }

    /// <summary>
    /// The returned pointer is no longer recorded in this std.fx holder, so the holder gives no
    /// later access to it.
    /// </summary>
    internal static unsafe Welnetix.prejoinedTables* ReleaseHeldPrejoinedTables(std.fx* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.prejoinedTables*)taken;
    }

    internal static unsafe Welnetix.prejoinedTable* PeekHeldPrejoinedTable(std.fw* self)
    {
        return (Welnetix.prejoinedTable*)(*((long*)self));
    }

    internal static unsafe Welnetix.prejoinedTable* ReadHeldPrejoinedTable(std.fw* self)
    {
        return (Welnetix.prejoinedTable*)(*((long*)self));
    }

    /// <summary>
    /// Same read-then-zero order, applied to the std.fw slot.
    /// </summary>
    internal static unsafe Welnetix.prejoinedTable* ReleaseHeldPrejoinedTable(std.fw* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.prejoinedTable*)taken;
    }

    internal static unsafe Welnetix.tableNodesType* PeekHeldTableNodes(std.ga* self)
    {
        return (Welnetix.tableNodesType*)(*((long*)self));
    }

    /// <summary>
    /// After this, GetHeldTableNodes and PeekHeldTableNodes on the same holder return null.
    /// </summary>
    internal static unsafe Welnetix.tableNodesType* ReleaseHeldTableNodes(std.ga* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.tableNodesType*)taken;
    }

    /// <summary>
    /// Same read of the std.fz slot as GetHeldNode2 and PeekHeldNode2; the holder keeps ownership.
    /// </summary>
    internal static unsafe Welnetix.node2* ReadHeldNode2(std.fz* self)
    {
        return (Welnetix.node2*)(*((long*)self));
    }

    /// <summary>
    /// The one std.fz reader that clears the slot; the other three return null after it.
    /// </summary>
    internal static unsafe Welnetix.node2* ReleaseHeldNode2(std.fz* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.node2*)taken;
    }

    internal static unsafe Welnetix.indexesType* PeekHeldIndexes(std.gd* self)
    {
        return (Welnetix.indexesType*)(*((long*)self));
    }

    /// <summary>
    /// Example: with 0x6000 held this returns 0x6000, and a second call returns null.
    /// </summary>
    internal static unsafe Welnetix.indexesType* ReleaseHeldIndexes(std.gd* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.indexesType*)taken;
    }

    internal static unsafe Welnetix.index* PeekHeldIndex(std.gc* self)
    {
        return (Welnetix.index*)(*((long*)self));
    }

    internal static unsafe Welnetix.index* ReadHeldIndex(std.gc* self)
    {
        return (Welnetix.index*)(*((long*)self));
    }

    /// <summary>
    /// Only the std.gc slot is cleared; the index object itself is not touched here.
    /// </summary>
    internal static unsafe Welnetix.index* ReleaseHeldIndex(std.gc* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.index*)taken;
    }

    internal static unsafe Welnetix.constraintsType* PeekHeldConstraints(std.gg* self)
    {
        return (Welnetix.constraintsType*)(*((long*)self));
    }

    /// <summary>
    /// To put the object back, pass the result to the raw InitConstraintsHolder on an empty std.gg.
    /// </summary>
    internal static unsafe Welnetix.constraintsType* ReleaseHeldConstraints(std.gg* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.constraintsType*)taken;
    }

    internal static unsafe Welnetix.constraint* PeekHeldConstraint(std.gf* self)
    {
        return (Welnetix.constraint*)(*((long*)self));
    }

    internal static unsafe Welnetix.constraint* ReadHeldConstraint(std.gf* self)
    {
        return (Welnetix.constraint*)(*((long*)self));
    }

    /// <summary>
    /// ReadHeldConstraint and PeekHeldConstraint read the same word without this clearing step.
    /// </summary>
    internal static unsafe Welnetix.constraint* ReleaseHeldConstraint(std.gf* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.constraint*)taken;
    }

    internal static unsafe Welnetix.partitionsType* PeekHeldPartitions(std.gj* self)
    {
        return (Welnetix.partitionsType*)(*((long*)self));
    }

    /// <summary>
    /// The zero is written through a long, so all 8 bytes of the slot become 0.
    /// </summary>
    internal static unsafe Welnetix.partitionsType* ReleaseHeldPartitions(std.gj* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.partitionsType*)taken;
    }

    internal static unsafe Welnetix.partition* PeekHeldPartition(std.gi* self)
    {
        return (Welnetix.partition*)(*((long*)self));
    }

    internal static unsafe Welnetix.partition* ReadHeldPartition(std.gi* self)
    {
        return (Welnetix.partition*)(*((long*)self));
    }

    /// <summary>
    /// On a holder set from a null _Ptr, or already released, this returns null.
    /// </summary>
    internal static unsafe Welnetix.partition* ReleaseHeldPartition(std.gi* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.partition*)taken;
    }

    internal static unsafe Welnetix.columnsType* PeekHeldColumns(std.gm* self)
    {
        return (Welnetix.columnsType*)(*((long*)self));
    }

    /// <summary>
    /// A Peek before this call and this call give the same address as long as no transfer or raw
    /// init touches the holder in between.
    /// </summary>
    internal static unsafe Welnetix.columnsType* ReleaseHeldColumns(std.gm* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.columnsType*)taken;
    }

    internal static unsafe Welnetix.column* PeekHeldColumn(std.gl* self)
    {
        return (Welnetix.column*)(*((long*)self));
    }

    internal static unsafe Welnetix.column* ReadHeldColumn(std.gl* self)
    {
        return (Welnetix.column*)(*((long*)self));
    }

    /// <summary>
    /// Afterwards, a transfer from this holder with the two-holder InitColumnHolder moves only
    /// zero.
    /// </summary>
    internal static unsafe Welnetix.column* ReleaseHeldColumn(std.gl* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.column*)taken;
    }

    internal static unsafe Welnetix.welnetixSettings* PeekHeldWelnetixSettings(std.go* self)
    {
        return (Welnetix.welnetixSettings*)(*((long*)self));
    }

    /// <summary>
    /// Moves the settings pointer out; GetHeldWelnetixSettings on the same holder then returns
    /// null.
    /// </summary>
    internal static unsafe Welnetix.welnetixSettings* ReleaseHeldWelnetixSettings(std.go* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.welnetixSettings*)taken;
    }

    internal static unsafe Welnetix.indexOptionsType* PeekHeldIndexOptions(std.gn* self)
    {
        return (Welnetix.indexOptionsType*)(*((long*)self));
    }

    /// <summary>
    /// Returns the pointer stored by InitIndexOptionsHolder or moved in by its transfer overload,
    /// and empties the holder.
    /// </summary>
    internal static unsafe Welnetix.indexOptionsType* ReleaseHeldIndexOptions(std.gn* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.indexOptionsType*)taken;
    }

    internal static unsafe Welnetix.indexComponentsType* PeekHeldIndexComponents(std.gr* self)
    {
        return (Welnetix.indexComponentsType*)(*((long*)self));
    }

    /// <summary>
    /// Example: PeekHeldIndexComponents returns 0x7000, this call then returns 0x7000, and a later
    /// Peek returns null.
    /// </summary>
    internal static unsafe Welnetix.indexComponentsType* ReleaseHeldIndexComponents(std.gr* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.indexComponentsType*)taken;
    }

    internal static unsafe Welnetix.indexComponent* PeekHeldIndexComponent(std.gq* self)
    {
        return (Welnetix.indexComponent*)(*((long*)self));
    }

    internal static unsafe Welnetix.indexComponent* ReadHeldIndexComponent(std.gq* self)
    {
        return (Welnetix.indexComponent*)(*((long*)self));
    }

    /// <summary>
    /// The index component pointer leaves the std.gq holder; PeekHeldIndexComponent,
    /// ReadHeldIndexComponent and GetHeldIndexComponent return null afterwards.
    /// </summary>
    internal static unsafe Welnetix.indexComponent* ReleaseHeldIndexComponent(std.gq* self)
    {
        long taken = *((long*)self);
        *((long*)self) = 0l;
        return (Welnetix.indexComponent*)taken;
    }

    /// <summary>
    /// Reads std.gu without clearing it, so the holder keeps the constraint columns pointer.
    /// </summary>
    internal static unsafe Welnetix.constraintColumns* PeekHeldConstraintColumns(std.gu* self)
    {
        return (Welnetix.constraintColumns*)(*((long*)self));
    }
}

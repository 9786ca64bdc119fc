using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using System.Text;

namespace Welnetix.Metadata {
    /// <summary>
    /// Defines an index group for an Welnetix database.
    /// </summary>
    public partial class OdxIndexGroup {

        /// <summary>
        /// The owner database of the index group.
        /// </summary>
        public OdxDatabase Database;

        /// <summary>
        /// The index group number.
        /// </summary>
        public uint Number;

        /// <summary>
        /// The index group name.
        /// </summary>
        public string Name;

        /// <summary>
        /// The optional owner table of the index group.
        /// </summary>
        public OdxTable OwnerTable;

        /// <summary>
        /// True if all indexes are from the owner table, false otherwise.
        /// </summary>
        public bool SingleTable;

        /// <summary>
        /// The indexes of the index group.
        /// </summary>
        public OdxIndexGroupIndex[] Indexes;

        /// <summary>
        /// Owner table name kept apart from OwnerTable so the reference can be resolved later by
        /// UpdateReferences, including after a clone into another database.
        /// </summary>
        private string m_ownerTableName;

        /// <summary>
        /// Comma-separated index names, each prefixed with its table name when the group is not
        /// single-table, e.g. "T1.A,T2.B"; an empty Indexes array gives an empty string.
        /// </summary>
        public string IndexNames {
            get {
                StringBuilder sb = new StringBuilder();
                foreach (OdxIndexGroupIndex idxGroupIndex in Indexes) {
                    if (!SingleTable)
                        sb.Append(string.Format("{0}.", idxGroupIndex.Index.Table.Name));
                    sb.Append(idxGroupIndex.Index.Name);
                    sb.Append(",");
                }
                // Drops the trailing comma; the guard keeps an empty group from shortening an
                // empty builder.
                if(sb.Length > 0)
                    sb.Length--;
                return sb.ToString();
            }
        }

        public override string ToString() {
            return Name;
        }

        /// <summary>
        /// Add index to index group.
        /// </summary>
        /// <returns>Index group index object.</returns>
        public OdxIndexGroupIndex AddIndex() {
            // The array is copied into a new one rather than resized in place, so any caller
            // holding the old Indexes array does not see the addition.
            OdxIndexGroupIndex odxIndexGroupIndex = new OdxIndexGroupIndex(this);
            int len = Indexes.Length;
            // lengthen the index group indexes array
            OdxIndexGroupIndex[] list = new OdxIndexGroupIndex[len + 1];
            for (int i = 0; i < Indexes.Length; ++i)
                list[i] = Indexes[i];
            list[list.Length-1] = odxIndexGroupIndex;
            Indexes = list;
            return odxIndexGroupIndex;
        }

        /// <summary>
        /// Delete index from index group.
        /// </summary>
        /// <param name="index">Index to delete.</param>
        public void DeleteIndex(OdxIndex index) {
            // create a list of index group indexes for the new Idxgrp.Indexes
            List<OdxIndexGroupIndex> list = new List<OdxIndexGroupIndex>();
            foreach (OdxIndexGroupIndex odxIndexGroupIndex in Indexes) {
                // Matches by reference; every entry pointing at this index is removed, and
                // duplicates go too.
                if (odxIndexGroupIndex.Index != index) {
                    list.Add(odxIndexGroupIndex);
                }
            }

            // assign the Idxgrp.Indexes only if the index group was changed
            if (list.Count != Indexes.Length) {
                Indexes = list.ToArray();
            }

            // IndexGroup on the index is cleared even when the group held no entry for it.
            index.IndexGroup = null;
        }

        /// <summary>
        /// Delete index group index from index group.
        /// </summary>
        /// <param name="index">Index group index to delete.</param>
        public void DeleteIndex(OdxIndexGroupIndex index) {
            // create a list of index group indexes for the new Idxgrp.Indexes
            List<OdxIndexGroupIndex> list = new List<OdxIndexGroupIndex>();
            foreach (OdxIndexGroupIndex odxIndexGroupIndex in Indexes) {
                if (odxIndexGroupIndex != index) {
                    list.Add(odxIndexGroupIndex);
                }
            }

            // assign the Idxgrp.Indexes only if the index group was changed
            if (list.Count != Indexes.Length) {
                Indexes = list.ToArray();
            }

            // Clears the group link on the underlying index of the removed entry, even if that
            // entry was not found in this group.
            index.Index.IndexGroup = null;
        }
        /// <summary>
        /// Internal. Used by Module1 only.
        /// </summary>
        /// <param name="odxTable"></param>
        internal OdxIndexGroup(OdxTable odxTable) {
            Database = odxTable.Database;
            Name = OdxTable.UniqueName("IG", Database.IndexGroups);
            OwnerTable = odxTable;
            m_ownerTableName = odxTable.Name;
            SingleTable = true;
            Indexes = new OdxIndexGroupIndex[0];
        }
        /// <summary>
        /// Internal. Used by concstructors only.
        /// </summary>
        internal OdxIndexGroup(OdxDatabase db, System.Xml.XmlElement idxGroup) {
            Database = db;
            // Database must be set before UpdateData, which may rely on it.
            UpdateData(false, idxGroup);
        }

        /// <summary>
        /// Internal. Used by Module1 only.
        /// </summary>
        internal OdxIndexGroup() {
        }

        /// <summary>
        /// Internal. Create DDL statement for index group. Used in Database.CreateDDL.
        /// </summary>
        internal void CreateDDL(StringBuilder sb, [MarshalAs(UnmanagedType.U1)] bool showOwnerTable) {
            // Shared body for both the nested form and the standalone "create" form; the owner
            // table prefix is written only when showOwnerTable is set and an owner exists.
            sb.Append("index group ");
            if (showOwnerTable) {
                OdxTable ownerTable = OwnerTable;
                if (ownerTable != null)
                    sb.Append(string.Format("(\"{0}\".\"{1}\")\"{2}\".\"{3}\" (", ownerTable.Database.Name, OwnerTable.Name, Database.Name, Name));
                else
                    sb.Append(string.Format("\"{0}\" (", Name));
            }
            else
                sb.Append(string.Format("\"{0}\" (", Name));
            foreach (OdxIndexGroupIndex idxgrpidx in Indexes) {
                OdxTable ownerTable = OwnerTable;
                // Indexes of the owner table are written by bare name; any other index is
                // qualified by its table, so mixed groups stay unambiguous.
                if (ownerTable != null && idxgrpidx.Index.Table.Name.Equals(ownerTable.Name))
                    sb.Append(string.Format("\"{0}\", ", idxgrpidx.Index.Name));
                else {
                    OdxIndex idx = idxgrpidx.Index;
                    sb.Append(string.Format("\"{0}\".\"{1}\", ", idx.Table.Name, idx.Name));
                }
            }
            // Removes the trailing ", " of the last entry; an empty Indexes array has none to
            // remove, so the opening " (" is kept.
            if (Indexes.Length > 0)
                sb.Length -= 2;
            sb.Append(") ");
        }
        /// <summary>
        /// Internal. Used by OdxDatabase.CreateDDL(list) only.
        /// </summary>
        internal void CreateDDL(string fileName, StringBuilder sb) {
            // Produces a full statement, e.g. create index group ("Db"."T")"Db"."G" ("A",
            // "T2"."B") in "file";
            sb.Append("create ");
            CreateDDL(sb, true);
            sb.Append(string.Format("in \"{0}\";\n", fileName));
        }
        /// <summary>
        /// Internal. Update references to owner table.
        /// </summary>
        internal void UpdateReferences() {
            // find the owner table to use when creating DDL statement if the name is set
            if (string.IsNullOrEmpty(m_ownerTableName))
                OwnerTable = null;
            else {
                // A name that is set but not found leaves OwnerTable null and then throws, so
                // callers see the failure rather than a silently ownerless group.
                OdxTable tbl = Database.FindTable(m_ownerTableName);
                OwnerTable = tbl;
                if (tbl == null)
                    throw new Exception(string.Format("Unknown owner table name {0}", m_ownerTableName));
            }
            // fix the references to indexes of each index group index
            foreach (OdxIndexGroupIndex idxgrpidx in Indexes)
                idxgrpidx.UpdateReferences();
        }

        /// <summary>
        /// Copies into target owned by db; references to tables and indexes are left to be resolved
        /// against db afterwards, so the clone never points back into the source database.
        /// </summary>
        internal void Clone(OdxDatabase db, OdxIndexGroup target) {

            target.Database = db;
            target.Number = this.Number;
            target.Name = this.Name;
            // Set to null so no reference into the source database survives.
            target.OwnerTable = null;   // will be fixed in UpdateReferences
            target.SingleTable = this.SingleTable;
            target.m_ownerTableName = this.m_ownerTableName;
            target.Indexes = new OdxIndexGroupIndex[this.Indexes.Length];
            for (int i = 0; i < Indexes.Length; ++i) {
                OdxIndexGroupIndex idxGrpIdx = new OdxIndexGroupIndex();
                target.Indexes[i] = idxGrpIdx;
                // Each entry is cloned into a fresh object, so the two groups share no
                // OdxIndexGroupIndex instances.
                this.Indexes[i].Clone(target, idxGrpIdx);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Welnetix.Metadata
{
	/// <summary>
	/// Represents a table of an Welnetix database: its columns, constraints, indexes, index
	/// groups, prejoined tables and one node per database node.
	/// </summary>
	public partial class OdxTable
	{
		/// <summary>
		/// The name a table has until the user names it.
		/// </summary>
		public const string NEW_TABLE = "NEW_TABLE";

		/// <summary>
		/// The maximum size of a table name in Welnetix.
		/// </summary>
		public static int MAXSIZE_NAME = 32;

		public OdxDatabase Database;
		public uint Number;
		public string Name;
		public OdxTableType Type;
		public OdxDomainType WelnetixTableType;
		/// <summary>
		/// The select statement of a table defined as a view of others.
		/// </summary>
		public string As;
		public ulong Cardinality;
		public int RecordLength;
		/// <summary>
		/// The number of columns the sample data of a flat-file table shows.
		/// </summary>
		public int ColumnCount;
		public OdxTableNode[] Nodes;
		public OdxColumn[] Columns;
		public OdxConstraint[] Constraints;
		public OdxIndex[] Indexes;
		/// <summary>
		/// Single-table index groups of this table. Set by SetupIndexGroups.
		/// </summary>
		public OdxIndexGroup[] IndexGroups;
		public OdxPrejoinedTable[] PrejoinedTables;

		public OdxTable(OdxDatabase db)
		{
			Database = db;
			Name = NEW_TABLE;
			Type = OdxTableType.TABLE;
			As = string.Empty;
			Columns = new OdxColumn[0];
			Constraints = new OdxConstraint[0];
			Indexes = new OdxIndex[0];
			IndexGroups = new OdxIndexGroup[0];
			PrejoinedTables = new OdxPrejoinedTable[0];
			Nodes = new OdxTableNode[db.Nodes.Length];
			for (int i = 0; i < Nodes.Length; i++)
				Nodes[i] = new OdxTableNode(this, db.Nodes[i].Node);
		}

		internal OdxTable()
		{
		}

		internal OdxTable(OdxDatabase db, XmlElement e)
		{
			Database = db;
			UpdateData(false, e);
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// The tables this table's foreign constraints refer to, each once.
		/// </summary>
		public OdxTable[] ParentTables
		{
			get
			{
				List<OdxTable> list = new List<OdxTable>();
				foreach (OdxConstraint c in Constraints)
				{
					OdxConstraint r = c.ReferenceConstraint;
					if (c.Type == OdxConstraintType.FOREIGN && r != null && r.Table != this && !list.Contains(r.Table))
						list.Add(r.Table);
				}
				return list.ToArray();
			}
		}

		public bool HasParentTables
		{
			get { return ParentTables.Length != 0; }
		}

		/// <summary>
		/// True when a foreign constraint of another table refers to this table.
		/// </summary>
		public bool isReferenced
		{
			get
			{
				foreach (OdxConstraint c in Constraints)
					if (c.ForeignReferences != null)
						foreach (OdxConstraint f in c.ForeignReferences)
							if (f.Table != this)
								return true;
				return false;
			}
		}

		/// <summary>
		/// The indexing strategy as text: the index types in use, e.g. "Word, Key", or "None".
		/// </summary>
		public string IndexTypes
		{
			get
			{
				List<string> types = new List<string>();
				foreach (OdxIndex idx in Indexes)
					if (!types.Contains(idx.Type.ToString()))
						types.Add(idx.Type.ToString());
				return types.Count == 0 ? "None" : string.Join(", ", types.ToArray());
			}
		}

		public OdxColumn FindColumn(string name)
		{
			return Array.Find(Columns, c => c.Name.Equals(name));
		}

		public OdxConstraint FindConstraint(string name)
		{
			return Array.Find(Constraints, c => c.Name.Equals(name));
		}

		public OdxIndex FindIndex(string name)
		{
			return Array.Find(Indexes, i => i.Name.Equals(name));
		}

		public OdxPrejoinedTable FindPrejoinedTable(string tableName)
		{
			return Array.Find(PrejoinedTables, p => p.Name.Equals(tableName));
		}

		/// <summary>
		/// The first column name that two columns share, or null.
		/// </summary>
		public string GetDuplicateColumnName()
		{
			for (int i = 0; i < Columns.Length; i++)
				for (int j = i + 1; j < Columns.Length; j++)
					if (Columns[i].Name.Equals(Columns[j].Name, StringComparison.OrdinalIgnoreCase))
						return Columns[i].Name;
			return null;
		}

		public OdxColumn AddColumn()
		{
			OdxColumn col = new OdxColumn(this);
			AddColumns(new OdxColumn[] { col });
			return col;
		}

		public void AddColumns(OdxColumn[] columns)
		{
			List<OdxColumn> list = new List<OdxColumn>(Columns);
			list.AddRange(columns);
			Columns = list.ToArray();
			UpdateColumnOffsets();
		}

		/// <summary>
		/// Deletes a column with its own index; callers run CheckReferences first.
		/// </summary>
		public void DeleteColumn(OdxColumn column)
		{
			if (column.Index != null)
				DeleteIndex(column.Index);
			Columns = Array.FindAll(Columns, c => c != column);
			UpdateColumnOffsets();
		}

		/// <summary>
		/// Removes all columns, constraints, indexes and index groups.
		/// </summary>
		public void DeleteAll()
		{
			DeleteAllIndexes();
			Constraints = new OdxConstraint[0];
			PrejoinedTables = new OdxPrejoinedTable[0];
			Columns = new OdxColumn[0];
			UpdateColumnOffsets();
		}

		/// <summary>
		/// Numbers the columns from 1 and lays them out one after another in the row.
		/// </summary>
		public void UpdateColumnOffsets()
		{
			int offset = 0;
			for (int i = 0; i < Columns.Length; i++)
			{
				Columns[i].Number = (uint)i + 1;
				Columns[i].Offset = offset;
				if (Columns[i].Datatype != null)
					offset += Columns[i].Datatype.Length;
			}
			RecordLength = offset;
		}

		/// <summary>
		/// A new constraint on the first column: the primary key if the table has none, else a
		/// unique key. Its name is unique in the database, as foreign references are found by name.
		/// </summary>
		public OdxConstraint AddConstraint()
		{
			bool hasPrimary = Array.Exists(Constraints, c => c.Type == OdxConstraintType.PRIMARY);
			List<OdxConstraint> all = new List<OdxConstraint>(Constraints);
			foreach (OdxTable tbl in Database.Tables)
				all.AddRange(tbl.Constraints);
			OdxConstraint constr = new OdxConstraint(this, hasPrimary ? OdxConstraintType.UNIQUE : OdxConstraintType.PRIMARY,
				UniqueName("C", all.ToArray()));
			constr.AddColumn();
			List<OdxConstraint> list = new List<OdxConstraint>(Constraints);
			list.Add(constr);
			Constraints = list.ToArray();
			return constr;
		}

		/// <summary>
		/// Deletes a constraint; callers run CheckReferences first.
		/// </summary>
		public void DeleteConstraint(OdxConstraint constr)
		{
			constr.DeleteReferenceConstraint();
			if (constr.PrejoinedTable != null)
				DeletePrejoinedTable(constr.PrejoinedTable.Name);
			Constraints = Array.FindAll(Constraints, c => c != constr);
		}

		/// <summary>
		/// Adds an index of the given type on the column, with the column as its one component.
		/// </summary>
		public OdxIndex AddIndex(OdxColumn column, OdxIndexType type)
		{
			OdxIndex idx = new OdxIndex(this, column, type);
			idx.Name = column == null ? UniqueName("I", Indexes) : column.Name;
			List<OdxIndex> list = new List<OdxIndex>(Indexes);
			list.Add(idx);
			Indexes = list.ToArray();
			if (column != null)
				column.AddIndex(idx);
			return idx;
		}

		/// <summary>
		/// Adds an index of the given type on the first column.
		/// </summary>
		public OdxIndex AddIndex(OdxIndexType type)
		{
			OdxIndex idx = AddIndex(Columns.Length == 0 ? null : Columns[0], type);
			idx.Name = UniqueName("I", Indexes);
			return idx;
		}

		/// <summary>
		/// Gives every column without its own index one: Word for text columns, Key for the rest.
		/// </summary>
		public void AddColumnIndexes()
		{
			foreach (OdxColumn col in Columns)
			{
				if (!col.hasSimpleIndex)
					col.ChangeIndexType(col.Datatype.Dataclass == OdxColumnDataclass.CHARACTER ? OdxIndexType.Word : OdxIndexType.Key);
			}
		}

		public void DeleteIndex(OdxIndex index)
		{
			if (index.IndexGroup != null)
				index.IndexGroup.DeleteIndex(index);
			foreach (OdxColumn col in Columns)
				col.DeleteIndex(index);
			Indexes = Array.FindAll(Indexes, i => i != index);
		}

		public void DeleteAllIndexes()
		{
			foreach (OdxIndexGroup grp in IndexGroups)
				Database.DeleteIndexGroup(grp);
			IndexGroups = new OdxIndexGroup[0];
			foreach (OdxIndex idx in Indexes)
				DeleteIndex(idx);
		}

		public OdxIndexGroup AddIndexGroup()
		{
			OdxIndexGroup grp = new OdxIndexGroup(this);
			Database.AddIndexGroup(grp);
			List<OdxIndexGroup> list = new List<OdxIndexGroup>(IndexGroups);
			list.Add(grp);
			IndexGroups = list.ToArray();
			return grp;
		}

		public void DeleteIndexGroup(OdxIndexGroup group)
		{
			foreach (OdxIndexGroupIndex i in group.Indexes)
				if (i.Index != null)
					i.Index.IndexGroup = null;
			Database.DeleteIndexGroup(group);
			IndexGroups = Array.FindAll(IndexGroups, g => g != group);
		}

		public OdxPrejoinedTable AddPrejoinedTable(string tableName)
		{
			OdxPrejoinedTable prejoin = new OdxPrejoinedTable(this, tableName, true);
			List<OdxPrejoinedTable> list = new List<OdxPrejoinedTable>(PrejoinedTables);
			list.Add(prejoin);
			PrejoinedTables = list.ToArray();
			return prejoin;
		}

		public void DeletePrejoinedTable(string tableName)
		{
			PrejoinedTables = Array.FindAll(PrejoinedTables, p => !p.Name.Equals(tableName));
		}

		/// <summary>
		/// Adds a table node with no environment node, e.g. for another partition.
		/// </summary>
		public OdxTableNode AddNode()
		{
			OdxTableNode node = new OdxTableNode(this, (OdxEnvironmentNode)null);
			List<OdxTableNode> list = new List<OdxTableNode>(Nodes);
			list.Add(node);
			Nodes = list.ToArray();
			return node;
		}

		/// <summary>
		/// Copies the columns, constraints and indexes of another table into this one.
		/// </summary>
		public void CopyCCI(OdxTable source)
		{
			OdxTable copy = new OdxTable();
			source.Clone(Database, copy);
			Columns = copy.Columns;
			Constraints = copy.Constraints;
			Indexes = copy.Indexes;
			PrejoinedTables = copy.PrejoinedTables;
			foreach (OdxColumn c in Columns) c.Table = this;
			foreach (OdxConstraint c in Constraints) c.Table = this;
			foreach (OdxIndex i in Indexes) i.Table = this;
			foreach (OdxPrejoinedTable p in PrejoinedTables) p.Table = this;
			UpdateReferences();
			SetupForeignReferences();
			foreach (OdxConstraint c in Constraints)
				if (c.ReferenceConstraint != null)
					c.ReferenceConstraint.AddForeignReference(c);
			UpdateColumnOffsets();
		}

		/// <summary>
		/// Resolves names read from the XML or kept by a clone: constraints, then indexes, then
		/// the columns' index links.
		/// </summary>
		internal void UpdateReferences()
		{
			foreach (OdxPrejoinedTable p in PrejoinedTables)
				p.Constraint = null;
			foreach (OdxConstraint c in Constraints)
				c.UpdateReferences();
			foreach (OdxIndex i in Indexes)
				i.UpdateReferences();
			foreach (OdxColumn c in Columns)
				c.UpdateReferences();
		}

		internal void SetupIndexGroups()
		{
			IndexGroups = Array.FindAll(Database.IndexGroups, g => g.SingleTable &&
				(g.OwnerTable == this || (g.OwnerTable == null && g.Indexes.Length != 0 && g.Indexes[0].Index.Table == this)));
		}

		internal void SetupForeignReferences()
		{
			foreach (OdxConstraint c in Constraints)
				c.SetupForeignReferences();
		}

		/// <summary>
		/// Drops references to tables no longer in the database.
		/// </summary>
		internal void FixReferences()
		{
			foreach (OdxConstraint c in Constraints)
			{
				if (c.ReferenceConstraint != null && Database.FindTable(c.ReferenceConstraint.Table.Name) == null)
					c.ReferenceConstraint = null;
				c.FixForeignReferences();
			}
		}

		/// <summary>
		/// Removes what other objects hold of this table, before it is deleted: its foreign
		/// references, its index groups, and its indexes in other tables' groups.
		/// </summary>
		internal void DeleteReferences()
		{
			foreach (OdxConstraint c in Constraints)
				c.DeleteReferenceConstraint();
			foreach (OdxIndexGroup grp in IndexGroups)
				Database.DeleteIndexGroup(grp);
			foreach (OdxIndex idx in Indexes)
				if (idx.IndexGroup != null)
					idx.IndexGroup.DeleteIndex(idx);
		}

		internal void DeleteNode(OdxEnvironmentNode envNode)
		{
			if (Nodes.Length == 1)
				Nodes[0].Node = null;
			else
				Nodes = Array.FindAll(Nodes, n => n.Node == null || !n.Node.Name.Equals(envNode.Name));
			foreach (OdxIndex idx in Indexes)
				idx.DeleteNode(envNode);
			foreach (OdxColumn col in Columns)
				col.DeleteNode(envNode);
		}

		/// <summary>
		/// create table "Db"."T" (columns, constraints, indexes, index groups) nodes as "…" in
		/// "file"; Indexes written inline with their column are not repeated.
		/// </summary>
		internal void CreateDDL(string fileName, StringBuilder sb)
		{
			sb.Append(string.Format("create table \"{0}\".\"{1}\" (", Database.Name, Name));
			foreach (OdxColumn col in Columns)
				col.CreateDDL(sb);
			foreach (OdxConstraint constr in Constraints)
				constr.CreateDDL(sb);
			foreach (OdxIndex idx in Indexes)
			{
				OdxColumn col = idx.Column;
				if (col == null || col.Index != idx || idx.Type == OdxIndexType.CUSTOM || !idx.Name.Equals(col.Name))
					idx.CreateDDL(sb);
			}
			foreach (OdxIndexGroup grp in IndexGroups)
			{
				grp.CreateDDL(sb, false);
				sb.Length -= 1;
				sb.Append(", ");
			}
			if (sb[sb.Length - 2] == ',')
				sb.Length -= 2;
			sb.Append(") ");
			if (Type != OdxTableType.TABLE)
				sb.Append(string.Format("type {0} ", Type));
			foreach (OdxTableNode node in Nodes)
				node.CreateDDL(sb);
			if (!string.IsNullOrEmpty(As))
				sb.Append(string.Format("as {0} ", As));
			sb.Append(string.Format("in \"{0}\";\n", fileName));
		}

		/// <summary>
		/// The statement that creates this table in fileName.
		/// </summary>
		public string[] CreateDDL(string fileName)
		{
			StringBuilder sb = new StringBuilder();
			CreateDDL(fileName, sb);
			return new string[] { sb.ToString() };
		}

		internal void UpdateData(bool update, XmlElement e)
		{
			Number = OdxXml.UInt(e.GetAttribute("number"));
			Type = OdxXml.Enum(e.GetAttribute("type"), OdxTableType.TABLE);
			WelnetixTableType = OdxXml.Enum(e.GetAttribute("welnetixTableType"), OdxDomainType.NONE);
			RecordLength = (int)OdxXml.UInt(e.GetAttribute("recordLength"));
			Name = OdxXml.Text(e, "name");
			As = OdxXml.Text(e, "as");
			Cardinality = OdxXml.ULong(OdxXml.Text(OdxXml.Child(e, "statistics"), "cardinality"));
			PrejoinedTables = OdxXml.Items(e, "prejoinedTables", "prejoinedTable").ConvertAll(p => new OdxPrejoinedTable(this, OdxXml.Text(p, "name"), p.GetAttribute("userRequested") != "false")).ToArray();
			List<OdxTableNode> nodes = new List<OdxTableNode>();
			foreach (XmlElement n in OdxXml.Items(e, "nodes", "node"))
				nodes.Add(new OdxTableNode(this, n));
			if (nodes.Count == 0)
				nodes.Add(new OdxTableNode(this, (OdxEnvironmentNode)null));
			Nodes = nodes.ToArray();
			Columns = OdxXml.Items(e, "columns", "column").ConvertAll(c => new OdxColumn(this, c)).ToArray();
			Constraints = OdxXml.Items(e, "constraints", "constraint").ConvertAll(c => new OdxConstraint(this, c)).ToArray();
			Indexes = OdxXml.Items(e, "indexes", "index").ConvertAll(i => new OdxIndex(this, i)).ToArray();
			IndexGroups = new OdxIndexGroup[0];
			UpdateColumnOffsets();
		}

		internal void Write(XmlWriter w)
		{
			OdxXml.Start(w, "table", "number", Number);
			if (Type != OdxTableType.TABLE)
				w.WriteAttributeString("type", OdxXml.Name(Type));
			if (WelnetixTableType != OdxDomainType.NONE)
				w.WriteAttributeString("welnetixTableType", OdxXml.Name(WelnetixTableType));
			OdxXml.Elem(w, "name", Name);
			OdxXml.Elem(w, "as", As);
			if (Cardinality != 0)
			{
				w.WriteStartElement("statistics", OdxXml.Namespace);
				OdxXml.Elem(w, "cardinality", Cardinality);
				w.WriteEndElement();
			}
			if (PrejoinedTables.Length != 0)
			{
				w.WriteStartElement("prejoinedTables", OdxXml.Namespace);
				foreach (OdxPrejoinedTable p in PrejoinedTables)
				{
					w.WriteStartElement("prejoinedTable", OdxXml.Namespace);
					w.WriteAttributeString("userRequested", p.UserRequested ? "true" : "false");
					OdxXml.Elem(w, "name", p.Name);
					w.WriteEndElement();
				}
				w.WriteEndElement();
			}
			w.WriteStartElement("nodes", OdxXml.Namespace);
			foreach (OdxTableNode n in Nodes)
				n.Write(w);
			w.WriteEndElement();
			if (Indexes.Length != 0)
			{
				w.WriteStartElement("indexes", OdxXml.Namespace);
				foreach (OdxIndex i in Indexes)
					i.Write(w);
				w.WriteEndElement();
			}
			if (Constraints.Length != 0)
			{
				w.WriteStartElement("constraints", OdxXml.Namespace);
				foreach (OdxConstraint c in Constraints)
					c.Write(w);
				w.WriteEndElement();
			}
			w.WriteStartElement("columns", OdxXml.Namespace);
			foreach (OdxColumn c in Columns)
				c.Write(w);
			w.WriteEndElement();
			w.WriteEndElement();
		}

		/// <summary>
		/// Copies into target owned by db; links between objects are resolved by the database's
		/// UpdateReferences afterwards.
		/// </summary>
		internal void Clone(OdxDatabase db, OdxTable target)
		{
			target.Database = db;
			target.Number = Number;
			target.Name = Name;
			target.Type = Type;
			target.WelnetixTableType = WelnetixTableType;
			target.As = As;
			target.Cardinality = Cardinality;
			target.RecordLength = RecordLength;
			target.IndexGroups = new OdxIndexGroup[0];
			target.PrejoinedTables = Array.ConvertAll(PrejoinedTables, p => new OdxPrejoinedTable(target, p.Name, p.UserRequested));
			target.Nodes = Array.ConvertAll(Nodes, n => n.Clone(target));
			target.Columns = Array.ConvertAll(Columns, c => { OdxColumn o = new OdxColumn(); c.Clone(target, o); return o; });
			target.Constraints = Array.ConvertAll(Constraints, c => { OdxConstraint o = new OdxConstraint(); c.Clone(target, o); return o; });
			target.Indexes = Array.ConvertAll(Indexes, i => { OdxIndex o = new OdxIndex(); i.Clone(target, o); return o; });
		}

		/// <summary>
		/// The prefix and the lowest number from 1 that no item's name takes, e.g. "C02".
		/// </summary>
		internal static string UniqueName(string prefix, object[] list)
		{
			for (int number = 1; ; number++)
			{
				string name = prefix + number.ToString(number >= 100 ? "D4" : "D2");
				if (Array.Find(list, o => o.ToString().Equals(name)) == null)
					return name;
			}
		}
	}
}

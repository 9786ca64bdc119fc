/*
 * Holds the metadata of one table index: its type, options, case setting, prejoin owner, column
 * components and per-node build statistics. There are three constructors: one makes a new index on
 * a column, one reads an index element through UpdateData, and an empty one is for Clone to fill.
 * Links to other objects are first held as names (m_ownerTableName and each component's column
 * name). UpdateReferences then resolves them, so an index can be read before every table exists.
 * CreateDDL writes the index clause of a table's DDL, and Write emits the same element form that
 * UpdateData reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Welnetix.Metadata
{
	/// <summary>
	/// Represents an index of an Welnetix table: its type, options and column components.
	/// </summary>
	public partial class OdxIndex
	{
		/// <summary>
		/// The table that holds this index in its list; compare OwnerTable.
		/// </summary>
		public OdxTable Table;
		public uint Number;
		public string Name;
		public OdxIndexType Type;
		/// <summary>
		/// The table whose rows the index is built for; another table than Table means a prejoin.
		/// </summary>
		public OdxTable OwnerTable;
		/// <summary>
		/// Kept in order; both CreateDDL and Write emit the options in this order.
		/// </summary>
		public OdxIndexOptionType[] Options;
		public OdxIndexCaseType CaseInsensitive;
		public OdxIndexGroup IndexGroup;
		/// <summary>
		/// The column the index is made on, or read as its own by OdxColumn.UpdateReferences.
		/// </summary>
		public OdxColumn Column;
		/// <summary>
		/// Ordered; CreateDDL, Write and ColumnNames all follow this order.
		/// </summary>
		public OdxIndexComponent[] Components;
		/// <summary>
		/// One statistics entry per environment node the index is built on.
		/// </summary>
		public OdxIndexNode[] Nodes;

		/// <summary>
		/// The owner table name as read from XML, resolved into OwnerTable by UpdateReferences. It
		/// is kept so that Clone can carry an owner that has not been resolved.
		/// </summary>
		private string m_ownerTableName;

		internal OdxIndex(OdxTable tbl, OdxColumn column, OdxIndexType type)
		{
			Table = tbl;
			Name = string.Empty;
			Type = type;
			Options = new OdxIndexOptionType[0];
			CaseInsensitive = OdxIndexCaseType.DEFAULT;
			Column = column;
			// With no column the index starts with no components, and CreateDDL then writes empty
			// parentheses.
			Components = column == null ? new OdxIndexComponent[0] : new OdxIndexComponent[] { new OdxIndexComponent(this, column) };
			OdxEnvironmentNode[] envNodes = tbl.Database.Environment.Nodes;
			// The table must already belong to a database with an environment; one node entry is
			// made for each environment node.
			Nodes = Array.ConvertAll(envNodes, n => new OdxIndexNode(this, n));
		}

		internal OdxIndex(OdxTable tbl, XmlElement e)
		{
			Table = tbl;
			// Table is set first because UpdateData looks up node names through
			// Table.Database.Environment.
			UpdateData(false, e);
		}

		internal OdxIndex()
		{
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// True for a column's own index (its Index); another index of that column, such as Add
		/// Index makes, is not.
		/// </summary>
		public bool IsColumnIndex
		{
			// Reference equality: an index with the same name and columns that is not the column's
			// Index object gives false.
			get { return Column != null && Column.Index == this; }
		}

		/// <summary>
		/// True for an index of the whole column alone, which reading a table takes as its own.
		/// </summary>
		public bool IsColumnIndexed(OdxColumn column)
		{
			// A single component over column "A" with StartByte 0 and Length 0 gives true. A
			// component with Length 4, or a second component, gives false. The column is matched
			// by name, and column.Name is read once the other checks pass.
			return Components.Length == 1 && Components[0].StartByte == 0 && Components[0].Length == 0 && Components[0].Column != null && Components[0].Column.Name.Equals(column.Name);
		}

		public string ColumnNames
		{
			// An unresolved component shows its stored name, so components over "A" and "B" give
			// "A, B".
			get { return string.Join(", ", Array.ConvertAll(Components, c => c.Column == null ? c.m_columnName : c.Column.Name)); }
		}

		public void ChangeIndexType(OdxIndexType indexType)
		{
			Type = indexType;
		}

		public void ChangeIndexType(string indexType)
		{
			// The name is matched case-insensitively; a name that is not in OdxIndexType makes
			// Enum.Parse throw.
			ChangeIndexType((OdxIndexType)Enum.Parse(typeof(OdxIndexType), indexType, true));
		}

		internal void UpdateReferences()
		{
			foreach (OdxIndexComponent c in Components)
				c.UpdateReferences();
			// A null or empty stored name clears OwnerTable.
			OwnerTable = string.IsNullOrEmpty(m_ownerTableName) ? null : Table.Database.FindTable(m_ownerTableName);
		}

		internal void DeleteNode(OdxEnvironmentNode envNode)
		{
			// The last node entry is never removed; only its Node is cleared, so Nodes never
			// becomes empty here. With more entries, those matching the node's name are dropped,
			// and entries whose Node is already null are kept.
			if (Nodes.Length == 1)
				Nodes[0].Node = null;
			else
				Nodes = Array.FindAll(Nodes, n => n.Node == null || !n.Node.Name.Equals(envNode.Name));
		}

		/// <summary>
		/// index "I" TYPE ("A", substring("B" from 1 for 4)) options case prejoin "T",
		/// </summary>
		internal void CreateDDL(StringBuilder sb)
		{
			sb.Append(string.Format("index \"{0}\" {1} (", Name, Type));
			foreach (OdxIndexComponent c in Components)
				c.CreateDDL(sb);
			// Trims the two characters that follow the last component; with no components nothing
			// is trimmed.
			if (Components.Length != 0)
				sb.Length -= 2;
			sb.Append(")");
			foreach (OdxIndexOptionType o in Options)
				sb.Append(" " + o);
			if (CaseInsensitive == OdxIndexCaseType.Insensitive)
				sb.Append(" case_insensitive");
			else if (CaseInsensitive == OdxIndexCaseType.Sensitive)
				sb.Append(" case_sensitive");
			// An owner that is the index's own table writes no prejoin clause.
			if (OwnerTable != null && OwnerTable != Table)
				sb.Append(string.Format(" prejoin \"{0}\"", OwnerTable.Name));
			// The clause ends with the same separator, which the caller trims after the last
			// clause.
			sb.Append(", ");
		}

		internal void UpdateData(bool update, XmlElement e)
		{
			Number = OdxXml.UInt(e.GetAttribute("number"));
			Type = OdxXml.Enum(e.GetAttribute("type"), OdxIndexType.WELNETIX);
			Name = OdxXml.Text(e, "name");
			CaseInsensitive = OdxXml.Enum(OdxXml.Text(e, "case"), OdxIndexCaseType.DEFAULT);
			// Each option's trimmed text becomes an enum value, and Keywording is passed as the
			// fallback to OdxXml.Enum.
			Options = OdxXml.Items(e, "options", "option").ConvertAll(o => OdxXml.Enum(o.InnerText.Trim(), OdxIndexOptionType.Keywording)).ToArray();
			// Only the name is kept here; OwnerTable keeps its old value until UpdateReferences
			// runs.
			m_ownerTableName = OdxXml.Text(OdxXml.Child(e, "welnetixSettings"), "ownerTableName");
			Components = OdxXml.Items(e, "indexComponents", "indexComponent").ConvertAll(c => new OdxIndexComponent(this, c)).ToArray();
			List<OdxIndexNode> nodes = new List<OdxIndexNode>();
			foreach (XmlElement n in OdxXml.Items(e, "nodes", "node"))
			{
				// Nodes are found by name in the environment, so the environment's nodes must be
				// loaded before indexes are read.
				OdxIndexNode node = new OdxIndexNode(this, Table.Database.Environment.FindNode(OdxXml.Text(n, "nodeName")));
				XmlElement s = OdxXml.Child(n, "statistics");
				node.Cardinality = OdxXml.UInt(OdxXml.Text(s, "cardinality"));
				node.NumKeywords = OdxXml.ULong(OdxXml.Text(s, "totalEntries"));
				node.NumSearches = OdxXml.UInt(OdxXml.Text(s, "numSearches"));
				node.BuildElapsed = OdxXml.UInt(OdxXml.Text(s, "buildElapsed"));
				node.Filesize = OdxXml.ULong(OdxXml.Text(s, "filesize"));
				node.DateBuilt = OdxXml.Date(OdxXml.Text(s, "dateBuilt"));
				node.State = OdxXml.Enum(OdxXml.Text(s, "state"), OdxIndexStateType.UNKNOWN);
				nodes.Add(node);
			}
			Nodes = nodes.ToArray();
		}

		internal void Write(XmlWriter w)
		{
			OdxXml.Start(w, "index", "number", Number);
			w.WriteAttributeString("type", OdxXml.Name(Type));
			OdxXml.Elem(w, "name", Name);
			// DEFAULT writes no case element, and reading it back again yields DEFAULT.
			if (CaseInsensitive != OdxIndexCaseType.DEFAULT)
				OdxXml.Elem(w, "case", OdxXml.Name(CaseInsensitive));
			if (Options.Length != 0)
			{
				w.WriteStartElement("options", OdxXml.Namespace);
				foreach (OdxIndexOptionType o in Options)
					OdxXml.Elem(w, "option", OdxXml.Name(o));
				w.WriteEndElement();
			}
			// Only a resolved OwnerTable is written, even when it is the index's own table.
			if (OwnerTable != null)
			{
				w.WriteStartElement("welnetixSettings", OdxXml.Namespace);
				OdxXml.Elem(w, "ownerTableName", OwnerTable.Name);
				w.WriteEndElement();
			}
			w.WriteStartElement("indexComponents", OdxXml.Namespace);
			foreach (OdxIndexComponent c in Components)
				c.Write(w);
			w.WriteEndElement();
			// With no nodes the element is omitted, and UpdateData then reads an empty array.
			if (Nodes.Length != 0)
			{
				w.WriteStartElement("nodes", OdxXml.Namespace);
				foreach (OdxIndexNode n in Nodes)
				{
					w.WriteStartElement("node", OdxXml.Namespace);
					OdxXml.Elem(w, "nodeName", n.Node == null ? null : n.Node.Name);
					w.WriteStartElement("statistics", OdxXml.Namespace);
					OdxXml.Elem(w, "cardinality", n.Cardinality);
					OdxXml.Elem(w, "totalEntries", n.NumKeywords);
					OdxXml.Elem(w, "numSearches", n.NumSearches);
					OdxXml.Elem(w, "buildElapsed", n.BuildElapsed);
					OdxXml.Elem(w, "filesize", n.Filesize);
					OdxXml.Elem(w, "dateBuilt", n.DateBuilt);
					if (n.State != OdxIndexStateType.UNKNOWN)
						OdxXml.Elem(w, "state", OdxXml.Name(n.State));
					w.WriteEndElement();
					w.WriteEndElement();
				}
				w.WriteEndElement();
			}
			w.WriteEndElement();
		}

		/// <summary>
		/// Column, owner table and group links stay unset on the copy; UpdateReferences resolves
		/// them against the target table's database.
		/// </summary>
		internal void Clone(OdxTable tbl, OdxIndex target)
		{
			target.Table = tbl;
			target.Number = Number;
			target.Name = Name;
			target.Type = Type;
			// The options array is copied, so editing the copy's options leaves the source
			// unchanged.
			target.Options = (OdxIndexOptionType[])Options.Clone();
			target.CaseInsensitive = CaseInsensitive;
			// The resolved owner's name is used when there is one; otherwise the stored name is
			// carried over.
			target.m_ownerTableName = OwnerTable == null ? m_ownerTableName : OwnerTable.Name;
			// Each component and node is cloned with target as its parent, not this index.
			target.Components = Array.ConvertAll(Components, c => { OdxIndexComponent o = new OdxIndexComponent(); c.Clone(target, o); return o; });
			target.Nodes = Array.ConvertAll(Nodes, n => { OdxIndexNode o = new OdxIndexNode(); n.Clone(target, o); return o; });
		}
	}
}

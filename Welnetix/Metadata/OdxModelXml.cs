/*
 * Each model class reads its fields from an XmlElement with the OdxXml helpers, and it writes them
 * back in the same element order. Every Write opens its own element and closes it, and child
 * objects write themselves in between. Links are read as names: node names are looked up through
 * Database.Environment while reading, so environment nodes must exist first. Owner, reference and
 * column names are kept in fields, and Write prefers the resolved object. Optional values are left
 * out when they hold their defaults, and presence flags bring back elements that were in the
 * input. None of these methods reads the update parameter.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Welnetix.Metadata
{
	// The UpdateData and Write halves of the model classes: each object reads its own element of
	// the environment XML and writes it back in the same form.

	public partial class OdxEnvironmentNode
	{
		/// <summary>
		/// Node 3 is named "Node3", is UNPARTITIONED and has an empty connection string.
		/// </summary>
		internal OdxEnvironmentNode(OdxEnvironment env, uint number)
		{
			Environment = env;
			Number = number;
			Name = string.Format("Node{0}", number);
			Type = OdxEnvironmentNodeType.UNPARTITIONED;
			ConnectionString = string.Empty;
		}

		internal void UpdateData(bool update, XmlElement e)
		{
			Number = OdxXml.UInt(e.GetAttribute("nodeNumber"));
			Type = OdxXml.Enum(e.GetAttribute("type"), OdxEnvironmentNodeType.UNKNOWN);
			Name = OdxXml.Text(e, "nodeName");
			ConnectionString = OdxXml.Text(e, "connectionString");
		}

		internal void Write(XmlWriter w)
		{
			// OdxXml.Start opens the element with its number attribute; the WriteEndElement at the
			// end closes it.
			OdxXml.Start(w, "node", "nodeNumber", Number);
			w.WriteAttributeString("type", OdxXml.Name(Type));
			OdxXml.Elem(w, "nodeName", Name);
			OdxXml.Elem(w, "connectionString", ConnectionString);
			w.WriteEndElement();
		}
	}

	public partial class OdxDatabase
	{
		/// <summary>
		/// A new database with one node per environment node, or one unassigned node.
		/// </summary>
		internal OdxDatabase(OdxEnvironment env, uint number)
		{
			Environment = env;
			Number = number;
			// Database 2 is named "Database2" and starts with no tables or index groups.
			Name = string.Format("Database{0}", number);
			ControllerIndexDirectory = string.Empty;
			DateBuilt = DateTime.MinValue;
			IndexGroups = new OdxIndexGroup[0];
			MultiTableIndexGroups = new OdxIndexGroup[0];
			Tables = new OdxTable[0];
			// A placeholder node with no environment node is added first, and then AddNode runs
			// for each environment node.
			Nodes = new OdxDatabaseNode[] { new OdxDatabaseNode(this, (OdxEnvironmentNode)null) };
			foreach (OdxEnvironmentNode n in env.Nodes)
				AddNode(n);
		}

		internal void UpdateData(bool update, XmlElement e)
		{
			Number = OdxXml.UInt(e.GetAttribute("number"));
			Name = OdxXml.Text(e, "name");
			ControllerIndexDirectory = OdxXml.Text(OdxXml.Child(e, "controller"), "indexDirectory");
			List<OdxDatabaseNode> nodes = new List<OdxDatabaseNode>();
			foreach (XmlElement n in OdxXml.Items(e, "nodes", "node"))
				nodes.Add(new OdxDatabaseNode(this, n));
			// After reading there is always at least one node; a missing or empty nodes element
			// gives the unassigned placeholder.
			if (nodes.Count == 0)
				nodes.Add(new OdxDatabaseNode(this, (OdxEnvironmentNode)null));
			Nodes = nodes.ToArray();
			IndexGroups = OdxXml.Items(e, "indexGroups", "indexGroup").ConvertAll(g => new OdxIndexGroup(this, g)).ToArray();
			// Nodes are read before tables.
			Tables = OdxXml.Items(e, "tables", "table").ConvertAll(t => new OdxTable(this, t)).ToArray();
		}

		internal void Write(XmlWriter w)
		{
			OdxXml.Start(w, "database", "number", Number);
			OdxXml.Elem(w, "name", Name);
			// The controller element appears only when an index directory is set.
			if (!string.IsNullOrEmpty(ControllerIndexDirectory))
			{
				w.WriteStartElement("controller", OdxXml.Namespace);
				OdxXml.Elem(w, "indexDirectory", ControllerIndexDirectory);
				w.WriteEndElement();
			}
			w.WriteStartElement("nodes", OdxXml.Namespace);
			foreach (OdxDatabaseNode n in Nodes)
				n.Write(w);
			w.WriteEndElement();
			// Index groups are left out when there are none, but the tables element is always
			// written, even when empty.
			if (IndexGroups.Length != 0)
			{
				w.WriteStartElement("indexGroups", OdxXml.Namespace);
				foreach (OdxIndexGroup g in IndexGroups)
					g.Write(w);
				w.WriteEndElement();
			}
			w.WriteStartElement("tables", OdxXml.Namespace);
			foreach (OdxTable t in Tables)
				t.Write(w);
			w.WriteEndElement();
			w.WriteEndElement();
		}

		private static OdxIndexGroup[] RemoveIndexGroup(OdxIndexGroup[] list, OdxIndexGroup indexGroup)
		{
			// Matches by name, so every group with that name is removed.
			OdxIndexGroup[] remaining = Array.FindAll(list, g => !g.Name.Equals(indexGroup.Name));
			// When nothing matched, the same array instance is returned, so callers can compare
			// references to see whether anything changed.
			return remaining.Length == list.Length ? list : remaining;
		}
	}

	public partial class OdxDatabaseNode
	{
		internal void UpdateData(bool update, XmlElement e)
		{
			string nodeName = OdxXml.Text(e, "nodeName");
			// An empty node name means the unassigned node (Node null); Write passes null back for
			// it.
			Node = nodeName.Length == 0 ? null : Database.Environment.FindNode(nodeName);
			DatabaseType = OdxXml.Enum(e.GetAttribute("type"), OdxDatabaseType.UNKNOWN);
			DatabaseSubType = OdxXml.Enum(e.GetAttribute("subtype"), OdxDatabaseSubType.UNKNOWN);
			Version = e.GetAttribute("version");
			IndexDirectory = OdxXml.Text(e, "indexDirectory");
			IndexMaintenance = OdxXml.Enum(OdxXml.Text(e, "indexMaintenance"), OdxIndexMaintenanceType.WELNETIX);
			Physical = OdxXml.Text(e, "physical");
			User = OdxXml.Text(e, "user");
			Password = OdxXml.Text(e, "password");
			XmlElement s = OdxXml.Child(e, "statistics");
			NumKeywords = OdxXml.ULong(OdxXml.Text(s, "numKeywords"));
			BuildElapsed = OdxXml.UInt(OdxXml.Text(s, "buildElapsed"));
			DateBuilt = OdxXml.Date(OdxXml.Text(s, "dateBuilt"));
			TableFilesize = OdxXml.ULong(OdxXml.Text(s, "tableFilesize"));
			IndexFilesize = OdxXml.ULong(OdxXml.Text(s, "indexFilesize"));
		}

		internal void Write(XmlWriter w)
		{
			w.WriteStartElement("node", OdxXml.Namespace);
			w.WriteAttributeString("type", OdxXml.Name(DatabaseType));
			// The subtype is omitted when UNKNOWN and the version when empty, which is how
			// UpdateData reads their absence.
			if (DatabaseSubType != OdxDatabaseSubType.UNKNOWN)
				w.WriteAttributeString("subtype", OdxXml.Name(DatabaseSubType));
			if (!string.IsNullOrEmpty(Version))
				w.WriteAttributeString("version", Version);
			OdxXml.Elem(w, "nodeName", Node == null ? null : Node.Name);
			OdxXml.Elem(w, "indexDirectory", IndexDirectory);
			// WELNETIX is the default UpdateData uses, so it is not written.
			if (IndexMaintenance != OdxIndexMaintenanceType.WELNETIX)
				OdxXml.Elem(w, "indexMaintenance", OdxXml.Name(IndexMaintenance));
			OdxXml.Elem(w, "physical", Physical);
			OdxXml.Elem(w, "user", User);
			OdxXml.Elem(w, "password", Password);
			// Unlike the optional fields, statistics are always written.
			w.WriteStartElement("statistics", OdxXml.Namespace);
			OdxXml.Elem(w, "numKeywords", NumKeywords);
			OdxXml.Elem(w, "buildElapsed", BuildElapsed);
			OdxXml.Elem(w, "dateBuilt", DateBuilt);
			OdxXml.Elem(w, "tableFilesize", TableFilesize);
			OdxXml.Elem(w, "indexFilesize", IndexFilesize);
			w.WriteEndElement();
			w.WriteEndElement();
		}
	}

	public partial class OdxIndexGroup
	{
		internal void UpdateData(bool update, XmlElement e)
		{
			Number = OdxXml.UInt(e.GetAttribute("number"));
			Name = OdxXml.Text(e, "name");
			// Kept as a name; Write uses the resolved OwnerTable, writing null when it is
			// unresolved.
			m_ownerTableName = OdxXml.Text(e, "ownerTableName");
			Indexes = OdxXml.Items(e, "indexGroupIndexes", "indexGroupIndex").ConvertAll(i => new OdxIndexGroupIndex(this, i)).ToArray();
		}

		internal void Write(XmlWriter w)
		{
			OdxXml.Start(w, "indexGroup", "number", Number);
			OdxXml.Elem(w, "name", Name);
			OdxXml.Elem(w, "ownerTableName", OwnerTable == null ? null : OwnerTable.Name);
			w.WriteStartElement("indexGroupIndexes", OdxXml.Namespace);
			foreach (OdxIndexGroupIndex i in Indexes)
				i.Write(w);
			w.WriteEndElement();
			w.WriteEndElement();
		}
	}

	public partial class OdxColumn
	{
		internal void UpdateData(bool update, XmlElement e)
		{
			Number = OdxXml.UInt(e.GetAttribute("number"));
			// Records whether the attribute was present, so that an input with type="NATIVE" is
			// written back with it even though NATIVE is the default.
			m_typePresent = e.HasAttribute("type");
			Type = OdxXml.Enum(e.GetAttribute("type"), OdxColumnType.NATIVE);
			// Only the exact text "true" sets NotNull.
			NotNull = e.GetAttribute("notNull") == "true";
			Name = OdxXml.Text(e, "name");
			Physical = OdxXml.Text(e, "physical");
			Datatype = new OdxColumnDatatype(this, OdxColumnDatatypeType.NONE, 0);
			// The datatype starts as NONE and is then set from the schema name and the stored
			// length.
			Datatype.SetSchemaDatatype(OdxXml.Text(e, "datatype"), (int)OdxXml.UInt(OdxXml.Text(e, "length")));
			Usage = OdxXml.Text(e, "usage");
			// A presence flag, as for the type attribute, so an explicit empty format is written
			// back.
			m_formatPresent = OdxXml.Child(e, "format") != null;
			Format = OdxXml.Enum(OdxXml.Text(e, "format"), OdxColumnFormatType.empty);
			PseudoColumn = OdxXml.Text(e, "pseudoColumn");
			Default = OdxXml.Text(e, "default");
			Cardinality = OdxXml.UInt(OdxXml.Text(OdxXml.Child(e, "statistics"), "cardinality"));
			List<OdxColumnNode> nodes = new List<OdxColumnNode>();
			foreach (XmlElement n in OdxXml.Items(e, "nodes", "node"))
			{
				OdxColumnNode node = new OdxColumnNode(this, Table.Database.Environment.FindNode(OdxXml.Text(n, "nodeName")));
				node.Cardinality = OdxXml.UInt(OdxXml.Text(OdxXml.Child(n, "statistics"), "cardinality"));
				nodes.Add(node);
			}
			Nodes = nodes.ToArray();
			Index = null;
			// The column element carries no index data, so both start empty here.
			Indexes = new OdxIndex[0];
		}

		internal void Write(XmlWriter w)
		{
			OdxXml.Start(w, "column", "number", Number);
			if (m_typePresent || Type != OdxColumnType.NATIVE)
				w.WriteAttributeString("type", OdxXml.Name(Type));
			if (NotNull)
				w.WriteAttributeString("notNull", "true");
			OdxXml.Elem(w, "name", Name);
			OdxXml.Elem(w, "physical", Physical);
			OdxXml.Elem(w, "datatype", Datatype.SchemaName);
			// Length is written on every column, widened to ulong for Elem.
			OdxXml.Elem(w, "length", (ulong)Datatype.Length);
			OdxXml.Elem(w, "usage", Usage);
			if (m_formatPresent || Format != OdxColumnFormatType.empty)
				OdxXml.Elem(w, "format", OdxXml.Name(Format));
			OdxXml.Elem(w, "pseudoColumn", PseudoColumn);
			OdxXml.Elem(w, "default", Default);
			// A zero cardinality writes no statistics element and is read back as zero.
			if (Cardinality != 0)
			{
				w.WriteStartElement("statistics", OdxXml.Namespace);
				OdxXml.Elem(w, "cardinality", Cardinality);
				w.WriteEndElement();
			}
			if (Nodes.Length != 0)
			{
				w.WriteStartElement("nodes", OdxXml.Namespace);
				foreach (OdxColumnNode n in Nodes)
				{
					w.WriteStartElement("node", OdxXml.Namespace);
					OdxXml.Elem(w, "nodeName", n.Node == null ? null : n.Node.Name);
					w.WriteStartElement("statistics", OdxXml.Namespace);
					OdxXml.Elem(w, "cardinality", n.Cardinality);
					w.WriteEndElement();
					w.WriteEndElement();
				}
				w.WriteEndElement();
			}
			w.WriteEndElement();
		}

		/// <summary>
		/// Sets the index type from its name, as the column grids pass it; an empty name removes
		/// the column's own index.
		/// </summary>
		public void ChangeIndexType(string indexType)
		{
			if (string.IsNullOrEmpty(indexType))
			{
				// With an empty name, only the column's simple index is deleted; with none,
				// nothing changes.
				if (hasSimpleIndex)
					Table.DeleteIndex(Index);
				return;
			}
			ChangeIndexType((OdxIndexType)System.Enum.Parse(typeof(OdxIndexType), indexType, true));
		}
	}

	public partial class OdxConstraint
	{
		internal OdxConstraint(OdxTable tbl, OdxConstraintType type, string name)
		{
			Table = tbl;
			Type = type;
			Name = name;
			// A new constraint starts with no columns and no foreign references.
			Columns = new OdxConstraintColumn[0];
			ForeignReferences = new OdxConstraint[0];
		}

		internal void UpdateData(bool update, XmlElement e)
		{
			Number = OdxXml.UInt(e.GetAttribute("number"));
			Type = OdxXml.Enum(e.GetAttribute("type"), OdxConstraintType.PRIMARY);
			Name = OdxXml.Text(e, "name");
			Columns = OdxXml.Items(e, "constraintColumns", "constraintColumn").ConvertAll(c => new OdxConstraintColumn(this, c)).ToArray();
			// Reference names are kept until resolved; Write writes them only from the resolved
			// ReferenceConstraint.
			m_referenceConstraintName = OdxXml.Text(e, "referenceConstraintName");
			m_referenceTableName = OdxXml.Text(e, "referenceTableName");
		}

		internal void Write(XmlWriter w)
		{
			OdxXml.Start(w, "constraint", "number", Number);
			w.WriteAttributeString("type", OdxXml.Name(Type));
			OdxXml.Elem(w, "name", Name);
			w.WriteStartElement("constraintColumns", OdxXml.Namespace);
			foreach (OdxConstraintColumn c in Columns)
				c.Write(w);
			w.WriteEndElement();
			if (ReferenceConstraint != null)
			{
				OdxXml.Elem(w, "referenceConstraintName", ReferenceConstraint.Name);
				OdxXml.Elem(w, "referenceTableName", ReferenceConstraint.Table.Name);
			}
			w.WriteEndElement();
		}
	}

	public partial class OdxConstraintColumn
	{
		internal void UpdateData(bool update, XmlElement e)
		{
			Number = OdxXml.UInt(e.GetAttribute("number"));
			m_name = OdxXml.Text(e, "name");
		}

		internal void Write(XmlWriter w)
		{
			OdxXml.Start(w, "constraintColumn", "number", Number);
			// When the column is unresolved, the name read from XML is written back unchanged.
			OdxXml.Elem(w, "name", Column == null ? m_name : Column.Name);
			w.WriteEndElement();
		}
	}

	public partial class OdxIndexComponent
	{
		internal void UpdateData(bool update, XmlElement e)
		{
			Number = OdxXml.UInt(e.GetAttribute("number"));
			m_columnName = OdxXml.Text(e, "columnName");
			// The uint is cast to int in an unchecked context, so a value above int.MaxValue, such
			// as 3000000000, becomes negative.
			StartByte = (int)OdxXml.UInt(OdxXml.Text(e, "startByte"));
			Length = (int)OdxXml.UInt(OdxXml.Text(e, "length"));
		}

		internal void Write(XmlWriter w)
		{
			OdxXml.Start(w, "indexComponent", "number", Number);
			OdxXml.Elem(w, "columnName", Column == null ? m_columnName : Column.Name);
			OdxXml.Elem(w, "startByte", (ulong)StartByte);
			OdxXml.Elem(w, "length", (ulong)Length);
			w.WriteEndElement();
		}
	}

	public partial class OdxColumnDatatype
	{
		/// <summary>
		/// Sets the type from the schema's datatype name and the stored length.
		/// </summary>
		internal void SetSchemaDatatype(string name, int length)
		{
			// The name is applied before the length, and FormatOutput is called last, after both
			// are set.
			SetDatatype(name);
			m_length = length;
			FormatOutput();
		}
	}
}

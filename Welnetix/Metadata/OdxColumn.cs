using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Permissions;

namespace Welnetix.Metadata
{
	/// <summary>
	/// Represents a column in an Welnetix table.
	/// </summary>
	public partial class OdxColumn
	{
		/// <summary>
		/// The maximum size of a column name in Welnetix.
		/// </summary>
		public static int MAXSIZE_NAME = 32;

		public OdxTable Table;
		/// <summary>
		/// The order of the column within the table.
		/// The first column starts with zero.
		/// </summary>
		public uint Number;
		public OdxColumnType Type;
		public bool NotNull;
		/// <summary>
		/// The name of the column.
		/// </summary>
		public string Name;
		public string Physical;
		public OdxColumnDatatype Datatype;
		/// <summary>
		/// The offset of the column within a row of the table.
		/// </summary>
		public int Offset;
		/// <summary>
		/// An arbitrary string containing information about 
		/// the column.
		/// </summary>
		public string Usage;
		public OdxColumnFormatType Format;
		/// <summary>
		/// Specifies a hard-coded value for the column.
		/// </summary>
		public string PseudoColumn;
		/// <summary>
		/// Specifies the value for the column when no other
		/// value is present.
		/// </summary>
		public string Default;
		/// <summary>
		/// Specifies the maximum number of occurrences of a single
		/// value in the column.
		/// </summary>
		public uint Cardinality;
		public OdxColumnNode[] Nodes;
		public OdxIndex Index;
		public OdxIndex[] Indexes;
		private bool m_typePresent;
		private bool m_formatPresent;

		/// <summary>
		/// True only when the column's Index is set and that index reports itself as a
		/// single-column index.
		/// </summary>
		public bool hasSimpleIndex
		{
			get 
			{
				OdxIndex tmp = Index;
				return (tmp != null && tmp.IsColumnIndex);
			}
		}

		/// <summary>
		/// Creates an OdxColumn object from its
		/// column element of the environment XML.
		/// </summary>
		/// <param name="tbl">A reference to the parent table</param>
		/// <param name="col">The column element</param>
		internal OdxColumn(OdxTable tbl, System.Xml.XmlElement col)
		{
			Table = tbl;
			UpdateData(false, col);
		}

		internal OdxColumn()
		{
		}

		/// <summary>
		/// Creates a new OdxColumn object.
		/// </summary>
		/// <param name="tbl">A reference to the parent table</param>
		public OdxColumn(OdxTable tbl)
		{
			Table = tbl;
			Number = 0;
			m_typePresent = false;
			Type = OdxColumnType.NATIVE;
			NotNull = false;
			Name = string.Empty;
			Physical = string.Empty;
			Datatype = new OdxColumnDatatype(
				this,
				OdxColumnDatatypeType.NONE,
				0);
			Usage = string.Empty;
			m_formatPresent = false;
			Format = OdxColumnFormatType.empty;
			PseudoColumn = string.Empty;
			Default = string.Empty;
			Cardinality = 0;
			// One OdxColumnNode is created per environment node, in the same order as
			// Environment.Nodes, so Nodes[i] pairs with Environment.Nodes[i].
			Nodes = new OdxColumnNode[
				Table.Database.Environment.Nodes.Length];
			for (int i = 0; i < Nodes.Length; i++)
			{
				Nodes[i] = new OdxColumnNode (
					this,
					Table.Database.Environment.Nodes[i]);
			}
			Index = null;
			Indexes = new OdxIndex[0];
		}

		/// <summary>
		/// Returns the name of the column.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Changes the index type of this column, adding an
		/// index if one doesn't exist.
		/// </summary>
		/// <param name="indexType">The new index type</param>
		public void ChangeIndexType(OdxIndexType indexType)
		{
			// A column with no simple index gets a new index named after the column, whose first
			// component is pointed back at this column before its type is changed.
			if (this.hasSimpleIndex == false)
			{
				Index = Table.AddIndex(this, indexType);
				Index.Name = Name;
				Index.Components[0].Column = this;
			}
			Index.ChangeIndexType(indexType);
		}

		/// <summary>
		/// Checks references to this object before it is deleted.
		/// </summary>
		public void CheckReferences()
		{
			StringBuilder msg = new StringBuilder();
			foreach (OdxConstraint constr in Table.Constraints)
			{
				foreach (OdxConstraintColumn ic in constr.Columns)
				{
					// Columns are matched by name, not by reference, so a renamed column no longer
					// matches its constraints.
					if (ic.Column.Name.Equals(Name))
					{
						msg.Append("\n  ");
						msg.Append(constr.Name);
						// The break lists each constraint at most once, even if it names the
						// column several times.
						break;
					}
				}
			}
			if (msg.Length != 0)
			{
				throw new Exception(string.Format(
					"Unable to delete column {0}.\nIt is part of the following constraint(s):{1}",
					Name,
					msg.ToString()));
			}
			if (Index != null)
			{
				foreach (OdxIndexGroup grp in Table.Database.MultiTableIndexGroups)
				{
					foreach (OdxIndexGroupIndex idx in grp.Indexes)
					{
						if (idx.Index.Name.Equals(Index.Name))
						{
							msg.Append("\n  ");
							msg.Append(grp.Name);
							break;
						}
					}
				}
				if (msg.Length != 0)
				{
					throw new Exception(string.Format(
						"Unable to delete column {0}\nIt is part of the following index group(s):{1}",
						Name,
						msg.ToString()));
				}
				// The column's own simple index is excluded here, so deleting a column that has
				// only that index is allowed.
				foreach (OdxIndex idx in Indexes)
				{
					if (!idx.Name.Equals(Index.Name))
					{
						msg.Append("\n  ");
						msg.Append(idx.Name);
					}
				}
				if (msg.Length != 0)
				{
					throw new Exception(string.Format(
						"Unable to delete column {0}\nIt is part of the following index:{1}",
						Name,
						msg.ToString()));
				}
			}
			else if (Indexes.Length != 0)
			{
				foreach (OdxIndex idx in Indexes)
				{
					msg.Append("\n  ");
					msg.Append(idx.Name);
				}
				throw new Exception(string.Format(
					"Unable to delete column {0}\nIt is part of the following index:{1}", 
					Name,
					msg.ToString()));
			}
		}

		internal void CreateDDL(StringBuilder sb)
		{
			sb.Append(string.Format(
				"\"{0}\" {1}",
				Name,
				Datatype));
			// Index options are written inline only for a non-CUSTOM index that carries the
			// column's own name; other indexes are left to separate DDL.
			OdxIndex idx = Index;
			if (idx != null && 
				idx.Type != OdxIndexType.CUSTOM &&
				Index.Name.Equals(Name))
			{
				sb.Append(" ");
				sb.Append(Index.Type);
				foreach (OdxIndexOptionType type in Index.Options)
				{
					sb.Append(" ");
					sb.Append(type);
				}
			}
			if (!string.IsNullOrEmpty(Usage))
			{
				sb.Append(string.Format(
					" usage \"{0}\"",
					Usage));
			}
			if (Format != OdxColumnFormatType.empty)
			{
				sb.Append(" format ");
				sb.Append(Format);
			}
			if (!string.IsNullOrEmpty(Default))
			{
				sb.Append(string.Format(
					" default \"{0}\"",
					Default));
			}
			if (!string.IsNullOrEmpty(Physical))
			{
				sb.Append(string.Format(
					" physical \"{0}\"",
					Physical));
			}
			if (!string.IsNullOrEmpty(PseudoColumn))
			{
				sb.Append(string.Format(
					" as \"{0}\"",
					PseudoColumn));
			}
			// Every column ends with ", "; the caller is expected to trim the last separator.
			sb.Append(", ");
		}

		/// <summary>
		/// Rebuilds Index and Indexes from Table.Indexes; must run after the table's indexes and
		/// their component columns are resolved.
		/// </summary>
		internal void UpdateReferences()
		{
			Index = null;
			foreach (OdxIndex idx in Table.Indexes)
			{
				if (idx.IsColumnIndexed(this))
				{
					Index = idx;
					idx.Column = this;
					break;
				}
			}
			// Two passes: the first counts indexes that use this column so the array can be sized
			// exactly, the second fills it in table order.
			int numIndexedColumns = 0;
			foreach (OdxIndex idx in Table.Indexes)
			{
				foreach (OdxIndexComponent i in idx.Components)
				{
					if (i.Column.Name.Equals(Name))
					{
						numIndexedColumns++;
						break;
					}
				}
			}
			Indexes = new OdxIndex[numIndexedColumns];
			if (Indexes.Length != 0)
			{
				int j = 0;
				foreach (OdxIndex idx in Table.Indexes)
				{
					foreach (OdxIndexComponent i in idx.Components)
					{
						if (i.Column.Name.Equals(Name))
						{
							Indexes[j] = idx;
							j++;
							break;
						}
					}
					if (j == numIndexedColumns)
					{
						break;
					}
				}
			}
		}

		internal void DeleteNode(OdxEnvironmentNode envNode)
		{
			// With a single node the entry is kept and only its Node is cleared, so Nodes never
			// shrinks to empty this way; with several, entries whose node name matches envNode are
			// dropped.
			switch (Nodes.Length)
			{
			case 0:
				break;
			case 1:
				Nodes[0].Node = null;
				break;
			default:
				List<OdxColumnNode> newNodes = new List<OdxColumnNode>();
				foreach (OdxColumnNode colNode in Nodes)
				{
					if (colNode.Node.Name.Equals(envNode.Name) == false)
					{
						newNodes.Add(colNode);
					}
				}
				Nodes = newNodes.ToArray();
				break;
			}
		}

		/// <summary>
		/// Appends by copying into an array one longer; duplicates are not checked.
		/// </summary>
		internal void AddIndex(OdxIndex index)
		{
			OdxIndex[] newIndexes;
			int oldLength = Indexes.Length;
			newIndexes = new OdxIndex[oldLength + 1];
			for (int i = 0; i < Indexes.Length; i++)
			{
				newIndexes[i] = Indexes[i];
			}
			newIndexes[newIndexes.Length - 1] = index;
			Indexes = newIndexes;
		}

		internal void DeleteIndex(OdxIndex index)
		{
			OdxIndex tmp = Index;
			if (tmp != null && tmp.Name.Equals(index.Name))
			{
				Index = null;
			}
			List<OdxIndex> newIdx = new List<OdxIndex>();
			foreach (OdxIndex idx in Indexes)
			{
				if (idx.Name.Equals(index.Name) == false)
				{
					newIdx.Add(idx);
				}
			}
			// The array is replaced only when something was removed, so callers holding the old
			// array see no change otherwise.
			if (newIdx.Count != Indexes.Length)
			{
				Indexes = newIdx.ToArray();
			}
		}

		/// <summary>
		/// Cross-object links (Index, Indexes) are left null on the copy and must be rebuilt with
		/// UpdateReferences once the cloned table is complete.
		/// </summary>
		internal void Clone(OdxTable tbl, OdxColumn target)
		{
			target.Table = tbl;
			target.Number = Number;
			target.Type = Type;
			target.NotNull = NotNull;
			target.Name = Name;
			target.Physical = Physical;
			target.Datatype = Datatype.Clone(target);
			target.Offset = Offset;
			target.Usage = Usage;
			target.Format = Format;
			target.PseudoColumn = PseudoColumn;
			target.Default = Default;
			target.Cardinality = Cardinality;
			target.Index = null;
			target.Indexes = null;
			target.m_typePresent = m_typePresent;
			target.m_formatPresent = m_formatPresent;
			target.Nodes = new OdxColumnNode[Nodes.Length];
			for (int i = 0; i < Nodes.Length; i++)
			{
				OdxColumnNode o = new OdxColumnNode();
				target.Nodes[i] = o;
				Nodes[i].Clone(target, o);
			}
		}
	}
}

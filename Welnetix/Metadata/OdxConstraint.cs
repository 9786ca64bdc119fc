/*
 * Models one table constraint and keeps its links to other constraints consistent. A FOREIGN
 * constraint names its target by table name and constraint name. UpdateReferences resolves those
 * names into the ReferenceConstraint object and an optional prejoined table, and resolves each
 * member column. SetupForeignReferences then builds the reverse list by scanning every table for
 * FOREIGN constraints that point here, so UpdateReferences must already have run on all of them.
 * CreateDDL writes the constraint as text, and CheckReferences throws while other tables still
 * reference it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Permissions;

namespace Welnetix.Metadata
{
	/// <summary>
	/// Represents an Welnetix constraint.
	/// </summary>
	public partial class OdxConstraint
	{
		public OdxTable Table;
		public uint Number;
		public OdxConstraintType Type;
		public string Name;
		public OdxConstraintColumn[] Columns;
		public OdxConstraint ReferenceConstraint;
		/// <summary>
		/// Constraints from any table whose ReferenceConstraint is this one. SetupForeignReferences
		/// rebuilds it in full, while AddForeignReference and DeleteForeignReference adjust it one
		/// entry at a time. A clone holds null here until the list is rebuilt.
		/// </summary>
		public OdxConstraint[] ForeignReferences;
		public OdxPrejoinedTable PrejoinedTable;

		/// <summary>
		/// Target table and constraint names for a FOREIGN constraint, resolved by
		/// UpdateReferences. Clone copies them so a copy can be resolved again against its own
		/// table's database.
		/// </summary>
		private string m_referenceTableName;
		private string m_referenceConstraintName;

		/// <summary>
		/// Returns the names of columns this constraint refers to.
		/// If there is more than one column, the names will be concatenated
		/// with commas.
		/// </summary>
		public string ColumnNames
		{
			get
			{
				//	Optimized for single column
				OdxConstraintColumn[] constraintColumns = Columns;
				if (constraintColumns.Length == 1)
				{
					return constraintColumns[0].Column.Name;
				}
				// For two columns "A" and "B" the loop builds "A, B, " and the trim leaves "A, B".
				// An empty Columns array yields an empty string.
				StringBuilder sb = new StringBuilder();
				foreach (OdxConstraintColumn c in constraintColumns)
				{
					sb.Append(string.Format("{0}, ", c.Column.Name));
				}
				if (sb.Length != 0)
				{
					sb.Length -= 2;
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// Returns the constraint name.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Adds a column to a constraint.  The column being added will by
		/// default be the first column in the table.
		/// </summary>
		public OdxConstraintColumn AddColumn()
		{
			// The new member always points at the table's first column, so a table with no columns
			// makes this indexer throw.
			OdxConstraintColumn newConstraintColumn = new OdxConstraintColumn(
				this,
				Table.Columns[0]);
			// The array is grown by copying into one slot more, keeping the existing order and
			// appending the new member last.
			int oldLength = Columns.Length;
			OdxConstraintColumn[] newColumns =
				new OdxConstraintColumn[oldLength + 1];
			for (int i = 0; i < Columns.Length; i++)
			{
				newColumns[i] = Columns[i];
			}
			newColumns[newColumns.Length - 1] = newConstraintColumn;
			Columns = newColumns;
			return newConstraintColumn;
		}

		/// <summary>
		/// Deletes a column from a constraint.
		/// </summary>
		/// <param name="column">The column to be deleted</param>
		public void DeleteColumn(OdxConstraintColumn column)
		{
			OdxConstraintColumn[] oldColumns = Columns;
			// The search matches by reference, not by name. When the column is not found, Columns
			// is left unchanged.
			int i = 0;
			while (i < oldColumns.Length &&
				(oldColumns[i] != column))
			{
				i++;
			}
			if ((i < oldColumns.Length) && (i >= 0))
			{
				OdxConstraintColumn[] newColumns =
					new OdxConstraintColumn[oldColumns.Length - 1];
				int j = 0;
				int k = 0;
				while (k < Columns.Length)
				{
					if (k != i)
					{
						newColumns[j] = Columns[k];
						j++;
					}
					k++;
				}
				Columns = newColumns;
			}
		}

		/// <summary>
		/// Sets the reference constraint for a constraint.
		/// Specifying null selects the first single-column, non-foreign
		/// constraint of another table; otherwise, the specified
		/// constraint will become the reference constraint.
		/// </summary>
		public void SetReferenceConstraint(OdxConstraint constr)
		{
			if (constr == null)
			{
				// Clearing first lets the check after the inner loop detect whether a candidate
				// was found in the current table.
				ReferenceConstraint = null;
				foreach (OdxTable tbl in Table.Database.Tables)
				{
					if (tbl.Constraints.Length == 0)
					{
						continue;
					}
					// Tables are compared by name, so only other tables are searched. The first
					// constraint that is not FOREIGN and has exactly one column is chosen.
					if (tbl.Name.Equals(Table.Name))
					{
						continue;
					}
					foreach (OdxConstraint constr2 in tbl.Constraints)
					{
						if (constr2.Type != OdxConstraintType.FOREIGN &&
							constr2.Columns.Length == 1)
						{
							ReferenceConstraint = constr2;
							break;
						}
					}
					// The inner break only leaves the constraint loop; this one stops the table
					// loop once a candidate is set.
					if (ReferenceConstraint != null)
					{
						break;
					}
				}
			}
			else
			{
				ReferenceConstraint = constr;
				// Registers this constraint in the target's reverse list, so CheckReferences on
				// the target reports this table.
				constr.AddForeignReference(this);
			}
		}

		/// <summary>
		/// Removes the reference constraint.
		/// </summary>
		public void DeleteReferenceConstraint()
		{
			OdxConstraint refConstr = ReferenceConstraint;
			if (refConstr != null)
			{
				refConstr.DeleteForeignReference(this);
				ReferenceConstraint = null;
			}
		}

		/// <summary>
		/// Checks references before this object is deleted.
		/// </summary>
		/// <param name="errorMessage">Message that will appear in any
		/// exceptions thrown.</param>
		public void CheckReferences(string errorMessage)
		{
			if (ForeignReferences != null)
			{
				// Collecting distinct tables lists a table once even if several of its FOREIGN
				// constraints point here. An empty reverse list throws nothing.
				List<OdxTable> knownTables = new List<OdxTable>();
				foreach (OdxConstraint c in ForeignReferences)
				{
					if (knownTables.Contains(c.Table))
					{
						continue;
					}
					knownTables.Add(c.Table);
				}
				if (knownTables.Count != 0)
				{
					StringBuilder msg = new StringBuilder();
					msg.Append(string.Format(
						"{0} {1}.\nIt is referenced by the following table(s):",
						errorMessage,
						Name));
					foreach (OdxTable o in knownTables)
					{
						msg.Append("\n  ");
						msg.Append(o.Name);
					}
					throw new Exception(msg.ToString());
				}
			}
		}

		internal OdxConstraint(OdxTable tbl, System.Xml.XmlElement constr)
		{
			Table = tbl;
			ReferenceConstraint = null;
			PrejoinedTable = null;
			ForeignReferences = new OdxConstraint[0];
			UpdateData(false, constr);
		}

		internal OdxConstraint()
		{
		}

		internal void CreateDDL(StringBuilder sb)
		{
			sb.Append(string.Format(
				"constraint {0} {1} (",
				Name,
				Type));		
			foreach (OdxConstraintColumn colComp in Columns)
			{
				sb.Append(string.Format(
					"\"{0}\", ",
					colComp.Column.Name));
			}
			// Removes the ", " after the last column name. For a FOREIGN constraint fk1 on column
			// a referencing T with a prejoin, the output is: constraint fk1 FOREIGN ("a")
			// references "T" prejoin,
			sb.Length -= 2;
			sb.Append(")");
			OdxConstraint refConstr = ReferenceConstraint;
			if (refConstr != null)
			{
				sb.Append(string.Format(
					" references \"{0}\"",
					refConstr.Table.Name));
				if (PrejoinedTable != null)
				{
					sb.Append(" prejoin");
				}
			}
			// The trailing separator is left for the next item appended to the same builder.
			sb.Append(", ");
		}

		internal void UpdateReferences()
		{
			if (Type == OdxConstraintType.FOREIGN)
			{
				if (string.IsNullOrEmpty(m_referenceTableName)
					|| string.IsNullOrEmpty(m_referenceConstraintName))
				{
					throw new Exception(
						"No reference constraint for FOREIGN constraint");
				}
				// Resolution runs in order: table, then constraint, then prejoin.
				// ReferenceConstraint is assigned before its null check, so it is null when the
				// "Unknown reference" exception is thrown.
				OdxTable refTbl = Table.Database.FindTable(m_referenceTableName);
				if (refTbl == null)
					throw new Exception(string.Format(
						"Unknown table {0}",
						m_referenceTableName));
				OdxConstraint refConstr = refTbl.FindConstraint(m_referenceConstraintName);
				ReferenceConstraint = refConstr;
				if (refConstr == null)
					throw new Exception(string.Format(
						"Unknown reference {0}",
						m_referenceConstraintName));
				// The prejoin is found by the reference table's name. It is kept, and pointed back
				// at this constraint, only when UserRequested is set; otherwise PrejoinedTable is
				// cleared.
				OdxPrejoinedTable prejoin = Table.FindPrejoinedTable(
					m_referenceTableName);
				PrejoinedTable = prejoin;
				if (prejoin != null)
				{
					if (prejoin.UserRequested)
					{
						prejoin.Constraint = this;
					}
					else
					{
						PrejoinedTable = null;
					}
				}
			}
			else
			{
				ReferenceConstraint = null;
				PrejoinedTable = null;
			}
			// Member columns are resolved for every constraint type; an unknown column name
			// throws.
			foreach (OdxConstraintColumn c in Columns)
			{
				c.UpdateReferences();
			}
		}

		/// <summary>
		/// Reads ReferenceConstraint on every constraint in the database, so UpdateReferences must
		/// run everywhere first. Matching is done by constraint name and table name rather than by
		/// object identity.
		/// </summary>
		internal void SetupForeignReferences()
		{
			List<OdxConstraint> foreignList = new List<OdxConstraint>();
			foreach (OdxTable tbl in Table.Database.Tables)
			{
				foreach (OdxConstraint c in tbl.Constraints)
				{
					if (c.Type == OdxConstraintType.FOREIGN)
					{
						OdxConstraint refConstr = c.ReferenceConstraint;
						if (refConstr != null 
							&& refConstr.Name.Equals(Name)
							&& refConstr.Table.Name.Equals(Table.Name))
						{
								foreignList.Add(c);
						}
					}
				}
			}
			ForeignReferences = foreignList.ToArray();
		}

		/// <summary>
		/// Appends without checking for duplicates.
		/// </summary>
		internal void AddForeignReference(OdxConstraint constr)
		{
			OdxConstraint[] newForeignReferences;
			int oldLength = ForeignReferences.Length;
			newForeignReferences = new OdxConstraint[oldLength + 1];
			for (int i = 0; i < ForeignReferences.Length; i++)
			{
				newForeignReferences[i] = ForeignReferences[i];
			}
			newForeignReferences[newForeignReferences.Length - 1] = constr;
			ForeignReferences = newForeignReferences;
		}

		internal void DeleteForeignReference(OdxConstraint constr)
		{
			List<OdxConstraint> newForeignReferences = new List<OdxConstraint>();
			foreach (OdxConstraint c in ForeignReferences)
			{
				// An entry is dropped only when both its constraint name and its table name match;
				// every matching entry is removed.
				if (c.Name.Equals(constr.Name) == false || c.Table.Name.Equals(constr.Table.Name) == false)
				{
					newForeignReferences.Add(c);
				}
			}
			ForeignReferences = newForeignReferences.ToArray();
		}

		/// <summary>
		/// Removes any'dead' foreign references; for use during a delete
		/// operation.
		/// </summary>
		internal void FixForeignReferences()
		{
			List<OdxConstraint> newForeignReferences = new List<OdxConstraint>();
			foreach (OdxConstraint foreignConstr in ForeignReferences)
			{
				// Keeps only references whose table can still be found by name in the database.
				if (Table.Database.FindTable(foreignConstr.Table.Name) != null)
				{
					newForeignReferences.Add(foreignConstr);
				}
			}
			// The array is replaced only when something was actually removed.
			if (newForeignReferences.Count != ForeignReferences.Length)
			{
				ForeignReferences = newForeignReferences.ToArray();
			}
		}

		internal void Clone(OdxTable tbl, OdxConstraint target)
		{
			target.Table = tbl;
			target.Number = Number;
			target.Type = Type;
			target.Name = Name;
			// Object links are not copied. The copied names let UpdateReferences and
			// SetupForeignReferences rebuild them against the new table.
			target.ReferenceConstraint = null;
			target.ForeignReferences = null;
			target.PrejoinedTable = null;
			target.m_referenceTableName = m_referenceTableName;
			target.m_referenceConstraintName = m_referenceConstraintName;
			target.Columns = new OdxConstraintColumn[Columns.Length];
			for (int i = 0; i < target.Columns.Length; i++)
			{
				OdxConstraintColumn o = new OdxConstraintColumn();
				target.Columns[i] = o;
				Columns[i].Clone(target, o);
			}
		}
	}
}

using System;
using System.Security.Permissions;

namespace Welnetix.Metadata
{
	/// <summary>
	/// Represents a column that is part of a constraint.
	/// </summary>
	public partial class OdxConstraintColumn
	{
		public OdxConstraint Constraint;
		public uint Number;
		public OdxColumn Column;

		/// <summary>
		/// Column name kept from the loaded data; UpdateReferences resolves it to Column.
		/// </summary>
		private string m_name;

		#region object overrides

		/// <summary>
		/// Returns the column component's name.
		/// </summary>
		public override string ToString()
		{
			return Column.Name;
		}
		#endregion //object overrides

		internal OdxConstraintColumn(
			OdxConstraint constr,
			System.Xml.XmlElement col)
		{
			Constraint = constr;
			UpdateData(false, col);
		}

		internal OdxConstraintColumn(
			OdxConstraint constr,
			OdxColumn column)
		{
			Constraint = constr;
			Number = 0;
			Column = column;
		}

		internal OdxConstraintColumn()
		{
		}

		/// <summary>
		/// Throws when the name is not found in the owning table.
		/// </summary>
		internal void UpdateReferences()
		{
			Column = Constraint.Table.FindColumn(m_name);
			if (Column == null)
				throw new Exception(string.Format(
					"Unknown column {0}",
					m_name));
		}

		/// <summary>
		/// The clone keeps only the current column name; Column stays null until UpdateReferences runs
		/// against the new table.
		/// </summary>
		internal void Clone(
			OdxConstraint constr,
			OdxConstraintColumn target)
		{
			target.Constraint = constr;
			target.Number = Number;
			target.Column = null;
			target.m_name = Column == null ? m_name : Column.Name;
		}
	}
}

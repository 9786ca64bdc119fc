namespace Welnetix.Metadata
{
	/// <summary>
	/// A parent table whose rows are stored joined into the child table, through the child's
	/// foreign constraint to it.
	/// </summary>
	public class OdxPrejoinedTable
	{
		public OdxTable Table;
		/// <summary>
		/// The name of the prejoined (parent) table.
		/// </summary>
		public string Name;
		public bool UserRequested;
		public OdxConstraint Constraint;

		internal OdxPrejoinedTable(OdxTable tbl, string name, bool userRequested)
		{
			Table = tbl;
			Name = name;
			UserRequested = userRequested;
		}
	}
}

/*
 * Links a column to an environment node with a cardinality that starts at 0 and UNKNOWN. Clone
 * looks up the node by name in the target's environment.
 */
namespace Welnetix.Metadata
{
	public class OdxColumnNode
	{
		public OdxColumn Column;

		public OdxEnvironmentNode Node;

		public uint Cardinality;

		public OdxCardinalityType CardinalityType;

		internal OdxColumnNode(OdxColumn col, OdxEnvironmentNode envNode)
		{
			Column = col;
			Node = envNode;
			Cardinality = 0u;
			CardinalityType = OdxCardinalityType.UNKNOWN;
		}

		internal OdxColumnNode()
		{
		}

		internal void Clone(OdxColumn col, OdxColumnNode target)
		{
			target.Column = col;
			// When this instance has no node, the target's node stays null.
			target.Node = ((Node != null) ? col.Table.Database.Environment.FindNode(Node.Name) : null);
			target.Cardinality = Cardinality;
			target.CardinalityType = CardinalityType;
		}
	}
}

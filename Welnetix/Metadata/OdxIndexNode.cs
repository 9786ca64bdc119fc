/*
 * Holds one index's build and usage figures on one environment node. A new entry starts with zero
 * counts, DateTime.MinValue as its build date and UNKNOWN state. Clone copies the figures and
 * rebinds the node.
 */
using System;

namespace Welnetix.Metadata
{
	/// <summary>
	/// Represents an Welnetix index on a node.
	/// </summary>
	public class OdxIndexNode
	{
		public OdxIndex Index;
		public OdxEnvironmentNode Node;
		public uint Cardinality;
		public ulong NumKeywords;
		public uint BuildElapsed;
		public DateTime DateBuilt;
		public ulong Filesize;
		public uint NumSearches;
		public OdxIndexStateType State;

		internal OdxIndexNode(OdxIndex idx, OdxEnvironmentNode envNode)
		{
			Index = idx;
			Node = envNode;
			Cardinality = 0;
			NumKeywords = 0;
			BuildElapsed = 0;
			DateBuilt = DateTime.MinValue;
			Filesize = 0;
			NumSearches = 0;
			State = OdxIndexStateType.UNKNOWN;
		}

		internal OdxIndexNode()
		{
		}

		internal void Clone(OdxIndex idx, OdxIndexNode target)
		{
			target.Index = idx;
			// The node is looked up by name in the target index's environment, so the copy refers
			// to that environment's node object rather than the source's.
			target.Node = (Node == null) ? null : idx.Table.Database.Environment.FindNode(Node.Name);
			target.Cardinality = Cardinality;
			target.NumKeywords = NumKeywords;
			target.BuildElapsed = BuildElapsed;
			target.DateBuilt = DateBuilt;
			target.Filesize = Filesize;
			target.NumSearches = NumSearches;
			target.State = State;
		}
	}
}

/*
 * Holds one table's placement on one environment node: its physical location, partitioning, index
 * maintenance, caching, filter and options, plus its row count, file sizes and build dates. An
 * instance is either made blank for a table and node, or read from an XML element whose node is
 * looked up by name in the table's database environment. Write emits the same element shape that
 * the XML constructor reads. CreateDDL appends only the settings that differ from their defaults.
 * Clone rebinds a copy to another table and to the node of the same name in that table's
 * environment.
 */
using System;
using System.Text;
using System.Xml;

namespace Welnetix.Metadata
{
	/// <summary>
	/// A table on one node: where its data lives and its statistics there.
	/// </summary>
	public class OdxTableNode
	{
		public OdxTable Table;
		public OdxEnvironmentNode Node;
		public string Physical;
		public string PartitionBy;
		public OdxIndexMaintenanceType IndexMaintenance;
		public OdxTableCachingType Caching;
		public string AutoFilter;
		public string Options;
		public ulong Rows;
		public ulong Filesize;
		public ulong IndexFilesize;
		public DateTime DateBuilt;
		public DateTime DateModified;

		internal OdxTableNode(OdxTable tbl, OdxEnvironmentNode envNode)
		{
			Table = tbl;
			Node = envNode;
			// Strings start empty rather than null, so CreateDDL's IsNullOrEmpty checks skip them.
			Physical = PartitionBy = AutoFilter = Options = string.Empty;
			IndexMaintenance = OdxIndexMaintenanceType.WELNETIX;
			DateBuilt = DateModified = DateTime.MinValue;
		}

		internal OdxTableNode(OdxTable tbl, XmlElement e)
		{
			Table = tbl;
			// The node is resolved by name and stored as FindNode returns it; CreateDDL, Write and
			// Clone all test Node for null before using it.
			Node = tbl.Database.Environment.FindNode(OdxXml.Text(e, "nodeName"));
			Physical = OdxXml.Text(e, "physical");
			PartitionBy = OdxXml.Text(e, "partitionBy");
			// WELNETIX and DYNAMIC are passed in here as the fallback values. Write and CreateDDL
			// leave out exactly these values, so an element that was omitted on write reads back
			// as the value that was skipped.
			IndexMaintenance = OdxXml.Enum(OdxXml.Text(e, "indexMaintenance"), OdxIndexMaintenanceType.WELNETIX);
			Caching = OdxXml.Enum(OdxXml.Text(e, "caching"), OdxTableCachingType.DYNAMIC);
			AutoFilter = OdxXml.Text(e, "autoFilter");
			Options = OdxXml.Text(e, "options");
			// All five statistics come from the nested statistics child, not from e itself.
			XmlElement s = OdxXml.Child(e, "statistics");
			Rows = OdxXml.ULong(OdxXml.Text(s, "cardinality"));
			Filesize = OdxXml.ULong(OdxXml.Text(s, "filesize"));
			IndexFilesize = OdxXml.ULong(OdxXml.Text(s, "indexFilesize"));
			DateBuilt = OdxXml.Date(OdxXml.Text(s, "dateBuilt"));
			DateModified = OdxXml.Date(OdxXml.Text(s, "dateModified"));
		}

		/// <summary>
		/// The rows of the table on this node.
		/// </summary>
		public ulong Cardinality
		{
			// Returns Rows, which is read from and written to the statistics' cardinality element.
			get { return Rows; }
		}

		internal void CreateDDL(StringBuilder sb)
		{
			// Clauses are appended in a fixed order (node, physical, partition_by,
			// index_maintenance, options), each only when set and each followed by a space.
			// Caching and AutoFilter have no clause here.
			if (Node != null)
				sb.Append(string.Format("node \"{0}\" ", Node.Name));
			if (!string.IsNullOrEmpty(Physical))
				sb.Append(string.Format("physical \"{0}\" ", Physical));
			if (!string.IsNullOrEmpty(PartitionBy))
				sb.Append(string.Format("partition_by \"{0}\" ", PartitionBy));
			if (IndexMaintenance != OdxIndexMaintenanceType.WELNETIX)
				sb.Append(string.Format("index_maintenance {0} ", IndexMaintenance));
			if (!string.IsNullOrEmpty(Options))
				sb.Append(string.Format("options \"{0}\" ", Options));
		}

		internal void Write(XmlWriter w)
		{
			w.WriteStartElement("node", OdxXml.Namespace);
			OdxXml.Elem(w, "nodeName", Node == null ? null : Node.Name);
			OdxXml.Elem(w, "physical", Physical);
			OdxXml.Elem(w, "partitionBy", PartitionBy);
			if (IndexMaintenance != OdxIndexMaintenanceType.WELNETIX)
				OdxXml.Elem(w, "indexMaintenance", OdxXml.Name(IndexMaintenance));
			if (Caching != OdxTableCachingType.DYNAMIC)
				OdxXml.Elem(w, "caching", OdxXml.Name(Caching));
			OdxXml.Elem(w, "autoFilter", AutoFilter);
			OdxXml.Elem(w, "options", Options);
			w.WriteStartElement("statistics", OdxXml.Namespace);
			OdxXml.Elem(w, "cardinality", Rows);
			OdxXml.Elem(w, "filesize", Filesize);
			OdxXml.Elem(w, "indexFilesize", IndexFilesize);
			OdxXml.Elem(w, "dateBuilt", DateBuilt);
			OdxXml.Elem(w, "dateModified", DateModified);
			w.WriteEndElement();
			w.WriteEndElement();
		}

		internal OdxTableNode Clone(OdxTable tbl)
		{
			// MemberwiseClone copies every setting and statistic; only Table and Node are
			// replaced. The node is found by name in the new table's environment, so the copy
			// refers to that environment's node rather than the source's.
			OdxTableNode o = (OdxTableNode)MemberwiseClone();
			o.Table = tbl;
			o.Node = Node == null ? null : tbl.Database.Environment.FindNode(Node.Name);
			return o;
		}
	}
}

using System;
using System.Xml;

namespace Welnetix.Metadata
{
	/// <summary>
	/// One index of an index group, named by table and index until UpdateReferences resolves it.
	/// </summary>
	public class OdxIndexGroupIndex
	{
		public OdxIndexGroup IndexGroup;
		public uint Number;
		public OdxIndex Index;

		private string m_tableName;
		private string m_indexName;

		internal OdxIndexGroupIndex(OdxIndexGroup group)
		{
			IndexGroup = group;
		}

		internal OdxIndexGroupIndex(OdxIndexGroup group, XmlElement e)
		{
			IndexGroup = group;
			Number = OdxXml.UInt(e.GetAttribute("number"));
			m_tableName = OdxXml.Text(e, "tableName");
			m_indexName = OdxXml.Text(e, "indexName");
		}

		internal OdxIndexGroupIndex()
		{
		}

		public override string ToString()
		{
			return Index == null ? m_indexName : Index.Name;
		}

		/// <summary>
		/// Finds the index by its table (the group's owner table when none is named) and name,
		/// and marks it as a member of this group.
		/// </summary>
		internal void UpdateReferences()
		{
			string tableName = string.IsNullOrEmpty(m_tableName) && IndexGroup.OwnerTable != null ? IndexGroup.OwnerTable.Name : m_tableName;
			OdxTable tbl = IndexGroup.Database.FindTable(tableName);
			if (tbl == null)
				throw new Exception(string.Format("Unknown table {0} in index group {1}", tableName, IndexGroup.Name));
			Index = tbl.FindIndex(m_indexName);
			if (Index == null)
				throw new Exception(string.Format("Unknown index {0} in index group {1}", m_indexName, IndexGroup.Name));
			Index.IndexGroup = IndexGroup;
		}

		internal void Write(XmlWriter w)
		{
			OdxXml.Start(w, "indexGroupIndex", "number", Number);
			OdxXml.Elem(w, "tableName", Index == null ? m_tableName : Index.Table.Name);
			OdxXml.Elem(w, "indexName", Index == null ? m_indexName : Index.Name);
			w.WriteEndElement();
		}

		internal void Clone(OdxIndexGroup group, OdxIndexGroupIndex target)
		{
			target.IndexGroup = group;
			target.Number = Number;
			target.Index = null;
			target.m_tableName = Index == null ? m_tableName : Index.Table.Name;
			target.m_indexName = Index == null ? m_indexName : Index.Name;
		}
	}
}

using System;
using System.Text;

namespace Welnetix.Metadata
{
	/// <summary>
	/// Represents index components.
	/// </summary>
	public partial class OdxIndexComponent
	{
		public OdxIndex Index;
		public uint Number;
		public OdxColumn Column;
		/// <summary>
		/// Specifies the first byte of the column to take as part of an index.
		/// (indexComponentType.substr)
		/// </summary>
		public int StartByte;
		/// <summary>
		/// Specifies the number of bytes of the column to take as part of
		/// an index.  (indexComponentType.substr)
		/// </summary>
		public int Length;

		internal string m_columnName;

		/// <summary>
		/// Name-based column lookup is deferred to UpdateReferences.
		/// </summary>
		internal OdxIndexComponent(OdxIndex idx, System.Xml.XmlElement comp)
		{
			Index = idx;
			UpdateData(false, comp);
		}

		internal OdxIndexComponent(OdxIndex idx, OdxColumn column)
		{
			Index = idx;
			Number = 0;
			Column = column;
			StartByte = 0;
			Length = 0;
		}

		internal OdxIndexComponent()
		{
		}

		internal void CreateDDL(StringBuilder sb)
		{
			// Zero StartByte and Length mean the whole column; any other value emits substring(col
			// from StartByte for Length), e.g. 3 and 5 give "from 3 for 5".
			int len = Length;
			if (len == 0 && StartByte == 0)
			{
				sb.Append(string.Format(
					"\"{0}\", ",
					Column.Name));
			}
			else
			{
				sb.Append(string.Format(
					"substring(\"{0}\" from {1} for {2}), ",
					Column.Name,
					StartByte, 
					len));
			}
		}

		/// <summary>
		/// Throws on a missing name or on a name not found in the index's table.
		/// </summary>
		internal void UpdateReferences()
		{
			if (string.IsNullOrEmpty(m_columnName))
			{
				throw new Exception ("Null column name in index component");
			}
			Column = Index.Table.FindColumn(m_columnName);
			if (Column == null)
			{
				throw new Exception (string.Format (
					"Unknown column name {0}",
					m_columnName));					
			}
		}

		/// <summary>
		/// Column stays null on the copy and is re-resolved by the current column name.
		/// </summary>
		internal void Clone(OdxIndex idx, OdxIndexComponent target)
		{
			target.Index = idx;
			target.Number = Number;
			target.Column = null;
			target.StartByte = StartByte;
			target.Length = Length;
			target.m_columnName = Column == null ? m_columnName : Column.Name;
		}
	}
}

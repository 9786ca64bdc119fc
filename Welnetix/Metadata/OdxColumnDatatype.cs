/*
 * Holds a column's datatype kind, length, dataclass, type code and cached display string. Changing
 * Length or copying from another instance asks the owning column's table to recompute column
 * offsets, so an attached Column must have a Table. Clone copies every field onto a new instance
 * bound to a given column and triggers no offset update.
 */
namespace Welnetix.Metadata
{
	public partial class OdxColumnDatatype
	{
		public OdxColumn Column;

		public bool LengthRequired;

		private OdxColumnDatatypeType m_datatype;

		private int m_length;

		private OdxColumnDataclass m_dataclass;

		private int m_oaType;

		private string m_strDatatype;

		public OdxColumnDatatypeType Type
		{
			get
			{
				return m_datatype;
			}
		}

		public int Length
		{
			get
			{
				return m_length;
			}
			set
			{
				m_length = value;
				if (Column != null)
				{
					Column.Table.UpdateColumnOffsets();
				}
				FormatOutput();
			}
		}

		public OdxColumnDataclass Dataclass
		{
			get
			{
				return m_dataclass;
			}
		}

		public int OaType
		{
			get
			{
				return m_oaType;
			}
		}

		public OdxColumnDatatype(string datatype)
			: this()
		{
			Column = null;
			SetDatatype(datatype);
		}

		public OdxColumnDatatype()
		{
		}

		public void SetDatatype(OdxColumnDatatype source)
		{
			// An existing owner is kept, and the source's Column is adopted only when there is
			// none.
			if (Column == null)
			{
				Column = source.Column;
			}
			m_datatype = source.m_datatype;
			m_length = source.m_length;
			m_oaType = source.m_oaType;
			m_dataclass = source.m_dataclass;
			LengthRequired = source.LengthRequired;
			// The cached display string is copied instead of being rebuilt by FormatOutput.
			m_strDatatype = source.m_strDatatype;
			if (Column != null)
			{
				Column.Table.UpdateColumnOffsets();
			}
		}

		public override string ToString()
		{
			return m_strDatatype;
		}

		internal OdxColumnDatatype Clone(OdxColumn col)
		{
			OdxColumnDatatype odxColumnDatatype = new OdxColumnDatatype();
			odxColumnDatatype.Column = col;
			odxColumnDatatype.LengthRequired = LengthRequired;
			odxColumnDatatype.m_datatype = m_datatype;
			odxColumnDatatype.m_length = m_length;
			odxColumnDatatype.m_dataclass = m_dataclass;
			odxColumnDatatype.m_oaType = m_oaType;
			odxColumnDatatype.m_strDatatype = m_strDatatype;
			return odxColumnDatatype;
		}

		private void FormatOutput()
		{
			// A type code of 0 yields an empty display string and leaves the length unchanged.
			if (m_oaType == 0)
			{
				m_strDatatype = string.Empty;
				return;
			}
			// A zero length is replaced by the type's default, so Length reads back nonzero
			// afterwards.
			if (m_length == 0)
			{
				m_length = DefaultLength(m_oaType);
			}
			string text = SyntaxString(m_oaType, m_length);
			// Underscores in the syntax string become spaces, so "A_B" is shown as "A B".
			m_strDatatype = text.Replace("_", " ");
		}
	}
}

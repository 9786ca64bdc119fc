using System;

namespace Welnetix.Metadata
{
	/// <summary>
	/// The datatype table that the native library held: OA code, syntax name, default length and
	/// data class of each datatype (codes and lengths as 011's OdxEA lists them).
	/// </summary>
	public partial class OdxColumnDatatype
	{
		private struct Entry
		{
			public OdxColumnDatatypeType Type;
			public int OaType;
			public string Syntax;
			public int DefaultLength;
			public bool LengthRequired;

			public Entry(OdxColumnDatatypeType type, int oaType, string syntax, int defaultLength, bool lengthRequired)
			{
				Type = type;
				OaType = oaType;
				Syntax = syntax;
				DefaultLength = defaultLength;
				LengthRequired = lengthRequired;
			}

			/// <summary>
			/// 1xx, 2xx, 17xx and 18xx are text, 3xx and 4xx integers, 6xx floats, 10xx to 12xx
			/// dates and times, 19xx binary.
			/// </summary>
			public OdxColumnDataclass Dataclass
			{
				get
				{
					int family = OaType < 1000 ? OaType / 100 : OaType / 100 * 100;
					switch (family)
					{
						case 3: case 4: return OdxColumnDataclass.INTEGER;
						case 6: return OdxColumnDataclass.FLOAT;
						case 1000: case 1100: case 1200: return OdxColumnDataclass.DATE;
						case 1900: return OdxColumnDataclass.BINARY;
						default: return OdxColumnDataclass.CHARACTER;
					}
				}
			}
		}

		private static readonly Entry[] s_datatypes =
		{
			new Entry(OdxColumnDatatypeType.CHARACTER, 100, "CHARACTER", 32, true),
			new Entry(OdxColumnDatatypeType.NATIONAL_CHARACTER, 102, "NATIONAL_CHARACTER", 32, true),
			new Entry(OdxColumnDatatypeType.STRING, 201, "C_STRING", 32, true),
			new Entry(OdxColumnDatatypeType.NATIONAL_STRING, 202, "NATIONAL_C_STRING", 32, true),
			new Entry(OdxColumnDatatypeType.INTEGER, 300, "INTEGER", 4, false),
			new Entry(OdxColumnDatatypeType.TINYINT, 301, "TINYINT", 1, false),
			new Entry(OdxColumnDatatypeType.SMALLINT, 302, "SMALLINT", 2, false),
			new Entry(OdxColumnDatatypeType.BIGINT, 303, "BIGINT", 8, false),
			new Entry(OdxColumnDatatypeType.UNSIGNED_INTEGER, 400, "UNSIGNED_INTEGER", 4, false),
			new Entry(OdxColumnDatatypeType.UNSIGNED_TINYINT, 401, "UNSIGNED_TINYINT", 1, false),
			new Entry(OdxColumnDatatypeType.UNSIGNED_SMALLINT, 402, "UNSIGNED_SMALLINT", 2, false),
			new Entry(OdxColumnDatatypeType.UNSIGNED_BIGINT, 403, "UNSIGNED_BIGINT", 8, false),
			new Entry(OdxColumnDatatypeType.FLOAT, 600, "FLOAT", 4, false),
			new Entry(OdxColumnDatatypeType.DOUBLE, 605, "DOUBLE", 8, false),
			new Entry(OdxColumnDatatypeType.ANSI_DATE, 1000, "ANSI_DATE", 10, false),
			new Entry(OdxColumnDatatypeType.ODBC_DATE, 1007, "ODBC_DATE", 6, false),
			new Entry(OdxColumnDatatypeType.ASCII_DATE, 1008, "ASCII_DATE", 8, false),
			new Entry(OdxColumnDatatypeType.WELNETIX_DATE, 1099, "WELNETIX_DATE", 4, false),
			new Entry(OdxColumnDatatypeType.ANSI_TIME, 1100, "ANSI_TIME", 11, false),
			new Entry(OdxColumnDatatypeType.ODBC_TIME, 1101, "ODBC_TIME", 6, false),
			new Entry(OdxColumnDatatypeType.WELNETIX_TIME, 1199, "WELNETIX_TIME", 4, false),
			new Entry(OdxColumnDatatypeType.ANSI_DATETIME, 1200, "ANSI_DATETIME", 22, false),
			new Entry(OdxColumnDatatypeType.ORACLE_DATETIME, 1202, "ORACLE_DATETIME", 7, false),
			new Entry(OdxColumnDatatypeType.C_DATETIME, 1205, "C_DATETIME", 4, false),
			new Entry(OdxColumnDatatypeType.ODBC_DATETIME, 1207, "ODBC_DATETIME", 20, false),
			new Entry(OdxColumnDatatypeType.WELNETIX_DATETIME, 1299, "WELNETIX_DATETIME", 8, false),
			new Entry(OdxColumnDatatypeType.VARCHAR, 1700, "VARCHAR", 32, true),
			new Entry(OdxColumnDatatypeType.NATIONAL_VARCHAR, 1702, "NATIONAL_VARCHAR", 32, true),
			new Entry(OdxColumnDatatypeType.WELNETIX_VARCHAR, 1799, "WELNETIX_VARCHAR", 32, true),
			new Entry(OdxColumnDatatypeType.CLOB, 1800, "CLOB", 65535, true),
			new Entry(OdxColumnDatatypeType.NATIONAL_CLOB, 1802, "NATIONAL_CLOB", 65535, true),
			new Entry(OdxColumnDatatypeType.WELNETIX_CLOB, 1899, "WELNETIX_CLOB", 65535, true),
			new Entry(OdxColumnDatatypeType.BLOB, 1900, "BLOB", 65535, true),
			new Entry(OdxColumnDatatypeType.WELNETIX_BLOB, 1999, "WELNETIX_BLOB", 65535, true),
		};

		internal OdxColumnDatatype(OdxColumn column, OdxColumnDatatypeType type, int length)
		{
			Column = column;
			SetType(type, length);
		}

		/// <summary>
		/// Parses text such as "VARCHAR(32)", "CHAR(10)", "WELNETIX VARCHAR(32)", "C STRING(31)" or the schema's
		/// "WELNETIXVARCHAR": spaces and underscores are ignored and case does not matter. A C
		/// string's written length leaves out the terminator, so one is added. An unknown name
		/// gives type NONE.
		/// </summary>
		public void SetDatatype(string datatype)
		{
			string text = datatype.Trim('"', '\'', ' ');
			int length = 0;
			int ndx = text.IndexOf('(');
			if (ndx != -1)
			{
				int.TryParse(text.Substring(ndx + 1).TrimEnd(')', ' '), out length);
				text = text.Substring(0, ndx);
			}
			string key = Normalize(text);
			// SQL's short form, which the wizard's table editor writes for a text column.
			if (key == "CHAR") { key = "CHARACTER"; }
			foreach (Entry e in s_datatypes)
			{
				if (Normalize(e.Syntax) == key || Normalize(e.Type.ToString()) == key)
				{
					if (ndx != -1 && (e.Type == OdxColumnDatatypeType.STRING || e.Type == OdxColumnDatatypeType.NATIONAL_STRING))
						length++;
					SetType(e.Type, length);
					return;
				}
			}
			SetType(OdxColumnDatatypeType.NONE, 0);
		}

		/// <summary>
		/// The schema's spelling of the type: the syntax name with spaces, e.g. "C STRING".
		/// </summary>
		internal string SchemaName
		{
			get
			{
				foreach (Entry e in s_datatypes)
					if (e.Type == m_datatype)
						return OdxXml.Name(e.Syntax);
				return string.Empty;
			}
		}

		private void SetType(OdxColumnDatatypeType type, int length)
		{
			m_datatype = type;
			m_oaType = 0;
			m_dataclass = OdxColumnDataclass.BINARY;
			LengthRequired = false;
			foreach (Entry e in s_datatypes)
			{
				if (e.Type == type)
				{
					m_oaType = e.OaType;
					m_dataclass = e.Dataclass;
					LengthRequired = e.LengthRequired;
				}
			}
			m_length = length;
			FormatOutput();
		}

		private static string Normalize(string name)
		{
			return name.Replace("_", string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
		}

		private static int DefaultLength(int oaType)
		{
			foreach (Entry e in s_datatypes)
				if (e.OaType == oaType)
					return e.DefaultLength;
			return 0;
		}

		/// <summary>
		/// "VARCHAR(32)" for types that carry a length, the bare name for the others; a C string
		/// shows its length without the terminator.
		/// </summary>
		private static string SyntaxString(int oaType, int length)
		{
			foreach (Entry e in s_datatypes)
			{
				if (e.OaType != oaType)
					continue;
				if (!e.LengthRequired)
					return e.Syntax;
				if (e.Type == OdxColumnDatatypeType.STRING || e.Type == OdxColumnDatatypeType.NATIONAL_STRING)
					length--;
				return string.Format("{0}({1})", e.Syntax, length);
			}
			return string.Empty;
		}
	}
}

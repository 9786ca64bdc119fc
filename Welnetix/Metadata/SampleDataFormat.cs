using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Welnetix.Metadata
{
	/// <summary>
	/// Splitting sample bytes of a flat file into rows and columns, and the layout as the table
	/// node's options text.
	/// </summary>
	public partial class SampleData
	{
		/// <summary>
		/// The layout as options, e.g. "format=other column_separator='|' header quotes"; setting
		/// it reads the same text back.
		/// </summary>
		public string Options
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("format=" + DataType.ToString().ToLowerInvariant());
				if (!string.IsNullOrEmpty(ColumnSeparator))
					sb.Append(string.Format(" column_separator='{0}'", ColumnSeparator));
				if (!string.IsNullOrEmpty(RecordSeparator))
					sb.Append(string.Format(" record_separator='{0}'", RecordSeparator));
				if (!string.IsNullOrEmpty(EscapeString))
					sb.Append(string.Format(" escape='{0}'", EscapeString));
				if (HeaderRow) sb.Append(" header");
				if (Quotes) sb.Append(" quotes");
				if (Nulls) sb.Append(" nulls");
				return sb.ToString();
			}
			set
			{
				Init();
				foreach (Match m in Regex.Matches(value ?? string.Empty, @"(\w+)(?:=(?:'([^']*)'|(\S+)))?"))
				{
					string v = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
					switch (m.Groups[1].Value.ToLowerInvariant())
					{
						case "format": DataType = (SampleDataType)Enum.Parse(typeof(SampleDataType), v, true); break;
						case "column_separator": ColumnSeparator = v; break;
						case "record_separator": RecordSeparator = v; break;
						case "escape": EscapeString = v; break;
						case "header": HeaderRow = true; break;
						case "quotes": Quotes = true; break;
						case "nulls": Nulls = true; break;
					}
				}
			}
		}

		/// <summary>
		/// Splits the first maxRows records of a delimited sample into RowData, naming the columns
		/// from the header row and guessing INTEGER or VARCHAR types; fixed-length records are only
		/// counted, FormatData cuts them. Returns 0, or -1 without data or layout.
		/// </summary>
		public int FetchData(int maxRows)
		{
			List<string> records = Records(maxRows + (HeaderRow ? 1 : 0));
			if (records == null)
				return -1;
			ColumnNames = new string[0];
			ColumnDatatypes = new OdxColumnDatatype[0];
			if (DataType == SampleDataType.Fixed)
			{
				RowCount = records.Count;
				return 0;
			}
			string separator = DataType == SampleDataType.Tab ? "\t" : DataType == SampleDataType.Comma ? "," : ColumnSeparator;
			if (string.IsNullOrEmpty(separator))
				return -1;
			List<string[]> rows = records.ConvertAll(r => Split(r, separator));
			if (HeaderRow && rows.Count != 0)
			{
				ColumnNames = rows[0];
				rows.RemoveAt(0);
			}
			ColumnCount = ColumnNames.Length;
			foreach (string[] r in rows)
				ColumnCount = Math.Max(ColumnCount, r.Length);
			RowCount = rows.Count;
			RowData = new string[RowCount, ColumnCount];
			ColumnDatatypes = new OdxColumnDatatype[ColumnCount];
			for (int c = 0; c < ColumnCount; c++)
			{
				bool integer = RowCount != 0;
				int length = 1;
				for (int r = 0; r < RowCount; r++)
				{
					string v = c < rows[r].Length ? rows[r][c] : null;
					RowData[r, c] = v;
					integer &= long.TryParse(v, out long n);
					length = Math.Max(length, v == null ? 0 : v.Length);
				}
				ColumnDatatypes[c] = new OdxColumnDatatype(integer ? "INTEGER" : string.Format("VARCHAR({0})", length));
			}
			return 0;
		}

		/// <summary>
		/// Cuts the first maxRows fixed-length records into one column per datatype, each as wide
		/// as its datatype's length.
		/// </summary>
		public void FormatData(OdxColumnDatatype[] datatypes, int maxRows)
		{
			List<string> records = Records(maxRows) ?? new List<string>();
			ColumnDatatypes = datatypes;
			ColumnNames = new string[0];
			ColumnCount = datatypes.Length;
			RowCount = records.Count;
			RowData = new string[RowCount, ColumnCount];
			for (int r = 0; r < RowCount; r++)
			{
				int offset = 0;
				for (int c = 0; c < ColumnCount; c++)
				{
					int length = datatypes[c].Length;
					if (offset < records[r].Length)
						RowData[r, c] = records[r].Substring(offset, Math.Min(length, records[r].Length - offset));
					offset += length;
				}
			}
		}

		/// <summary>
		/// The first count records of NativeData, split at RecordSeparator or at line ends.
		/// </summary>
		private List<string> Records(int count)
		{
			if (NativeData == null || DataType == SampleDataType.Unknown)
				return null;
			string text = Encoding.Default.GetString(NativeData);
			string[] records = string.IsNullOrEmpty(RecordSeparator)
				? text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)
				: text.Split(new[] { RecordSeparator }, StringSplitOptions.RemoveEmptyEntries);
			List<string> list = new List<string>(records);
			return list.GetRange(0, Math.Min(count, list.Count));
		}

		/// <summary>
		/// Splits a record at the separator; with Quotes a quoted field may hold the separator and
		/// doubled quotes, and EscapeString makes the next character literal.
		/// </summary>
		private string[] Split(string record, string separator)
		{
			List<string> fields = new List<string>();
			StringBuilder field = new StringBuilder();
			char quote = '\0';
			for (int i = 0; i < record.Length; i++)
			{
				char ch = record[i];
				if (!string.IsNullOrEmpty(EscapeString) && string.CompareOrdinal(record, i, EscapeString, 0, EscapeString.Length) == 0 && i + EscapeString.Length < record.Length)
				{
					i += EscapeString.Length;
					field.Append(record[i]);
				}
				else if (quote != '\0')
				{
					if (ch != quote)
						field.Append(ch);
					else if (i + 1 < record.Length && record[i + 1] == quote)
						field.Append(record[++i]);
					else
						quote = '\0';
				}
				else if (Quotes && (ch == '"' || ch == '\'') && field.Length == 0)
					quote = ch;
				else if (string.CompareOrdinal(record, i, separator, 0, separator.Length) == 0)
				{
					fields.Add(field.ToString());
					field.Length = 0;
					i += separator.Length - 1;
				}
				else
					field.Append(ch);
			}
			fields.Add(field.ToString());
			return fields.ToArray();
		}
	}
}

using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Text;
using System.Text.RegularExpressions;

namespace Welnetix.Library
{
	/// <summary>
	/// The SQL formatter and the small helpers the native library provided.
	/// </summary>
	public partial class OdxDL
	{
		private static readonly Regex s_token = new Regex(
			@"\s*('(?:[^']|'')*'|""(?:[^""]|"""")*""|<=|>=|<>|!=|\|\||[A-Za-z0-9_$#@]+|.)",
			RegexOptions.Compiled);

		private static readonly HashSet<string> s_reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"ALL", "AND", "AS", "ASC", "BETWEEN", "BY", "CASE", "CREATE", "CROSS", "DATABASE", "DELETE", "DESC",
			"DISTINCT", "DROP", "ELSE", "END", "ENVIRONMENT", "EXISTS", "FROM", "FULL", "GROUP", "HAVING", "IN",
			"INDEX", "INNER", "INSERT", "INTO", "IS", "JOIN", "LEFT", "LIKE", "NOT", "NULL", "ON", "OR", "ORDER",
			"OUTER", "RIGHT", "SELECT", "SET", "SKIP", "TABLE", "THEN", "TOP", "UNION", "UPDATE", "VALUES", "WHEN",
			"WHERE", "WITH",
		};

		/// <summary>
		/// Words that start a clause on a new line when the statement is formatted.
		/// </summary>
		private static readonly HashSet<string> s_clauses = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"SELECT", "FROM", "WHERE", "GROUP", "ORDER", "HAVING", "UNION", "WITH", "VALUES", "SET", "AND", "OR",
		};

		/// <summary>
		/// Formats one statement. Options: PAGEWIDTH=n wraps lines at n columns (80 if not given);
		/// UNFORMATTED keeps clauses on one line; TERMINATOR='c' ends the statement with c;
		/// RESERVEDWORDS=LOWER writes reserved words in lower case (upper case otherwise). Clauses
		/// start on new lines, AND and OR indented under their clause, and wrapped lines are
		/// indented; quoted text is kept as written.
		/// </summary>
		public static string FormatSql(string stmt, string options)
		{
			if (stmt == null)
				return null;
			options = options ?? string.Empty;
			Match m = Regex.Match(options, @"PAGEWIDTH\s*=\s*(\d+)", RegexOptions.IgnoreCase);
			int width = m.Success ? int.Parse(m.Groups[1].Value) : 80;
			bool unformatted = Regex.IsMatch(options, @"\bUNFORMATTED\b", RegexOptions.IgnoreCase);
			bool lower = Regex.IsMatch(options, @"RESERVEDWORDS\s*=\s*LOWER", RegexOptions.IgnoreCase);
			m = Regex.Match(options, @"TERMINATOR\s*=\s*'([^']*)'", RegexOptions.IgnoreCase);
			string terminator = m.Success ? m.Groups[1].Value : string.Empty;

			List<string> tokens = new List<string>();
			List<bool> spaced = new List<bool>();
			foreach (Match t in s_token.Matches(stmt))
			{
				string token = t.Groups[1].Value;
				if (token.Trim().Length != 0)
				{
					tokens.Add(s_reserved.Contains(token) ? (lower ? token.ToLowerInvariant() : token.ToUpperInvariant()) : token);
					spaced.Add(t.Groups[1].Index > t.Index);
				}
			}
			while (tokens.Count != 0 && tokens[tokens.Count - 1] == ";")
				tokens.RemoveAt(tokens.Count - 1);
			if (tokens.Count == 0)
				return string.Empty;
			// Only queries are broken into clauses; DDL and other statements just wrap.
			if (!Regex.IsMatch(tokens[0], "^(SELECT|INSERT|UPDATE|DELETE|WITH)$", RegexOptions.IgnoreCase))
				unformatted = true;

			StringBuilder sb = new StringBuilder();
			int lineStart = 0;
			int indent = 0;
			int depth = 0;
			string prev = null;
			for (int i = 0; i < tokens.Count; i++)
			{
				string token = tokens[i];
				bool clause = !unformatted && depth == 0 && prev != null && s_clauses.Contains(token)
					&& !(token.Equals("AND", StringComparison.OrdinalIgnoreCase) && IsBetween(sb));
				bool space = prev != null && token != "," && token != ")" && token != "." && prev != "(" && prev != "."
					&& (token != "(" || spaced[i]);
				if (clause)
				{
					bool sub = token.Equals("AND", StringComparison.OrdinalIgnoreCase) || token.Equals("OR", StringComparison.OrdinalIgnoreCase);
					sb.Append('\n');
					lineStart = sb.Length;
					if (sub)
						sb.Append(' ', 2);
					indent = sub ? 4 : token.Length + 1;
				}
				else if (space && sb.Length - lineStart + 1 + token.Length > width && sb.Length - lineStart > indent)
				{
					sb.Append('\n');
					lineStart = sb.Length;
					sb.Append(' ', Math.Min(indent, width / 2));
				}
				else if (space)
				{
					sb.Append(' ');
				}
				sb.Append(token);
				if (token == "(") depth++;
				if (token == ")" && depth > 0) depth--;
				prev = token;
			}
			sb.Append(terminator);
			return sb.ToString();
		}

		/// <summary>
		/// True when AND closes a BETWEEN of the current clause.
		/// </summary>
		private static bool IsBetween(StringBuilder sb)
		{
			string line = sb.ToString();
			string current = line.Substring(line.LastIndexOf('\n') + 1);
			int b = current.LastIndexOf("BETWEEN", StringComparison.OrdinalIgnoreCase);
			return b != -1 && current.IndexOf(" AND ", b, StringComparison.OrdinalIgnoreCase) == -1;
		}

		/// <summary>
		/// The statement on one line with single spaces and reserved words in upper case, so two
		/// statements that differ only in layout compare equal.
		/// </summary>
		public static string UnformatSql(string stmt)
		{
			return FormatSql(stmt, string.Format("PAGEWIDTH={0} UNFORMATTED", int.MaxValue - 1));
		}

		/// <summary>
		/// Shortens a path to at most maxLength characters by putting "..." in place of the middle
		/// folders, keeping the start and the file name, e.g. "C:\data\...\sales.xml".
		/// </summary>
		public static string TrimFileName(string fileName, int maxLength)
		{
			if (fileName == null || fileName.Length <= maxLength)
				return fileName;
			int keep = maxLength - 3;
			int sep = Math.Max(fileName.LastIndexOf('\\'), fileName.LastIndexOf('/'));
			string tail = sep >= 0 ? fileName.Substring(sep) : fileName;
			if (tail.Length < keep)
				return fileName.Substring(0, keep - tail.Length) + "..." + tail;
			return "..." + fileName.Substring(fileName.Length - keep);
		}

		/// <summary>
		/// True when the exception, or one it wraps, is an ODBC error with that native error
		/// number, e.g. OACLI_MSG_CONNECTION_FAILED.
		/// </summary>
		public static bool IsException(Exception e, int errorNumber)
		{
			for (; e != null; e = e.InnerException)
			{
				OdbcException odbc = e as OdbcException;
				if (odbc != null)
					foreach (OdbcError error in odbc.Errors)
						if (error.NativeError == errorNumber)
							return true;
			}
			return false;
		}
	}
}

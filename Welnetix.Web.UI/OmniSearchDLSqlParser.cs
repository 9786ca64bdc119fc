/*
 * SplitSql scans a SELECT statement one character at a time, skipping quoted text and anything
 * inside parentheses. It cuts the statement at top-level clause keywords and stores each trimmed
 * clause body in the target OmniSearchSqlAttribute. GetItemName passes its work to
 * OdxDL.GetSelectItem.
 */
namespace Welnetix.Web.UI {
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Select-list helpers for the controls' SQL: the name of the Nth select item (through the
    /// engine library) and the split of a SELECT into its clauses.
    /// </summary>
    public class OmniSearchDLSqlParser {

        // A clause keyword at the position the scan reaches (outside quotes and parentheses).
        private static readonly Regex _clause = new Regex(@"\G(SELECT|FROM|WHERE|GROUP\s+BY|HAVING|ORDER\s+BY|WITH|INTO)\b", RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches leading DISTINCT, ALL, TOP n and SKIP n words in any number and order, so they
        /// can be split off the select list.
        /// </summary>
        private static readonly Regex _selectOptions = new Regex(@"^((DISTINCT|ALL|TOP\s+\d+|SKIP\s+\d+)\s+)+", RegexOptions.IgnoreCase);

        /// <summary>
        /// The text of select item number column (0 is the first item).
        /// </summary>
        internal static string GetItemName(string sql, int column) {
            return Welnetix.OmniAccess.OdxDL.GetSelectItem(sql, String.Empty, column);
        }

        public void SplitSql(string sql, OmniSearchSqlAttribute target) {
            // Slots 0 to 6 follow the keyword order SELECT, FROM, WHERE, GROUP, HAVING, ORDER,
            // WITH; INTO has no slot because it is rejected.
            string[] clauses = new string[7];
            int depth = 0, keyword = -1, start = 0;
            char quote = '\0';

            // The loop runs one step past the end with m null, which stores the last clause.
            for (int i = 0; i <= sql.Length; i++) {
                Match m = null;
                if (i < sql.Length) {
                    char c = sql[i];
                    if (quote != '\0') {
                        // Inside quotes only the same quote character ends the string; a doubled
                        // quote such as 'it''s' closes and then reopens, so the scan stays in
                        // step.
                        if (c == quote) quote = '\0';
                        continue;
                    }
                    if (c == '\'' || c == '"') quote = c;
                    else if (c == '(') depth++;
                    else if (c == ')') depth--;
                    else if (depth == 0 && (i == 0 || !(Char.IsLetterOrDigit(sql[i - 1]) || sql[i - 1] == '_' || sql[i - 1] == '$'))) m = _clause.Match(sql, i);
                    if (m == null || !m.Success) continue;
                }
                if (keyword >= 0) {
                    // For example, "SELECT a FROM t WHERE x = ')'" stores "a", "t" and "x = ')'".
                    clauses[keyword] = sql.Substring(start, i - start).Trim();
                }
                else if (sql.Substring(0, i).Trim().Length != 0) {
                    throw new Exception("Unsupported sql: " + sql);
                }
                if (m == null) break;
                // Only the first word of the match is used, so "GROUP  BY" maps to index 3.
                int next = Array.IndexOf(new string[] { "SELECT", "FROM", "WHERE", "GROUP", "HAVING", "ORDER", "WITH", "INTO" }, m.Value.Split(' ', '\t', '\r', '\n')[0].ToUpperInvariant());
                if (next == 7) throw new Exception("INTO clause is not supported");
                // This rejects a repeated clause, a SELECT after the start, and a first keyword
                // other than SELECT; the order of the other clauses is not checked.
                if (clauses[next] != null || (next == 0) != (keyword < 0)) throw new Exception("Unsupported sql: " + sql);
                keyword = next;
                start = i + m.Length;
                // The loop's i++ then lands on the first character after the keyword.
                i = start - 1;
            }
            // Empty or blank SQL reaches this point with no SELECT body and throws.
            if (clauses[0] == null) throw new Exception("Unsupported sql: " + sql);

            Match options = _selectOptions.Match(clauses[0]);
            if (options.Success) {
                target.SelectOptions = options.Value.Trim();
            }
            // "DISTINCT TOP 10 a, b" gives SelectOptions "DISTINCT TOP 10" and Itemlist "a, b".
            // Without options, Length is 0 and SelectOptions is left unchanged.
            target.Itemlist = clauses[0].Substring(options.Length);
            target.From = clauses[1];
            target.Where = clauses[2];
            target.GroupBy = clauses[3];
            target.Having = clauses[4];
            target.OrderBy = clauses[5];
            target.Options = clauses[6];
        }
    }
}

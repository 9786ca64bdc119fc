/*
 * Holds one SELECT statement and exposes its clauses as properties that can be read and edited one
 * at a time. Splitting is lazy: the first read or write of a clause runs Split, which hands the
 * text to OmniSearchDLSqlParser to fill the clause fields. Reading Sql afterwards rebuilds the
 * statement from those fields with Combine. The criteria token stays in the text through both
 * steps and is replaced with Criteria only when Sql is read. _isSplit, _isSplitting and
 * _isModified together decide when splitting or rebuilding happens.
 */
using System;
using System.Text;

namespace Welnetix.Web.UI
{
    [Serializable]
    public class OmniSearchSqlAttribute
    {
        protected String _sql;
        protected String _selectOptions;
        protected String _itemlist;
        protected String _from;
        protected String _where;
        protected String _criteria;
        protected String _groupBy;
        protected String _having;
        protected String _orderBy;
        protected String _options;
        /// <summary>
        /// Set by any clause setter outside parsing; cleared by Combine.
        /// </summary>
        protected Boolean _isModified;
        protected Boolean _isSplit;
        /// <summary>
        /// True only while Split runs, so the parser's writes through the clause setters neither
        /// re-enter Split nor mark the statement modified.
        /// </summary>
        protected Boolean _isSplitting;

        public String Sql
        {
            get
            {
                // Once split, the statement is rebuilt on every read even without edits, so Sql
                // reflects the clause fields rather than the constructor text.
                if (_isModified || _isSplit)
                {
                    Combine();
                }

                // The token is substituted only here, so the stored text keeps it and a later
                // Criteria change takes effect on the next read.
                return _sql.Replace(OmniSearchData.TOKEN_CRITERIA, this.Criteria);
            }
        }

        public String SelectOptions
        {
            get
            {
                if (!_isSplit && !_isSplitting)
                {
                    Split();
                }

                return _selectOptions;
            }
            set
            {
                if (_isSplitting)
                {
                    _selectOptions = value;
                }
                else
                {
                    // Splitting before overwriting fills the other clause fields first. Without
                    // it, Combine would rebuild from nulls and keep only this clause. Each clause
                    // setter below follows the same pattern.
                    if (!_isSplit)
                    {
                        Split();
                    }

                    _selectOptions = value;

                    _isModified = true;
                }
            }
        }

        public String Itemlist
        {
            get
            {
                if (!_isSplit && !_isSplitting)
                {
                    Split();
                }

                return _itemlist;
            }
            set
            {
                if (_isSplitting)
                {
                    _itemlist = value;
                }
                else
                {
                    if (!_isSplit)
                    {
                        Split();
                    }

                    _itemlist = value;

                    _isModified = true;
                }
            }
        }

        public String From
        {
            get
            {
                if (!_isSplit && !_isSplitting)
                {
                    Split();
                }

                return _from;
            }
            set
            {
                if (_isSplitting)
                {
                    _from = value;
                }
                else
                {
                    if (!_isSplit)
                    {
                        Split();
                    }

                    _from = value;

                    _isModified = true;
                }
            }
        }

        public String Where
        {
            get
            {
                if (!_isSplit && !_isSplitting)
                {
                    Split();
                }

                return _where;
            }
            set
            {
                if (_isSplitting)
                {
                    _where = value;
                }
                else
                {
                    if (!_isSplit)
                    {
                        Split();
                    }

                    _where = value;

                    _isModified = true;
                }
            }
        }

        public String Criteria
        {
            get
            {
                // A null criteria reads as CRITERIA_ALL. Setting Criteria neither splits nor marks
                // the statement modified; it affects only the token substitution in Sql.
                return (this._criteria == null ? OmniSearchData.CRITERIA_ALL : this._criteria);
            }
            set
            {
                this._criteria = value;
            }
        }

        public String GroupBy
        {
            get
            {
                if (!_isSplit && !_isSplitting)
                {
                    Split();
                }

                return _groupBy;
            }
            set
            {
                if (_isSplitting)
                {
                    _groupBy = value;
                }
                else
                {
                    if (!_isSplit)
                    {
                        Split();
                    }

                    _groupBy = value;

                    _isModified = true;
                }
            }
        }

        public String Having
        {
            get
            {
                if (!_isSplit && !_isSplitting)
                {
                    Split();
                }

                return _having;
            }
            set
            {
                if (_isSplitting)
                {
                    _having = value;
                }
                else
                {
                    if (!_isSplit)
                    {
                        Split();
                    }

                    _having = value;

                    _isModified = true;
                }
            }
        }

        public String OrderBy
        {
            get
            {
                if (!_isSplit && !_isSplitting)
                {
                    Split();
                }

                return _orderBy;
            }
            set
            {
                if (_isSplitting)
                {
                    _orderBy = value;
                }
                else
                {
                    if (!_isSplit)
                    {
                        Split();
                    }

                    _orderBy = value;

                    _isModified = true;
                }
            }
        }

        public String Options
        {
            get
            {
                if (!_isSplit && !_isSplitting)
                {
                    Split();
                }

                return _options;
            }
            set
            {
                if (_isSplitting)
                {
                    _options = value;
                }
                else
                {
                    if (!_isSplit)
                    {
                        Split();
                    }

                    _options = value;

                    _isModified = true;
                }
            }
        }

        /// <summary>
        /// Starts unsplit and unmodified; nothing is parsed until a clause property is first used.
        /// </summary>
        protected internal OmniSearchSqlAttribute(String sql, String criteria)
        {
            this._sql = sql;
            this._criteria = criteria;
            this._isSplit = false;
            this._isSplitting = false;
            this._isModified = false;
        }
        
        private void AppendSql(StringBuilder sb, String prefix, String value)
        {
            // Null clauses are left out entirely, but an empty string still emits its keyword, so
            // an empty _where yields " WHERE " with nothing after it.
            if (value != null)
            {
                sb.Append(prefix);
                sb.Append(value);                
            }                            
        }        

        private void Combine()
        {
            StringBuilder sb = new StringBuilder();

            // Clauses are appended in fixed SQL order. For example, itemlist "id, name", from "t"
            // and where "x = 1", with all others null, give "SELECT id, name FROM t WHERE x = 1".
            sb.Append("SELECT");

            AppendSql(sb, " ", _selectOptions);
            AppendSql(sb, " ", _itemlist);
            AppendSql(sb, " FROM ", _from);
            AppendSql(sb, " WHERE ", _where);
            AppendSql(sb, " GROUP BY ", _groupBy);
            AppendSql(sb, " HAVING ", _having);
            AppendSql(sb, " ORDER BY ", _orderBy);
            AppendSql(sb, " WITH ", _options);

            this._sql = sb.ToString();

            this._isModified = false;
        }

        private void Split()
        {
            this._isSplitting = true;

            OmniSearchDLSqlParser o = new OmniSearchDLSqlParser();

            // The bare token is swapped for a quoted identifier test so the parser sees an
            // ordinary predicate: a WHERE of "a = 1 AND <token>" is parsed as "a = 1 AND "<token>"
            // IS NULL".
            string alternateCriteria = String.Format("\"{0}\" IS NULL", OmniSearchData.TOKEN_CRITERIA);

            o.SplitSql(this._sql.Replace(OmniSearchData.TOKEN_CRITERIA, alternateCriteria), this);
            
            // Only the WHERE text is searched for the replacement, which turns the predicate back
            // into the bare token so Sql can substitute criteria there.
            this._where = (this._where == null ? null : this._where.Replace(alternateCriteria, OmniSearchData.TOKEN_CRITERIA));

            // Both flags change only after parsing finishes, so later clause reads use the fields
            // directly and later writes mark the statement modified.
            this._isSplit = true;
            this._isSplitting = false;
        }
    }
}

/*
 * Wraps a metadata table for a join builder. It holds the table, its column wrappers and a numeric
 * alias (1 by default). For a joined table it also holds the parent table and the column pairs of
 * the join. Join renders the table as a SQL-style FROM fragment with T-prefixed aliases; each
 * joined fragment starts with a space, so the root fragment and the joined ones can be
 * concatenated in order. Equality goes by table name.
 */
namespace Welnetix.OmniSearch.Windows
{
    using Welnetix.Metadata;
    using Welnetix.OmniSearch.Configuration;
    using System;
    using System.Text;

    public class TableProperty
    {
        #region Locals
        /// <summary>
        /// Rendered as "T" plus this number; tables joined together need distinct aliases for
        /// column references to be unambiguous.
        /// </summary>
        private int _alias;
        private OdxTable _table;
        private ColumnProperty[] _columns;
        private string _text;
        private TableProperty _fromTable;
        private ColumnJoin[] _columnJoins;
        private nodesTypeNode _node;
        #endregion
        #region Properties

        public int Alias
        {
            get
            {
                return _alias;
            }
            set
            {
                _alias = value;
            }
        }

        public OdxTable Table
        {
            get
            {
                return _table;
            }
        }

        public ColumnProperty[] Columns
        {
            get
            {
                return _columns;
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        public TableProperty FromTable
        {
            get
            {
                return _fromTable;
            }
            set
            {
                _fromTable = value;
            }
        }

        public ColumnJoin[] ColumnJoins
        {
            get
            {
                return _columnJoins;
            }
            set
            {
                _columnJoins = value;
            }
        }

        public nodesTypeNode Node
        {
            get
            {
                return _node;
            }
            set
            {
                _node = value;
            }
        }

        /// <summary>
        /// A root table gives "CUSTOMERS T1". ORDERS with alias 2, FromTable alias 1 and pairs (ID,
        /// CUSTOMER_ID) and (REGION, REGION) gives " join ORDERS T2 on T1.ID = T2.CUSTOMER_ID and
        /// T1.REGION = T2.REGION". ColumnJoins must be set whenever FromTable is; an empty array
        /// leaves nothing after "on".
        /// </summary>
        public string Join
        {
            get
            {
                StringBuilder join;

                if (_fromTable == null)
                {
                    return string.Format("{0} T{1}", _table.Name, _alias);
                }

                join = new StringBuilder();
                join.Append(string.Format(" join {0} T{1} on ", _table.Name, _alias));
                for (int i = 0; i < _columnJoins.Length; i++)
                {
                    if (i != 0)
                    {
                        join.Append(" and ");
                    }
                    join.Append(string.Format("T{0}.{1} = T{2}.{3}", _fromTable.Alias, _columnJoins[i].From, _alias, _columnJoins[i].To));
                }

                return join.ToString();
            }
        }

        public override string ToString()
        {
            return _table.Name;
        }

        #endregion
        #region Constructors

        public TableProperty(OdxTable table, ColumnProperty[] columns)
        {
            _table = table;
            _columns = columns;
            _alias = 1;
        }

        #endregion
        #region Object Members

        /// <summary>
        /// Matches on table name alone and needs a non-null argument. It overloads object.Equals
        /// rather than overriding it.
        /// </summary>
        public bool Equals(TableProperty prop)
        {
            return prop.Table.Name == this.Table.Name;
        }

        /// <summary>
        /// Swaps the table and columns but keeps the alias, caption, parent table and joins already
        /// set.
        /// </summary>
        public void Initialize(OdxTable table, ColumnProperty[] columns)
        {
            _table = table;
            _columns = columns;
        }

        #endregion
    }
}

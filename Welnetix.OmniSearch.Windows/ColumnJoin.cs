/*
 * Immutable pair of column names for one join condition; TableProperty.Join writes From against
 * the parent table's alias and To against the joined table's alias, as in "T1.From = T2.To".
 */
namespace Welnetix.OmniSearch.Windows
{
    public class ColumnJoin
    {
        #region Locals

        private string _from;
        private string _to;

        #endregion
        #region Properties

        public string From
        {
            get
            {
                return _from;
            }
        }

        public string To
        {
            get
            {
                return _to;
            }
        }

        #endregion
        #region Constructors

        public ColumnJoin(string from, string to)
        {
            _from = from;
            _to = to;
        }

        #endregion
    }
}

/*
 * Records SQL statements: Add appends to the current list, Reset(false) moves the current list
 * into the cumulative list, and Reset(true) clears the cumulative list and the current list. The
 * first Check call turns recording off, after which Add and Reset do nothing unless Active is set
 * true again. Before Check runs, everything is recorded. GetSql writes either list into a bulleted
 * list.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace Welnetix.Web.UI
{
    [Serializable()]
    public class OmniSearchTrace
    {
        #region Member Variables

        private bool _active = true;

        protected List<string> _cumulativeSql = new List<string>();
        protected List<string> _currentSql = new List<string>();

        protected bool _init = false;

        #endregion
        //-----------------------------------------------------------------------------------
        #region Properties

        public bool Active
        {
            set
            {
                _active = value;
            }
        }

        #endregion
        //-----------------------------------------------------------------------------------
        #region Member Functions

        public void Check()
        {
            // Runs its body only on the first call: it disables recording and drops anything
            // gathered before then, while leaving the cumulative list as it was.
            if (!_init)
            {
                _init = true;
                _active = false;
                _currentSql.Clear();
            }
        }

        public void Add(string sql)
        {
            // Recording is ignored only after Check has run and Active is false.
            if (_init && !_active)
                return;

            _currentSql.Add(sql);
        }

        public void Reset() { Reset(false); }

        public void Reset(bool cumulative)
        {
            if (_init && !_active)
                return;

            if (cumulative)
            {
                _cumulativeSql.Clear();
            }
            else
            {
                // Carries the finished statements over so a cumulative listing still shows them
                // after the current list is cleared.
                foreach (string sql in _currentSql)
                    _cumulativeSql.Add(sql);
            }

            _currentSql.Clear();
        }

        public void GetSql(BulletedList bl, bool cumulative)
        {
            bl.Items.Clear();
            // The cumulative entries are listed first, followed by the current ones.
            if (cumulative)
            {
                foreach (string sql in _cumulativeSql)
                    bl.Items.Add(new ListItem(sql));
            }

            foreach (string sql in _currentSql)
                bl.Items.Add(new ListItem(sql));
        }

        #endregion
    }

}

/*
 * Carries a grid row and whether it is now expanded, for handlers of a row expand or collapse
 * event; both properties are plain settable fields with no checks.
 */
using System;
using System.Windows.Forms;

namespace Welnetix.Administrator.Panels
{
    public class DataGridViewRowExpandEventArgs : EventArgs
    {
        #region Private Fields
        private DataGridViewRow _row;
        private bool _expanded;
        #endregion

        #region Properties
        public DataGridViewRow Row
        {
            get { return _row; }
            set { _row = value; }
        }

        public bool Expanded
        {
            get { return _expanded; }
            set { _expanded = value; }
        }
        #endregion
    }
}

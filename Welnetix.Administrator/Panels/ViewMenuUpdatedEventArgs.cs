/*
 * Event data that carries three flags: Expand, ExpandAll and Collapse.
 */
using System;

namespace Welnetix.Administrator.Panels
{
    public class ViewMenuUpdatedEventArgs : EventArgs
    {
        public bool Expand;
        public bool ExpandAll;
        public bool Collapse;
    }
}

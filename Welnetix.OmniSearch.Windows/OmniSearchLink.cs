/*
 * A link label, hidden from the designer toolbox, that fills its parent, sizes to its text and
 * runs the given routine with the shared search data.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
    [ToolboxItem(false)]
    internal class OmniSearchLink : LinkLabel
    {
        public OmniSearchLink(string text, OmniSearchData compositeData, OmniSearchDelegate onClicked)
        {
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AutoSize = true;
            this.Text = text;
            // It handles MouseClick rather than LinkClicked, so the mouse overload of DoEvent
            // applies and only left-button clicks run the routine.
            this.MouseClick += new OmniSearchEvent(onClicked, compositeData).DoEvent;
        }
    }
}

using System;
using System.Linq;
using System.Windows.Forms;
using Welnetix.Metadata;

namespace Welnetix.Administrator
{
    /// <summary>
    /// An index group: its name, owner table and whether it spans one table; its member indexes
    /// are listed.
    /// </summary>
    internal class WelnetixPageIndexGroup : WelnetixPopupPage
    {
        public void InitializePage(OdxIndexGroup group)
        {
            AddText("Name", group.Name, v => group.Name = v);
            AddList("Owner Table", group.Database.Tables, group.OwnerTable, v => group.OwnerTable = (OdxTable)v);
            AddCheck("Single Table", group.SingleTable, v => group.SingleTable = v);
            AddField("Indexes", new Label { AutoSize = true, Text = String.Join(", ", group.Indexes.Select(i => i.Index == null ? null : i.Index.Name)) });
        }
    }
}

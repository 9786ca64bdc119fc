using System.Windows.Forms;
using Welnetix.Metadata;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Popup of a table row in the new-environment wizard: the table's columns with their
    /// datatypes and whether each has its own index. On the indexing step a column's index can
    /// be added (Word for text, Key for the rest) or removed, which makes the table's indexing
    /// custom (DataChanged).
    /// </summary>
    internal class WelnetixPageWizardTableDetail : WelnetixPopupPage
    {
        public void InitializePage(WelnetixEnvironmentFile envFile, OdxTable table, bool readOnly)
        {
            ClearFields();
            AddField("Table", new Label { Text = string.Format("{0} ({1} rows)", table.Name, table.Nodes[0].Rows), AutoSize = true });
            foreach (OdxColumn column in table.Columns)
            {
                OdxColumn c = column;
                AddCheck(string.Format("{0}  {1}", c.Name, c.Datatype), c.hasSimpleIndex, v =>
                {
                    if (v) { c.ChangeIndexType(c.Datatype.Dataclass == OdxColumnDataclass.CHARACTER ? OdxIndexType.Word : OdxIndexType.Key); }
                    else { table.DeleteIndex(c.Index); }
                }).Enabled = !readOnly;
            }
        }
    }
}

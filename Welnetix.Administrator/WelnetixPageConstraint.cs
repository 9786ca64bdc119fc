/*
 * Builds an editing popup for one constraint, writing each change straight back to the constraint
 * object. Column check boxes add or remove constraint columns, and the reference-table list,
 * enabled only for foreign keys, attaches the primary or unique key of the chosen table. The type
 * and reference controls depend on each other, which is why the reference box is declared before
 * the type callback that uses it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Welnetix.Metadata;

namespace Welnetix.Administrator
{
    /// <summary>
    /// A constraint of the constraints grid: its name, type, columns and, for a foreign key, the
    /// referenced table, whose primary or unique key becomes the reference constraint.
    /// </summary>
    internal class WelnetixPageConstraint : WelnetixPopupPage
    {
        private const string NONE = "";

        public void InitializePage(OdxConstraint constraint, WelnetixEnvironmentFile envFile)
        {
            OdxTable table = constraint.Table;
            ComboBox reference = null;
            AddText("Name", constraint.Name, v => constraint.Name = v);
            AddList("Type", WelnetixEnum.GetEnumValues(typeof(OdxConstraintType)), constraint.Type, v =>
            {
                constraint.Type = (OdxConstraintType)v;
                // Changing the type away from FOREIGN disables the reference list and selects its
                // empty entry.
                reference.Enabled = constraint.Type == OdxConstraintType.FOREIGN;
                if (!reference.Enabled) { reference.SelectedItem = NONE; }
            });
            CheckedListBox columns = AddField("Columns", new CheckedListBox { CheckOnClick = true, Height = 90 });
            foreach (OdxColumn column in table.Columns)
            {
                // A column starts checked when the constraint already uses it.
                columns.Items.Add(column.Name, constraint.Columns.Any(c => c.Column == column));
            }
            columns.ItemCheck += (s, a) =>
            {
                // List indexes match table.Columns because the items were added in that order.
                OdxColumn column = table.Columns[a.Index];
                // ItemCheck fires before the state changes, so NewValue is the state being
                // applied.
                if (a.NewValue == CheckState.Checked) { constraint.AddColumn().Column = column; }
                else { constraint.DeleteColumn(constraint.Columns.First(c => c.Column == column)); }
                OnDataChanged();
            };
            // Choices are the empty entry first, then every other table of the database that has a
            // primary or unique key.
            object[] tables = new object[] { NONE }.Concat(table.Database.Tables.Where(t => t != table && KeyOf(t) != null).Select(t => t.Name)).ToArray();
            reference = AddList("Reference Table", tables, constraint.ReferenceConstraint == null ? NONE : constraint.ReferenceConstraint.Table.Name, v =>
            {
                // The old reference is always removed; the empty entry matches no table, so none
                // is set.
                constraint.DeleteReferenceConstraint();
                OdxTable target = Array.Find(table.Database.Tables, t => t.Name == (string)v);
                if (target != null) { constraint.SetReferenceConstraint(KeyOf(target)); }
            });
            reference.Enabled = constraint.Type == OdxConstraintType.FOREIGN;
        }

        private static OdxConstraint KeyOf(OdxTable table)
        {
            // Sorting by type means that, when a table has both kinds of key, the one whose type
            // sorts lower is chosen.
            return table.Constraints.OrderBy(c => c.Type).FirstOrDefault(c => c.Type == OdxConstraintType.PRIMARY || c.Type == OdxConstraintType.UNIQUE);
        }
    }
}

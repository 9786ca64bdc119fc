/*
 * A combo box that only allows picking from its list and draws each item itself. The text it draws
 * comes from the item's ToString, or is empty for a null item, and uses the item's foreground
 * color.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Welnetix.Administrator.Panels
{
    [ToolboxItem(false)]
    internal class DropDownListComboBox : ComboBox
    {
        public DropDownListComboBox()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (e.State == DrawItemState.Focus)
            {
                e.DrawFocusRectangle();
            }

            // Index is -1 when there is no current item, such as an empty list, so only the
            // background is painted.
            if (e.Index < 0 || e.Index >= this.Items.Count)
            {
                return;
            }

            object item = this.Items[e.Index];            
            string displayText = item == null ? "" : item.ToString();

            using (Brush brush = new SolidBrush(e.ForeColor))
            {
                e.Graphics.DrawString(displayText, e.Font, brush, e.Bounds);
            }
        }
    }
}

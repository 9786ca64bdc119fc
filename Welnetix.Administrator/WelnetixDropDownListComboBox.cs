/*
 * Drop-down-list combo box that draws each item itself, as the item's ToString text in the item's
 * colors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    [ToolboxItem(false)]
    internal class WelnetixDropDownListComboBox : ComboBox
    {
        public WelnetixDropDownListComboBox()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // The focus rectangle is drawn only when Focus is the sole state flag.
            if (e.State == DrawItemState.Focus)
            {
                e.DrawFocusRectangle();
            }

            // An index outside the items, such as -1 when nothing is selected, gets only the
            // background.
            if ((e.Index < 0) || (e.Index >= this.Items.Count))
            {
                return;
            }

            object item = Items[e.Index];
            String text = (item != null) ? item.ToString() : "";

            using (Brush textBrush = new SolidBrush(e.ForeColor))
            {
                e.Graphics.DrawString(text, e.Font, textBrush, e.Bounds);
            }
        }

    }
}

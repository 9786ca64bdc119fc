using System;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator.Utilities
{
    /// <summary>
    /// One-pixel separator line along the top edge of the control.
    /// </summary>
    public class AdministratorLine : Control
    {
        public AdministratorLine()
        {
            SetStyle(ControlStyles.Selectable, false);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
        }
    }
}

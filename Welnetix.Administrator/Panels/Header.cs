/*
 * A label styled as a header, with white text on a #0E95A7 background. The colors are applied only
 * at run time, so the designer shows a plain label.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Welnetix.Administrator.Panels
{
    [System.ComponentModel.ToolboxItem(false)]
    public class Header : Label
    {
        public Header()
        {
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime) { return; }

            this.ForeColor = System.Drawing.ColorTranslator.FromHtml("#FFF");
            this.BackColor = System.Drawing.ColorTranslator.FromHtml("#0E95A7");
        }
    }
}

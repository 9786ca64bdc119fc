using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Base of the program's dialogs: the system dialog font, and the double-buffered create
    /// params that the panels and drop-down windows share.
    /// </summary>
    internal class WelnetixDialog : Form
    {
        private const int WS_EX_COMPOSITED = 0x02000000;

        public static CreateParams SetDoubleBuffered(CreateParams cp)
        {
            cp.ExStyle |= WS_EX_COMPOSITED;
            return cp;
        }

        protected void InitializeFont()
        {
            Font = SystemFonts.MessageBoxFont;
        }
    }
}

/*
 * Resizes a page so it keeps the right and bottom gap it had to this button when Initialize ran,
 * plus 8 extra pixels of height, after the button moves; Initialize must run before AdjustSize.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    [ToolboxItem(false)]
    internal class WelnetixAnchorButton : Button
    {
        private UserControl _page;
        private Size _distance;

        public void Initialize(UserControl page)
        {
            _page = page;
            _distance = new Size(_page.Width - this.Location.X,
                                 _page.Height - this.Location.Y);
        }

        public void AdjustSize()
        {
            _page.SuspendLayout();
            _page.Width = this.Location.X + _distance.Width;
            _page.Height = this.Location.Y + _distance.Height + 8;
            _page.ResumeLayout();
        }
    }
}

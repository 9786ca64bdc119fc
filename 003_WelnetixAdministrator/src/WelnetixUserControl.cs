using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Base for user controls here. Its create params pass through
    /// WelnetixDialog.SetDoubleBuffered.
    /// </summary>
    internal class WelnetixUserControl : UserControl
    {
        protected override CreateParams CreateParams
        {
            get
            {
                return WelnetixDialog.SetDoubleBuffered(base.CreateParams);
            }
        }
    }
}

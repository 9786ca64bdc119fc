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

        // Mono's ContainerControl hands each key to the menu items' shortcuts, which cast the
        // key's top-level control to Form: in a drop-down popup that is the drop-down.
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return TopLevelControl is Form && base.ProcessCmdKey(ref msg, keyData);
        }
    }
}

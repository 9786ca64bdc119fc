using System.Windows.Forms;

namespace Welnetix.Administrator.Panels.Docking
{
    /// <summary>
    /// A panel window that a tree node shows (AdministratorTreeNode.GetPanelContent).
    /// </summary>
    public class DockContent : Form
    {
        public bool IsActivated
        {
            get { return Form.ActiveForm == this; }
        }
    }
}

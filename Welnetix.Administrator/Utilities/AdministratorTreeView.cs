using System.Windows.Forms;

namespace Welnetix.Administrator.Utilities
{
    /// <summary>
    /// Tree view holding AdministratorTreeNodes; the nodes put their images in its image list.
    /// </summary>
    public class AdministratorTreeView : TreeView
    {
    }
}

using System.Windows.Forms;

namespace Welnetix.Administrator.Utilities
{
    /// <summary>
    /// Combo box of the utilities' dialogs (the host list of the file dialog).
    /// </summary>
    public class AdministratorComboBox : ComboBox
    {
    }
}

using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("Welnetix.Tests")]

namespace Welnetix.Administrator
{
    internal static class Program
    {
        /// <summary>
        /// The main window; the controller updates its menus through it.
        /// </summary>
        internal static AdministratorForm MainForm;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm = new AdministratorForm();
            Application.Run(MainForm);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Welnetix.Administrator.Utilities;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Save As: 009's file dialog, prefilled with the environment file's host, port and name. On OK
    /// the file chosen takes the content and is saved as Save does (XML, then the optional .sql
    /// file); it is then OdxEnvironmentFile.
    /// </summary>
    internal class WelnetixDialogSave : AdministratorFileDialog
    {
        private WelnetixDialogOpen.HostFile _hostFile;
        private string _directory;

        public WelnetixEnvironmentFile OdxEnvironmentFile { get { return _hostFile.OdxEnvironmentFile; } }

        public WelnetixDialogSave(WelnetixController controller)
        {
        }

        public void InitializeDialog(List<WelnetixConnection> connections, WelnetixEnvironmentFile envFile)
        {
            _hostFile = new WelnetixDialogOpen.HostFile(connections) { OdxEnvironmentFile = envFile, FullName = envFile.FullName };
            _hostFile.Connection.HostName = envFile.OdxConnection.HostName;
            _hostFile.Connection.Port = envFile.OdxConnection.Port;
            _directory = envFile.Directory;
        }

        public new DialogResult ShowDialog(IWin32Window owner)
        {
            if (ShowSaveFileDialog(Program.MainForm, _hostFile, _directory) != DialogResult.OK) { return DialogResult.Cancel; }
            try
            {
                using (WelnetixDialogStatus dlg = new WelnetixDialogStatus())
                {
                    dlg.ShowDialog(() => OdxEnvironmentFile.SaveContent(dlg, true, true));
                }
            }
            catch (Exception e)
            {
                WelnetixMessageBox.Error(e);
                return DialogResult.Cancel;
            }
            return DialogResult.OK;
        }
    }
}

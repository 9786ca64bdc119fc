using System.Windows.Forms;

namespace Welnetix.OmniSearch.Windows
{
    /// <summary>
    /// Picks an environment file for a new connection, with the host and port of its server when
    /// it is not opened locally. Empty host and port are null.
    /// </summary>
    public class OmniSearchDlgConnect : OmniSearchDlgFile
    {
        private TextBox _host;
        private TextBox _port;

        public string Filename
        {
            get { return FileName; }
        }

        public string Host
        {
            get { return NullIfEmpty(_host.Text); }
        }

        public string Port
        {
            get { return NullIfEmpty(_port.Text); }
        }

        public OmniSearchDlgConnect()
            : base("New Connection", "Environment file", new OpenFileDialog() { Filter = "Welnetix Environment Files (*.xml)|*.xml|All Files (*.*)|*.*" }, null)
        {
            _host = AddText("Host", "tbHost");
            _port = AddText("Port", "tbPort");
        }

        protected override string CheckInput()
        {
            if (FileName.Length == 0) return "Enter the environment file.";
            if (Host != null && Port == null) return "Enter the port of the host.";
            return null;
        }

        private static string NullIfEmpty(string text)
        {
            text = text.Trim();
            return text.Length == 0 ? null : text;
        }
    }
}

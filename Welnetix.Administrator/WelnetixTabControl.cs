using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// The tab control on the right of the main window: one page per shown node or query.
    /// Selecting a tab tells the controller, which selects the tab's node in the explorer.
    /// </summary>
    [ToolboxItem(false)]
    internal class WelnetixTabControl : TabControl
    {
        private WelnetixController _controller;

        public WelnetixController Controller
        {
            set { _controller = value; }
        }

        public new WelnetixTabPage SelectedTab
        {
            get { return base.SelectedTab as WelnetixTabPage; }
            set { base.SelectedTab = value; }
        }

        public WelnetixTabPage FindTabPage(WelnetixTreeNode treeNode)
        {
            foreach (WelnetixTabPage page in TabPages)
            {
                if (page.TreeNode == treeNode) { return page; }
            }
            return null;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            // A page's icon joins the image list once the page joins the control.
            WelnetixTabPage page = e.Control as WelnetixTabPage;
            if (page != null && page.Icon != null)
            {
                if (ImageList == null) { ImageList = new ImageList(); }
                if (!ImageList.Images.ContainsKey(page.ImageKey)) { ImageList.Images.Add(page.ImageKey, page.Icon); }
            }
            base.OnControlAdded(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            // Mono moves the focus out of a removed page before it corrects the selected index.
            if (SelectedIndex < TabCount) { base.OnEnter(e); }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (_controller != null) { _controller.OnTabSelected(); }
        }
    }

    /// <summary>
    /// A tab of the main window: shows the panel of a tree node, or a query (004's search control).
    /// </summary>
    [ToolboxItem(false)]
    internal class WelnetixTabPage : TabPage
    {
        public WelnetixTreeNode TreeNode { get; set; }

        public UserControl Content { get; set; }

        public Welnetix.OmniSearch.Windows.OmniSearch OmniSearch
        {
            get { return Content as Welnetix.OmniSearch.Windows.OmniSearch; }
        }

        /// <summary>
        /// Position the tab takes when it is shown again; -1 appends it.
        /// </summary>
        public int InitialIndex { get; set; } = -1;

        public Image Icon { get; private set; }

        public void SetIcon(string key, Bitmap image)
        {
            Icon = image;
            ImageKey = key;
        }
    }
}

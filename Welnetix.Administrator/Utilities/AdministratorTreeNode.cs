using Welnetix.Administrator.Panels.Docking;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator.Utilities
{
    /// <summary>
    /// Represents a node that can be placed in a AdministratorTreeView control.
    /// </summary>
    public class AdministratorTreeNode : TreeNode
    {
        /// <summary>
        /// Child nodes created with the two-argument constructor point here at the root node that
        /// owns the hosted panel. A root node points at itself.
        /// </summary>
        private AdministratorTreeNode _mainNode;
        private Image _image;
        private ToolStripItem _expandItem;
        private ToolStripItem _collapseItem;
        private ToolStripItem _expandAllItem;
        private ToolStripItem _collapseAllItem;

        /// <summary>
        /// Gets main node of the current tree node.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AdministratorTreeNode MainNode
        {
            get
            {
                return _mainNode;
            }
        }

        /// <summary>
        /// Initializes a new instance of the AdministratorTreeNode class.
        /// </summary>
        public AdministratorTreeNode()
        {
            InitializeComponent();
            // A node created without a main node is its own main node, so ActivatePanelContent
            // always has a node to ask.
            _mainNode = this;
        }

        /// <summary>
        /// Initializes a new instance of the AdministratorTreeNode class with the specified main node and label text.
        /// </summary>
        public AdministratorTreeNode(AdministratorTreeNode mainNode, string text)
            : base(text)
        {
            InitializeComponent();
            _mainNode = mainNode;
        }

        /// <summary>
        /// Sets the node image of this tree node to default image (folder).
        /// </summary>
        public void SetDefaultNodeIcon()
        {
            SetNodeIcon("folder", Properties.Resources.folder);
        }

        /// <summary>
        /// Sets the node image of this tree node and adds the image to image list.
        /// </summary>
        /// <param name="imageKey">The key to access the image in the image list.</param>
        /// <param name="image">The image to display next to the node.</param>
        public void SetNodeIcon(string imageKey, Image image)
        {
            // Only the key is stored here. The image reaches the tree's ImageList later, in
            // SetImageIndex, because the node may not belong to a TreeView yet.
            this.ImageKey = imageKey;
            this._image = image;
        }

        /// <summary>
        /// Attach the image of this tree node to the specified tree view.
        /// </summary>
        /// <param name="treeView">The tree view to attach the image.</param>
        public void SetImageIndex(TreeView treeView)
        {
            if (this.ImageKey != null)
            {
                if (treeView.ImageList == null)
                {
                    treeView.ImageList = new ImageList();
                }

                // Images are keyed by name, so nodes that share a key share one image. The first
                // node attached with a given key decides the image used.
                if (_image != null && !treeView.ImageList.Images.ContainsKey(this.ImageKey))
                {
                    treeView.ImageList.Images.Add(this.ImageKey, _image);
                }

                // If no selected image is set, TreeView draws the selected node with its default
                // image index. Copying the key keeps the icon the same when the node is selected.
                if (string.IsNullOrEmpty(SelectedImageKey))
                {
                    this.SelectedImageKey = this.ImageKey;
                }
            }

            // Recurses through the whole subtree, so attaching the root once covers every
            // descendant that is an AdministratorTreeNode.
            SetImageIndex(treeView, this.Nodes);
        }

        /// <summary>
        /// Gets the state of the node.
        /// </summary>
        public NodeState GetNodeState()
        {
            NodeState state = new NodeState();

            // A node with no children leaves every flag false, so all four expand/collapse menu
            // items are disabled.
            if (this.Nodes.Count > 0)
            {
                if (this.IsExpanded)
                {
                    state.enableCollapse = state.enableCollapseAll = true;

                    // Expand All stays available while any descendant that has children is still
                    // collapsed.
                    if (!IsNodesExpanded(this.Nodes))
                    {
                        state.enableExpandAll = true;
                    }
                }
                else
                {
                    state.enableExpand = state.enableExpandAll = true;
                }
            }

            return state;
        }

        /// <summary>
        /// Parses the node text into project name and file name.
        /// </summary>
        /// <param name="text">The node text to parse.</param>
        /// <param name="name">The project name.</param>
        /// <param name="filename">The project file name.</param>
        public void ParseNodeText(string text, out string name, out string filename)
        {
            name = null;
            filename = null;

            // Expects text in the form "Name (file)". For "Alpha (a.prj)" the name is "Alpha",
            // taken by dropping the space before the parenthesis, and the filename is "a.prj".
            // Without a '(' both outputs stay null.
            int x = text.IndexOf('(');

            if (x != -1)
            {
                // If '(' is the first character, x - 1 is -1 and Substring throws.
                name = text.Substring(0, x - 1);

                x++;

                int y = text.IndexOf(')', x);

                // Without a closing ')', the name is still returned and filename stays null.
                if (y != -1)
                {
                    filename = text.Substring(x, y - x);
                }
            }
        }

        /// <summary>
        /// Checks the build progress.
        /// </summary>
        /// <param name="list">The list containing nodes that are in build progress.</param>
        public void CheckBuildProgress(List<AdministratorTreeNode> list)
        {
            // Depth-first, parent before children. The list may already hold entries from other
            // subtrees and is only appended to.
            if (this.IsBuildInProgress())
            {
                list.Add(this);
            }

            foreach (TreeNode node in this.Nodes)
            {
                AdministratorTreeNode adminNode = node as AdministratorTreeNode;

                if (adminNode != null)
                {
                    adminNode.CheckBuildProgress(list);
                }
            }
        }

        /// <summary>
        /// Attach all images of the tree nodes to the specified tree view.
        /// </summary>
        /// <param name="treeView">The tree view to attach the images.</param>
        /// <param name="nodes">The collection of nodes to set.</param>
        public static void SetImageIndex(TreeView treeView, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                AdministratorTreeNode adminNode = node as AdministratorTreeNode;

                if (adminNode != null)
                {
                    adminNode.SetImageIndex(treeView);
                }
            }
        }

        /// <summary>
        /// Activates the panel content this node hosts.
        /// </summary>
        /// <returns>Returns true if the content is not active.</returns>
        internal bool ActivatePanelContent()
        {
            // Asks the main node rather than this node, so selecting any descendant activates the
            // panel of the node that owns it.
            DockContent content = _mainNode.GetPanelContent();

            // Returns false both when there is no content and when it is already active, so
            // callers can't tell these two cases apart.
            if (content != null && !content.IsActivated)
            {
                content.Activate();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Occurs when the menu UI is about to be updated.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        public virtual void OnUpdateMenuUI(EventArgs e)
        {
        }

        /// <summary>
        /// Occurs after the tree node is selected.
        /// </summary>
        /// <param name="e">The TreeViewEventArgs that contains the event data.</param>
        public virtual void OnAfterSelect(TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// Sets the panel content on this tree node.
        /// </summary>
        /// <param name="node">The tree node to host the content.</param>
        /// <param name="content">The control to host.</param>
        public virtual void SetPanelContent(AdministratorTreeNode node, Control content)
        {
        }

        /// <summary>
        /// Gets the panel content hosted by this node.
        /// </summary>
        /// <returns>The dock content containing the control hosted by the tree node.</returns>
        public virtual DockContent GetPanelContent()
        {
            DockContent result = null;

            // By default a node holds no panel itself. It returns the first non-null content found
            // in a depth-first search of its children. Overrides that own a panel end the search.
            foreach (TreeNode node in this.Nodes)
            {
                AdministratorTreeNode adminNode = node as AdministratorTreeNode;

                if (adminNode != null)
                {
                    result = adminNode.GetPanelContent();

                    if (result != null)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Saves the file associated with tree node.
        /// </summary>
        public virtual void SaveFile()
        {
        }

        /// <summary>
        /// Saves the file with a different name.
        /// </summary>
        public virtual void SaveFileAs()
        {
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public virtual void CloseFile()
        {
        }

        /// <summary>
        /// Determines if the build is in progress.
        /// </summary>
        /// <returns>Returns true if the build is in progress.</returns>
        public virtual bool IsBuildInProgress()
        {
            return false;
        }

        /// <summary>
        /// Determines if the tree node or the project itself is modified.
        /// </summary>
        /// <returns>Returns true if the tree node or the project itself is modified.</returns>
        public virtual bool IsModified()
        {
            return false;
        }

        /// <summary>
        /// Sets the modified flag of the tree node and the project.
        /// </summary>
        /// <param name="modified">The flag to set.</param>
        public virtual void SetModified(bool modified)
        {
        }

        /// <summary>
        /// Gets the filename of the project associated with the tree node.
        /// </summary>
        /// <returns>The filename of the associated project.</returns>
        public virtual string GetFileName()
        {
            // The base defaults, an empty filename and port 0, mean "no associated project" for
            // node types that don't override them.
            return string.Empty;
        }

        /// <summary>
        /// Gets the port number of the project associated with the tree node.
        /// </summary>
        /// <returns>The port number of the project associated with the tree node.</returns>
        public virtual int GetPortNumber()
        {
            return 0;
        }

        /// <summary>
        /// Aborts the build.
        /// </summary>
        public virtual void AbortBuild()
        {
        }

        /// <summary>
        /// Creates the context menu strip items of the tree node.
        /// </summary>
        protected virtual void CreateContextMenuStripItems()
        {
        }

        /// <summary>
        /// Adds node and select the new node.
        /// </summary>
        /// <param name="node">The tree node to add.</param>
        protected void AddNode(AdministratorTreeNode node)
        {
            AdministratorTreeView view = this.TreeView as AdministratorTreeView;

            if (view != null)
            {
                // The image is registered before the node is added, so its icon resolves as soon
                // as it appears.
                node.SetImageIndex(view);
            }

            this.Nodes.Add(node);

            node.Expand();
            // This throws if the parent is not attached to a TreeView, even though the image step
            // above tolerates a missing view.
            this.TreeView.SelectedNode = node;
        }

        /// <summary>
        /// Selects the child node with the specified text.
        /// </summary>
        /// <param name="text">The text to search.</param>
        protected void SelectNode(string text)
        {
            foreach (TreeNode node in this.Nodes)
            {
                if (node.Text == text)
                {
                    this.TreeView.SelectedNode = node;
                    break;
                }
            }
        }

        /// <summary>
        /// Deletes the child node with the specified text.
        /// </summary>
        /// <param name="text">The text to search.</param>
        /// <returns>Returns true if the node was found and removed.</returns>
        protected bool DeleteNode(string text)
        {
            bool found = false;

            if (AdministratorMessageBox.Prompt("Do you want to delete " + text + " ?"))
            {
                foreach (TreeNode node in this.Nodes)
                {
                    if (node.Text == text)
                    {
                        // Removing while enumerating is allowed only because the loop breaks right
                        // after. Only the first child with matching text is removed.
                        this.Nodes.Remove(node);
                        found = true;
                        break;
                    }
                }

                // The parent is reselected even when no match was found, as long as the user
                // confirmed.
                this.TreeView.SelectedNode = this;

            }

            return found;
        }

        /// <summary>
        /// Adds the expand/collapse context menu items.
        /// </summary>
        protected void AddExpandCollapseItems()
        {
            // A separator goes in only when derived items already exist, so the menu never starts
            // with one.
            if (this.ContextMenuStrip.Items.Count > 0)
            {
                this.ContextMenuStrip.Items.Add("-");
            }

            _expandItem = this.ContextMenuStrip.Items.Add("Expand", null, delegate(object sender, EventArgs e)
            {
                this.Expand();
            });

            _collapseItem = this.ContextMenuStrip.Items.Add("Collapse", null, delegate(object sender, EventArgs e)
            {
                // Collapse(true) collapses this node but leaves the children's expanded state
                // alone, while Collapse(false) under "Collapse All" collapses the children too.
                this.Collapse(true);
            });

            this.ContextMenuStrip.Items.Add("-");

            _expandAllItem = this.ContextMenuStrip.Items.Add("Expand All", null, delegate(object sender, EventArgs e)
            {
                this.ExpandAll();
            });

            _collapseAllItem = this.ContextMenuStrip.Items.Add("Collapse All", null, delegate(object sender, EventArgs e)
            {
                this.Collapse(false);
            });
        }
        private void InitializeComponent()
        {
            this.ContextMenuStrip = new ContextMenuStrip();
            this.ContextMenuStrip.Opening += new CancelEventHandler(ContextMenuStrip_Opening);
        }

        private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Items are built lazily on the first opening. A node that adds no items keeps an
            // empty menu and triggers this on every opening.
            if (this.ContextMenuStrip.Items.Count == 0)
            {
                CreateContextMenuStripItems();
            }

            // Derived nodes update their own items before the shared expand/collapse items are
            // refreshed.
            OnUpdateMenuUI(e);

            // The expand/collapse items exist only if AddExpandCollapseItems ran, and then all
            // four are set together.
            if (_expandItem != null)
            {
                NodeState state = this.GetNodeState();

                _expandAllItem.Enabled = state.enableExpandAll;
                _expandItem.Enabled = state.enableExpand;

                _collapseAllItem.Enabled = state.enableCollapseAll;
                _collapseItem.Enabled = state.enableCollapse;
            }

            // Stops an empty menu from appearing as a blank popup.
            e.Cancel = this.ContextMenuStrip.Items.Count == 0;
        }

        /// <summary>
        /// True when every descendant that has children is expanded. Leaf nodes are ignored, and an
        /// empty collection counts as fully expanded.
        /// </summary>
        private bool IsNodesExpanded(TreeNodeCollection nodes)
        {
            bool fullyExpanded = true;

            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    if (!node.IsExpanded || !IsNodesExpanded(node.Nodes))
                    {
                        fullyExpanded = false;
                        break;
                    }
                }
            }

            return fullyExpanded;
        }

        /// <summary>
        /// Stores state of the node.
        /// </summary>
        public struct NodeState
        {
            /// <summary>
            /// true, if node can be expanded
            /// </summary>
            public bool enableExpand;

            /// <summary>
            /// true, if node can be expanded all
            /// </summary>
            public bool enableExpandAll;

            /// <summary>
            /// true, if node can be collapsed
            /// </summary>
            public bool enableCollapse;

            /// <summary>
            /// true, if node can be collapsed all
            /// </summary>
            public bool enableCollapseAll;
        }
    }
}

/*
 * A tree view that sends selection and double-clicks to the controller and keeps its image list in
 * step with each node's ImageKey. It also reports the right edge of its widest node. The
 * controller must be set before any node is selected, because both event overrides call it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    [ToolboxItem(false)] 
    internal class WelnetixTreeView : TreeView
    {
        private WelnetixController _controller;

        /// <summary>
        /// Hides the base property so callers get the node type directly.
        /// </summary>
        public new WelnetixTreeNode SelectedNode
        {
            // Returns null for nodes that are not WelnetixTreeNode.
            get { return base.SelectedNode as WelnetixTreeNode; }
            set { base.SelectedNode = value; }
        }

        /// <summary>
        /// Recomputed on every read by walking the whole tree; hidden from the designer and the
        /// property grid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int MaximumWidth
        {
            get { return CalculateMaxWidth(Nodes, 0); }
        }

        public WelnetixController Controller
        {
            set { _controller = value; }
        }

        public WelnetixTreeView()
        {
            // Double buffering and painting only in WM_PAINT reduce flicker while nodes and icons
            // change.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        public void AddHostNode(WelnetixTreeNode treeNode)
        {
            // The last root node is cast to a host node. If it is the All Hosts node (null
            // connection), the new host is inserted before it, so All Hosts stays at the bottom.
            if (Nodes.Count != 0 && ((WelnetixTreeNodeHost)Nodes[Nodes.Count - 1]).OdxConnection == null)
            {
                Nodes.Insert(Nodes.Count - 1, treeNode);
            }
            else
            {
                Nodes.Add(treeNode);
            }
            RefreshIcon(treeNode);
        }

        /// <summary>
        /// Calls from other threads are marshalled to the control's thread with Invoke. Nodes with
        /// a blank ImageKey and all of their children are skipped. The image list is created on
        /// first use, and each key is added once, so the first image registered under a key is used
        /// for every node with that key.
        /// </summary>
        public void RefreshIcon(WelnetixTreeNode treeNode)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    RefreshIcon(treeNode);
                }));
                return;
            }

            if (String.IsNullOrWhiteSpace(treeNode.ImageKey))
            {
                return;
            }
            if (ImageList == null)
            {
                ImageList = new ImageList();
            }
            if (!ImageList.Images.ContainsKey(treeNode.ImageKey))
            {
                ImageList.Images.Add(treeNode.ImageKey, treeNode.Image);
            }
            // Using the same key for the selected image keeps the icon unchanged when the node is
            // selected.
            treeNode.SelectedImageKey = treeNode.ImageKey;
            foreach (WelnetixTreeNode node in treeNode.Nodes)
            {
                RefreshIcon(node);
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            _controller.OnNodeSelected(e.Node as WelnetixTreeNode, false);
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);
            // A double-click reaches the controller with doubleClick true, which lets an
            // environment node open its file.
            _controller.OnNodeSelected(e.Node as WelnetixTreeNode, true);
        }

        /// <summary>
        /// Carries the widest right edge through the recursion; for example, a root ending at 120
        /// with a child ending at 180 gives 180.
        /// </summary>
        private int CalculateMaxWidth(TreeNodeCollection nodes, int maxWidth)
        {
            foreach (TreeNode node in nodes)
            {
                maxWidth = Math.Max(Math.Max(maxWidth, node.Bounds.Right), CalculateMaxWidth(node.Nodes, maxWidth));
            }
            return maxWidth;
        }
    }
}

/*
 * Turns a configured criteria tree, stored as a flat list of nodes with numeric levels, into an
 * ASP.NET TreeView, and wraps it in a container, optionally inside a content section. A stack of
 * open ancestors attaches each node to its parent. Each tree node's Value records the node's
 * 1-based position in the list, and the selection handler maps that back to the configured node.
 * Nodes without a dynamic panel only expand and collapse; selecting any other node adds its
 * dynamic panel to the control's target panel and flags the count as changed. Labels stay current
 * through each node's TextChanged event.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.WebControls
{ // namespace
    internal class OmniSearchCriteriaTree : IOmniSearchCriteriaTree
    { // OmniSearchCriteriaTree
        protected criteriaTreeType _data;
        protected string _controlID;
        protected string _selectedValue;

        public OmniSearchCriteriaTree(criteriaTreeType criteriaTree)
        { // OmniSearchCriteriaTree
            _data = criteriaTree;
        } // OmniSearchCriteriaTree

        #region IOmniSearchCriteriaTree Members
        private string _targetPanelID;

        public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        { // CreateRuntimeControl
            // On first creation, set up the unique id of the control and
            // decide whether the initial view of the tree is to be applied.
            bool setInitialView = false;
            // The control ID and the initial view are set only on the first creation. Later
            // rebuilds reuse the ID and keep whatever Collapsed state the nodes hold.
            if (string.IsNullOrEmpty(_controlID))
            { // set id and setInitialView
                _controlID = compositeData.UniqueControlID;

                if (_data.trees.initialViewSpecified) setInitialView = true;
            } // set id and setInitialView

            // Refreshed on every build, so the selection handler adds panels to the currently
            // configured target.
            _targetPanelID = control.targetPanelID;
            TreeView webTreeView = new TreeView();

            webTreeView.ID = _controlID;

            webTreeView.NodeStyle.VerticalPadding = 2;
            webTreeView.NodeStyle.HorizontalPadding = 5;
            // The handler is bound through an OmniSearchEvent built with compositeData, which
            // reaches it as e.CompositeData.
            webTreeView.SelectedNodeChanged += new EventHandler(new OmniSearchEvent(new OmniSearchDelegate(OnSelectedNodeChanged), compositeData).DoEvent);

            treesTypeTree tree = _data.trees.tree;

            webTreeView.ExpandImageUrl = string.IsNullOrEmpty(tree.expandImage) ? compositeData.DefaultExpandImage : tree.expandImage;
            webTreeView.ExpandImageToolTip = "Expand Node";
            webTreeView.CollapseImageUrl = string.IsNullOrEmpty(tree.collapseImage) ? compositeData.DefaultCollapseImage : tree.collapseImage;
            webTreeView.CollapseImageToolTip = "Collapse Node";
            webTreeView.NoExpandImageUrl = string.IsNullOrEmpty(tree.noExpandImage) ? compositeData.DefaultNoExpandImage : tree.noExpandImage;

            int nodeCounter = 0;
            // Holds the chain of open ancestors; its depth equals the level of the last node
            // pushed.
            System.Collections.Generic.Stack<TreeNode> nodeSearch = new System.Collections.Generic.Stack<TreeNode>();

            foreach (nodesTypeNode node in tree.nodes ?? new nodesTypeNode[0]) {
                // Levels start at 1, and popping until the stack is shallower than the level
                // leaves the parent on top. For levels 1, 2, 2, 1, the first node becomes a root,
                // the next two become its children, and the last becomes a new root.
                int level = int.Parse(node.level);

                // Pop off any levels that we need to.
                while (level <= nodeSearch.Count) nodeSearch.Pop();

                // The counter is 1-based and counts every node, so a value suffix n names the node
                // at index n - 1.
                nodeCounter++;

                TreeNode treeNode = new TreeNode(node.Text);
                treeNode.ToolTip = node.hoverHelp;

                if (node.dynamicPanelID == null) {
                    treeNode.Value = string.Format("OmniSearchParent_{0}", nodeCounter);
                    // With Expand as the select action, a click toggles the node instead of
                    // selecting it, so only dynamic-panel nodes raise SelectedNodeChanged.
                    treeNode.SelectAction = TreeNodeSelectAction.Expand;

                    if (setInitialView) {
                        switch (_data.trees.initialView) {
                            case initialViewType.allCollapsed:
                                // The initial view is written back into the configured node, which
                                // is why later rebuilds keep it.
                                node.Collapsed = true;
                                break;
                            case initialViewType.firstExpanded:
                                // firstExpanded leaves only level-1 nodes open.
                                node.Collapsed = !(level == 1);
                                break;
                        }
                    }

                    if (node.Collapsed)
                        treeNode.Collapse();
                    else
                        treeNode.Expand();
                } else {
                    treeNode.Value = string.Format("OmniSearchChild_{0}", nodeCounter);
                }

                // The configured node keeps a reference to its tree node so label changes can be
                // pushed to it. The immediate call replaces the first text with the label, bolded
                // when the node is selected.
                node.TreeNode = treeNode;
                node.TextChanged += new EventHandler(OnNodeTextChanged);
                OnNodeTextChanged(node, EventArgs.Empty);

                if (nodeSearch.Count == 0) {
                    webTreeView.Nodes.Add(treeNode);
                } else {
                    // After the pops above, the top of the stack is the parent.
                    nodeSearch.Peek().ChildNodes.Add(treeNode);
                }

                nodeSearch.Push(treeNode);
            }

            OmniSearchWebControl container = new OmniSearchWebControl();

            if (tree.content != null) {
                OmniSearchDiv c = new OmniSearchDiv();

                tree.content.CreateContentControl(compositeData, c, webTreeView, null);

                container.Controls.Add(c);
            } else {
                container.Controls.Add(webTreeView);
            }

            // A read-only search disables the whole container and, with it, the tree.
            if (compositeData.ReadOnly) container.Enabled = false;

            return container;
        } // CreateRuntimeControl

        public void EditRuntimeControl(OmniSearchData compositeData)
        { // EditRuntimeControl
        } // EditRuntimeControl
        #endregion

        private void OnSelectedNodeChanged(object sender, OmniSearchEventArgs e)
        { // OnSelectedNodeChanged
            TreeView tree = (TreeView)sender;

            // remember the value of the selected node
            if (tree.SelectedNode != null) {
                // A null selected node keeps the value from the previous selection.
                _selectedValue = tree.SelectedNode.Value;
            }

            // find the treeNodeType
            int nodeCounter = int.Parse(_selectedValue.Split('_')[1]);
            nodesTypeNode node = null;

            // Counts down to the node at the parsed position: "OmniSearchChild_4" stops at index
            // 3.
            for (int i = 0; i < _data.trees.tree.nodes.Length; i++) {
                nodeCounter--;
                if (nodeCounter == 0) {
                    node = _data.trees.tree.nodes[i];
                    break;
                }
            }

            // A position outside the node list leaves node null.
            if (node == null) throw new Exception("Can't find the node");

            // add the node's dynamic panel to the targeted panel
            if (node.dynamicPanelID != null) {
                // Marks the node selected, then adds its dynamic panel to the target panel, using
                // the node text as the source info.
                node.Selected = true;
                panelsTypePanel panel = e.CompositeData.FindPanel(_targetPanelID, true);

                OmniSearchSourceInfo info = new OmniSearchSourceInfo();
                info.Text = node.Text;

                panel.AddPanel(e.CompositeData, node.dynamicPanelID, info, true);
                // Tells the caller the search count must be recalculated.
                e.CountChanged = true;
            }
        }

        private void OnNodeTextChanged(object sender, EventArgs e) {
            nodesTypeNode node = sender as nodesTypeNode;

            // Changes that arrive before a tree node is attached are ignored.
            if (node == null || node.TreeNode == null) return;

            TreeNode treeNode = node.TreeNode as TreeNode;
            if (treeNode == null) return;

            // Set the weight of the label based upon the selection state.
            treeNode.Text = node.Selected ? string.Format(@"<b>{0}</b>", node.label) : node.label;
        }
    } // class
} // namespace

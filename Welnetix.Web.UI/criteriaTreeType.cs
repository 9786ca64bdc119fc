namespace Welnetix.Web.UI
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Collections.Generic;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "OmniSearch")]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [Serializable()]
    [DesignerCategoryAttribute("code")]
    public class nodesTypeNode
    {
        protected bool _selected;
        [NonSerialized()]
        private TreeNode _treeNode;

        private string levelField;
        private string labelField;
        private string hoverHelpField;
        private string popupHelpField;
        private string dynamicPanelIDField;

        public string DisplayText { get { return _selected ? string.Format("<b>{0}</b>", label) : label; } }
        public string Text { get { return label; } }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
                if (_treeNode != null)
                {
                    _treeNode.Text = DisplayText;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SelectedSpecified
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
            }
        }

        protected internal TreeNode TreeNode { get { return _treeNode; } set { _treeNode = value; } }

        public void Reset()
        {
            _selected = false;
            if (_treeNode != null)
            {
                _treeNode.Text = DisplayText;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string level
        {
            get
            {
                return this.levelField;
            }
            set
            {
                this.levelField = value;
            }
        }

        /// <remarks/>
        public string label
        {
            get
            {
                return this.labelField;
            }
            set
            {
                this.labelField = value;
            }
        }

        /// <remarks/>
        public string hoverHelp
        {
            get
            {
                return this.hoverHelpField;
            }
            set
            {
                this.hoverHelpField = value;
            }
        }

        /// <remarks/>
        public string popupHelp
        {
            get
            {
                return this.popupHelpField;
            }
            set
            {
                this.popupHelpField = value;
            }
        }

        /// <remarks/>
        public string dynamicPanelID
        {
            get
            {
                return this.dynamicPanelIDField;
            }
            set
            {
                this.dynamicPanelIDField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [Serializable()]
    [DesignerCategoryAttribute("code")]
    public class criteriaTreeType : OmniSearchBaseControl
    {
        public class CriteriaTreeData
        {
            private int _activeTreeIndex = -1;

            public int ActiveTreeIndex
            {
                get
                {
                    return _activeTreeIndex;
                }
                set
                {
                    _activeTreeIndex = value;
                }
            }
        }
        protected CriteriaTreeData _data;
        protected string _selectedValue;
        private string _targetPanelID;

        private treesType treesField;
    
        public CriteriaTreeData TreeData { get { return _data; } set { _data = value; } }
        private int ActiveTreeIndex
        {
            get
            {
                if (_data == null) _data = new CriteriaTreeData();
                return _data.ActiveTreeIndex;
            }
            set
            {
                if (_data == null) _data = new CriteriaTreeData();
                _data.ActiveTreeIndex = value;
            }
        }

        public override Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            if (string.IsNullOrEmpty(control.targetPanelID))
                throw new Exception("No target panel in the criteriaTree");
            _targetPanelID = control.targetPanelID;

            TreeView tree_view = new TreeView();
            tree_view.ID = GetUniqueID(compositeData);
            tree_view.NodeStyle.VerticalPadding = 2;
            tree_view.NodeStyle.HorizontalPadding = 5;
            tree_view.SelectedNodeChanged += new EventHandler(new OmniSearchEvent(OnSelectedNodeChanged, compositeData, EventType.SelectedNodeChanged).DoEvent);

            Control control_return = tree_view;

            bool set_expand_level = false;
            if (ActiveTreeIndex < 0)
            {
                ActiveTreeIndex = 0;
                set_expand_level = trees.initialViewSpecified;
            }

            if (trees.tree[ActiveTreeIndex].nodes == null)
                throw new Exception("No nodes in the tree");

            treesTypeTree tree_type = trees.tree[ActiveTreeIndex];

            tree_view.ExpandImageUrl = string.IsNullOrEmpty(tree_type.expandImage) ? compositeData.DefaultExpandImage : tree_type.expandImage;
            tree_view.ExpandImageToolTip = "Expand Node";
            tree_view.CollapseImageUrl = string.IsNullOrEmpty(tree_type.collapseImage) ? compositeData.DefaultCollapseImage : tree_type.collapseImage;
            tree_view.CollapseImageToolTip = "Collapse Node";
            tree_view.NoExpandImageUrl = string.IsNullOrEmpty(tree_type.noExpandImage) ? compositeData.DefaultNoExpandImage : tree_type.noExpandImage;

            int node_index = 0;
            Stack<TreeNode> node_stack = new Stack<TreeNode>();
            for (int i = 0; i < tree_type.nodes.Length; ++i)
            {
                nodesTypeNode node_type = tree_type.nodes[i];
                int current_level = int.Parse(node_type.level);

                //Pop stack to the level before the current level
                while (current_level <= node_stack.Count)
                    node_stack.Pop();

                ++node_index;
                TreeNode tree_node = new TreeNode(node_type.DisplayText);
                tree_node.ToolTip = node_type.hoverHelp;
                if (node_type.dynamicPanelID == null)
                {
                    tree_node.Value = string.Format("OmniSearchParent_{0}", node_index);
                    tree_node.SelectAction = TreeNodeSelectAction.Expand;
                }
                else
                    tree_node.Value = string.Format("OmniSearchChild_{0}", node_index);

                node_type.TreeNode = tree_node;

                //Make sure that there is something in the stack as the container for the tree view
                if (node_stack.Count == 0)
                    tree_view.Nodes.Add(tree_node); //This is the first node in the stack
                else
                    node_stack.Peek().ChildNodes.Add(tree_node);

                //Add to stack
                node_stack.Push(tree_node);
            }

            //Add content text if any
            if (tree_type.content != null)
            {
                OmniSearchDiv content_div = new OmniSearchDiv();
                tree_type.content.CreateControlContent(compositeData, content_div, tree_view, null);
                control_return = content_div;
            }

            if (set_expand_level)
            {
                switch (trees.initialView)
                {
                    case initialViewType.COLLAPSEALL:
                        tree_view.ExpandDepth = 0;
                        break;
                    case initialViewType.EXPANDFIRST:
                        tree_view.ExpandDepth = 1;
                        break;
                    default:
                        break;
                }
            }

            return control_return;
        }

        public override void ResetSearch()
        {
            base.ResetSearch();
            for (int i = 0; i < trees.tree[ActiveTreeIndex].nodes.Length; ++i)
            {
                nodesTypeNode node = trees.tree[ActiveTreeIndex].nodes[i];
                if (node.Selected)
                    node.Reset();
            }
        }

        public override void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
        {
            if (e.CountChanged) //Remove any dynamic panels
                for (int i = 0; i < trees.tree[ActiveTreeIndex].nodes.Length; ++i)
                {
                    nodesTypeNode node = trees.tree[ActiveTreeIndex].nodes[i];
                    if (node.dynamicPanelID != null && node.Selected)
                    {
                        panelsTypePanel p = e.CompositeData.FindPanel(node.dynamicPanelID, false);
                        if (p == null) node.Reset();
                    }
                }
        }

        private void OnSelectedNodeChanged(object sender, OmniSearchEventArgs e)
        {
            TreeView tree_view = (TreeView)sender;
            if (tree_view.SelectedNode != null)
                _selectedValue = tree_view.SelectedNode.Value;

            string[] tokens = _selectedValue.Split('_');
            int nodeIndex = int.Parse(tokens[1]); //[0] is the OmniSearch prefix

            //Find selected node
            nodesTypeNode nodeType = null;
            for (int i = 0; i < trees.tree[ActiveTreeIndex].nodes.Length; ++i)
            {
                --nodeIndex;
                if (nodeIndex == 0)
                {
                    nodeType = trees.tree[ActiveTreeIndex].nodes[i];
                    break;
                }
            }
            if (nodeType == null)
                throw new Exception("Can't find the node");

            if (nodeType.dynamicPanelID != null)
            {
                nodeType.Selected = true; //Reset later

                //Clear all the panels and create a new one
                panelsTypePanel panel = e.CompositeData.FindPanel(_targetPanelID, true);
                panel.AddPanel(e.CompositeData, nodeType.dynamicPanelID, nodeType.Text, null, 0, true);
                e.CountChanged = true; //Reset panel result sets
            }
        }

        /// <remarks/>
        public treesType trees
        {
            get
            {
                return this.treesField;
            }
            set
            {
                this.treesField = value;
            }
        }
    }
}

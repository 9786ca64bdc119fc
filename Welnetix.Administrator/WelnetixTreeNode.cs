/*
 * Base tree node for the administrator explorer. It holds the node's icon and controller, builds a
 * context menu that subclasses fill on first opening, and offers lookups that walk up to typed
 * ancestors or down to the tables folder. On each menu opening, the subclass hook adds items and
 * computes a MenuItemFlags. The Update...MenuUI methods then toggle items by their name key,
 * separators are tidied, and the node becomes the selected node. Table lookup, add, delete and
 * tool-update requests go to the tables child, to the table node itself, or to the nearest
 * database or environment ancestor.
 */
using Welnetix.Metadata;
using Welnetix.OmniSearch.Windows;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Welnetix.Administrator
{
    [ToolboxItemAttribute(false)]
    class WelnetixTreeNode : TreeNode
    {
        /// <summary>
        /// Shared with subclasses; every menu action and selection hook calls back into this
        /// controller.
        /// </summary>
        protected WelnetixController _controller;
        /// <summary>
        /// Bitmap kept so Dispose can release it; normally assigned through SetNodeIcon.
        /// </summary>
        Image _image;

        // Attributes
        public Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
            }
        }
        /// <summary>
        /// Hides the base TreeView property with a typed view; it is null while the node is not in
        /// a tree or the tree is of another type.
        /// </summary>
        public WelnetixTreeView TreeView
        {
            get
            {
                return base.TreeView as WelnetixTreeView;
            }
        }


        // Node Navigation
        public WelnetixTreeNodeHost HostNode
        {
            get
            {
                // Like the other navigation properties, this returns this node or its nearest
                // ancestor whose runtime type is exactly the requested type, or null; subclasses
                // of that type do not match.
                return GetParentNode(typeof(WelnetixTreeNodeHost)) as WelnetixTreeNodeHost;
            }
        }
        public WelnetixTreeNodeEnvironments EnvironmentsNode
        {
            get
            {
                return GetParentNode(typeof(WelnetixTreeNodeEnvironments)) as WelnetixTreeNodeEnvironments;
            }
        }
        public WelnetixTreeNodeEnvironment EnvironmentNode
        {
            get
            {
                return GetParentNode(typeof(WelnetixTreeNodeEnvironment)) as WelnetixTreeNodeEnvironment;
            }
        }
        public WelnetixTreeNodeDatabase DatabaseNode
        {
            get
            {
                return GetParentNode(typeof(WelnetixTreeNodeDatabase)) as WelnetixTreeNodeDatabase;
            }
        }


        // Constructors
        public WelnetixTreeNode(WelnetixController controller, string text = null) : base(text)
        {
            _controller = controller;

            // Starts with no image key; SetNodeIcon assigns one later.
            ImageKey    = null;
            // Each node owns its own strip, created empty; subclasses add the items lazily in
            // OnOpeningContextMenuStrip.
            ContextMenuStrip = new ContextMenuStrip();
            // Runs on every opening. The subclass hook adds items on first use and toggles them
            // for the current state, and separators are then tidied against that final visibility.
            ContextMenuStrip.Opening += (s, a) => {
                OnOpeningContextMenuStrip();
                FixMenuStripSeparators();
                // Clears any cancel set before this handler ran, so the strip opens with the items
                // just built.
                a.Cancel = false;
                // A right-click does not change the TreeView selection on its own, so the node
                // whose menu is open is made the selected node here.
                if (TreeView.SelectedNode != this)
                {
                    TreeView.SelectedNode = this;
                }
            };
        }
        /// <summary>
        /// Hook for committing pending edits; empty in the base node.
        /// </summary>
        public virtual void EndEdit()
        {
        }


        // Behaviors
        public virtual void OnSelected(bool doubleClick)
        {
            // The base selection only refreshes the controller's menu for this node;
            // WelnetixTreeNodeDatabase calls this first and then shows its panel.
            _controller.UpdateMenuUI(this);
        }
        /// <summary>
        /// Hook that fills the flags for this node; the base leaves every flag at its default.
        /// </summary>
        public virtual void UpdateMenuFlags(MenuItemFlags flags)
        {
        }
        public virtual WelnetixTabPage GetTabPage()
        {
            // Asks the parent, so the page comes from the nearest ancestor that overrides this;
            // the cast throws if the parent is not an WelnetixTreeNode.
            return ((WelnetixTreeNode)Parent).GetTabPage();
        }


        // Operations
        public virtual void Dispose()
        {
            // Releases the icon and the context menu, then recurses into children of this type;
            // other children are skipped, and the node itself stays in its collection.
            if (_image != null)
            {
                _image.Dispose();
            }
            if (ContextMenu != null)
            {
                ContextMenu.Dispose();
            }
            // Recursion runs each subclass override for the whole subtree, for example the
            // database node unhooking its event.
            foreach (TreeNode item in Nodes)
            {
                WelnetixTreeNode node = item as WelnetixTreeNode;
                if (node != null)
                {
                    node.Dispose();
                }
            }
        }


        //
        // Protected Callbacks
        //
        protected virtual void OnOpeningContextMenuStrip()
        {
        }


        //
        // Protected Operations
        //
        protected virtual void PerformToolUpdate(string task)
        {
        }


        //
        // Public Operations
        //
        public void SelectTableNode(OdxTable odxTable)
        {
            WelnetixTreeNode tableNode = FindTableNode(odxTable);
            if (tableNode != null)
            {
                // Selection goes through the controller's explorer rather than through this node's
                // TreeView.
                _controller.Explorer.SelectedNode = tableNode;
            }
        }
        public void DeleteTableNode(OdxTable odxTable)
        {
            WelnetixTreeNode tableNode = FindTableNode(odxTable);
            if (tableNode != null)
            {
                // Removes the node from its parent's collection only; it is not disposed here.
                tableNode.Parent.Nodes.Remove(tableNode);
            }
        }
        public WelnetixTreeNodeTable AddTableNode(OdxTable odxTable)    // returns WelnetixTreeNodeTable
        {
            // Stays null when no tables node is found; in that case FindTablesNode has already
            // shown an error.
            WelnetixTreeNodeTable tableNode = null;
            // Either this node, when it is the tables folder, or its direct tables child.
            WelnetixTreeNodeTables tablesNode = FindTablesNode();
            if (tablesNode != null)
            {
                tableNode = tablesNode.AddTreeNodeTable(odxTable);
            }
            return tableNode;
        }
        public void ExecuteToolUpdate(string task)
        {
            // Routing order: a table node handles the task itself; otherwise the nearest database
            // node (which can be this node); otherwise the nearest environment node. With none of
            // these, the task is dropped.
            WelnetixTreeNodeTable tn = this as WelnetixTreeNodeTable;
            if (tn != null)
            {
                tn.PerformToolUpdate(task);
                return;
            }
            WelnetixTreeNodeDatabase dn = this.DatabaseNode;
            if (dn != null)
            {
                dn.PerformToolUpdate(task);
                return;
            }
            WelnetixTreeNodeEnvironment en = this.EnvironmentNode;
            if (en != null)
            {
                en.PerformToolUpdate(task);
            }
        }


        //
        // Public Menu Operations
        //
        public void UpdateConnectDisconnectMenuUI(MenuItemFlags flags)
        {
            // Exactly one of Connect and Disconnect is visible at a time.
            ShowContextMenuItem("Connect", !flags.IsConnected);
            ShowContextMenuItem("Disconnect", flags.IsConnected);
        }
        public void UpdateNewOpenMenuUI(MenuItemFlags flags)
        {
            // New and Open are offered only while connected.
            ShowContextMenuItem("New", flags.IsConnected);
            ShowContextMenuItem("Open", flags.IsConnected);
        }
        public void UpdateSaveCloseAllMenuUI(MenuItemFlags flags)
        {
            // A zero count hides the item. Example: 2 open files and 0 modified shows Close All
            // but hides Save All.
            ShowContextMenuItem("SaveAll", flags.ModifyCount != 0);
            ShowContextMenuItem("CloseAll", flags.OpenCount != 0);
        }
        public void UpdateCloseMenuUI(MenuItemFlags flags)
        {
            ShowContextMenuItem("Close", flags.IsOpened);
            ShowContextMenuItem("CloseAll", flags.OpenCount != 0);
        }
        public void UpdateSaveMenuUI(MenuItemFlags flags)
        {
            ShowContextMenuItem("Save", flags.IsModified);
            ShowContextMenuItem("SaveAs", flags.AllowSaveAs);
            ShowContextMenuItem("SaveAll", flags.ModifyCount != 0);
        }
        public void UpdateExpandCollapseMenuFlags(MenuItemFlags flags)
        {
            // A leaf gets all three flags false, which hides all four expand and collapse items.
            if (Nodes.Count == 0)
            {
                flags.IsCollapsed = flags.IsExpanded = flags.IsExpandedAll = false;
                return;
            }
            flags.IsExpanded = IsExpanded;
            // Collapsed is simply the opposite of the node's own expansion, regardless of its
            // descendants.
            flags.IsCollapsed = !flags.IsExpanded;
            // Checked recursively: true only when every node with children below this one is
            // expanded.
            flags.IsExpandedAll = IsAllNodesExpanded(this.Nodes);
        }
        public void UpdateExpandCollapseMenuUI(MenuItemFlags flags)
        {
            // Example: an expanded node with one collapsed child that has children gives
            // IsExpanded true and IsExpandedAll false, so Expand and Collapse All are hidden while
            // Expand All and Collapse are shown. A collapsed node shows only Expand and Expand
            // All.
            ShowContextMenuItem("Expand", flags.IsCollapsed);
            ShowContextMenuItem("ExpandAll", flags.IsCollapsed || (flags.IsExpanded && !flags.IsExpandedAll));
            ShowContextMenuItem("Collapse", flags.IsExpanded);
            ShowContextMenuItem("CollapseAll", flags.IsExpanded && flags.IsExpandedAll);
        }


        //
        // Protected Menu Definitions
        //
        protected void AddConnectDisconnectMenuItems()
        {
            // The last constructor argument is the item's Name, which is the key
            // ShowContextMenuItem looks up; every Add...MenuItems method follows this pattern.
            ContextMenuStrip.Items.Add(new ToolStripMenuItem("Connect", null, (s, a) =>
            {
                // Selection is re-run only after a successful connect, so the node's selection
                // handling sees the connected state.
                if (_controller.ConnectHost(this))
                {
                    _controller.OnNodeSelected(this, false);
                }
                
            }, "Connect"));
            ContextMenuStrip.Items.Add(new ToolStripMenuItem("Disconnect", null, (s, a) =>
            {
                _controller.DisconnectHost();

            }, "Disconnect"));
            ContextMenuStrip.Items.Add(new ToolStripSeparator());
        }
        protected void AddNewOpenMenuItems()
        {
            // Parent item without a click handler; only its drop-down entries act.
            ToolStripMenuItem newItem = new ToolStripMenuItem("New", null, null, "New");
            newItem.DropDownItems.Add("Environment...", null, (s, a) =>
            {
                _controller.CreateNewEnvironmentFile();

            });
            newItem.DropDownItems.Add("Query...", null, (s, a) =>
            {
                _controller.CreateNewQueryFile();

            });
            ContextMenuStrip.Items.Add(newItem);

            ToolStripMenuItem openItem = new ToolStripMenuItem("Open", null, null, "Open");
            openItem.DropDownItems.Add("Environment...", null, (s, a) =>
            {
                _controller.OpenEnvironmentFile();

            });
            openItem.DropDownItems.Add("Query...", null, (s, a) =>
            {
                _controller.OpenQueryFile();

            });
            ContextMenuStrip.Items.Add(openItem);

            ContextMenuStrip.Items.Add(new ToolStripSeparator());
        }
        protected void AddSaveCloseAllMenuItems()
        {
            ContextMenuStrip.Items.Add(new ToolStripMenuItem("Save All", null, (s, a) =>
            {
                _controller.SaveAllFiles();

            }, "SaveAll"));
            ContextMenuStrip.Items.Add(new ToolStripMenuItem("Close All", null, (s, a) =>
            {
                _controller.CloseAllFiles(null);

            }, "CloseAll"));
            ContextMenuStrip.Items.Add(new ToolStripSeparator());
        }
        protected void AddCloseMenuItems()
        {
            ContextMenuStrip.Items.Add(new ToolStripMenuItem("Close", null, (s, a) =>
            {
                // Close acts on this node, while Close All passes null to the controller.
                _controller.CloseFile(this);

            }, "Close"));
            ContextMenuStrip.Items.Add(new ToolStripMenuItem("Close All", null, (s, a) =>
            {
                _controller.CloseAllFiles(null);

            }, "CloseAll"));
            ContextMenuStrip.Items.Add(new ToolStripSeparator());
        }
        protected void AddSaveMenuItems()
        {
            ContextMenuStrip.Items.Add(new ToolStripMenuItem("Save", null, (s, a) =>
            {
                _controller.SaveFile(this);

            }, "Save"));
            ContextMenuStrip.Items.Add(new ToolStripMenuItem("Save As...", null, (s, a) =>
            {
                _controller.SaveFileAs(this);

            }, "SaveAs"));
            ContextMenuStrip.Items.Add(new ToolStripMenuItem("Save All", null, (s, a) =>
            {
                _controller.SaveAllFiles();

            }, "SaveAll"));
            ContextMenuStrip.Items.Add(new ToolStripSeparator());
        }
        protected void AddQueryMenuitems(WelnetixEnvironmentFile envFile, string tableName = null, bool separator = true)
        {
            ContextMenuStrip.Items.Add(new ToolStripMenuItem("Open Query...", null, (s, a) =>
            {
                _controller.OpenQueryFile();

            }, "OpenQuery"));
            // New Query is created without a Name, so no Update...MenuUI call can hide it.
            ToolStripMenuItem NewMenuItem = new ToolStripMenuItem("New Query");
            // Each entry captures envFile and tableName, so a query created from this menu targets
            // the file and table given when the menu was built.
            NewMenuItem.DropDownItems.Add("ActiveCount", null, (s, a) => {
                _controller.CreateNewQueryFile(envFile, QueryType.ActiveCount, tableName);
            });
            NewMenuItem.DropDownItems.Add("PowerSearch", null, (s, a) => {
                _controller.CreateNewQueryFile(envFile, QueryType.PowerSearch, tableName);
            });
            NewMenuItem.DropDownItems.Add("SQL Window", null, (s, a) => {
                _controller.CreateNewQueryFile(envFile, QueryType.SQL, tableName);
            });
            ContextMenuStrip.Items.Add(NewMenuItem);
            // Callers can pass false to omit the trailing separator.
            if (separator)
            {
                ContextMenuStrip.Items.Add(new ToolStripSeparator());
            }
        }
        protected void AddRemoveMenuItems()
        {
            ContextMenuStrip.Items.Add(new ToolStripMenuItem("Remove from Explorer", null, (s, a) =>
            {
                _controller.RemoveNode(this, true);

            }, "Remove"));
            ContextMenuStrip.Items.Add(new ToolStripSeparator());
        }
        /// <summary>
        /// With all set to false, only Expand and Collapse exist, and ShowContextMenuItem then does
        /// nothing for the missing keys.
        /// </summary>
        protected void AddExpandCollapseMenuItems(bool all = true)
        {
            ContextMenuStrip.Items.Add(new ToolStripMenuItem("Expand", null, (s, a) =>
            {
                _controller.ExpandNode(false);

            }, "Expand"));
            if (all)
            {
                ContextMenuStrip.Items.Add(new ToolStripMenuItem("Expand All", null, (s, a) =>
                {
                    _controller.ExpandNode(true);

                }, "ExpandAll"));
            }
            ContextMenuStrip.Items.Add(new ToolStripMenuItem("Collapse", null, (s, a) =>
            {
                _controller.CollapseNode(false);

            }, "Collapse"));
            if (all)
            {
                ContextMenuStrip.Items.Add(new ToolStripMenuItem("Collapse All", null, (s, a) =>
                {
                    _controller.CollapseNode(true);

                }, "CollapseAll"));
            }
        }
        protected void ShowContextMenuItem(string key, bool visible)
        {
            // The key indexer searches only the top-level items by Name, so drop-down entries are
            // out of reach; an absent key gives null and the call does nothing.
            var item = ContextMenuStrip.Items[key];
            if (item != null)
            {
                item.Available = visible;
            }
        }
        
        
        //
        // Helpers
        //
        protected void SetDefaultIcon()
        {
            SetNodeIcon("defIcon", Properties.Resources.defIcon);
        }
        protected void SetFolderIcon()
        {
            SetNodeIcon("folder", Properties.Resources.folder);
        }
        protected void SetNodeIcon(string imageKey, Bitmap bm)
        {
            // Makes the bitmap's default transparent colour transparent, changing the bitmap in
            // place before it is stored and shown.
            bm.MakeTransparent();
            this.Image = bm;
            this.ImageKey = imageKey;
            // Skipped while the node is not in a WelnetixTreeView, for example when called from a
            // subclass constructor before the node is added.
            if (TreeView != null)
            {
                TreeView.RefreshIcon(this);
            }
        }
        protected WelnetixTreeNode FindChildNode(Type type)
        {
            // Compares exact types, so a subclass of the requested type does not match; a child
            // that is not an WelnetixTreeNode makes the cast throw.
            foreach (WelnetixTreeNode node in Nodes)
            {
                if (node.GetType() == type)
                {
                    return node;
                }
            }
            return null;
        }
        WelnetixTreeNode GetParentNode(Type type)
        {
            WelnetixTreeNode node = null;
            // Starts at this node, so a node can match its own type, and stops at the first exact
            // match or at the root. Example: from a table node, DatabaseNode climbs through the
            // tables folder to the database and returns it.
            WelnetixTreeNode parent = this;
            do 
            {
                if (parent.GetType() == type)
                {
                    node = parent;
                }
                // A parent that is not an WelnetixTreeNode ends the walk as if it were the root.
                parent = parent.Parent as WelnetixTreeNode;

            } while (node == null && parent != null);
            return node;
        }
        private WelnetixTreeNodeTables FindTablesNode()
        {
            // Accepts this node itself first, then looks among direct children only; grandchildren
            // are not searched.
            WelnetixTreeNodeTables tablesNode = this as WelnetixTreeNodeTables;
            if (tablesNode == null)
            {
                WelnetixTreeNode node = FindChildNode(typeof(WelnetixTreeNodeTables));
                if (node == null)
                {
                    // Reports the missing folder to the user and still returns null, so callers
                    // have to check the result.
                    WelnetixMessageBox.Error("Internal error (no WelnetixTreeNodeTables)");
                }
                tablesNode = node as WelnetixTreeNodeTables;
            }
            return tablesNode;
        }
        private WelnetixTreeNode FindTableNode(OdxTable odxTable)
        {
            // This node could itself be an WelnetixTreeNodeTable
            WelnetixTreeNodeTable tableNode = this as WelnetixTreeNodeTable;
            if (tableNode != null)
            {
                // The node itself matches only by reference to the same OdxTable instance, while
                // the tables folder's children are matched by table name.
                if (object.ReferenceEquals(tableNode.OdxTable, odxTable))
                {
                    return tableNode;
                }
                // Cleared so that a non-matching self is not returned as the result.
                tableNode = null;
            }
            // Look in the WelnetixTreeNodeTables child nodes
            WelnetixTreeNode tablesNode = FindTablesNode();
            if (tablesNode != null)
            {
                // Every child of the tables folder is cast to WelnetixTreeNodeTable; the first one
                // whose table name equals odxTable.Name wins.
                foreach (WelnetixTreeNodeTable node in tablesNode.Nodes)
                {
                    if (node.OdxTable.Name == odxTable.Name)
                    {
                        tableNode = node;
                        break;
                    }
                }
            }
            return tableNode;
        }
        private bool IsAllNodesExpanded(TreeNodeCollection nodes)
        {
            // An empty collection, or one with only leaves, yields true; leaves are ignored
            // because they cannot be expanded.
            bool ret = true;
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    // Short-circuits: a collapsed node ends the search before its subtree is
                    // visited.
                    if (!node.IsExpanded || !IsAllNodesExpanded(node.Nodes))
                    {
                        ret = false;
                        break;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// This routine will hide separators next to each other and at the ends of the items.
        /// </summary>
        private void FixMenuStripSeparators ()
        {
            if (ContextMenuStrip.Items.Count == 0)
            {
                return;
            }
            // lastAvailable means a visible non-separator item has been seen since the last
            // separator; it starts false, so a leading separator is hidden.
            bool lastAvailable = false;
            ToolStripItem lastVisibleItem = null;
            for (int m = 0; m < ContextMenuStrip.Items.Count; m++)
            {
                ToolStripItem item = ContextMenuStrip.Items[m];
                // Exact type check; a subclass of ToolStripSeparator is treated as a normal item.
                if (item.GetType() == typeof(ToolStripSeparator))
                {
                    // Example: for [Save, Sep, hidden Close, Sep, Expand, Sep], the first Sep is
                    // shown, the second is hidden because nothing visible came before it, and the
                    // third is shown in the loop but then hidden as the last visible item.
                    item.Available = lastAvailable;
                    if (lastAvailable)
                    {
                        lastVisibleItem = item;
                    }
                    lastAvailable = false;
                } 
                else if (item.Available)
                {
                    lastAvailable = true;
                    lastVisibleItem = item;
                }
            }
            // Hides a trailing separator that survived the loop.
            if (lastVisibleItem != null && lastVisibleItem.GetType() == typeof(ToolStripSeparator))
            {
                lastVisibleItem.Available = false;
            }
        }
        /// <summary>
        /// State flags used to show or hide context menu items.
        /// </summary>
        internal class MenuItemFlags
        {
            /// <summary>
            /// Gets or sets the number of open files.
            /// </summary>
            public int OpenCount 
            {
                get;
                set;
            }
            /// <summary>
            /// Gets or sets the number of modified open files.
            /// </summary>
            public int ModifyCount 
            {
                get;
                set;
            }
            /// <summary>
            /// Gets or sets a value indicating whether this object's host is connected.
            /// </summary>
            public bool IsConnected 
            {
                get;
                set;
            }
            /// <summary>
            /// Gets or sets a value indicating whether this node is a local host.
            /// </summary>
            public bool IsLocalNode 
            {
                get;
                set;
            }
            /// <summary>
            /// Gets or sets a value indicating whether this file is opened in the editor.
            /// </summary>
            public bool IsOpened 
            {
                get;
                set;
            }
            /// <summary>
            /// Gets or sets a value indicating if this file is marked as modified.
            /// </summary>
            public bool IsModified 
            {
                get;
                set;
            }
            /// <summary>
            /// Gets or sets a value indicating if Save As is allowed on this node.
            /// </summary>
            public bool AllowSaveAs 
            {
                get;
                set;
            }
            /// <summary>
            /// Gets or sets a value indicating whether export is allowed.
            /// </summary>
            public bool AllowExport 
            {
                get;
                set;
            }
            /// <summary>
            /// Gets or sets a value indicating whether the node is collapsed.
            /// </summary>
            public bool IsCollapsed 
            {
                get;
                set;
            }
            /// <summary>
            /// Gets or sets a value indicating whether the node is expanded.
            /// </summary>
            public bool IsExpanded 
            {
                get;
                set;
            }
            /// <summary>
            /// Gets or sets a value indicating whether all subnodes are expanded.
            /// </summary>
            public bool IsExpandedAll 
            {
                get;
                set;
            }
            /// <summary>
            /// Gets or sets a value indicating whether the tool is disabled.
            /// </summary>
            public bool NoTools 
            {
                get;
                set;
            }
        }
    }
}

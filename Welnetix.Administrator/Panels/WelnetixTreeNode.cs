/*
 * Builds the nodes of an explorer tree, each with a context menu that is filled in lazily every
 * time it is about to open. On opening, a subclass override of CreateContextMenuStrip adds its
 * file and query items, and the base adds the Connect item and the expand/collapse items. Each
 * group is added once, guarded by its stored item field. Stray separators are then removed, and
 * either the node is selected or the worker refreshes its menu. Nodes find ancestors by walking
 * Parent links and find the Tables child to locate table nodes by name. The Database node creates
 * a panel on demand, reuses it until it is disposed, and shows it in a tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Welnetix.Metadata;
using Welnetix.Metadata.Serialization;
using Welnetix.OmniSearch.Windows;

using OCL=odxoacli;

namespace Welnetix.Administrator.Panels
{
	[ToolboxItem(false)]
	public class WelnetixTreeNode : TreeNode
	{
		/// <summary>
		/// Set through SetNodeIcon and disposed in Dispose.
		/// </summary>
		private Image _image;
		
		/// <summary>
		/// Each menu-item field stays null until its group has been added, so it doubles as the
		/// once-only guard for the matching Create method.
		/// </summary>
		private ToolStripItem _connectItem;
		private ToolStripMenuItem _newItem;
		private ToolStripMenuItem _openItem;
		private ToolStripItem _saveItem, _saveAsItem, _closeItem;
		private ToolStripItem _openQueryItem;
		private ToolStripMenuItem _newQueryItem;
		private ToolStripItem _expandItem, _expandAllItem, _collapseItem, _collapseAllItem;

		/// <summary>
		/// Every menu action is forwarded to this worker; subclasses pass it on to the nodes they
		/// create.
		/// </summary>
		protected WelnetixWorker _worker;
		/// <summary>
		/// Becomes true only in CreateConnectMenuItem, once the host connection reports connected;
		/// after that the connect check is skipped and New/Open are enabled.
		/// </summary>
		private bool _connected = false;

		public Image Image
		{
			get { return _image; }
			set { _image = value; }
		}
		
		public BufferedTreeView TreeView
		{
			// Null when the node is not in a tree, or the tree is not a BufferedTreeView.
			get { return base.TreeView as BufferedTreeView; }
		}

		internal WelnetixTreeNodeHost HostNode
		{
			// Exact type match, starting at this node itself, so a host node returns itself; null
			// when no such ancestor exists.
			get { return GetParentNode(typeof(WelnetixTreeNodeHost)) as WelnetixTreeNodeHost; }
		}

		internal WelnetixTreeNodeEnvironment EnvironmentNode
		{
			get { return GetParentNode(typeof(WelnetixTreeNodeEnvironment)) as WelnetixTreeNodeEnvironment; }
		}

		internal WelnetixTreeNodeDatabase DatabaseNode
		{
			get { return GetParentNode(typeof(WelnetixTreeNodeDatabase)) as WelnetixTreeNodeDatabase; }
		}

		public WelnetixTreeNode(WelnetixWorker worker) : this(worker, null) { }
		
		public WelnetixTreeNode(WelnetixWorker worker, string text) : base(text)
		{
			_worker = worker;
			this.ImageKey = null;
			this.ContextMenuStrip = new ContextMenuStrip();

			// Runs on every opening; the once-only guards keep items from being added twice, while
			// the Connect item may appear and disappear between openings.
			this.ContextMenuStrip.Opening += delegate(object s, CancelEventArgs e) {
				CreateContextMenuStrip();
				FixMenuStripSeparators();
				// An empty menu leaves e.Cancel as it arrived.
				if (this.ContextMenuStrip.Items.Count > 0) {
					e.Cancel = false;
					// When the node is already selected, no selection change happens, so the
					// worker is asked directly to refresh this node's menu state.
					if (TreeView.SelectedNode != this) {
						TreeView.SelectedNode = this;
					} else {
						_worker.UpdateTreeNodeMenu(this);
					}
				}
			};
		}
		
		public virtual void EndEdit()
		{
		}

		public virtual void OnSelected(bool doubleClick)
		{
		}

		public virtual void UpdateFileMenuUI(FileMenuUpdatedEventArgs e)
		{
			// Parents are updated first with the same args object, so every node up to the root
			// sets its own items from one update.
			WelnetixTreeNode parent = this.Parent as WelnetixTreeNode;
			if (parent != null) { parent.UpdateFileMenuUI(e); }
			// _openItem is created together with _newItem, so checking one covers both; the same
			// holds for the save/close trio below.
			if (_newItem != null) { _newItem.Enabled = _openItem.Enabled = _connected; }
			if (_saveItem != null) { _saveItem.Enabled = e.Save; _saveAsItem.Enabled = e.SaveAs; _closeItem.Enabled = e.Close; }
			if (_newQueryItem != null) { _newQueryItem.Enabled = e.Close; } // Can't query without environment being open/recognized
		}

		public virtual BufferedTabPage GetTabPage()
		{
			// Delegates up the tree until an override returns a page, so the topmost node type
			// must override it.
			return ((WelnetixTreeNode)Parent).GetTabPage();
		}

		public virtual void Dispose()
		{
			// Subclasses call this after releasing their own resources.
			if (_image != null) { _image.Dispose(); }
			if (this.ContextMenu != null) { this.ContextMenu.Dispose(); }
		}
		
		protected virtual void CreateContextMenuStrip()
		{
			// Until connected, each opening re-checks the host connection; HostNode is resolved by
			// walking up to the nearest host ancestor.
			if (!_connected) { CreateConnectMenuItem(this.HostNode.OdxConnection); }
			if (_expandItem == null && this.Nodes.Count > 0) {
				ContextMenuStrip.Items.Add("-");
				// The boolean passed to the worker separates the single-level action from the
				// "All" variant.
				_expandItem = ContextMenuStrip.Items.Add("Expand", null, delegate(object sender, EventArgs e) { _worker.ExpandNode(false); });
				_collapseItem = ContextMenuStrip.Items.Add("Collapse", null, delegate(object sender, EventArgs e) { _worker.CollapseNode(false); });
				ContextMenuStrip.Items.Add("-");
				_expandAllItem = ContextMenuStrip.Items.Add("Expand All", null, delegate(object sender, EventArgs e) { _worker.ExpandNode(true); });
				_collapseAllItem = ContextMenuStrip.Items.Add("Collapse All", null, delegate(object sender, EventArgs e) { _worker.CollapseNode(true); });
				ContextMenuStrip.Items.Add("-");
			}
		}

		public void UpdateViewMenuUI(ViewMenuUpdatedEventArgs e)
		{
			// Example: an expanded node with one collapsed grandchild branch yields Collapse true
			// and ExpandAll true. Expand is left as it arrived in the expanded case, and Collapse
			// is left as it arrived in the collapsed case.
			if (this.Nodes.Count == 0) {
				e.Expand = e.ExpandAll = e.Collapse = false;
			} else if (this.IsExpanded) {
				e.Collapse = true;
				e.ExpandAll = !IsAllNodesExpanded(this.Nodes);
			} else {
				e.Expand = e.ExpandAll = true;
			}
			if (_expandItem != null) {
				_expandItem.Enabled = e.Expand;
				_expandAllItem.Enabled = e.ExpandAll;
				_collapseItem.Enabled = _collapseAllItem.Enabled = e.Collapse;
			}
		}

		internal void SelectTableNode(OdxTable odxTable)
		{
			// Matched by table name inside the Tables node; the selection is made through the
			// worker's explorer.
			WelnetixTreeNode node = FindTableNode(odxTable);
			if (node != null) {
				_worker.Explorer.SelectedNode = node;
			}
		}

		internal void DeleteTableNode(OdxTable odxTable)
		{
			WelnetixTreeNode node = FindTableNode(odxTable);
			if (node != null) {
				// The node's parent is the Tables node it was found in.
				node.Parent.Nodes.Remove(node);
			}
		}

		internal WelnetixTreeNodeTable AddTableNode(OdxTable odxTable)
		{
			// Stays null when no Tables node is found; FindTablesNode has already shown an error
			// in that case.
			WelnetixTreeNodeTable node = null;
			WelnetixTreeNodeTables parent = FindTablesNode();
			if (parent != null) {
				node = parent.AddTreeNodeTable(odxTable);
			}
			return node;
		}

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
			// MakeTransparent with no arguments makes the bitmap's default transparent colour
			// transparent.
			bm.MakeTransparent();
			this.Image = bm;
			this.ImageKey = imageKey;
			// During construction the node is not yet in a tree, so the icon is only stored and
			// shown once the node is attached.
			if (TreeView != null) { TreeView.RefreshIcon(this); }
		}

		protected void CreateConnectMenuItem(WelnetixConnection odxConnection)
		{
			// Three cases: no item and not connected adds Connect; no item and connected only
			// marks the node connected; an existing item with a now-live connection is removed.
			if (odxConnection == null) { return; }
			if (_connectItem == null) {
				if (!odxConnection.IsConnected) {
					_connectItem = new ToolStripMenuItem("Connect", null, delegate(object s, EventArgs e) {
						// On a successful connect, this method runs again to remove the item and
						// set _connected, and the selection handling is repeated so menus reflect
						// the new state.
						if (_worker.ConnectHost(this)) {
							CreateConnectMenuItem(odxConnection);
							_worker.OnNodeSelected(this);
						}
					});
					// RemoveConnectMenuItem relies on the Connect item and its separator sitting
					// at indexes 0 and 1.
					this.ContextMenuStrip.Items.Insert(0, _connectItem);
					this.ContextMenuStrip.Items.Insert(1, new ToolStripSeparator());
				} else {
					_connected = true;
				}
			} else if (odxConnection.IsConnected) {
				RemoveConnectMenuItem();
				_connected = true;
			}
		}

		protected void RemoveConnectMenuItem()
		{
			if (_connectItem != null) {
				// Index 1 is removed before index 0 so the second index still points at the
				// Connect item.
				this.ContextMenuStrip.Items.RemoveAt(1);
				this.ContextMenuStrip.Items.RemoveAt(0);
				_connectItem = null;
			}
		}

		protected void CreateFileNewOpenMenuItem()
		{
			if (_newItem == null) {
				_newItem = new ToolStripMenuItem("New");
				_newItem.DropDownItems.Add("Environment", null, delegate(object s, EventArgs e) { _worker.CreateNewEnvironmentFile(); });
				_newItem.DropDownItems.Add("Query", null, delegate(object s, EventArgs e) { _worker.CreateNewQueryFile(); });
				ContextMenuStrip.Items.Add(_newItem);
				
				_openItem = new ToolStripMenuItem("Open");
				_openItem.DropDownItems.Add("Environment", null, delegate(object s, EventArgs e) { _worker.OpenEnvironmentFile(); });
				_openItem.DropDownItems.Add("Query", null, delegate(object s, EventArgs e) { _worker.OpenQueryFile(); });
				ContextMenuStrip.Items.Add(_openItem);
				ContextMenuStrip.Items.Add("-");
			}
		}

		protected void CreateFileSaveCloseMenuItem()
		{
			if (_saveAsItem == null) {
				_saveItem = ContextMenuStrip.Items.Add("Save", null, delegate(object s, EventArgs e) { _worker.SaveFile(this, false); });
				_saveAsItem = ContextMenuStrip.Items.Add("Save As...", null, delegate(object s, EventArgs e) { _worker.SaveFileAs(this); });
				_closeItem = ContextMenuStrip.Items.Add("Close", null, delegate(object s, EventArgs e) { _worker.CloseFile(this); });
				ContextMenuStrip.Items.Add("-");
			}
		}

		protected void CreateQueryMenuItem(WelnetixEnvironmentFile envFile)
		{
			CreateQueryMenuItem(envFile, null);
		}

		protected void CreateQueryMenuItem(WelnetixEnvironmentFile envFile, string tableName)
		{
			// envFile and tableName are captured by the first call; later calls add nothing, so
			// the first arguments stay in effect.
			if (_openQueryItem == null) {
				_openQueryItem = ContextMenuStrip.Items.Add("Open Query...", null, delegate(object s, EventArgs e) { _worker.OpenQueryFile(); });
				_newQueryItem = new ToolStripMenuItem("New Query");
				ContextMenuStrip.Items.Add(_newQueryItem);
				_newQueryItem.DropDownItems.Add("ActiveCount", null, delegate(object s, EventArgs e) { _worker.CreateNewQueryFile(envFile, QueryType.Odx, tableName); });
				_newQueryItem.DropDownItems.Add("PowerSearch", null, delegate(object s, EventArgs e) { _worker.CreateNewQueryFile(envFile, QueryType.Txt, tableName); });
				_newQueryItem.DropDownItems.Add("SQL Window", null, delegate(object s, EventArgs e) { _worker.CreateNewQueryFile(envFile, QueryType.Sql, tableName); });
				ContextMenuStrip.Items.Add("-");
			}
		}

		protected WelnetixTreeNode FindChildNode(Type type)
		{
			foreach (WelnetixTreeNode node in this.Nodes) {
				// Only direct children are checked, by exact type; the first match wins.
				if (node.GetType() == type) { return node; }
			}
			return null;
		}

		private WelnetixTreeNode GetParentNode(Type type)
		{
			WelnetixTreeNode node = null;
			WelnetixTreeNode curr = this;
			// Stops at the first node of the requested type or at the root, whichever comes first.
			do {
				if (curr.GetType() == type) { node = curr; }
				curr = curr.Parent as WelnetixTreeNode;
			} while (node == null && curr != null);
			return node;
		}

		private WelnetixTreeNodeTables FindTablesNode()
		{
			WelnetixTreeNodeTables tablesNode;
			// A Tables node answers with itself; any other node looks among its direct children
			// and shows an error if none is there.
			if (this as WelnetixTreeNodeTables == null) {
				WelnetixTreeNode node = FindChildNode(typeof(WelnetixTreeNodeTables));
				if (node == null) { WelnetixMessageBox.Error("Internal error (no WelnetixTreeNodeTables)"); }
				tablesNode = node as WelnetixTreeNodeTables;
			} else {
				tablesNode = this as WelnetixTreeNodeTables;
			}
			return tablesNode;
		}

		private WelnetixTreeNode FindTableNode(OdxTable odxTable)
		{
			WelnetixTreeNodeTable treeNodeTable = null;
			WelnetixTreeNode tablesNode = FindTablesNode();
			if (tablesNode != null) {
				// Every child of the Tables node is cast to WelnetixTreeNodeTable; the first name
				// match wins.
				foreach (WelnetixTreeNodeTable node in tablesNode.Nodes) {
					if (node.OdxTable.Name == odxTable.Name) {
						treeNodeTable = node;
						break;
					}
				}
			}
			return treeNodeTable;
		}

		private bool IsAllNodesExpanded(TreeNodeCollection nodes)
		{
			bool allNodesExpanded = true;
			foreach (TreeNode n in nodes) {
				// Leaf nodes are ignored; a branch counts only if it is expanded and every branch
				// below it is expanded as well.
				if (n.Nodes.Count > 0) {
					if (!n.IsExpanded || !IsAllNodesExpanded(n.Nodes)) {
						allNodesExpanded = false;
						break;
					}
				}
			}
			return allNodesExpanded;
		}

		private void FixMenuStripSeparators()
		{
			// Example: [sep, A, sep, sep, B, sep] loses its leading and trailing separators to
			// become [A, sep, sep, B]. The backward pass then drops the second of two adjacent
			// separators, giving [A, sep, B].
			if (this.ContextMenuStrip.Items.Count == 0) { return; }
			Type sepType = typeof(ToolStripSeparator);
			while (this.ContextMenuStrip.Items[0].GetType() == sepType) { ContextMenuStrip.Items.RemoveAt(0); }
			while (this.ContextMenuStrip.Items[ContextMenuStrip.Items.Count - 1].GetType() == sepType) { ContextMenuStrip.Items.RemoveAt(ContextMenuStrip.Items.Count - 1); }
			bool sepFound = false;
			for (int i = (this.ContextMenuStrip.Items.Count - 1); i >= 0; i--) {
				if (this.ContextMenuStrip.Items[i].GetType() == sepType) {
					if (sepFound) {
						ContextMenuStrip.Items.RemoveAt(i);
					} else {
						sepFound = true;
					}
				} else {
					sepFound = false;
				}
			}
		}
	}

	[ToolboxItem(false)]
	internal class WelnetixTreeNodeDatabases : WelnetixTreeNode
	{
		/// <summary>
		/// Source of the databases listed below this node and of the file its menu items act on.
		/// </summary>
		private WelnetixEnvironmentFile _odxEnvironmentFile;

		public WelnetixEnvironmentFile OdxEnvironmentFile
		{
			get { return _odxEnvironmentFile; }
		}
		
		public WelnetixTreeNodeDatabases(WelnetixWorker worker, WelnetixEnvironmentFile envFile) : base(worker, "Databases")
		{
			_odxEnvironmentFile = envFile;
			this.SetFolderIcon();
			// Children are built once from the environment's databases at construction.
			foreach (OdxDatabase db in _odxEnvironmentFile.OdxEnvironment.Databases) {
				this.AddDatabase(db);
			}
			Expand();
		}

		protected override void CreateContextMenuStrip()
		{
			// The call order sets the menu order: save/close, then queries, then the base's expand
			// items. The Connect item, if any, is inserted at the top.
			CreateFileSaveCloseMenuItem();
			CreateQueryMenuItem(_odxEnvironmentFile);
			base.CreateContextMenuStrip();
		}

		public WelnetixTreeNodeDatabase AddDatabase(OdxDatabase db)
		{
			WelnetixTreeNodeDatabase node = new WelnetixTreeNodeDatabase(_worker, _odxEnvironmentFile, db);
			this.Nodes.Add(node);
			return node;
		}
	}

	[ToolboxItem(false)]
	internal class WelnetixTreeNodeDatabase : WelnetixTreeNode
	{
		private WelnetixPanelDatabase _panel;
		private WelnetixEnvironmentFile _odxEnvironmentFile;

		private OdxDatabase _odxDatabase;

		public WelnetixEnvironmentFile OdxEnvironmentFile
		{
			get { return _odxEnvironmentFile; }
		}

		public OdxDatabase OdxDatabase
		{
			get { return _odxDatabase; }
		}

		public WelnetixTreeNodeDatabase(WelnetixWorker worker, WelnetixEnvironmentFile envFile, OdxDatabase database) : base(worker, database.Name)
		{
			_odxDatabase = database;
			_odxEnvironmentFile = envFile;
			// Removing before adding keeps at most one subscription of this node's handler on the
			// file's ModifiedChanged event.
			_odxEnvironmentFile.ModifiedChanged -= new EventHandler(UpdateNodeText);
			_odxEnvironmentFile.ModifiedChanged += new EventHandler(UpdateNodeText);
			this.SetNodeIcon("database", Properties.Resources.database);
			// Each database node gets exactly one Tables child, which is what FindTablesNode looks
			// for.
			this.Nodes.Add(new WelnetixTreeNodeTables(worker, _odxEnvironmentFile, database));
		}

		protected override void CreateContextMenuStrip()
		{
			CreateFileSaveCloseMenuItem();
			CreateQueryMenuItem(_odxEnvironmentFile);
			base.CreateContextMenuStrip();
		}

		public override void OnSelected(bool doubleClick)
		{
			// The panel is reused while alive and recreated only after it has been disposed.
			if (_panel == null || _panel.IsDisposed) {
				_panel = new WelnetixPanelDatabase(_worker);
				_panel.InitializePanel(this);
			}
			_panel.UpdatePanel();
			_worker.SetTabContent(this, _panel);
			_panel.RefreshScroll();
		}
		
		public override void EndEdit()
		{
			if (_panel != null && !_panel.IsDisposed) { _panel.EndEdit(); }
		}

		public override void Dispose()
		{
			if (_panel != null) { _panel.Dispose(); }
			base.Dispose();
		}

		private void UpdateNodeText(object sender, EventArgs e)
		{
			// Runs on every modified-state change of the environment file and renames the node
			// only when the database name actually differs.
			if (this.Text != _odxDatabase.Name) {
				TreeView.SuspendLayout();
				this.Text = _odxDatabase.Name;
				TreeView.ResumeLayout();
			}
		}
	}
	
	[ToolboxItem(false)]
	internal class WelnetixTreeNodeEnvironments : WelnetixTreeNode
	{
		private ToolStripItem _saveAllItem, _closeAllItem;
		
		private WelnetixConnection _odxConnection;
		
		public WelnetixTreeNodeEnvironments(WelnetixWorker worker, WelnetixConnection odxConnection) : base(worker, "Environments")
		{
			_odxConnection = odxConnection;
			this.SetFolderIcon();
			this.Expand();
		}

		protected override void CreateContextMenuStrip()
		{
			CreateFileNewOpenMenuItem();
			if (_saveAllItem == null) {
				_saveAllItem = ContextMenuStrip.Items.Add("Save All", null, delegate(object s, EventArgs e) { _worker.SaveAllEnvironments(this); });
				_closeAllItem = ContextMenuStrip.Items.Add("Close All", null, delegate(object s, EventArgs e) { _worker.CloseAllEnvironments(this); });
				ContextMenuStrip.Items.Add("-");
			}
			base.CreateContextMenuStrip();
		}

		public override void UpdateFileMenuUI(FileMenuUpdatedEventArgs e)
		{
			// Only opened environments count. Example: three environments, two opened, one of them
			// modified, give SaveAll and CloseAll both true. Base handling then carries the same
			// args up to the parents.
			int openCount = 0;
			int modifiedCount = 0;
			foreach (WelnetixTreeNodeEnvironment node in this.Nodes) {
				if (node.OdxEnvironmentFile.IsOpened) {
					openCount++;
					if (node.OdxEnvironmentFile.IsModified) { modifiedCount++; }
				}
			}
			e.SaveAll = (modifiedCount > 0);
			e.CloseAll = (openCount > 0);
			if (_saveAllItem != null) {
				_saveAllItem.Enabled = e.SaveAll;
				_closeAllItem.Enabled = e.CloseAll;
			}
			base.UpdateFileMenuUI(e);
		}

		public void SaveEnvironments(WelnetixDialogStatus dlg)
		{
			foreach (WelnetixTreeNodeEnvironment node in this.Nodes) {
				// Only modified environments are saved; all of them share the one status dialog.
				if (node.OdxEnvironmentFile.IsModified) { node.SaveEnvironment(dlg); }
			}
		}

		public void GetOpenEnvironment(List<WelnetixTreeNodeEnvironment> list)
		{
			// Appends to the caller's list without clearing it.
			foreach (WelnetixTreeNodeEnvironment node in this.Nodes) {
				if (node.OdxEnvironmentFile.IsOpened) {
					list.Add(node);
				}
			}
		}
	}	
}

/*
 * Builds the Administrator explorer tree: a host node owns an environments folder, each
 * environment node shows its databases or tables once its file is opened, and each table node
 * opens a table panel. The host and environment nodes keep their context menus in step with
 * connection and open state. Each node creates its panel lazily on selection, hands it to the
 * worker's tab area, and disposes it with the node. The update-info classes at the end form a
 * plain tree of records: info, then nodes, then databases, then tables, each child holding a
 * reference back to its parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Welnetix.API;
using Welnetix.Library;
using Welnetix.OmniAccess;
using Welnetix.Administrator.Panels.Properties;
using Welnetix.Metadata;

namespace Welnetix.Administrator.Panels
{
	[ToolboxItem(false)]
	class WelnetixTreeNodeHost : WelnetixTreeNode
	{
		/// <summary>
		/// Created on first selection and reused after that; disposed together with this node.
		/// </summary>
		WelnetixPanelHost _panel;
		BufferedTabPage _page;
		/// <summary>
		/// Stays null for the connectionless "All Hosts" root, so AddEnvironmentNode does nothing
		/// on that node.
		/// </summary>
		WelnetixTreeNodeEnvironments _environmentsNode;
		WelnetixConnection _odxConnection;
		int _viewHost;

		#region Child Management

		public WelnetixTreeNodeHost(WelnetixWorker worker)
			: this(worker, "All Hosts", null)
		{
		}

		public WelnetixTreeNodeHost(WelnetixWorker worker, WelnetixConnection odxConnection)
			: this(worker, odxConnection.HostName, odxConnection)
		{
		}

		/// <summary>
		/// A null connection makes this the "All Hosts" root, which gets a plain host icon and no
		/// environments child; otherwise the icon shows the connection state.
		/// </summary>
		public WelnetixTreeNodeHost(WelnetixWorker worker, string text, WelnetixConnection odxConnection)
			: base(worker, text)
		{
			_odxConnection = odxConnection;

			if (_odxConnection == null)
			{
				SetNodeIcon("host", Resources.host);
			}
			else
			{
				UpdateNodeIcon();

				// Have to do this after _odxConnection is set
				_environmentsNode = new WelnetixTreeNodeEnvironments(_worker, _odxConnection);
				Nodes.Add(_environmentsNode);
			}

			this.Expand();
		}

		#endregion Child Management

		ToolStripItem _removeItem;
		/// <summary>
		/// Can run more than once on the same node: the remove item is added only the first time,
		/// and only for non-local hosts. On later calls it is just enabled or disabled. Local hosts
		/// and the root never get it.
		/// </summary>
		protected override void CreateContextMenuStrip()
		{
			if (_odxConnection != null)
			{
				CreateFileNewOpenMenuItem();

				// Add a 'Remove From Explorer' menu item if it doesn't already exist

				if (_removeItem == null && !_odxConnection.IsLocal)
				{
					_removeItem = ContextMenuStrip.Items.Add("Remove From Explorer", null, (s, e) =>
					{
						_worker.RemoveNode(this, true);
					});
					ContextMenuStrip.Items.Add("-");
				}
				else if (_removeItem != null)
				{
					// Removal is offered only while the host is disconnected.
					_removeItem.Enabled = !_odxConnection.IsConnected;
				}
			}

			base.CreateContextMenuStrip();
		}

		/// <summary>
		/// The root node has no panel, so selecting it leaves the tab content unchanged.
		/// </summary>
		public override void OnSelected(bool doubleClick)
		{
			if (_odxConnection == null)
			{
				return;
			}

			if (_panel == null)
			{
				// InitializePanel runs once; UpdatePanel below refreshes the panel on every
				// selection.
				_panel = new WelnetixPanelHost(_worker);
				_panel.InitializePanel(this);
			}

			_panel.UpdatePanel();

			_worker.SetTabContent(this, _panel);
		}

		public override BufferedTabPage GetTabPage()
		{
			// Reuses the page unless it has been disposed, but always refreshes its text so a
			// renamed node shows through.
			if (_page == null || _page.IsDisposed)
			{
				_page = new BufferedTabPage();
			}
			_page.Text = this.Text;
			_page.ToolTipText = this.Text;
			_page.SetIcon("hosticon", Resources.hosticon);

			return _page;
		}

		public override void Dispose()
		{
			if (_panel != null)
			{
				_panel.Dispose();
			}

			base.Dispose();
		}

		/// <summary>
		/// Needs a real connection, so it must not be called on the "All Hosts" root.
		/// Connect(false) is tried once, and the return value tells the caller whether it
		/// succeeded.
		/// </summary>
		public bool ConnectHost()
		{
			if (!_odxConnection.IsConnected)
			{
				_odxConnection.Connect(false);
				UpdateNodeIcon();
			}

			return _odxConnection.IsConnected;
		}

		/// <summary>
		/// Returns null when this host has no environments folder. Names are compared
		/// case-insensitively. With children "alpha" and "gamma", adding "beta" inserts at index 1
		/// because "gamma" is the first name greater than it. Adding "zeta" matches nothing, so
		/// index ends at 2, which equals Count, and the node is appended.
		/// </summary>
		public WelnetixTreeNodeEnvironment AddEnvironmentNode(WelnetixEnvironmentFile odxEnvironmentFile)
		{
			WelnetixTreeNodeEnvironment envNode = null;
			if (_environmentsNode != null)
			{
				envNode = new WelnetixTreeNodeEnvironment(_worker, odxEnvironmentFile);

				// Insert the environment alphabetically
				int index = 0;
				foreach (TreeNode node in _environmentsNode.Nodes)
				{
					WelnetixTreeNodeEnvironment tempEnvNode = node as WelnetixTreeNodeEnvironment;
					// Children that are not environment nodes are skipped but still counted, so
					// the insert index stays aligned with the collection.
					if (tempEnvNode != null && String.Compare(tempEnvNode.OdxEnvironmentFile.Filename, odxEnvironmentFile.Filename, true) > 0)
					{
						_environmentsNode.Nodes.Insert(index, envNode);
						break;
					}
					++index;
				}

				if (index == _environmentsNode.Nodes.Count)
				{
					_environmentsNode.Nodes.Add(envNode);
				}
			}

			return envNode;
		}

		/// <summary>
		/// Every child is cast to WelnetixTreeNodeEnvironment and the environments child must exist.
		/// Returns null when no file matches.
		/// </summary>
		public WelnetixTreeNodeEnvironment FindEnvironmentNode(WelnetixEnvironmentFile odxEnvironmentFile)
		{
			// Find the environment node associated with the environment file

			WelnetixTreeNodeEnvironment envNode = null;
			foreach (WelnetixTreeNodeEnvironment node in _environmentsNode.Nodes)
			{
				if (node.OdxEnvironmentFile.IsSameFile(odxEnvironmentFile))
				{
					envNode = node;
					break;
				}
			}

			return envNode;
		}

		/// <summary>
		/// Uses the same "host" icon as the root when connected and "hostoffline" otherwise;
		/// ConnectHost calls it after each connect attempt.
		/// </summary>
		public void UpdateNodeIcon()
		{
			if (_odxConnection.IsConnected)
			{
				SetNodeIcon("host", Resources.host);
			}
			else
			{
				SetNodeIcon("hostoffline", Resources.hostoffline);
			}
		}

		public WelnetixConnection OdxConnection
		{
			get { return _odxConnection; }
		}

		public int ViewHost
		{
			get { return _viewHost; }
			set { _viewHost = value; }
		}
	}

	[ToolboxItem(false)]
	class WelnetixTreeNodeEnvironment : WelnetixTreeNode
	{
		WelnetixEnvironmentFile _odxEnvironmentFile;
		/// <summary>
		/// These are created lazily by CreateContextMenuStrip, and that method's add and remove
		/// logic depends on whether they are null.
		/// </summary>
		ToolStripItem _loadItem, _removeItem;
		BufferedTabPage _tabPage;
		WelnetixPanelLink _linkPanel;
		WelnetixPanelEnvironment _panelEnvironment;
		WelnetixPanelWizard _panelWizard;
		/// <summary>
		/// Caches the last file name plus the modified marker so SetNodeText can skip redrawing
		/// when nothing changed.
		/// </summary>
		string _environmentName;

		public WelnetixTreeNodeEnvironment(WelnetixWorker worker, WelnetixEnvironmentFile odxEnvironmentFile)
			: base(worker)
		{
			_odxEnvironmentFile = odxEnvironmentFile;
			// A change in the modified flag refreshes the node and tab text, including the "*"
			// marker, and the worker's Save/Close menu state.
			_odxEnvironmentFile.ModifiedChanged += (s, e) => { SetNodeText(); _worker.UpdateFileMenuUI(this); };
			SetNodeText();

			InitializeNodes();
		}

		protected override void CreateContextMenuStrip()
		{
			if (!_odxEnvironmentFile.IsOpened)
			{
				// Insert the 'Open Environment' menu item if it doesn't already exist

				if (_loadItem == null)
				{
					_loadItem = new ToolStripMenuItem("Open Environment", null, (s, e) =>
					{
						// Connects through the worker first when the host is offline. The
						// environment opens only if that connect succeeds, and it is reselected
						// only if opening succeeds, so its panel switches from the link view.
						if (_odxEnvironmentFile.OdxConnection.IsConnected || _worker.ConnectHost(this))
						{
							if (this.OpenEnvironment())
							{
								_worker.OnNodeSelected(this);
							}
						}
					});
					// The open item and its separator always sit at positions 0 and 1; the removal
					// branch below depends on that.
					ContextMenuStrip.Items.Insert(0, _loadItem);
					ContextMenuStrip.Items.Insert(1, new ToolStripSeparator());
				}
			}
			else
			{
				// Remove 'Open Environment' if it exists

				if (_loadItem != null)
				{
					// Index 1 is removed before index 0, so the open item is still at 0 when its
					// turn comes.
					ContextMenuStrip.Items.RemoveAt(1);
					ContextMenuStrip.Items.RemoveAt(0);
					_loadItem.Dispose();
					_loadItem = null;
				}
			}

			// Create 'Save', 'Save As...' & 'Close'

			CreateFileSaveCloseMenuItem();

			// Create SQL Query Message

			CreateQueryMenuItem(_odxEnvironmentFile);

			if (_removeItem == null)
			{
				_removeItem = this.ContextMenuStrip.Items.Add("Remove From Explorer", null, (s, e) =>
				{
					_worker.RemoveNode(this, true);
				});

				this.ContextMenuStrip.Items.Add("-");
			}

			base.CreateContextMenuStrip();

			// Runs after the base menu is built, so the connect entry it added can be removed
			// again while the host is offline.
			if (!_odxEnvironmentFile.OdxConnection.IsConnected)
			{
				RemoveConnectMenuItem();
			}
		}

		/// <summary>
		/// Close and Save As are enabled for any open file, Save only when it has unsaved changes,
		/// and all three are disabled when the file is closed.
		/// </summary>
		public override void UpdateFileMenuUI(FileMenuUpdatedEventArgs e)
		{
			if (_odxEnvironmentFile.IsOpened)
			{
				e.Close = e.SaveAs = true;
				e.Save = _odxEnvironmentFile.IsModified;
			}
			else
			{
				e.Close = e.Save = e.SaveAs = false;
			}

			base.UpdateFileMenuUI(e);
		}

		public WelnetixEnvironmentFile OdxEnvironmentFile
		{
			get { return _odxEnvironmentFile; }
		}

		/// <summary>
		/// A double click tries to open the file. Closed files then show the link panel. Open files
		/// show a pending wizard if one is set, and the environment panel otherwise.
		/// </summary>
		public override void OnSelected(bool doubleClick)
		{
			if (doubleClick && !_odxEnvironmentFile.IsOpened)
			{
				_odxEnvironmentFile.OpenContent();
			}

			if (!_odxEnvironmentFile.IsOpened)
			{
				ShowPanelLink();
			}
			else
			{
				if (_panelWizard != null)
				{
					_worker.SetTabContent(this, _panelWizard);
				}
				else
				{
					ShowPanelEnvironment();
				}
			}
		}

		public override BufferedTabPage GetTabPage()
		{
			// The tooltip and icon are set only when the page is created; the text is refreshed on
			// every call.
			if (_tabPage == null || _tabPage.IsDisposed)
			{
				_tabPage = new BufferedTabPage();
				_tabPage.ToolTipText = _odxEnvironmentFile.ConnectionString;
				_tabPage.SetIcon("envicon", Resources.envicon);
			}
			SetTabPageText(_tabPage);

			return _tabPage;
		}

		public WelnetixPanelWizard PanelWizard
		{
			set { _panelWizard = value; }
		}

		public override void EndEdit()
		{
			if (_panelEnvironment != null && !_panelEnvironment.IsDisposed)
			{
				_panelEnvironment.EndEdit();
			}
		}

		public BufferedTabPage TabPage
		{
			set { _tabPage = value; }
		}

		/// <summary>
		/// Returns false both when the file was already open and when opening fails.
		/// </summary>
		public bool OpenEnvironment()
		{
			if (!_odxEnvironmentFile.IsOpened && _odxEnvironmentFile.OpenContent())
			{
				return true;
			}

			return false;
		}

		public void SaveEnvironment(WelnetixDialogStatus dlg)
		{
			_odxEnvironmentFile.SaveContent(dlg, true);
		}

		/// <summary>
		/// Clearing the cached name defeats the no-change check in SetNodeText, so the text is
		/// rebuilt. The environment panel must already exist here.
		/// </summary>
		public void RefreshNode()
		{
			_environmentName = null; // Set to null so we can force a refresh
			SetNodeText();
			_panelEnvironment.InitializePanel(this);
		}

		/// <summary>
		/// Reselecting the node after closing the file makes OnSelected show the link panel again.
		/// </summary>
		public void CloseEnvironment()
		{
			_odxEnvironmentFile.CloseContent();
			this.OnSelected(false);
		}

		public void SelectDatabase(OdxDatabase db)
		{
			// Select  the database node associated with the given database 

			WelnetixTreeNode temp = FindChildNode(typeof(WelnetixTreeNodeDatabases));
			if (temp == null)
			{
				WelnetixMessageBox.Error("Internal error (no WelnetixTreeNodeDatabases)");
				return;
			}

			// Every child of the databases folder is cast to a database node; databases are
			// matched by name only.
			foreach (WelnetixTreeNodeDatabase dbNode in temp.Nodes)
			{
				if (dbNode.OdxDatabase.Name == db.Name)
				{
					_worker.Explorer.SelectedNode = dbNode;
					break;
				}
			}
		}

		public void DeleteDatabase(OdxDatabase db)
		{
			// Delete the database node associated with the given database

			WelnetixTreeNode temp = FindDatabaseNode(db);
			if (temp != null)
			{
				// Removes the node from whichever collection holds it, the databases folder in
				// this case.
				temp.Parent.Nodes.Remove(temp);
			}
		}

		public WelnetixTreeNodeDatabase AddDatabase(OdxDatabase db)
		{
			// Get the environment's database node & add the new database

			WelnetixTreeNodeDatabase dbNode = null;

			WelnetixTreeNodeDatabases dbsNode = FindDatabasesNode();
			if (dbsNode != null)
			{
				dbNode = dbsNode.AddDatabase(db);
			}

			return dbNode;
		}

		public override void Dispose()
		{
			CleanupPanels(false, false, false);
			base.Dispose();
		}

		/// <summary>
		/// Nodes.Clear is needed because InitializeNodes rebuilds children only when the collection
		/// is empty.
		/// </summary>
		public void SetAdvancedMode(bool advanced, WelnetixTreeNode currentNode)
		{
			if (_odxEnvironmentFile.AdvancedMode == advanced)
			{
				return;
			}

			// Turn advanced mode on or off
			_odxEnvironmentFile.AdvancedMode = advanced;

			// Refresh the tree node with the new advance mode setting
			Nodes.Clear();
			InitializeNodes();

			// Select the current node we were on when user switched modes (if doesn't exist just select the parent)
			TreeView.SelectedNode = null;
			// Exact type check, so subclasses of WelnetixTreeNodeTable fall to the else branch.
			if (currentNode.GetType() == typeof(WelnetixTreeNodeTable))
			{
				// If the table no longer exists under the rebuilt children, the selection stays
				// cleared.
				SelectNode(Nodes, ((WelnetixTreeNodeTable)currentNode).OdxTable);
			}
			else
			{
				TreeView.SelectedNode = this; // Select environment node
			}
		}

		/// <summary>
		/// Depth-first search that stops at the first match. Every child must be an
		/// WelnetixTreeNode. If no table matches, the selection stays null.
		/// </summary>
		bool SelectNode(TreeNodeCollection nodes, OdxTable odxTable)
		{
			bool match = false;

			foreach (WelnetixTreeNode node in nodes)
			{
				if (node is WelnetixTreeNodeTable)
				{
					OdxTable temp = ((WelnetixTreeNodeTable)node).OdxTable;

					if (temp.Name == odxTable.Name)
					{
						// Table names can repeat across databases, so the database name must match
						// as well.
						if (temp.Database.Name == odxTable.Database.Name)
						{
							node.TreeView.SelectedNode = node;
							match = true;
							break;
						}
					}
				}

				if (node.Nodes != null)
				{
					// Each child subtree is searched after that child's own check, which keeps the
					// search depth-first.
					match = SelectNode(node.Nodes, odxTable);
					if (match)
					{
						break;
					}
				}
			}

			return match;
		}

		WelnetixTreeNodeDatabases FindDatabasesNode()
		{
			// Find environment's database node

			WelnetixTreeNode temp = FindChildNode(typeof(WelnetixTreeNodeDatabases));
			if (temp == null)
			{
				// Reports the missing folder to the user and still returns null, so callers must
				// check the result.
				WelnetixMessageBox.Error("Internal error (no WelnetixTreeNodeDatabases)");
			}

			return temp as WelnetixTreeNodeDatabases;
		}

		WelnetixTreeNode FindDatabaseNode(OdxDatabase db)
		{
			// Find the Database node in the environment

			WelnetixTreeNodeDatabase dbNode = null;

			WelnetixTreeNode dbsNode = FindDatabasesNode();
			if (dbsNode != null)
			{
				foreach (WelnetixTreeNode node in dbsNode.Nodes)
				{
					// Every child of the folder is cast to a database node; a different node type
					// there would throw.
					if (((WelnetixTreeNodeDatabase)node).OdxDatabase.Name == db.Name)
					{
						dbNode = (WelnetixTreeNodeDatabase)node;
						break;
					}
				}
			}

			return dbNode;
		}

		/// <summary>
		/// A closed file clears the children and shows the offline icon. An open file builds
		/// children only if there are none yet: a databases folder in advanced mode, or in simple
		/// mode a tables folder for the first database, added only when that database has tables.
		/// An open file that already has children is left as it is.
		/// </summary>
		void InitializeNodes()
		{
			if (!_odxEnvironmentFile.IsOpened)
			{
				Nodes.Clear();
				SetNodeIcon("envoffline", Resources.envoffline);
			}
			else if (this.Nodes.Count == 0)
			{
				if (_odxEnvironmentFile.AdvancedMode)
				{
					Nodes.Add(new WelnetixTreeNodeDatabases(_worker, _odxEnvironmentFile));
				}
				else
				{
					OdxDatabase db = _odxEnvironmentFile.OdxEnvironment.Databases[0];
					if (db.Tables.Length > 0)
					{
						Nodes.Add(new WelnetixTreeNodeTables(_worker, _odxEnvironmentFile, db));
					}
				}

				SetNodeIcon("environment", Resources.environment);
				this.Expand();
			}
		}

		void SetNodeText()
		{
			string fileName = _odxEnvironmentFile.Filename;
			if (_odxEnvironmentFile.IsModified)
			{
				fileName += "*";
			}

			// Example: "a.env" while modified becomes "a.env*"; if that equals the cached value,
			// nothing is redrawn.
			if (_environmentName == fileName)
			{
				return;
			}
			_environmentName = fileName;

			if (this.TreeView != null)
			{
				this.TreeView.SuspendLayout();
			}

			// The tree label shows a shortened name, while the tooltip below keeps the full file
			// name.
			string name = Welnetix.Library.OdxDL.TrimFileName(_odxEnvironmentFile.Filename, 64);

			this.Text = string.Format("{0}{1}", name, _odxEnvironmentFile.IsModified ? "*" : string.Empty);
			this.ToolTipText = string.Format("{0}", _odxEnvironmentFile.Filename);

			if (_tabPage != null)
			{
				SetTabPageText(_tabPage);
			}

			if (this.TreeView != null)
			{
				this.TreeView.ResumeLayout();
			}
		}

		void SetTabPageText(BufferedTabPage tabPage)
		{
			tabPage.SuspendLayout();
			// The tab uses the short file name, not the trimmed name shown in the tree.
			tabPage.Text = string.Format("{0}{1}", _odxEnvironmentFile.ShortFilename, _odxEnvironmentFile.IsModified ? "*" : string.Empty);
			tabPage.ResumeLayout();
		}

		/// <summary>
		/// Each flag means "keep this panel". For example, (true, false, false) keeps the link
		/// panel and disposes the environment and wizard panels. Dispose passes all false, so every
		/// panel is released.
		/// </summary>
		void CleanupPanels(bool link, bool env, bool wizard)
		{
			if (!link && _linkPanel != null)
			{
				_linkPanel.Dispose();
				_linkPanel = null;
			}

			if (!env && _panelEnvironment != null)
			{
				_panelEnvironment.Dispose();
				_panelEnvironment = null;
			}

			if (!wizard && _panelWizard != null)
			{
				_panelWizard.Dispose();
				_panelWizard = null;
			}
		}

		void ShowPanelLink()
		{
			// Show link to enviroment on remote host

			if (_linkPanel == null)
			{
				_linkPanel = new WelnetixPanelLink(_worker);
				_linkPanel.InitializePanel(this, _odxEnvironmentFile.OdxConnection.IsConnected);
				// Switching to the link view drops the other panels, and InitializeNodes then
				// clears the children because the file is closed.
				CleanupPanels(true, false, false);
				InitializeNodes();
			}

			_worker.SetTabContent(this, _linkPanel);
		}

		void ShowPanelEnvironment()
		{
			if (_panelEnvironment == null)
			{
				_panelEnvironment = new WelnetixPanelEnvironment(_worker);
				_panelEnvironment.InitializePanel(this);
				// Switching to the environment view drops the link and wizard panels, and
				// InitializeNodes builds the children now that the file is open.
				CleanupPanels(false, true, false);
				InitializeNodes();
			}
			_panelEnvironment.UpdatePanel();

			// Show environment contents (database for ODX version, for example)

			_worker.SetTabContent(this, _panelEnvironment);

			// Runs after SetTabContent so the scroll state is applied to the panel once it is
			// shown.
			_panelEnvironment.RefreshScroll();
		}
	}

	[ToolboxItem(false)]
	class WelnetixTreeNodeTables : WelnetixTreeNode
	{
		WelnetixEnvironmentFile _odxEnvironmentFile;
		OdxDatabase _odxDatabase;

		/// <summary>
		/// Builds one table node per table of the given database at construction; tables added
		/// later go through AddTreeNodeTable.
		/// </summary>
		public WelnetixTreeNodeTables(WelnetixWorker worker, WelnetixEnvironmentFile envFile, OdxDatabase database)
			: base(worker, "Tables")
		{
			_odxEnvironmentFile = envFile;
			_odxDatabase = database;
			SetFolderIcon();

			// Add Tables

			foreach (OdxTable tbl in database.Tables)
			{
				AddTreeNodeTable(tbl);
			}
		}

		protected override void CreateContextMenuStrip()
		{
			CreateFileSaveCloseMenuItem();

			CreateQueryMenuItem(_odxEnvironmentFile);

			base.CreateContextMenuStrip();
		}

		public WelnetixTreeNodeTable AddTreeNodeTable(OdxTable odxTable)
		{
			WelnetixTreeNodeTable node = new WelnetixTreeNodeTable(_worker, _odxEnvironmentFile, odxTable);
			Nodes.Add(node);
			return node;
		}

		public WelnetixEnvironmentFile OdxEnvironmentFile
		{
			get { return _odxEnvironmentFile; }
		}

		public OdxDatabase OdxDatabase
		{
			get { return _odxDatabase; }
		}
	}

	[ToolboxItem(false)]
	class WelnetixTreeNodeTable : WelnetixTreeNode
	{
		WelnetixPanelTable _panel;
		WelnetixEnvironmentFile _odxEnvironmentFile;
		OdxTable _odxTable;

		public WelnetixTreeNodeTable(WelnetixWorker worker, WelnetixEnvironmentFile envFile, OdxTable table)
			: base(worker, table.Name)
		{
			_odxEnvironmentFile = envFile;
			_odxTable = table;
			// Removing the handler before adding it keeps at most one subscription from this node
			// to the file's event.
			_odxEnvironmentFile.ModifiedChanged -= new EventHandler(UpdateNodeText);
			_odxEnvironmentFile.ModifiedChanged += new EventHandler(UpdateNodeText);

			SetNodeIcon("table", Resources.table);
		}

		protected override void CreateContextMenuStrip()
		{
			CreateFileSaveCloseMenuItem();

			// The table name is passed so the query item can refer to this table.
			CreateQueryMenuItem(_odxEnvironmentFile, _odxTable.Name);

			base.CreateContextMenuStrip();
		}

		public override void OnSelected(bool doubleClick)
		{
			// Also rebuilds the panel if it was disposed elsewhere, for example when its tab was
			// closed.
			if (_panel == null || _panel.IsDisposed)
			{
				_panel = new WelnetixPanelTable(_worker);
				_panel.InitializePanel(this);
			}
			_panel.UpdatePanel();

			_worker.SetTabContent(this, _panel);

			_panel.RefreshScroll();
		}

		public override void EndEdit()
		{
			if (_panel != null && !_panel.IsDisposed)
			{
				_panel.EndEdit();
			}
		}

		public WelnetixEnvironmentFile OdxEnvironmentFile
		{
			get { return _odxEnvironmentFile; }
		}

		public OdxTable OdxTable
		{
			get { return _odxTable; }
		}

		public override void Dispose()
		{
			if (_panel != null)
			{
				_panel.Dispose();
			}

			base.Dispose();
		}

		/// <summary>
		/// This handler only strips a trailing "*" once the file is no longer modified, resetting
		/// the text to the table name; it never adds one.
		/// </summary>
		void UpdateNodeText(object sender, EventArgs e)
		{
			// Remove *

			if (!_odxEnvironmentFile.IsModified && Text.EndsWith("*"))
			{
				this.TreeView.SuspendLayout();
				Text = _odxTable.Name;
				this.TreeView.ResumeLayout();
			}
		}
	}

	public class WelnetixUpdateInfoTable
	{
		public WelnetixUpdateInfoDatabase infoDatabase;
		public OdxTable odxTable;
		public DataGridViewRow row;
		/// <summary>
		/// Starts at DateTime.MinValue until a time is assigned.
		/// </summary>
		public DateTime start;
		public bool selected;
		public bool spinner;
		public bool updated;

		public bool done;
		public long rows;
		public long keywords;

		public WelnetixUpdateInfoTable(WelnetixUpdateInfoDatabase db, OdxTable tbl)
		{
			this.infoDatabase = db;
			this.odxTable = tbl;
			this.start = DateTime.MinValue;
		}
	}

	public class WelnetixUpdateInfoDatabase
	{
		public WelnetixUpdateInfoNode infoNode;
		public OdxDatabase odxDatabase;
		public DataGridViewRow row;
		public DateTime start;
		public DateTime stop;
		public bool selected;
		public bool spinner;

		public bool done;

		/// <summary>
		/// Starts empty; table entries that point back to this database are added to it.
		/// </summary>
		public List<WelnetixUpdateInfoTable> tables;

		public WelnetixUpdateInfoDatabase(WelnetixUpdateInfoNode node, OdxDatabase db)
		{
			this.infoNode = node;
			this.odxDatabase = db;
			this.start = DateTime.MinValue;
			this.stop = DateTime.MinValue;
			this.tables = new List<WelnetixUpdateInfoTable>();
		}
	}

	public class WelnetixUpdateInfoNode
	{
		public OdxEnvironmentNode odxNode;
		public DataGridViewRow row;
		public DateTime start;
		public DateTime stop;
		public bool selected;
		public bool spinner;

		public bool done;

		/// <summary>
		/// Starts empty; database entries that point back to this node are added to it.
		/// </summary>
		public List<WelnetixUpdateInfoDatabase> databases;

		public WelnetixUpdateInfoNode(OdxEnvironmentNode node)
		{
			odxNode = node;
			start = DateTime.MinValue;
			stop = DateTime.MinValue;
			databases = new List<WelnetixUpdateInfoDatabase>();
		}
	}

	public class WelnetixUpdateInfo
	{
		public string task;
		public string command;
		public int taskID;
		public string time;
		public string elapsed;

		public List<WelnetixUpdateInfoNode> nodes = new List<WelnetixUpdateInfoNode>();

		/// <summary>
		/// Returns the time text, or an empty string when none has been set.
		/// </summary>
		public override string ToString()
		{
			return time != null ? time : string.Empty;
		}
	}
}

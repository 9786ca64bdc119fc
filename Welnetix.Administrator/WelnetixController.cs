/*
 * Coordinates the administration window by linking an explorer tree of hosts and environment
 * files, a tab control of content panels, a shared link panel and an XML settings file. At
 * Initialize it loads saved hosts and environment files into the tree. After that, node and tab
 * selection become tab content and ribbon flag updates, and every add or remove writes the tree
 * back to the settings file. The connection and file lists shadow the tree, and the _inProgress
 * flag makes selection handlers ignore events the controller raises itself while it changes
 * selection or disposes tabs. Explorer and Tabs must be set before Initialize, which uses both.
 */
using Welnetix.Metadata;
using Welnetix.OmniSearch.Windows;
using Welnetix.Administrator.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

/*
 * The WelnetixController class connects the various components together.
 */
namespace Welnetix.Administrator
{
	using OmniSearch = Welnetix.OmniSearch.Windows.OmniSearch;

	class WelnetixController
	{
		private SplitContainer _container;
		/// <summary>
		/// Explorer tree whose top-level nodes are host nodes; must be assigned before Initialize.
		/// </summary>
		private WelnetixTreeView _explorer = null;
		private WelnetixTabControl _tabs = null;
		/// <summary>
		/// One link/login panel shared by all disconnected nodes, re-initialized for each node and
		/// rebuilt once disposed.
		/// </summary>
		private WelnetixPanelLink _linkPanel = null;
		private const string SETTINGS_FILE = "WelnetixAdministrator.xml";
		private AdministratorSettings _settings;
		/// <summary>
		/// The local host is added first by LoadSettings, so index 0 is the fallback connection
		/// used by CreateNewEnvironmentFile.
		/// </summary>
		private List<WelnetixConnection> _odxConnections; //all Welnetix connections
		/// <summary>
		/// Searched linearly by GetEnvironmentFile and GetEnvironmentFileByName; entries are added
		/// and removed alongside their tree nodes.
		/// </summary>
		private List<WelnetixEnvironmentFile> _odxEnvironmentFiles; //all .ddf connections
		/// <summary>
		/// Number passed to each new query; starts at 1 and advances only after a query opens
		/// successfully.
		/// </summary>
		private int _queryCount; //single quere count
		/// <summary>
		/// While true, OnNodeSelected and OnTabSelected return at once, so selection changes made
		/// by the controller do not re-enter them.
		/// </summary>
		private bool _inProgress; //to ignore uesr events

		public SplitContainer Container
		{
			set { _container = value; }
		}

		public WelnetixTreeView Explorer
		{
			set { _explorer = value; }
			get { return _explorer; }
		}

		public WelnetixTabControl Tabs
		{
			set { _tabs = value; }
		}

		public AdministratorSettings Settings
		{
			get { return _settings; }
		}

		public WelnetixController()
		{
			// Settings are read when the controller is built, but the lists stay empty until
			// Initialize runs LoadSettings.
			_settings = AdministratorSettings.Read(SETTINGS_FILE);
			_odxConnections = new List<WelnetixConnection>();
			_odxEnvironmentFiles = new List<WelnetixEnvironmentFile>();
			_queryCount = 1;
		}

		//initialize the controller
		public void Initialize(Form mainForm, WelnetixConnection localHost)
		{
			// The tree and tab control get their controller before any node is loaded or selected.
			_explorer.Controller = this; //set controller
			_tabs.Controller = this;

			LoadSettings(localHost); //read in settings

			_settings.SetFormPosition(mainForm);
			// Nodes[0] is the local host node, because LoadSettings adds it before any saved host.
			_explorer.SelectedNode = _explorer.Nodes[0] as WelnetixTreeNode; //select first item local host
		}

		public void OnFormClosing(Form mainForm, FormClosingEventArgs e)
		{
			// A null connection covers every host plus all query tabs; false means the user
			// cancelled or a modified file is still unsaved, so the window stays open.
			if (!CloseAllFiles(null))
			{
				e.Cancel = true; //cancel the close event
				return; //do not close the application
			}
			e.Cancel = false; //close the application

			SaveFormChanges(mainForm); //save stuff on the way out
		}

		public void SaveFormChanges(Form mainForm)
		{
			// Position is stored in the settings object first so that SaveSettings writes it out
			// with the host list.
			_settings.SaveFormPosition(mainForm);
			SaveSettings();
		}

		/// <summary>
		/// A node under a host that has a connection but is not connected gets the link panel, or
		/// on double-click a connection attempt; any other node handles selection itself through
		/// OnSelected.
		/// </summary>
		public void OnNodeSelected(WelnetixTreeNode treeNode, bool doubleClick = false)
		{
			if (_inProgress) { return; } //ignore events
			try
			{
				_inProgress = true;
				WelnetixTreeNodeHost odxHost = treeNode.HostNode;
				if (odxHost.OdxConnection != null && !odxHost.OdxConnection.IsConnected) //is not yet connected
				{
					bool openFile = false;
					WelnetixTreeNodeEnvironment odxEnvNode = treeNode as WelnetixTreeNodeEnvironment;

					// On success the flag is cleared and the method recurses, and this time the
					// connected branch runs OnSelected and updates the menu; returning through
					// openFile skips the second menu update.
					if (doubleClick) //double-clicked : try to connect right away
					{
						try
						{
							// The host node itself was double-clicked: expand, connect and
							// reselect it.
							if (Object.ReferenceEquals(odxHost, treeNode)) //prompt to connect before expanding node
							{
								odxHost.Expand(); //try expand
								if (odxHost.ConnectHost()) //then reload node
								{
									_inProgress = false; //reset in progress mode
									OnNodeSelected(odxHost);
									openFile = true;
								}
							}
							else if (odxEnvNode != null) //prompt to connect before open environment file
							{
								// Both steps must succeed, for example connect true but
								// OpenEnvironment false, or the code falls through to the link
								// panel just as for a single click.
								if (odxHost.ConnectHost() && odxEnvNode.OpenEnvironment())
								{
									_inProgress = false; //reset in progress mode
									OnNodeSelected(odxEnvNode);
									openFile = true;
								}
							}
						}
						catch (Exception e)
						{
							// A failed connection is reported and the link panel is shown below.
							WelnetixMessageBox.Error(e);
						}
					}
					if (openFile) { return; }

					// The panel is disposed when the tab that held it closes, so it is rebuilt on
					// next use.
					if (_linkPanel == null || _linkPanel.IsDisposed)
					{
						_linkPanel = new WelnetixPanelLink(this);
					}
					if (odxEnvNode != null) //initialize link panel with environment
					{ _linkPanel.InitializePanel(odxEnvNode); }
					else //initialize link panel
					{ _linkPanel.InitializePanel(odxHost, treeNode); }
					// The panel lands in the node's own tab page, which SetTabContent binds to
					// this node.
					SetTabContent(treeNode, _linkPanel); //set content as link/login panel
				}
				else
				{
					treeNode.OnSelected(doubleClick);
				}
				UpdateMenuUI(treeNode);
			}
			finally
			{
				// Cleared even after an exception or an early return, so later user events are not
				// ignored.
				_inProgress = false; //reset in progress mode
			}
		}

		public void OnTabSelected()
		{
			// A null selection happens while the last tab is being removed.
			if (_inProgress || _tabs.SelectedTab == null) { return; } //ignore events
			try
			{
				_inProgress = true;
				// Tree-backed tabs (environment or link panels) drive the tree selection; tabs
				// without a node are query tabs.
				if (_tabs.SelectedTab.TreeNode != null) //environment panel
				{
					// When the tree already shows this node, OnSelected is invoked directly so the
					// node still refreshes its content.
					bool still = (_explorer.SelectedNode == _tabs.SelectedTab.TreeNode);
					_explorer.SelectedNode = _tabs.SelectedTab.TreeNode; //auto select from the tab
					if (still) { _explorer.SelectedNode.OnSelected(false); }
					UpdateMenuUI(_explorer.SelectedNode);
				}
				else //query panel
				{
					UpdateMenuUI(_tabs.SelectedTab);
				}
			}
			finally
			{
				_inProgress = false; //reset in progress mode
			}
		}

		//update the ribbbon based on the node flags
		public void UpdateMenuUI(WelnetixTreeNode node)
		{
			// Flags start fresh on each call and the node sets the ones that apply to it.
			WelnetixTreeNode.MenuItemFlags flags = new WelnetixTreeNode.MenuItemFlags();
			node.UpdateMenuFlags(flags);
			Program.MainForm.UpdateMenuUI(flags);
		}

		//if a query tab is selected
		public void UpdateMenuUI(WelnetixTabPage page)
		{
			// Starts from the selected tree node's flags, then overrides the save, export and
			// modified state for the query tab.
			WelnetixTreeNode.MenuItemFlags flags = new WelnetixTreeNode.MenuItemFlags();
			_explorer.SelectedNode.UpdateMenuFlags(flags);
			// A tab without a query turns off every file action.
			if (page.OmniSearch == null)
			{
				flags.AllowSaveAs = flags.IsOpened = flags.IsModified = flags.AllowExport = false;
			}
			else
			{
				flags.AllowSaveAs = flags.IsOpened = true;
				// The query tab itself counts as an open file, so Close All stays enabled even
				// when no environment file is open.
				if (flags.OpenCount == 0) { flags.OpenCount = 1; }
				flags.IsModified = page.OmniSearch.IsModified;
				flags.AllowExport = true;
			}
			// Tree tools are turned off while a query tab is active.
			flags.NoTools = true;
			Program.MainForm.UpdateMenuUI(flags);
		}

		/// <summary>
		/// Counts across every tab page, not only the selected one. Example: an opened, modified
		/// environment tab and two query tabs, one modified, give OpenCount 3 and ModifyCount 2.
		/// </summary>
		public void UpdateSaveCloseAllMenuFlags(WelnetixTreeNode.MenuItemFlags flags)
		{
			flags.ModifyCount = 0;
			flags.OpenCount = 0;
			foreach (WelnetixTabPage page in _tabs.TabPages) //loop thru all tab pages
			{
				// A tree tab with no environment node, such as a host link panel, adds nothing to
				// either count.
				if (page.TreeNode != null)
				{
					WelnetixTreeNodeEnvironment envNode = page.TreeNode.EnvironmentNode;
					if (envNode != null)
					{
						if (envNode.OdxEnvironmentFile.IsOpened) //env files start off unopened
						{ flags.OpenCount++; }
						if (envNode.OdxEnvironmentFile.IsModified)
						{ flags.ModifyCount++; }
					}
				}
				else if (page.OmniSearch != null)
				{
					flags.OpenCount++; //query files are always open
					if (page.OmniSearch.IsModified)
					{ flags.ModifyCount++; }
				}
			}
		}

		public void SetTabContent(WelnetixTreeNode treeNode, UserControl content)
		{
			// Each node owns one tab page; binding it to this node lets OnTabSelected map the tab
			// back to the tree.
			WelnetixTabPage tabPage = treeNode.GetTabPage();
			tabPage.TreeNode = treeNode; //update node
			SetTabContent(tabPage, content);
		}

		public void RemoveNode(WelnetixTreeNode treeNode, bool confirm)
		{
			// Hosts and unmodified environment files ask for confirmation only when confirm is
			// true; a modified environment file goes through the close dialog instead.
			string msg = String.Format("Do you want to remove {0} from the Explorer?", treeNode.Text);
			string caption = "Confirm Remove";
			WelnetixTreeNodeHost odxHostNode = treeNode as WelnetixTreeNodeHost;
			if (odxHostNode != null) //remove host connection
			{
				if (confirm && !WelnetixMessageBox.Prompt(caption, msg)) { return; }
				// Only the connection is dropped from the list; the host's child nodes go with the
				// tree node removal below.
				_odxConnections.Remove(odxHostNode.OdxConnection);
			}
			else
			{
				WelnetixTreeNodeEnvironment odxEnvNode = treeNode as WelnetixTreeNodeEnvironment;
				if (odxEnvNode != null) //remove environment node
				{
					if (odxEnvNode.OdxEnvironmentFile.IsModified) //force save if needed
					{
						// The close dialog may save or discard; when the file is still modified
						// the user cancelled or the save failed, so nothing is removed.
						CloseFile(treeNode);
						if (odxEnvNode.OdxEnvironmentFile.IsModified) { return; } //cancel: bail out
					}
					else if (confirm && !WelnetixMessageBox.Prompt(caption, msg)) { return; }

					_odxEnvironmentFiles.Remove(odxEnvNode.OdxEnvironmentFile);
				}
			}
			// Other node types skip the prompts and list updates but still lose their tab and tree
			// node.
			WelnetixTabPage tabPage = _tabs.FindTabPage(treeNode);
			if (tabPage != null)
			{
				try
				{
					// Disposing the tab changes the tab selection, and the flag keeps that from
					// reselecting tree nodes halfway through the removal.
					_inProgress = true;
					tabPage.Dispose(); //close the tab
				}
				finally
				{
					_inProgress = false;
				}
			}
			treeNode.Remove(); //remove node and children
			// Settings are rebuilt from the tree, so the removed entry drops out of the saved
			// file.
			SaveSettings();
		}

		public void RemoveSelectedTab()
		{
			if (_tabs.SelectedTab != null)
			{
				_tabs.SelectedTab.Dispose();
			}
		}

		public bool ConnectHost(WelnetixTreeNode node)
		{
			try
			{
				// Any exception from the connect attempt is shown and reported as false.
				return node.HostNode.ConnectHost();
			}
			catch (Exception e)
			{
				WelnetixMessageBox.Error(e);
			}
			return false;
		}

		public WelnetixEnvironmentFile GetEnvironmentFileByName(WelnetixConnection odxConnection, string filename)
		{
			// Returns the first file that matches by connection and filename, or null when none
			// does.
			WelnetixEnvironmentFile odxEnvFile = null;
			foreach (WelnetixEnvironmentFile env in _odxEnvironmentFiles)
			{
				if (env.IsSameFilename(odxConnection, filename))
				{
					odxEnvFile = env;
					break;
				}
			}
			return odxEnvFile;
		}

		public WelnetixEnvironmentFile GetEnvironmentFile(WelnetixConnection odxConnection, string fileID)
		{
			// Same linear search as GetEnvironmentFileByName, matched by file ID instead of
			// filename.
			WelnetixEnvironmentFile odxEnvFile = null;
			foreach (WelnetixEnvironmentFile env in _odxEnvironmentFiles)
			{
				if (env.IsSameFile(odxConnection, fileID))
				{
					odxEnvFile = env;
					break;
				}
			}
			return odxEnvFile;
		}

		public bool DeleteDatabase(WelnetixTreeNodeEnvironment envNode, OdxDatabase db)
		{
			try
			{
				// The environment model is changed first and the tree second; a declined prompt or
				// an exception returns false and leaves the tree as it is.
				if (!WelnetixMessageBox.ConfirmDelete(db.Name)) { return false; }
				db.Environment.DeleteDatabase(db); //remove database and tables from environment
				envNode.DeleteDatabase(db);
			}
			catch (Exception e)
			{
				WelnetixMessageBox.Error(e);
				return false;
			}
			return true;
		}

		public bool DeleteTable(WelnetixTreeNode treeNode, OdxTable odxTable)
		{
			try
			{
				// Prompt order: a referenced table always gets the constraint warning, even if
				// unnamed; an empty or default-named table is treated as cancelling a new table;
				// anything else gets the standard delete confirmation.
				if (odxTable.isReferenced) //referenced table
				{
					if (!WelnetixMessageBox.Prompt("Confirm Delete Table", "Warning: All constraints that reference this table ({0}) will be deleted.\nDo you want to continue?", odxTable.Name)) { return false; }
				}
				else if (String.IsNullOrWhiteSpace(odxTable.Name) || odxTable.Name == OdxTable.NEW_TABLE) //empty name
				{
					if (!WelnetixMessageBox.Prompt("Confirm Cancel", "Do you want to remove the new table?")) { return false; }
				}
				else
				{
					if (!WelnetixMessageBox.ConfirmDelete(odxTable.Name)) { return false; }
				}
				odxTable.Database.DeleteTable(odxTable); //remove table from db
				treeNode.DeleteTableNode(odxTable);
			}
			catch (Exception e)
			{
				WelnetixMessageBox.Error(e);
				return false;
			}
			return true;
		}

		public OdxDatabase AddNewDatabase(WelnetixTreeNodeEnvironment envNode)
		{
			// The database is added to the environment model before its tree node is built from
			// it.
			OdxDatabase odxDatabase = envNode.OdxEnvironmentFile.OdxEnvironment.AddDatabase();
			WelnetixTreeNode newNode = envNode.AddDatabase(odxDatabase);
			_explorer.RefreshIcon(newNode);
			// The selection moves to the new node only when a sibling database node is selected.
			if (_explorer.SelectedNode is WelnetixTreeNodeDatabase) //sibling
			{ _explorer.SelectedNode = newNode; } //auto select node
			return odxDatabase;
		}

		public WelnetixTreeNodeTable AddTable(WelnetixTreeNode treeNode, OdxDatabase odxDatabase)
		{
			WelnetixTreeNodeTable tableNode = treeNode.AddTableNode(odxDatabase.AddTable());
			// The trailing asterisk marks the new table as unsaved.
			tableNode.Text = tableNode.Text + "*"; //add modified character
			_explorer.RefreshIcon(tableNode);
			_explorer.SelectedNode = tableNode; //auto select node
			return tableNode;
		}

		//advanced : display create date and time
		public void SetAdvancedMode(bool advanced)
		{
			// Does nothing when the selection is not inside an environment.
			WelnetixTreeNodeEnvironment odxEnvNode = _explorer.SelectedNode.EnvironmentNode;
			if (odxEnvNode != null) //valid node
			{ odxEnvNode.SetAdvancedMode(advanced, _explorer.SelectedNode); }
		}

		//create new file : display wizard tab
		public void CreateNewEnvironmentFile()
		{
			// When the selected host is not connected, the first connection is used, which is the
			// local host added by LoadSettings.
			WelnetixTreeNodeHost odxHostNode = _explorer.SelectedNode.HostNode;
			WelnetixConnection odxConnection = odxHostNode.OdxConnection;
			if (!odxConnection.IsConnected) { odxConnection = _odxConnections[0]; } //pick first connection

			// Null location and name give an unsaved new file; SaveSettings leaves new files out
			// of the settings.
			WelnetixEnvironmentFile odxEnvFile = new WelnetixEnvironmentFile(odxConnection, null, null);
			odxEnvFile.CreateNewEnvironment(); //new default environment

			WelnetixPanelWizard wizardPanel = new WelnetixPanelWizard(this);
			wizardPanel.InitializePanel(_odxConnections, odxEnvFile);
			wizardPanel.UpdatePanel(); //update layout

			// The wizard tab is not bound to a tree node; SaveFileNew later closes it and adds the
			// saved file as a node.
			WelnetixTabPage tabPage = new WelnetixTabPage();
			tabPage.Text = "<New Environment>"; //see tab control
			tabPage.ToolTipText = tabPage.Text;
			tabPage.SetIcon("envicon", Properties.Resources.envicon);

			// Layout stays suspended until the wizard has been placed and its scroll refreshed, so
			// the tab is drawn once.
			_tabs.SuspendLayout();
			SetTabContent(tabPage, wizardPanel); //set content as wizard panel
			wizardPanel.RefreshScroll();
			_tabs.ResumeLayout(); //refresh UI
		}

		//create new query : display dialog for environment, then display tab for database
		public void CreateNewQueryFile()
		{
			WelnetixTreeNodeHost odxHostNode = _explorer.SelectedNode.HostNode;
			// The dialog gets every known connection and preselects the selected node's host.
			using (WelnetixDialogOpen dlg = new WelnetixDialogOpen(this))
			{
				dlg.InitializeDialog(_odxConnections, odxHostNode.OdxConnection); //initial host
				dlg.Text = "Select Welnetix Environment File to use";
				dlg.UseOpenFile = true;
				if (dlg.ShowDialog(Form.ActiveForm) == DialogResult.OK)
				{
					CreateNewQueryFile(dlg.OdxEnvironmentFile, QueryType.Unknown, null);
				}
			}
		}

		public void CreateNewQueryFile(WelnetixEnvironmentFile envFile, QueryType queryType, string tableName)
		{
			OmniSearch os = new OmniSearch();
			// The host, port and current number identify the new query; a false result leaves no
			// tab open and the counter unchanged.
			if (os.OpenQueryFile(envFile.FullName, envFile.OdxConnection.HostName, envFile.OdxConnection.Port.ToString(), queryType, tableName, _queryCount))
			{
				SetupOmniSearch(os); //configure final objects
				_queryCount++;
				// SetupOmniSearch has already selected the new tab, so SelectedTab is the query
				// tab here.
				UpdateMenuUI(_tabs.SelectedTab); //update menu: save, close, close all
			}
		}

		//open environment file : display open dialog
		public void OpenEnvironmentFile()
		{
			WelnetixTreeNodeHost odxHostNode = _explorer.SelectedNode.HostNode;
			// The chosen file becomes a tree node, or replaces the content of an existing node for
			// the same file.
			using (WelnetixDialogOpen dlg = new WelnetixDialogOpen(this))
			{
				dlg.InitializeDialog(_odxConnections, odxHostNode.OdxConnection); //initial host
				if (dlg.ShowDialog(Form.ActiveForm) == DialogResult.OK)
				{
					AddEnvironmentNode(dlg.OdxEnvironmentFile);
				}
			}
		}

		//open query file : display query panel
		public void OpenQueryFile(string queryFile)
		{
			OmniSearch os = new OmniSearch();
			// Unlike CreateNewQueryFile, this path adds a tab without checking a result.
			os.OpenQuery(queryFile, true);
			SetupOmniSearch(os); //configure final objects
		}

		//open query file : display open dialog for query file
		public void OpenQueryFile()
		{
			// A null path means the user cancelled the file prompt.
			string queryFile = OmniSearch.PromptQueryFile(Form.ActiveForm, null);
			if (queryFile != null) { OpenQueryFile(queryFile); }
		}

		//connect host : display connection dialog
		public void ConnectNewHost()
		{
			using (WelnetixDialogConnect dlg = new WelnetixDialogConnect(this))
			{
				// AddHostNode returns the existing node when the host is already in the tree, so
				// reconnecting to a known host adds no duplicate.
				WelnetixTreeNodeHost odxHostNode = _explorer.SelectedNode.HostNode;
				dlg.InitializeDialog(_odxConnections, odxHostNode.OdxConnection); //initial host
				if (dlg.ShowDialog(Form.ActiveForm) == DialogResult.OK)
				{
					_explorer.SelectedNode = AddHostNode(dlg.OdxConnection); //auto select node
				}
			}
		}

		//disconnect host
		public void DisconnectHost()
		{
			// Returns quietly when nothing is selected or the selection has no host.
			if (_explorer.SelectedNode == null) { return; }
			WelnetixTreeNodeHost odxHostNode = _explorer.SelectedNode.HostNode;
			if (odxHostNode == null) { return; }
			if (!WelnetixMessageBox.Prompt("Disconnect", "Do you want to disconnect from {0}?\nThis action will close all opened environment files.", odxHostNode.Text)) { return; }
			try
			{
				// With a connection given, only environment tabs of this host are closed; query
				// tabs stay open because the collectors only take them when the connection is
				// null.
				if (CloseAllFiles(odxHostNode.OdxConnection)) //close all environment and query files
				{
					odxHostNode.DisconnectHost();
					// Reselecting the host after disconnect shows the link panel again.
					OnNodeSelected(odxHostNode);
				}
			}
			catch (Exception e)
			{
				WelnetixMessageBox.Error(e);
			}
		}

		//based on the current tab
		public void CloseFile()
		{
			if (_tabs.SelectedTab == null)
			{
				// With no tab selected, the selected tree node decides what to close.
				CloseFile(_explorer.SelectedNode);
			}
			else if (_tabs.SelectedTab.TreeNode != null)
			{
				CloseFile(_tabs.SelectedTab.TreeNode);
			}
			else if (_tabs.SelectedTab.OmniSearch != null)
			{
				// The query's close prompt runs first; the tab is disposed only if the query was
				// closed.
				OmniSearch os = _tabs.SelectedTab.OmniSearch;
				CloseFile(os); //expects query already shown
				if (os.IsDisposed) { _tabs.SelectedTab.Dispose(); }
			}
		}

		//close the node content
		public void CloseFile(WelnetixTreeNode treeNode)
		{
			// Nodes outside an environment have nothing to close.
			WelnetixTreeNodeEnvironment odxEnvNode = treeNode.EnvironmentNode;
			if (odxEnvNode == null) { return; } //no environment file
			if (odxEnvNode.OdxEnvironmentFile.IsModified) //environment file has changes
			{
				using (WelnetixDialogClose dlg = new WelnetixDialogClose())
				{
					dlg.AddList(odxEnvNode.OdxEnvironmentFile.ConnectionString);
					switch (dlg.ShowDialog(Form.ActiveForm))
					{
						case DialogResult.Cancel:
							return;
						case DialogResult.Yes: //save changes
							// SaveFile reports its own errors, so a failed save shows up only as
							// the file still being modified.
							SaveFile(treeNode); //note: save act might fail
							if (odxEnvNode.OdxEnvironmentFile.IsModified) { return; }
							break;
						case DialogResult.No: //discard changes
							break;
					}
				}
			}
			// The next node comes from the tree selection, not from treeNode: the environment node
			// above the selection, or the selection itself.
			WelnetixTreeNode nextNode = _explorer.SelectedNode.EnvironmentNode; //find next node
			if (nextNode == null) { nextNode = _explorer.SelectedNode; }
			// The environment is closed before reselecting, so the reselect shows its closed
			// state.
			odxEnvNode.CloseEnvironment(); //reset the original environment
			if (nextNode != null) { OnNodeSelected(nextNode); }
		}

		//close the query control
		public void CloseFile(OmniSearch os)
		{
			CancelEventArgs ce = new CancelEventArgs();
			// CloseQuery may prompt about unsaved changes and set Cancel; the control is disposed
			// only when the close went ahead, and callers check IsDisposed.
			os.CloseQuery(ce, false);
			if (!ce.Cancel) //prompt if modified
			{
				os.Dispose();
			}
		}

		//close all: cleanup
		public bool CloseAllFiles(WelnetixConnection odxConnection = null)
		{
			// Two passes: first ask once about every modified file, then close whatever is open.
			// The result is false whenever something modified stays open.
			List<WelnetixTreeNodeEnvironment> envList = new List<WelnetixTreeNodeEnvironment>();
			List<WelnetixTabPage> osList = new List<WelnetixTabPage>();
			GetAllModifiedFiles(odxConnection, envList, osList);
			bool discard = false;
			using (WelnetixDialogClose dlg = new WelnetixDialogClose())
			{
				foreach (WelnetixTreeNodeEnvironment odxEnvNode in envList)
				{
					dlg.AddList(odxEnvNode.OdxEnvironmentFile.ConnectionString);
				}
				foreach (WelnetixTabPage tabPage in osList)
				{
					dlg.AddList(tabPage.OmniSearch.Text);
				}
				// With no modified files the dialog is never shown and discard stays false, which
				// is fine because the second pass then only meets unmodified files.
				if (dlg.List.Count > 0) //have modified files
				{
					switch (dlg.ShowDialog(Form.ActiveForm))
					{
						case DialogResult.Yes:
							// Files whose save fails stay modified and keep close false in the
							// second pass. Example: two open environment files, one modified; Yes
							// with a failed save closes the clean one and returns false.
							SaveAllFiles(envList, osList); //save: note: save might fail
							break;
						case DialogResult.No:
							discard = true;
							break;
						case DialogResult.Cancel:
							return false;
					}
				}
			}
			// The lists are reused, now filled with every opened file, modified or not.
			envList.Clear();
			osList.Clear(); //clear lists
			GetAllOpenedFiles(odxConnection, envList, osList);
			bool close = true;
			foreach (WelnetixTreeNodeEnvironment odxEnvNode in envList)
			{
				if (odxEnvNode.OdxEnvironmentFile.IsModified)
				{
					if (discard)
					{
						// A discarded new file was never saved, so its node is removed rather than
						// left empty.
						if (odxEnvNode.OdxEnvironmentFile.IsNewFile) { odxEnvNode.Remove(); } //remove new file: no prompt
						odxEnvNode.CloseEnvironment();
					}
					else
					{
						close = false;
					}
				}
				else
				{
					odxEnvNode.CloseEnvironment();
				}
			}
			foreach (WelnetixTabPage tabPage in osList)
			{
				// Modified query tabs survive unless the user chose discard.
				if (discard || !tabPage.OmniSearch.IsModified)
				{
					this.DisposeOmniSearch(tabPage, tabPage.OmniSearch);
				}
				else
				{
					close = false;
				}
			}
			return close;
		}

		//save new file (from ParseDDF) and display environment node
		public void SaveFileNew(WelnetixEnvironmentFile envFile)
		{
			// Assumes the wizard tab is the selected tab; it is closed before the saved file gets
			// its node.
			RemoveSelectedTab();
			AddEnvironmentNode(envFile);
		}

		//save
		public void SaveFile()
		{
			if (_tabs.SelectedTab == null)
			{
				// Same dispatch as CloseFile: tree selection, tab's node, or the query control.
				SaveFile(_explorer.SelectedNode);
			}
			else if (_tabs.SelectedTab.TreeNode != null)
			{
				SaveFile(_tabs.SelectedTab.TreeNode);
			}
			else if (_tabs.SelectedTab.OmniSearch != null)
			{
				_tabs.SelectedTab.OmniSearch.SaveQuery(false);
			}
		}

		//save env file and use treenode to get env node
		public void SaveFile(WelnetixTreeNode treeNode)
		{
			// Any pending label edit is ended first so it is part of the save.
			treeNode.EndEdit();

			WelnetixTreeNodeEnvironment envNode = treeNode.EnvironmentNode;
			// Only environment files can be saved from the tree.
			if (envNode == null) { WelnetixMessageBox.Error("Internal error (null node)"); return; }
			try
			{
				using (WelnetixDialogStatus dlg = new WelnetixDialogStatus())
				{
					// The save runs inside the status dialog, which receives progress through the
					// dialog argument; an exception is shown below.
					dlg.ShowDialog(() =>
					{
						envNode.SaveEnvironment(dlg);
					});
				}
			}
			catch (Exception e)
			{
				WelnetixMessageBox.Error(e);
			}
			// Reselecting refreshes the node display after a save, whether it succeeded or failed.
			OnNodeSelected(_explorer.SelectedNode); //recheck color
		}

		//mod + save : renames the file
		public void SaveFileAs()
		{
			if (_tabs.SelectedTab == null)
			{
				// Same dispatch as SaveFile, with the query saved through its own Save As dialog.
				SaveFileAs(_explorer.SelectedNode);
			}
			else if (_tabs.SelectedTab.TreeNode != null)
			{
				SaveFileAs(_tabs.SelectedTab.TreeNode);
			}
			else if (_tabs.SelectedTab.OmniSearch != null)
			{
				_tabs.SelectedTab.OmniSearch.SaveQuery(true);
			}
		}

		//open up new save file dialog (.ddf)
		public void SaveFileAs(WelnetixTreeNode treeNode)
		{
			WelnetixTreeNodeEnvironment odxEnvNode = treeNode.EnvironmentNode;
			if (odxEnvNode == null) { WelnetixMessageBox.Error("Internal error (null environment)"); return; } //just in case
			using (WelnetixDialogSave dlg = new WelnetixDialogSave(this))
			{
				dlg.InitializeDialog(_odxConnections, odxEnvNode.OdxEnvironmentFile); //initial environment
				if (dlg.ShowDialog(Form.ActiveForm) != DialogResult.OK) { return; }
				// Picking the same file object again is a no-op.
				if (Object.ReferenceEquals(dlg.OdxEnvironmentFile, odxEnvNode.OdxEnvironmentFile)) { return; } //same node
				WelnetixTreeNodeHost odxHostNode = treeNode.HostNode;
				// Same host: another node for the target file is removed, and this node takes the
				// dialog's file content with its modified flag cleared.
				if (odxEnvNode.OdxEnvironmentFile.OdxConnection.IsSameHost(dlg.OdxEnvironmentFile.OdxConnection))
				{
					WelnetixTreeNodeEnvironment odxDupNode = odxHostNode.FindEnvironmentNode(dlg.OdxEnvironmentFile);
					if (odxDupNode != null)
					{
						odxDupNode.Remove(); //remove old entry
						_odxEnvironmentFiles.Remove(odxDupNode.OdxEnvironmentFile);
					}
					odxEnvNode.OdxEnvironmentFile.CopyContent(dlg.OdxEnvironmentFile); //overwrite content
					odxEnvNode.OdxEnvironmentFile.SetModifiedFlag(false); //clear flag
					odxEnvNode.RefreshNode(); //update the text node
				}
				else //different environment
				{
					// Different host: this node is removed and the target file is added under its
					// own host node.
					odxEnvNode.Remove();
					_odxEnvironmentFiles.Remove(odxEnvNode.OdxEnvironmentFile);
					AddEnvironmentNode(dlg.OdxEnvironmentFile);
				}
			}
		}

		//save all: recursive save
		public void SaveAllFiles(WelnetixConnection odxConnection = null)
		{
			// A null connection also collects modified query tabs; a connection limits the save to
			// that host's environment tabs.
			List<WelnetixTreeNodeEnvironment> envList = new List<WelnetixTreeNodeEnvironment>();
			List<WelnetixTabPage> osList = new List<WelnetixTabPage>();
			GetAllModifiedFiles(odxConnection, envList, osList);
			SaveAllFiles(envList, osList);
		}

		public void ExportQuery()
		{
			// Only query tabs can be exported; failures are shown instead of thrown.
			if (_tabs.SelectedTab.OmniSearch != null)
			{
				try
				{
					_tabs.SelectedTab.OmniSearch.ExportQuery();
					WelnetixMessageBox.Info("Export successful");
				}
				catch (Exception e)
				{
					WelnetixMessageBox.Error(e);
				}
			}
		}

		public void ExpandNode(bool all)
		{
			// The menu is updated after each expand or collapse.
			if (all) { _explorer.SelectedNode.ExpandAll(); }
			else { _explorer.SelectedNode.Expand(); }
			UpdateMenuUI(_explorer.SelectedNode);
		}

		public void CollapseNode(bool all)
		{
			// Collapse(false) also collapses every child node; Collapse(true) collapses only the
			// selected node and keeps its children's state.
			if (all) { _explorer.SelectedNode.Collapse(false); }
			else { _explorer.SelectedNode.Collapse(true); }
			UpdateMenuUI(_explorer.SelectedNode);
		}

		public void ExecuteToolUpdate(string task)
		{
			// The selected table is recorded on its environment file before the task is passed on,
			// so table tools know their target.
			WelnetixTreeNodeTable tableNode = _explorer.SelectedNode as WelnetixTreeNodeTable;
			if (tableNode != null) //current table select flag
			{
				tableNode.OdxEnvironmentFile.UpdateTable = tableNode.OdxTable;
			}
			_explorer.SelectedNode.ExecuteToolUpdate(task); //pass tools to selected node
		}

		//read local settings
		void LoadSettings(WelnetixConnection localHost)
		{
			WelnetixTreeNodeHost node;

			//used for first connection only
			WelnetixTreeNodeHost odxHostNode = new WelnetixTreeNodeHost(this, localHost);
			_explorer.AddHostNode(odxHostNode);
			_odxConnections.Add(localHost);
			// A null host list from the settings is treated as empty.
			foreach (AdministratorSettings.Host host in _settings.Hosts ?? new AdministratorSettings.Host[0])
			{
				WelnetixConnection odxConnection;
				// Only the first saved host whose name equals the local host name reuses the local
				// node; clearing localHost makes any later host with the same name get a new node.
				// Example: saved hosts A and the local name give one new node for A and no new
				// node for the local host.
				if (localHost != null && localHost.HostName == host.Name)
				{
					odxConnection = localHost;
					localHost = null; //clear flag
					node = odxHostNode; //use this node
				}
				else
				{
					// Saved hosts start with a new connection built from name and port, which
					// OnNodeSelected treats as not connected until the user connects.
					odxConnection = new WelnetixConnection(host.Name, host.Port); //dummy connection
					node = new WelnetixTreeNodeHost(this, odxConnection);
					_explorer.AddHostNode(node);
					_odxConnections.Add(odxConnection);
				}
				foreach (AdministratorSettings.File file in host.WelnetixEnvironments ?? new AdministratorSettings.File[0])
				{
					// Entries without a location are skipped.
					if (String.IsNullOrWhiteSpace(file.Location)) { continue; }
					WelnetixEnvironmentFile odxEnvFile = new WelnetixEnvironmentFile(odxConnection, file.Location, file.Name);
					_odxEnvironmentFiles.Add(odxEnvFile);
					node.AddEnvironmentNode(odxEnvFile);
				}
				// Expansion and icon refresh run once per host, after all its files are added.
				node.ExpandEnvironmentNodes();
				_explorer.RefreshIcon(node);
			}
		}

		void SaveSettings()
		{
			// The settings are rebuilt from the current tree, so the tree is the source of truth
			// and removed nodes simply stop appearing.
			List<AdministratorSettings.Host> hosts = new List<AdministratorSettings.Host>();
			foreach (TreeNode node in _explorer.Nodes)
			{
				WelnetixTreeNodeHost odxHostNode = node as WelnetixTreeNodeHost;
				if (odxHostNode != null && odxHostNode.OdxConnection != null)
				{
					AdministratorSettings.Host host = new AdministratorSettings.Host();
					// The host name is taken from the node's display text, which LoadSettings
					// compares with the local host name on the next start.
					host.Name = odxHostNode.Text;
					host.Port = odxHostNode.OdxConnection.Port;
					hosts.Add(host);

					List<AdministratorSettings.File> environments = new List<AdministratorSettings.File>();
					foreach (TreeNode subNode in odxHostNode.Nodes)
					{
						WelnetixTreeNodeEnvironments odxEnvsNode = subNode as WelnetixTreeNodeEnvironments;
						if (odxEnvsNode != null)
						{
							foreach (TreeNode fileNode in odxEnvsNode.Nodes)
							{
								WelnetixTreeNodeEnvironment odxEnvNode = fileNode as WelnetixTreeNodeEnvironment;
								// New, never-saved files are left out because they have no
								// location yet.
								if (odxEnvNode != null && !odxEnvNode.OdxEnvironmentFile.IsNewFile)
								{
									AdministratorSettings.File file = new AdministratorSettings.File();
									// FileID is stored as the name and is passed back as the third
									// constructor argument by LoadSettings.
									file.Name = odxEnvNode.OdxEnvironmentFile.FileID;
									file.Location = odxEnvNode.OdxEnvironmentFile.FullName;
									environments.Add(file);
								}
							}
						}
					}
					host.WelnetixEnvironments = environments.ToArray();
				}
			}
			_settings.Hosts = hosts.ToArray();
			_settings.Write(SETTINGS_FILE); //save settings
		}

		WelnetixTreeNodeHost GetHostNode(WelnetixConnection odxConnection)
		{
			WelnetixTreeNodeHost odxHostNode = null;
			// Every top-level tree node is cast to a host node, so the tree must hold only host
			// nodes at the top. Returns the first node on the same host, or null.
			foreach (WelnetixTreeNodeHost node in _explorer.Nodes)
			{
				if (node.OdxConnection.IsSameHost(odxConnection))
				{
					odxHostNode = node;
					break;
				}
			}
			return odxHostNode;
		}

		//add / find host
		WelnetixTreeNodeHost AddHostNode(WelnetixConnection odxConnection)
		{
			// An unknown host is added to the tree and list and saved at once; a known host only
			// refreshes its icon.
			WelnetixTreeNodeHost odxHostNode = GetHostNode(odxConnection);
			if (odxHostNode == null) //new host
			{
				odxHostNode = new WelnetixTreeNodeHost(this, odxConnection);
				_odxConnections.Add(odxConnection);
				_explorer.AddHostNode(odxHostNode);
				SaveSettings(); //update list
			}
			else //update existing node
			{
				odxHostNode.UpdateNodeIcon();
			}
			return odxHostNode;
		}

		//add / find env file
		internal void AddEnvironmentNode(WelnetixEnvironmentFile odxEnvironmentFile, WelnetixTabPage tabPage = null)
		{
			WelnetixTreeNodeEnvironment odxEnvNode = null;

			//see if env node already exists
			WelnetixTreeNodeHost odxHostNode = AddHostNode(odxEnvironmentFile.OdxConnection);
			odxHostNode.ShowEnvironmentNodes();
			odxEnvNode = odxHostNode.FindEnvironmentNode(odxEnvironmentFile);
			if (odxEnvNode == null) //new entry
			{
				odxEnvNode = odxHostNode.AddEnvironmentNode(odxEnvironmentFile);
				_odxEnvironmentFiles.Add(odxEnvironmentFile);
				SaveSettings();
			}
			else if (!Object.ReferenceEquals(odxEnvironmentFile, odxEnvNode.OdxEnvironmentFile)) //otherwise use the existing node
			{
				odxEnvNode.OdxEnvironmentFile.CloseContent();
				odxEnvNode.OdxEnvironmentFile.CopyContent(odxEnvironmentFile);
				// The content shows at once, also when the node is already selected.
				if (odxEnvNode.OdxEnvironmentFile.IsOpened) { odxEnvNode.RefreshNode(); }
			}
			// From the wizard: the node takes over the wizard's tab and panel instead of getting a
			// new tab.
			if (tabPage != null) //used for wizard
			{
				odxEnvNode.TabPage = tabPage;
				odxEnvNode.PanelWizard = tabPage.Content as WelnetixPanelWizard;
			}
			_explorer.RefreshIcon(odxEnvNode);
			// Selecting the node triggers the normal selection path that fills its tab.
			_explorer.SelectedNode = odxEnvNode; //auto select environment node
		}

		void SetTabContent(WelnetixTabPage tabPage, UserControl content)
		{
			// Layout is suspended from the tab control inward and resumed in reverse order, so the
			// swap draws once.
			_tabs.SuspendLayout();
			tabPage.SuspendLayout();
			content.SuspendLayout();
			tabPage.Content = content;
			// Old controls are cleared only when the content is new to this tab, so resetting the
			// same panel keeps it in place.
			if (!tabPage.Controls.Contains(content))
			{
				tabPage.Controls.Clear();
				content.Dock = DockStyle.Fill;
				tabPage.Controls.Add(content);
			}
			if (!_tabs.TabPages.Contains(tabPage))
			{
				// InitialIndex -1 appends the tab; any other value reinserts it at its remembered
				// position.
				if (tabPage.InitialIndex == -1)
				{
					_tabs.TabPages.Add(tabPage);
				}
				else
				{
					_tabs.TabPages.Insert(tabPage.InitialIndex, tabPage);
				}
			}
			content.ResumeLayout(); //refresh UI
			tabPage.ResumeLayout();
			_tabs.ResumeLayout();
			// Selecting the tab comes last, after the page is in the collection.
			_tabs.SelectedTab = tabPage; //select tab and update menu
		}

		//setup environment panel with query panel
		void SetupOmniSearch(OmniSearch os)
		{
			_tabs.SuspendLayout();
			// Query tabs have no tree node, which is how the other methods tell them apart.
			WelnetixTabPage tabPage = new WelnetixTabPage();
			tabPage.Text = os.Text;
			tabPage.ToolTipText = os.ConnectionString;
			tabPage.SetIcon("queryicon", Properties.Resources.queryicon);
			SetTabContent(tabPage, os);
			_tabs.ResumeLayout(); //refresh UI

			// The handler captures this tab page, so later changes in the query keep its title and
			// the menu current.
			os.UpdateUI += (s, a) => //use lambda
			{
				tabPage.Text = os.Text;
				this.UpdateMenuUI(tabPage); //update menu
			};
			UpdateMenuUI(tabPage); //update menu
			os.Focus(); //place focus on control
		}

		//close query control and panel
		void DisposeOmniSearch(WelnetixTabPage tabPage, OmniSearch os)
		{
			// Passing true to CloseQuery here, unlike the false in CloseFile, changes the close
			// behaviour; a cancelled close leaves both tab and control in place.
			CancelEventArgs ce = new CancelEventArgs();
			os.CloseQuery(ce, true);
			if (!ce.Cancel) //prompt if modified
			{
				try
				{
					// The flag keeps the tab change caused by disposal from reselecting tree
					// nodes.
					_inProgress = true;
					tabPage.Dispose(); //close the panel
				}
				finally
				{
					_inProgress = false;
				}
				os.Dispose(); //free memory
			}
		}

		//close and save stuff on exit
		void GetAllModifiedFiles(WelnetixConnection odxConnection, List<WelnetixTreeNodeEnvironment> envList, List<WelnetixTabPage> osList)
		{
			WelnetixTreeNodeHost odxHostNode;
			WelnetixTreeNodeEnvironment odxEnvNode;
			// Appends to the caller's lists without clearing them.
			foreach (WelnetixTabPage tabPage in _tabs.TabPages)
			{
				if (tabPage.TreeNode != null)
				{
					// With a connection given, tree tabs on other hosts, or with no host, are
					// skipped.
					if (odxConnection != null)
					{
						odxHostNode = tabPage.TreeNode.HostNode;
						if (odxHostNode == null || !odxHostNode.OdxConnection.IsSameHost(odxConnection)) { continue; }
					}
					odxEnvNode = tabPage.TreeNode.EnvironmentNode;
					if (odxEnvNode != null && odxEnvNode.OdxEnvironmentFile.IsModified)
					{
						envList.Add(odxEnvNode);
					}
				}
				else if (odxConnection == null && tabPage.OmniSearch != null && tabPage.OmniSearch.IsModified)
				{
					osList.Add(tabPage);
				}
			}
		}

		void GetAllOpenedFiles(WelnetixConnection odxConnection, List<WelnetixTreeNodeEnvironment> envList, List<WelnetixTabPage> osList)
		{
			WelnetixTreeNodeHost odxHostNode;
			WelnetixTreeNodeEnvironment odxEnvNode;
			foreach (WelnetixTabPage tabPage in _tabs.TabPages)
			{
				// Same filtering as GetAllModifiedFiles, but environment tabs count when opened
				// and every query tab counts.
				if (tabPage.TreeNode != null)
				{
					if (odxConnection != null)
					{
						odxHostNode = tabPage.TreeNode.HostNode;
						if (odxHostNode == null || !odxHostNode.OdxConnection.IsSameHost(odxConnection)) { continue; }
					}
					odxEnvNode = tabPage.TreeNode.EnvironmentNode;
					if (odxEnvNode != null && odxEnvNode.OdxEnvironmentFile.IsOpened)
					{
						envList.Add(odxEnvNode);
					}
				}
				else if (odxConnection == null && tabPage.OmniSearch != null)
				{
					osList.Add(tabPage);
				}
			}
		}

		void SaveAllFiles(List<WelnetixTreeNodeEnvironment> envList, List<WelnetixTabPage> osList)
		{
			try
			{
				using (WelnetixDialogStatus dlg = new WelnetixDialogStatus())
				{
					// Queries are saved first, outside the status dialog, and every environment
					// file then saves in one status dialog run.
					foreach (WelnetixTabPage tabPage in osList)
					{
						tabPage.OmniSearch.SaveQuery(false);
					}
					if (envList.Count > 0)
					{
						dlg.ShowDialog(() =>
						{
							foreach (WelnetixTreeNodeEnvironment odxEnvNode in envList)
							{
								odxEnvNode.SaveEnvironment(dlg);
							}
						});
					}
				}
			}
			catch (Exception e)
			{
				// The first exception stops the remaining saves and is shown; files not reached
				// stay modified.
				WelnetixMessageBox.Error(e);
			}
		}
	}
}

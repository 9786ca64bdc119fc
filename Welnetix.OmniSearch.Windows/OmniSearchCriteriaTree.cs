/*
 * Builds a Windows Forms tree of search criteria from a criteria tree configuration. Level "1"
 * nodes stand for tables, and level "2" nodes stand for columns, each tied through its
 * dynamicPanelID to a generated panel and control of the same ID. At run time, clicking a table
 * node folds or unfolds it, and clicking a column node adds that column's panel to the target
 * panel. In design mode, a trailing placeholder node and a context menu let the user add, edit or
 * delete tables and columns through a dialog. Each edit rewrites the flat node array with
 * CreateTreeData, rebuilds the visible nodes with CreateTreeNodes, and rewrites the join text of
 * generated controls with FixTableJoins, all sharing the _tables list and its aliases.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using Welnetix.OmniSearch.Configuration;
using Welnetix.OmniSearch.Windows.Properties;
using Welnetix.Metadata;

namespace Welnetix.OmniSearch.Windows
{
	/// <summary>
	/// Keeps the configuration node list, the visible TreeView and the design-time table list in
	/// step; each node data object and its TreeNode point at each other through TreeNode and Tag.
	/// </summary>
	internal class OmniSearchCriteriaTree : IOmniSearchCriteriaTree
	{
		#region Constructors

		/// <summary>
		/// _tables starts empty and is filled only by design-time actions.
		/// </summary>
		public OmniSearchCriteriaTree(criteriaTreeType criteriaTree)
		{
			_data = criteriaTree;
			_tables = new List<TableProperty>();
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Returns the bare tree view, or a TableLayoutPanel when the tree's content section adds
		/// more than one control to it.
		/// </summary>
		public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
			_targetPanelID = control.targetPanelID;

			_treeView = new TreeView();
			_treeView.Dock = DockStyle.Fill;
			_treeView.ShowLines = false;
			_treeView.ShowPlusMinus = false;
			_treeView.BorderStyle = BorderStyle.None;
			_treeView.Margin = new Padding(10);
			_treeView.Cursor = Cursors.Hand;
			_treeView.HideSelection = true;
			// The tree copies its current parent's back color and follows later changes; on
			// reparenting, the handler is first removed from the old parent.
			Control backColorParent = null;
			EventHandler onParentBackColorChanged = (s1, e1) =>
			{
				_treeView.BackColor = backColorParent.BackColor;
			};
			_treeView.ParentChanged += (s, e) =>
			{
				if (backColorParent != null)
				{
					backColorParent.BackColorChanged -= onParentBackColorChanged;
				}
				backColorParent = _treeView.Parent;
				if (backColorParent == null)
				{
					return;
				}
				_treeView.BackColor = backColorParent.BackColor;
				backColorParent.BackColorChanged += onParentBackColorChanged;
			};
			// Cancelling every selection means no node is ever drawn as selected, so clicks are
			// handled only through NodeMouseClick.
			_treeView.BeforeSelect += (s, e) =>
			{
				e.Cancel = true;
			};
			// The handler is wrapped with compositeData so OnNodeMouseClicked can read it from
			// e.CompositeData.
			_treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(new OmniSearchEvent(OnNodeMouseClicked, compositeData).DoEvent);

			// Each image is added with white as its transparent color and then named by its key
			// constant, which CreateTreeNodes and the click handlers use.
			_treeView.ImageList = new ImageList();
			_treeView.ImageList.Images.SetKeyName(_treeView.ImageList.Images.Add(Resources.tree_collapse, Color.White), _collapseKey);
			_treeView.ImageList.Images.SetKeyName(_treeView.ImageList.Images.Add(Resources.tree_expand, Color.White), _expandKey);
			_treeView.ImageList.Images.SetKeyName(_treeView.ImageList.Images.Add(Resources.tree_item, Color.White), _itemKey);
			_treeView.ImageList.Images.SetKeyName(_treeView.ImageList.Images.Add(Resources.tree_visited_item, Color.White), _visitedKey);

			treesTypeTree xmlTree = _data.trees.tree;
			// The design flag moves from the control configuration into _designMode, and both
			// flags on the control are cleared.
			if (control.designMode)
			{
				_designMode = true;
				control.designMode = false;
				control.designModeSpecified = false;

				// Set an initial tableAlias
				if (xmlTree.nodes != null && xmlTree.nodes.Length > 0)
				{
					// If the first stored node already carries a TableProperty, it gets the next
					// alias (1 on a new instance) and is recorded as a known table.
					TableProperty tableProp = xmlTree.nodes[0].Tag as TableProperty;
					if (tableProp != null)
					{
						tableProp.Alias = ++_tableAlias;
						_tables.Add(tableProp);
					}
				}

				// Both menu items act on _selectedNode, which OnNodeMouseClicked sets before it
				// returns on a right click.
				_treeView.ContextMenuStrip = new ContextMenuStrip();
				_treeView.ContextMenuStrip.Items.Add(new ToolStripMenuItem("Edit Node", null, (s, e) =>
				{
					if (_selectedNode != null)
					{
						EditNode(compositeData, _selectedNode);
					}
				}));
				_treeView.ContextMenuStrip.Items.Add(new ToolStripMenuItem("Delete Node", null, (s, e) =>
				{
					DeleteNode(compositeData);
				}));																
			}

			CreateTreeNodes(xmlTree.nodes);
			if (_designMode)
			{
				// The placeholder has a null Tag; a click on it adds a table, and CreateTreeNodes
				// inserts new tables before it.
				_treeView.Nodes.Add("Click here to add another table");
			}

			object ret = _treeView;
			if (xmlTree.content != null)
			{
				TableLayoutPanel pnl = new TableLayoutPanel();

				pnl.Dock = DockStyle.Fill;
				pnl.AutoSize = true;
				pnl.Margin = Padding.Empty;

				xmlTree.content.CreateContentControl(compositeData, pnl, _treeView, null);

				if (pnl.Controls.Count != 1)
				{
					ret = pnl;
				}
			}
			return ret;
		}

		/// <summary>
		/// Expects at least one root node and edits the first one.
		/// </summary>
		public void EditRuntimeControl(OmniSearchData compositeData)
		{
			EditNode(compositeData, _treeView.Nodes[0]);
		}

		#endregion Public Methods

		#region Internal Methods

		/// <summary>
		/// Replaces tableProp's block in the flat node list with its table node followed by its
		/// selected column nodes, and returns only that block. A table without a Node is new and is
		/// appended at level "1". For a known table, its old table and column nodes are dropped and
		/// i keeps the table node's old index. For example, editing T1 in [T1, c1, T2, c2] gives i
		/// = 0 and inserts the new block at the front of [T2, c2].
		/// </summary>
		internal static nodesTypeNode[] CreateTreeData(OmniSearchData compositeData, TableProperty tableProp, criteriaTreeType treeType)
		{
			treesTypeTree xmlTrees = treeType.trees.tree;
			List<nodesTypeNode> ret = new List<nodesTypeNode>();
			List<nodesTypeNode> treeNodes = new List<nodesTypeNode>();
			int i = -1;

			if (tableProp.Node == null)
			{
				if (xmlTrees.nodes != null)
				{
					treeNodes.AddRange(xmlTrees.nodes);
				}
				tableProp.Node = new nodesTypeNode();
				tableProp.Node.level = "1";
			}
			else
			{
				// Because every node before the table node belongs to another table and is kept,
				// the old index also equals the insert position.
				for (int idx = 0; idx < xmlTrees.nodes.Length; idx++)
				{
					TableProperty nodeTable = xmlTrees.nodes[idx].Tag as TableProperty;
					ColumnProperty nodeColumn = xmlTrees.nodes[idx].Tag as ColumnProperty;
					if (nodeTable != null)
					{
						if (nodeTable.Equals(tableProp))
						{
							i = idx;
						}
						else
						{
							treeNodes.Add(xmlTrees.nodes[idx]);
						}
					}
					else
					{
						if (!nodeColumn.TableProperty.Equals(tableProp))
						{
							treeNodes.Add(xmlTrees.nodes[idx]);
						}
					}
				}
				// Equal to the final count means the block was last, so it is appended instead;
				// for example, T2 in [T1, c1, T2, c2] gives i = 2, and two nodes remain.
				if (i == treeNodes.Count)
				{
					i = -1;
				}
			}
			tableProp.Node.label = tableProp.Text;
			tableProp.Node.Tag = tableProp;
			ret.Add(tableProp.Node);
			if (i < 0)
			{
				treeNodes.Add(tableProp.Node);
			}
			else
			{
				treeNodes.Insert(i++, tableProp.Node);
			}

			foreach (ColumnProperty colProp in tableProp.Columns)
			{
				// Unselected columns lose their panel and control and are left out of the list.
				if (!colProp.Selected)
				{
					if (colProp.Node != null)
					{
						compositeData.Configuration.DeletePanel(colProp.Node.dynamicPanelID);
						compositeData.Configuration.DeleteControl(colProp.Node.dynamicPanelID);
					}
					continue;
				}
				// A changed control type forces a new panel and control for the column.
				if (colProp.Node == null || colProp.ControlType != colProp.CurrentType)
				{
					CreateColumnNode(compositeData, colProp);
				}
				else
				{
					// If either lookup throws, the column's panel and control are rebuilt.
					try
					{
						compositeData.Configuration.FindPanel(colProp.Node.dynamicPanelID);
						compositeData.Configuration.FindControl(colProp.Node.dynamicPanelID, false);
						colProp.Node.label = colProp.Text;
					}
					catch(Exception)
					{
						CreateColumnNode(compositeData, colProp);
					}
				}
				ret.Add(colProp.Node);
				if (i < 0)
				{
					treeNodes.Add(colProp.Node);
				}
				else
				{
					treeNodes.Insert(i++, colProp.Node);
				}
			}

			// The rewritten list is stored back into the configuration; this is the array
			// CreateTableProperty and DeleteNode later walk.
			xmlTrees.nodes = treeNodes.ToArray();
			return ret.ToArray();
		}

		#endregion Internal Methods

		#region Private Methods

		/// <summary>
		/// Creates or refreshes a column's node, panel and control. A new node gets level "2" and
		/// an ID "ac_" plus UniqueControlID, shared by the panel, its single control item and the
		/// control. For an existing node, a found panel and control are reused; a failed lookup
		/// leaves them null so new ones are added. CurrentType is recorded so CreateTreeData can
		/// detect a later type change.
		/// </summary>
		private static void CreateColumnNode(OmniSearchData compositeData, ColumnProperty colProp)
		{
			panelsTypePanel panel = null;
			controlsTypeControl control = null;

			if (colProp.Node == null)
			{
				colProp.Node = new nodesTypeNode();
				colProp.Node.level = "2";
				colProp.Node.Tag = colProp;
				colProp.Node.dynamicPanelID = string.Format("ac_{0}", compositeData.UniqueControlID);
			}
			else
			{
				try
				{
					panel = compositeData.Configuration.FindPanel(colProp.Node.dynamicPanelID);
					control = compositeData.Configuration.FindControl(colProp.Node.dynamicPanelID, false);
				}
				catch (Exception)
				{
				}
			}
			colProp.Node.label = colProp.Text;
			colProp.CurrentType = colProp.ControlType;

			if (panel == null)
			{
				panel = new panelsTypePanel();
				panel.panelID = colProp.Node.dynamicPanelID;
				panel.panelType = panelTypeType.Static;
				panel.controls = new controlIdsType();
				panel.controls.Items = new string[1];
				panel.controls.Items[0] = colProp.Node.dynamicPanelID;
				compositeData.Configuration.AddPanel(panel);
			}

			if (control == null)
			{
				control = new controlsTypeControl();
				control.controlID = colProp.Node.dynamicPanelID;
				compositeData.Configuration.AddControl(control);
			}

			// Fills the control from the column's type, its table's alias, the table and column
			// names and the display text.
			controlsTypeControl.CreateControlData(control, colProp.ControlType, colProp.TableProperty.Alias, colProp.Column.Table.Name, colProp.Column.Name, colProp.Text);
		}

		/// <summary>
		/// Shows the add dialog, gives the chosen table the next alias, and inserts its nodes
		/// before the placeholder.
		/// </summary>
		private void AddNode(OmniSearchData compositeData)
		{
			OmniSearchDlgProperty dlg = new OmniSearchDlgProperty(compositeData);

			dlg.Text = "Add Criteria Tree Node";
			if (_tables.Count > 0)
			{
				dlg.Initialize(_tables);
			}
			if (dlg.ShowDialog(Form.ActiveForm) != DialogResult.OK)
			{
				return;
			}

			TableProperty tblProp = dlg.SelectedTable;
			// Aliases only grow, so each table keeps a distinct T{alias} name until DeleteNode
			// resets the counter when no tables remain.
			tblProp.Alias = ++_tableAlias;
			_tables.Add(dlg.SelectedTable);
			nodesTypeNode[] treeNodes = CreateTreeData(compositeData, dlg.SelectedTable, _data);

			CreateTreeNodes(treeNodes);
			// Joins are rewritten only when the new table has a FromTable.
			if (dlg.SelectedTable.FromTable != null)
			{
				FixTableJoins(compositeData);
			}

			OmniSearch omSearch = compositeData.View as OmniSearch;

			if (omSearch != null)
			{
				omSearch.IsModified = true;
			}
			compositeData.PerformResetSearch();
		}

		/// <summary>
		/// Rebuilds the table description from saved configuration when a table node has no
		/// TableProperty. Every column node of the edited table is parsed from its checkbox list's
		/// display SQL.
		/// </summary>
		private TableProperty CreateTableProperty(OmniSearchData compositeData)
		{
			OmniSearch omSearch = compositeData.View as OmniSearch;
			if (omSearch == null)
			{
				throw new Exception("Unable to get the OmniSearch control");
			}

			TableProperty tableProp = null;
			OdxTable odxTable = null;
			nodesTypeNode tableNode = null;

			bool inTable = false;
			// Returns null when no column node parses, and throws when the view is not an
			// OmniSearch or a parsed table name is unknown.
			foreach (nodesTypeNode node in _data.trees.tree.nodes)
			{
				// A node without a dynamic panel ID is a table node. Only the block of the edited
				// table is read.
				if (string.IsNullOrWhiteSpace(node.dynamicPanelID))
				{
					// With no _editTableNode set, every table block counts as in-table.
					inTable = _editTableNode == null || node == _editTableNode;
					if (inTable)
					{
						tableNode = node;
					}
					continue;
				}
				if (!inTable)
				{
					continue;
				}

				panelsTypePanel panel = compositeData.Configuration.FindPanel(node.dynamicPanelID);
				if (panel == null)
				{
					continue;
				}

				string colCtrlID = panel.controls.Items[0] as string;
				if (string.IsNullOrWhiteSpace(colCtrlID))
				{
					continue;
				}

				controlsTypeControl ctrl = compositeData.Configuration.FindControl(colCtrlID, false);
				if (ctrl == null)
				{
					continue;
				}

				checkboxListType chkLst = ctrl.Item as checkboxListType;
				if (chkLst == null)
				{
					continue;
				}

				// Tokens are split on single spaces and must look like "select T2.Name, count(*)
				// from Customer T2 ...", where token 1 is alias.column plus a comma, token 4 the
				// table name and token 5 the alias.
				string[] splits = chkLst.displaySQL.sql.Trim().Split(' ');
				if (splits.Length < 6)
				{
					continue;
				}
				if (!splits[5].StartsWith("T"))
				{
					continue;
				}
				if (!splits[1].StartsWith(splits[5]))
				{
					continue;
				}
				if (splits[1][splits[1].Length - 1] != ',')
				{
					continue;
				}

				// Strips the alias and dot in front and the comma behind; for "T2.Name," and "T2",
				// Substring(3, 4) gives "Name".
				string colName = splits[1].Substring(splits[5].Length + 1, splits[1].Length - splits[5].Length - 2);

				// The table and all its columns, unselected, are built once from the first column
				// that parses; later columns only mark their match.
				if (tableProp == null)
				{
					odxTable = omSearch.Environment.FindTable(splits[4]);
					if (odxTable == null)
					{
						throw new Exception(string.Format("Unknown table {0}", splits[4]));
					}
					tableProp = new TableProperty(odxTable, new ColumnProperty[odxTable.Columns.Length]);

					if (tableNode != null)
					{
						tableNode.Tag = tableProp;
						tableProp.Node = tableNode;
					}

					tableProp.Text = ColumnProperty.ProperCase(odxTable.Name);
					// "T2" gives alias 2.
					tableProp.Alias = int.Parse(splits[5].Substring(1));
					for (int i = 0; i < odxTable.Columns.Length; i++)
					{
						ColumnProperty colProp = new ColumnProperty(odxTable.Columns[i]);
						colProp.TableProperty = tableProp;
						tableProp.Columns[i] = colProp;
					}
				}

				foreach (ColumnProperty colProp in tableProp.Columns)
				{
					if (colProp.Column.Name == colName)
					{
						colProp.Selected = true;
						colProp.Node = node;
						node.Tag = colProp;
						break;
					}
				}
			}
			return tableProp;
		}

		/// <summary>
		/// A child node is edited through its parent table; a root node is its own table.
		/// </summary>
		private void EditNode(OmniSearchData compositeData, TreeNode selectedNode)
		{
			TreeNode treeNode = selectedNode.Parent ?? selectedNode;
			nodesTypeNode nodeNode = treeNode.Tag as nodesTypeNode;
			if (nodeNode == null)
			{
				throw new Exception("Internal error, unable to get the table node");
			}
			nodesTypeNode node = selectedNode.Tag as nodesTypeNode;
			if (node == null)
			{
				throw new Exception("Internal error, unable to get the node data");
			}
			TableProperty tableProp = nodeNode.Tag as TableProperty;
			// A table loaded from saved configuration has no TableProperty, so one is rebuilt from
			// the nodes of this table only, scoped by _editTableNode.
			if (tableProp == null)
			{
				_editTableNode = nodeNode;
				tableProp = CreateTableProperty(compositeData);
				if (tableProp == null)
				{
					throw new Exception("Internal error, unable to get the table information");
				}
				_tables.Add(tableProp);
			}

			OmniSearchDlgProperty dlg = new OmniSearchDlgProperty();

			dlg.Text = "Edit Criteria Tree Node";
			dlg.Initialize(_tables, tableProp, node);
			// The join is captured before the dialog so FixTableJoins runs only if the edit
			// changed it.
			string join = tableProp.Join;
			if (dlg.ShowDialog(Form.ActiveForm) != DialogResult.OK)
			{
				return;
			}

			nodesTypeNode[] treeNodes = CreateTreeData(compositeData, dlg.SelectedTable, _data);

			CreateTreeNodes(treeNodes);
			if (join != tableProp.Join)
			{
				FixTableJoins(compositeData);
			}

			OmniSearch omSearch = compositeData.View as OmniSearch;

			if (omSearch != null)
			{
				omSearch.IsModified = true;
			}
			compositeData.PerformResetSearch();
		}

		/// <summary>
		/// Deletes the node under the last click. A table node cannot be deleted while another
		/// table's FromTable refers to its table. Deleting a table removes its table node and every
		/// column node from the configuration together with their panels and controls. Deleting a
		/// column clears its Selected flag and removes only its own node.
		/// </summary>
		private void DeleteNode(OmniSearchData compositeData)
		{
			if (_selectedNode == null)
			{
				return;
			}
			nodesTypeNode nodeNode = (_selectedNode.Parent ?? _selectedNode).Tag as nodesTypeNode;
			if (nodeNode == null)
			{
				return;
			}
			nodesTypeNode node = _selectedNode.Tag as nodesTypeNode;
			if (node == null)
			{
				return;
			}
			TableProperty nodeProp = nodeNode.Tag as TableProperty;
			if (nodeProp == null)
			{
				return;
			}
			// Make sure we are not attempting to delete the source table.
			if (node.dynamicPanelID == null)
			{
				foreach (TableProperty table in _tables)
				{
					if (table != nodeProp && table.FromTable != null && table.FromTable.Table == nodeProp.Table)
					{
						OmniSearchDlgMessage.ShowError(null, "Unable to delete node \"{0}\" because the table is joined to another table.\n", _selectedNode.Text);
						return;
					}
				}
			}

			if (!OmniSearchDlgMessage.Confirm(null, "Do you want to delete \"{0}\" node ?", _selectedNode.Text))
			{
				return;
			}			
			_selectedNode.Remove();
			_selectedNode = null;

			TableProperty tableProp = node.Tag as TableProperty;
			ColumnProperty colProp = node.Tag as ColumnProperty;
			if (colProp != null)
			{
				colProp.Selected = false;
			}
			// Nodes with save set are the ones removed; all others stay in treeNodes.
			List<nodesTypeNode> treeNodes = new List<nodesTypeNode>();
			List<nodesTypeNode> savedNodes = new List<nodesTypeNode>();
			foreach (nodesTypeNode n in _data.trees.tree.nodes)
			{
				TableProperty nTable = n.Tag as TableProperty;
				ColumnProperty nColumn = n.Tag as ColumnProperty;
				bool save = false;

				if (nTable != null)
				{
					save = tableProp != null && tableProp.Equals(nTable);
				}
				else
				{
					if (tableProp != null)
					{
						save = tableProp.Equals(nColumn.TableProperty);
					}
					else
					{
						save = colProp.Equals(nColumn);
					}
				}

				if (save)
				{
					savedNodes.Add(n);
				}
				else
				{
					treeNodes.Add(n);
				}
			}
			_data.trees.tree.nodes = treeNodes.ToArray();
			foreach(nodesTypeNode n in savedNodes)
			{
				if (n.dynamicPanelID != null)
				{
					compositeData.Configuration.DeletePanel(n.dynamicPanelID);
					compositeData.Configuration.DeleteControl(n.dynamicPanelID);
				}
			}
			if (node.dynamicPanelID == null)
			{
				_tables.Remove(nodeProp);
				FixTableJoins(compositeData);
			}
			OmniSearch omSearch = compositeData.View as OmniSearch;

			if (omSearch != null)
			{
				omSearch.IsModified = true;
			}
			// With no tables left, alias and control ID numbering start over.
			if (_tables.Count == 0)
			{
				_tableAlias = 0;
				compositeData.ResetUniqueControlID();
			}
			compositeData.PerformResetSearch();
		}

		/// <summary>
		/// Concatenates each table's Join in _tables order into one join text and applies it to
		/// every configuration control and every display control.
		/// </summary>
		private void FixTableJoins(OmniSearchData compositeData)
		{
			// Save the joins, there could be more than one table.
			StringBuilder joins = new StringBuilder();
			foreach (TableProperty table in _tables)
			{
				joins.Append(table.Join);
			}
			string join = joins.ToString();

			// Fix the table joins inside the controls.
			foreach (controlsTypeControl ctl in compositeData.Configuration.controls)
			{
				FixTableJoin(ctl, join);
			}
			foreach (controlsTypeControl ctl in compositeData.Display.Controls)
			{
				FixTableJoin(ctl, join);
			}
		}

		private void FixTableJoin(controlsTypeControl ctl, string join)
		{
			// Only fix the controls created for this control, don't mess with other controls.
			if (!ctl.controlID.StartsWith("ac_"))
			{
				return;
			}

			controlSQLType sql = null;

			switch (ctl.ItemElementName)
			{
			case ItemChoiceType2.dataResultSet:
				dataResultSetType dataResultSet = ctl.Item as dataResultSetType;
				if (dataResultSet != null)
				{
					// Builds, for aliases 1 and 3, "select T1.*, T3.* from " plus the join plus "
					// where %CRITERIA%"; the length decrement drops the trailing comma.
					StringBuilder sb = new StringBuilder();
					sb.Append("select");
					foreach (TableProperty table in _tables)
					{
						sb.Append(string.Format(" T{0}.*,", table.Alias));
					}
					sb.Length--;
					sb.Append(" from ");
					sb.Append(join);
					sb.Append(" where %CRITERIA%");
					dataResultSet.sql = sb.ToString();
				}
				break;

			case ItemChoiceType2.textbox:
				textboxType textBox = ctl.Item as textboxType;
				if (textBox != null)
				{
					textBox.tblJoin = join;
				}
				break;

			case ItemChoiceType2.checkboxList:
				checkboxListType chkBoxLst = ctl.Item as checkboxListType;
				if (chkBoxLst != null)
				{
					sql = chkBoxLst.displaySQL;
				}
				break;

			case ItemChoiceType2.rangeSlider:
				rangeSliderType rngSlider = ctl.Item as rangeSliderType;
				if (rngSlider != null)
				{
					sql = rngSlider.displaySQL;
				}
				break;

			case ItemChoiceType2.slider:
				sliderType slider = ctl.Item as sliderType;
				if (slider != null)
				{
					sql = slider.displaySQL;
				}
				break;

			case ItemChoiceType2.dropdownList:
				dropdownListType ddLst = ctl.Item as dropdownListType;
				if (ddLst != null)
				{
					sql = ddLst.displaySQL;
				}
				break;
			}

			// Keeps everything up to and including " from " and everything from " where " on,
			// replacing the text between with the join; SQL lacking either keyword is left
			// unchanged.
			if (sql != null)
			{
				int ifrom = sql.sql.IndexOf(" from ");
				int iwhere = sql.sql.IndexOf(" where ");

				if (ifrom != -1 && iwhere != -1)
				{
					sql.sql = sql.sql.Substring(0, ifrom + 6) + join + sql.sql.Substring(iwhere);
				}
			}
		}

		/// <summary>
		/// Turns a flat node array into TreeNodes, using each node's level to find its parent.
		/// </summary>
		private void CreateTreeNodes(nodesTypeNode[] nodes)
		{
			int treeIdx = -1;

			if (nodes == null || nodes.Length == 0)
			{
				return;
			}

			// A node already shown is removed and its replacement is inserted at the same index.
			if (nodes[0].TreeNode != null)
			{
				treeIdx = _treeView.Nodes.IndexOf((TreeNode)nodes[0].TreeNode);
				_treeView.Nodes.Remove((TreeNode)nodes[0].TreeNode);
				nodes[0].TreeNode = null;
			}
			else
			{
				// A last root node with a null Tag is the design placeholder, so new roots go
				// before it.
				if (_treeView.Nodes.Count > 0)
				{
					if (_treeView.Nodes[_treeView.Nodes.Count - 1].Tag == null)
					{
						treeIdx = _treeView.Nodes.Count - 1;
					}
				}
			}
			
			Stack<TreeNode> stack = new Stack<TreeNode>();

			foreach (nodesTypeNode node in nodes)
			{
				int level = int.Parse(node.level);
				TreeNode treeNode;

				// Popping until the stack is shorter than the level makes level 1 a root and level
				// 2 a child of the latest level 1; for levels 1, 2, 2, 1, the two middle nodes go
				// under the first root.
				while (level <= stack.Count)
				{
					stack.Pop();
				}
				treeNode = new TreeNode(node.Text);
				treeNode.ToolTipText = node.hoverHelp;
				treeNode.Tag = node;
				node.TreeNode = treeNode;
				node.TextChanged += OnNodeTextChanged;

				if (node.dynamicPanelID == null)
				{
					// initialView overrides stored state: allCollapsed folds every table, and
					// firstExpanded unfolds only level 1.
					if (_data.trees.initialViewSpecified)
					{
						switch (_data.trees.initialView)
						{
						case initialViewType.allCollapsed:
							node.Collapsed = true;
							break;

						case initialViewType.firstExpanded:
							node.Collapsed = level == 1 ? false : true;
							break;
						}
					}
					if (node.Collapsed)
					{
						treeNode.Collapse();
					}
					else
					{
						treeNode.Expand();
					}
					// A folded node shows the expand image and an unfolded one the collapse image.
					treeNode.ImageKey = node.Collapsed ? _expandKey : _collapseKey;
				}
				else
				{
					treeNode.ImageKey = _itemKey;
				}
				treeNode.SelectedImageKey = treeNode.ImageKey;

				if (stack.Count == 0)
				{
					if (treeIdx < 0)
					{
						_treeView.Nodes.Add(treeNode);
					}
					else
					{
						_treeView.Nodes.Insert(treeIdx, treeNode);
					}
				}
				else
				{
					TreeNode parent = stack.Peek();
					parent.Nodes.Add(treeNode);
					nodesTypeNode parentNode = parent.Tag as nodesTypeNode;
					if (parentNode != null && !parentNode.Collapsed)
					{
						parent.Expand();
					}
				}
				stack.Push(treeNode);
			}
		}

		/// <summary>
		/// A table node toggles and flips its Collapsed flag; a column node adds its panel to the
		/// target panel, shows the visited image and sets CountChanged.
		/// </summary>
		private void ExecuteNode(OmniSearchEventArgs e, TreeNodeMouseClickEventArgs args, nodesTypeNode node)
		{
			if (node.dynamicPanelID == null)
			{
				args.Node.Toggle();
				node.Collapsed = !node.Collapsed;
				args.Node.ImageKey = node.Collapsed ? _expandKey : _collapseKey;
			}
			else
			{
				panelsTypePanel panel = e.CompositeData.FindPanel(_targetPanelID, true);
				OmniSearchSourceInfo info = new OmniSearchSourceInfo();

				info.Text = node.Text;
				panel.AddPanel(e.CompositeData, node.dynamicPanelID, info, true);
				node.Selected = true;
				args.Node.ImageKey = _visitedKey;
				e.CountChanged = true;
			}
			args.Node.SelectedImageKey = args.Node.ImageKey;
		}

		/// <summary>
		/// Highlights the dragged node, prepares an underline font for marking the drop target and
		/// starts the drag.
		/// </summary>
		private void OnItemDrag(object sender, ItemDragEventArgs e)
		{
			_dragNode = e.Item as TreeNode;
			if (_dragNode == null)
			{
				return;
			}
			_dragNode.ForeColor = SystemColors.HighlightText;
			_dragNode.BackColor = SystemColors.Highlight;
			_underline = new Font(_treeView.Font, FontStyle.Underline);
			_treeView.DoDragDrop(e.Item, DragDropEffects.All);
		}

		private void OnDragOver(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(typeof(TreeNode)))
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			e.Effect = DragDropEffects.Move;

			// Only a tree node with a Tag is marked; the previous mark is cleared unless it is the
			// dragged node.
			TreeNode node = _treeView.GetNodeAt(_treeView.PointToClient(new Point(e.X, e.Y)));

			if (node == null || node.TreeView != _treeView || node.Tag == null || node == _dropNode)
			{
				return;
			}
			if (_dropNode != null && _dropNode != _dragNode)
			{
				_dropNode.NodeFont = null;
			}
			if (node != _dragNode)
			{
				node.NodeFont = _underline;
			}
			_dropNode = node;
		}

		/// <summary>
		/// Clears the drag marks, then moves the dragged node. Only the visible nodes and
		/// drag.level change here.
		/// </summary>
		private void OnDragDrop(object sender, DragEventArgs e)
		{
			if (_dragNode != null)
			{
				_dragNode.ForeColor = _treeView.ForeColor;
				_dragNode.BackColor = _treeView.BackColor;
				_dragNode = null;
			}

			if (_dropNode != null)
			{
				_dropNode.NodeFont = null;
				_dropNode = null;
			}

			if (!e.Data.GetDataPresent(typeof(TreeNode)))
			{
				return;
			}

			TreeNode dropNode = _treeView.GetNodeAt(_treeView.PointToClient(new Point(e.X, e.Y)));
			if (dropNode == null)
			{
				return;
			}
			TreeNode dragNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
			if (dropNode == dragNode)
			{
				return;
			}
			if (dropNode.Parent == dragNode)
			{
				return;
			}

			nodesTypeNode drop = dropNode.Tag as nodesTypeNode;
			if (drop == null)
			{
				return;
			}
			nodesTypeNode drag = dragNode.Tag as nodesTypeNode;
			if (drag == null)
			{
				return;
			}

			dragNode.Remove();

			// Dropping on a table makes the node its first child, taking the level of the existing
			// first child, or the table's level plus one.
			if (string.IsNullOrEmpty(drop.dynamicPanelID))
			{
				string dragLevel = null;

				if (dropNode.Nodes.Count > 0)
				{
					nodesTypeNode tmp = dropNode.Nodes[0].Tag as nodesTypeNode;
					if (tmp != null)
					{
						dragLevel = tmp.level;
					}
				}

				if (string.IsNullOrEmpty(dragLevel))
				{
					dragLevel = string.Format("{0}",int.Parse(drop.level) + 1);
				}
				drag.level = dragLevel;
				dropNode.Nodes.Insert(0, dragNode);
			}
			else
			{
				// Dropping on a column places the node right after it under the same parent.
				dropNode.Parent.Nodes.Insert(dropNode.Index + 1, dragNode);
			}
		}

		private void OnNodeMouseClicked(object sender, OmniSearchEventArgs e)
		{
			TreeNodeMouseClickEventArgs nodeArgs = e.Args as TreeNodeMouseClickEventArgs;
			if (nodeArgs == null)
			{
				return;
			}
			// Set for every button so the context menu acts on the node right-clicked.
			_selectedNode = nodeArgs.Node;
			if (nodeArgs.Button == MouseButtons.Right)
			{
				return;
			}

			nodesTypeNode node = nodeArgs.Node.Tag as nodesTypeNode;

			// A null Tag in design mode is the placeholder, so the click adds a table.
			if (node == null && _designMode)
			{
				AddNode(e.CompositeData);
				e.CountChanged = true;
				return;
			}
			ExecuteNode(e, nodeArgs, node);
		}

		private void OnNodeTextChanged(object sender, EventArgs e)
		{
			nodesTypeNode node = sender as nodesTypeNode;
			if (node == null || node.TreeNode == null)
			{
				return;
			}
			TreeNode n = node.TreeNode as TreeNode;
			if (n == null)
			{
				return;
			}
			// Shows the visited image for a selected node and the plain item image otherwise.
			n.ImageKey = node.Selected ? _visitedKey : _itemKey;
			n.SelectedImageKey = n.ImageKey;
		}

		#endregion Private Methods

		#region Attributes

		/// <summary>
		/// Criteria tree configuration; its node array is rewritten by CreateTreeData and
		/// DeleteNode.
		/// </summary>
		private criteriaTreeType	_data;
		private TreeNode			_selectedNode;
		/// <summary>
		/// Table node whose block CreateTableProperty reads; null means every block.
		/// </summary>
		private nodesTypeNode		_editTableNode;
		/// <summary>
		/// Panel that receives a clicked column's dynamic panel.
		/// </summary>
		private string				_targetPanelID;
		private TreeView			_treeView;
		private bool				_designMode;
		/// <summary>
		/// Known tables; their order sets the order of the concatenated join text.
		/// </summary>
		private List<TableProperty>	_tables;
		/// <summary>
		/// Last alias handed out; 0 before any table.
		/// </summary>
		private int					_tableAlias;
		/// <summary>
		/// Drag state shared by OnItemDrag, OnDragOver and OnDragDrop.
		/// </summary>
		private TreeNode			_dropNode;
		private TreeNode			_dragNode;
		private Font				_underline;

		private const string _collapseKey = "CollapseImage";
		private const string _expandKey = "ExpandImage";
		private const string _itemKey = "ItemImage";
		private const string _visitedKey = "VisitedImage";

		#endregion Attributes
	}
}

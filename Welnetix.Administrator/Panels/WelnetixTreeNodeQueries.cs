/*
 * Groups the query nodes under one folder node. Its context menu adds Save All and Close All
 * actions that are handed to the worker, and its file-menu update enables them based on the state
 * of its child queries. Selecting it shows a reusable panel in the worker's tab.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Welnetix.OmniSearch.Windows;

namespace Welnetix.Administrator.Panels
{
	[ToolboxItem(false)]
	class WelnetixTreeNodeQueries : WelnetixTreeNode
	{
		private ToolStripItem _saveAllItem;
		private ToolStripItem _closeAllItem;
		private WelnetixPanelQueries _panel = null;

		public WelnetixTreeNodeQueries(WelnetixWorker worker) : base(worker, "OmniSearch Queries")
		{
			SetFolderIcon();

			// by default, we'll expand the node... 
			Expand();
		}

		protected override void CreateContextMenuStrip()
		{
			CreateFileNewOpenMenuItem();
			// The null check stops repeated calls from adding these items twice.
			if (_saveAllItem == null)
			{
				_saveAllItem = ContextMenuStrip.Items.Add("Save All", null,
					(s, e) => _worker.SaveAllQueries(this));
				_closeAllItem = ContextMenuStrip.Items.Add("Close All", null,
					(s, e) => _worker.CloseAllQueries(this));
				ContextMenuStrip.Items.Add("-");
			}

			base.CreateContextMenuStrip();
		}

		public override void UpdateFileMenuUI(FileMenuUpdatedEventArgs e)
		{
			// Example: two opened children, one of them modified, give counts of 2 and 1, which
			// enables both actions; unopened children count toward neither.
			int query_count = 0;
			int modified_count = 0;
			foreach (var query in Nodes)
			{
				// Every child is assumed to be a WelnetixTreeNodeQuery; any other node type throws
				// here.
				var welnetixNodeQuery = (WelnetixTreeNodeQuery)query;
				if (welnetixNodeQuery.OmniSearch != null)
				{
					query_count++;
					if (welnetixNodeQuery.OmniSearch.IsModified)
						modified_count++;
				}
			}

			e.SaveAll = modified_count > 0;
			e.CloseAll = query_count > 0;

			// These items exist only once the context menu has been built.
			if (_saveAllItem != null)
			{
				_saveAllItem.Enabled = e.SaveAll;
				_closeAllItem.Enabled = e.CloseAll;
			}
			base.UpdateFileMenuUI(e);
		}

		public override void OnSelected()
		{
			// A disposed panel is replaced; otherwise the same panel is reinitialized.
			if (_panel == null || _panel.IsDisposed)
				_panel = new WelnetixPanelQueries(_worker);
			_panel.InitializePanel(this);
			_worker.SetTabContent(this, _panel);
		}

		public WelnetixTreeNodeQuery AddQuery(Welnetix.OmniSearch.Windows.OmniSearch omniSearch)
		{
			var node = new WelnetixTreeNodeQuery(_worker, omniSearch);
			Nodes.Add(node);
			return node;
		}
	}
}

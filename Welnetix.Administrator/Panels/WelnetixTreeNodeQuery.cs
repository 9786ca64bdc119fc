/*
 * Represents one query in the tree, which is either opened (backed by an OmniSearch control) or
 * unopened (only a file name). That state decides the icon, the file-menu flags, and whether the
 * context menu offers Open. Once OmniSearch is set, UpdateNodeIcon and UpdateFileName refresh the
 * node from it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Welnetix.OmniSearch.Windows;

namespace Welnetix.Administrator.Panels
{
	[ToolboxItem(false)]
	class WelnetixTreeNodeQuery : WelnetixTreeNode
	{
		private ToolStripItem _openItem;
		private ToolStripItem _openQueryItem;
		private ToolStripItem _newQueryItem;
		private ToolStripItem _removeItem;
		private Welnetix.OmniSearch.Windows.OmniSearch _omniSearch;
		private string _fileName;

		public Welnetix.OmniSearch.Windows.OmniSearch OmniSearch
		{
			get { return _omniSearch; }
			set { _omniSearch = value; }
		}

		public string FileName
		{
			get
			{
				// An opened query reports the control's current file name; the stored name is used
				// only while the query is unopened.
				return _omniSearch != null ? _omniSearch.FileName : _fileName;
			}
		}

		public WelnetixTreeNodeQuery(WelnetixWorker worker, Welnetix.OmniSearch.Windows.OmniSearch omniSearch)
			: base(worker, ((Control)omniSearch).Text)
		{
			_omniSearch = omniSearch;
			_fileName = null;

			UpdateNodeIcon();
		}

		public WelnetixTreeNodeQuery(WelnetixWorker worker, string name, string fileName)
			: base(worker, name)
		{
			_omniSearch = null;
			_fileName = fileName;

			UpdateNodeIcon();
		}

		protected override void CreateContextMenuStrip()
		{
			if (_omniSearch == null) // we have an unopened query file...  let them open it
			{
				if (_openItem == null)
				{
					_openItem = new ToolStripMenuItem("Open", null,
						(s, e) =>
						{
							_worker.OpenQueryFile(_fileName);
							_worker.OnNodeSelected(this);
						});
					// Open and its separator sit at positions 0 and 1, which the removal branch
					// relies on.
					ContextMenuStrip.Items.Insert(0, _openItem);
					ContextMenuStrip.Items.Insert(1, new ToolStripSeparator());
				}
			}
			else // we have an active query; don't let them open
			{
				if (_openItem != null)
				{
					// Index 1 goes first; removing 0 first would shift the separator to 0 and
					// remove the wrong item.
					ContextMenuStrip.Items.RemoveAt(1);
					ContextMenuStrip.Items.RemoveAt(0);
					_openItem.Dispose();
					_openItem = null;
				}
			}

			CreateFileSaveCloseMenuItem();
			if (_openQueryItem == null)
			{
				_openQueryItem = ContextMenuStrip.Items.Add("Open Existing Query...", null,
					(s, e) => _worker.OpenQueryFile());
				_newQueryItem = ContextMenuStrip.Items.Add("New Query...", null,
					(s, e) => _worker.CreateNewQueryFile());
				ContextMenuStrip.Items.Add("-");
			}

			if (_removeItem == null)
			{
				_removeItem = ContextMenuStrip.Items.Add("Remove From Explorer", null,
					(s, e) => _worker.RemoveNode(this, true));
				ContextMenuStrip.Items.Add("-");
			}

			base.CreateContextMenuStrip();
		}

		public override void UpdateFileMenuUI(FileMenuUpdatedEventArgs e)
		{
			if (_omniSearch == null)
			{
				// An unopened query cannot be saved or closed; an opened one can always be closed
				// or saved as a new file, and saved in place only when modified.
				e.Close = e.Save = e.SaveAs = false;
			}
			else
			{
				e.Close = e.SaveAs = true;
				e.Save = _omniSearch.IsModified;
			}

			base.UpdateFileMenuUI(e);
		}

		public override void OnSelected()
		{
			/* NOOP; OmniSearch handles everything */
		}

		public void UpdateNodeIcon()
		{
			if (_omniSearch == null)
			{
				SetNodeIcon("queryoffline", Properties.Resources.queryoffline);
			}
			else
			{
				SetNodeIcon("query", Properties.Resources.query);
			}
		}

		public void UpdateFileName()
		{
			// Requires OmniSearch to be set.
			_fileName = _omniSearch.FileName;
			Text = ((Control)_omniSearch).Text;
		}
	}
}

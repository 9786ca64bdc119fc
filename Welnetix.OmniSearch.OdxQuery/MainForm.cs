/*
 * Hosts a single OmniSearch control and exposes its commands through a File menu whose items
 * UpdateCommands enables or disables. The control triggers that refresh through its UpdateUI event
 * and through TaskRunning, where the form also answers the control's requests for the query and
 * export directories from its own fields. OnShown opens the file named by Filename, or a blank
 * query, and OnFormClosing passes the closing event to CloseAllQueries so the close can be
 * cancelled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Welnetix.OmniSearch.Windows;

namespace Welnetix.OmniSearch.OdxQuery
{
    /// <summary>
    /// Main window of the query program: one OmniSearch control in tabbed mode and the commands of
    /// its public API. The query and export directories are kept for the session.
    /// </summary>
    public class MainForm : Form
    {
        private const string CAPTION = "Welnetix Query";

        private Windows.OmniSearch _omniSearch;
        private ToolStripMenuItem _menuNew, _menuOpen, _menuSave, _menuSaveAs, _menuSaveAll, _menuExport, _menuClose, _menuCloseAll;
        /// <summary>
        /// Both directories start at the process's current directory; the form's own Open command
        /// and the control's Set tasks both update them.
        /// </summary>
        private string _queryDirectory = Environment.CurrentDirectory;
        private string _exportDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// True while a RunQuery or ExportQuery task is in progress; while set, UpdateCommands
        /// disables every File command except Exit, which is never stored or updated.
        /// </summary>
        private bool _running;

        /// <summary>
        /// Gets or sets the query or environment file opened when the window is shown.
        /// </summary>
        public string Filename { get; set; }

        public MainForm()
        {
            Text = CAPTION;
            Size = new Size(1000, 700);
            StartPosition = FormStartPosition.CenterScreen;

            _omniSearch = new Windows.OmniSearch();
            _omniSearch.UpdateUI += (s, e) => UpdateCommands();
            _omniSearch.TaskRunning += OnTaskRunning;

            MenuStrip menu = new MenuStrip() { Renderer = new OmniSearchToolStripRenderer() };
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            // New calls the parameterless OpenQuery, the same call OnShown falls back to when no
            // file opens.
            _menuNew = AddMenu(file, "&New Query", Keys.Control | Keys.N, (s, e) => _omniSearch.OpenQuery());
            _menuOpen = AddMenu(file, "&Open...", Keys.Control | Keys.O, (s, e) => OpenQuery());
            file.DropDownItems.Add(new ToolStripSeparator());
            _menuSave = AddMenu(file, "&Save", Keys.Control | Keys.S, (s, e) => _omniSearch.SaveQuery(false));
            _menuSaveAs = AddMenu(file, "Save &As...", Keys.None, (s, e) => _omniSearch.SaveQuery(true));
            _menuSaveAll = AddMenu(file, "Save A&ll", Keys.Control | Keys.Shift | Keys.S, (s, e) => _omniSearch.SaveAllQueries());
            file.DropDownItems.Add(new ToolStripSeparator());
            _menuExport = AddMenu(file, "&Export...", Keys.Control | Keys.E, (s, e) => _omniSearch.ExportQuery());
            file.DropDownItems.Add(new ToolStripSeparator());
            // A CancelEventArgs lets the save prompt offer Cancel.
            _menuClose = AddMenu(file, "&Close", Keys.Control | Keys.W, (s, e) => _omniSearch.CloseQuery(new CancelEventArgs(), false));
            _menuCloseAll = AddMenu(file, "Clos&e All", Keys.None, (s, e) => _omniSearch.CloseAllQueries(new CancelEventArgs(), false));
            file.DropDownItems.Add(new ToolStripSeparator());
            AddMenu(file, "E&xit", Keys.None, (s, e) => Close());
            menu.Items.Add(file);

            // The control is added before anything opens: its busy popup is owned by this form.
            Controls.Add(_omniSearch);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // A file that fails to open leaves the tabs uncreated, so a new query opens instead.
            bool opened = false;
            if (!string.IsNullOrEmpty(Filename))
            {
                try
                {
                    // The name is resolved to a full path before IsQueryFile picks the overload:
                    // query files use OpenQuery(file, false), and any other file goes through the
                    // three-argument overload with null arguments.
                    string file = Windows.OmniSearch.GetFullName(Filename);
                    if (Windows.OmniSearch.IsQueryFile(file))
                        _omniSearch.OpenQuery(file, false);
                    else
                        _omniSearch.OpenQuery(file, null, null);
                    opened = true;
                }
                catch (Exception ex)
                {
                    OmniSearchDlgMessage.Show(ex);
                }
            }
            if (!opened)
                _omniSearch.OpenQuery();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // FormClosingEventArgs derives from CancelEventArgs, so CloseAllQueries can cancel the
            // close through e; base.OnFormClosing runs afterwards, so FormClosing subscribers see
            // that result.
            _omniSearch.CloseAllQueries(e, true);
            base.OnFormClosing(e);
        }

        private ToolStripMenuItem AddMenu(ToolStripMenuItem parent, string text, Keys keys, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text, null, click) { ShortcutKeys = keys };
            parent.DropDownItems.Add(item);
            return item;
        }

        private void OpenQuery()
        {
            // A null result leaves the remembered directory and the open tabs unchanged.
            string file = Windows.OmniSearch.PromptQueryFile(this, _queryDirectory);
            if (file != null)
            {
                _queryDirectory = Path.GetDirectoryName(file);
                _omniSearch.OpenQuery(file, false);
            }
        }

        private void UpdateCommands()
        {
            OmniSearchPage page = _omniSearch.CurrentPage;
            // A page still on its starter panel has no data to save or export.
            bool hasData = page != null && page.Data != null;
            bool empty = _omniSearch.ContainSingleEmptyTab;

            // A current page titled "+" shows the bare caption; a page titled "Sales" gives "Sales
            // - Welnetix Query".
            Text = page == null || page.Text == "+" ? CAPTION : string.Format("{0} - {1}", page.Text, CAPTION);
            _menuNew.Enabled = _menuOpen.Enabled = _menuSaveAll.Enabled = !_running;
            // Save needs unsaved changes, Save As and Export need a page with data, and Close and
            // Close All are off when the control holds only a single empty tab.
            _menuSave.Enabled = !_running && _omniSearch.IsModified;
            _menuSaveAs.Enabled = _menuExport.Enabled = !_running && hasData;
            _menuClose.Enabled = _menuCloseAll.Enabled = !_running && !empty;
        }

        private void OnTaskRunning(object sender, Windows.OmniSearch.TaskEventArgs e)
        {
            switch (e.Task)
            {
                // Get tasks fill e.Buffer for the control to read; Set tasks store the value the
                // control supplies in e.Buffer.
                case Windows.OmniSearch.Task.GetQueryDirectory: e.Buffer = _queryDirectory; break;
                case Windows.OmniSearch.Task.SetQueryDirectory: _queryDirectory = e.Buffer; break;
                case Windows.OmniSearch.Task.GetExportDirectory: e.Buffer = _exportDirectory; break;
                case Windows.OmniSearch.Task.SetExportDirectory: _exportDirectory = e.Buffer; break;
                case Windows.OmniSearch.Task.RunQuery:
                case Windows.OmniSearch.Task.ExportQuery:
                    // IsRunning is true while the query or export runs.
                    _running = e.IsRunning;
                    UpdateCommands();
                    break;
                // After a save only the commands are refreshed, so Save and the title reflect the
                // saved state.
                case Windows.OmniSearch.Task.SaveQuery: UpdateCommands(); break;
            }
        }
    }
}

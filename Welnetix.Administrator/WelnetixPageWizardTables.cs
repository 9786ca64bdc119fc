/*
 * Shows a database's tables in a grid and switches to an embedded single-table editor for adding
 * or editing one. ShowTableList keeps the two views exclusive, and the host's Back and Next
 * buttons are routed through buttonBack_Click and buttonNext_Click. These return true only when
 * the host may leave this page. Each grid row's Tag holds its table object, and editor events are
 * passed on to the host.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Welnetix.Metadata;
using Welnetix.Administrator.Panels;

namespace Welnetix.Administrator
{
	[ToolboxItem(false)]
	partial class WelnetixPageWizardTables : UserControl
	{
		public event EventHandler ClearError;
		public event EventHandler<WelnetixPanelWizard.WizardEventArgs> ExpandLayout;
		public event EventHandler<WelnetixPanelWizard.WizardEventArgs> ShowImportButton;

		private OdxDatabase _odxDatabase;
		DataGridViewColumn _deleteColumn;
		WelnetixPageWizardTable _wizTable;

		/// <summary>
		/// Collects each row's Tag in grid order.
		/// </summary>
		public OdxTable[] Tables
		{
			get
			{
				List<OdxTable> list = new List<OdxTable>();
				foreach (DataGridViewRow row in dgvTables.Rows)
				{
					list.Add((OdxTable)row.Tag);
				}
				return list.ToArray();
			}
		}

		public WelnetixPageWizardTables()
		{
			DoubleBuffered = true;
			InitializeComponent();

			// Stops here at design time, so the designer skips the column setup and the embedded
			// editor.
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
				return;

			Dock = DockStyle.Fill;
			AutoSize = true;

			dgvTables.ReadOnly = true;
			dgvTables.AddColumn("Name", "Table Name", 200, DataGridViewContentAlignment.NotSet);
			dgvTables.AddColumn("Physical", "Physical Name", 0, DataGridViewContentAlignment.NotSet);
			dgvTables.AddImageColumn("Edit", "", Properties.Resources.edit);
			_deleteColumn = dgvTables.AddImageColumn("Delete", "", Properties.Resources.delete);
			dgvTables.AdjustHeight(1);

			_wizTable = new WelnetixPageWizardTable();
			_wizTable.ClearError += (s, a) => OnClearError(s, a);
			_wizTable.ExpandLayout += (s, a) => OnExpandLayout(s, a);
			_wizTable.ShowImportButton += (s, a) => OnShowImportButton(s, a);

			// The editor goes in the second row, spanning both columns under the button and the
			// grid.
			tlpContent.Controls.Add(_wizTable, 0, 1);
			tlpContent.SetColumnSpan(_wizTable, 2);
		}

		#region Initialization

		public void InitializePage(WelnetixEnvironmentFile envFile, OdxDatabase odxDatabase)
		{
			_odxDatabase = odxDatabase;
			_wizTable.InitializePage(envFile);

			dgvTables.SuspendLayout();
			// Rows are cleared only when the database has no tables. Otherwise the grid keeps the
			// rows it already has, since nothing here loads rows from the database.
			if (odxDatabase.Tables.Length == 0)
			{
				dgvTables.Rows.Clear();
				dgvTables.AdjustHeight(1);
			}
			dgvTables.ResumeLayout();

			ShowTableList(true);
		}

		#endregion

		#region Public Methods

		public bool buttonBack_Click()
		{
			WelnetixMethod.Trace("BackButtonClicked");

			// From the list, true lets the host go back a page. From the editor, false keeps the
			// host here, and the list returns only if the editor's own Back returned true.
			if (dgvTables.Visible)
				return true;

			if (_wizTable.Visible && _wizTable.buttonBack_Click())
			{
				ShowTableList(true);
			}
			return false;
		}

		public bool buttonNext_Click(Label status)
		{
			if (dgvTables.Visible)
			{
				// Advancing from the list needs at least one row.
				if (dgvTables.Rows.Count == 0)
				{
					status.Text = "No tables in the environment";
					return false;
				}

				return true;
			}

			OnClearError(this, EventArgs.Empty);
			if (!_wizTable.ValidateNewTable(status))
				return false;

			DataGridViewRow row = null;
			// A null CurrentCell means add mode, since buttonAddTable_Click clears it. When
			// editing, the table is already in the row's Tag, so only the shown cells are
			// refreshed.
			if (dgvTables.CurrentCell == null)
			{
				_odxDatabase.AddTable(_wizTable.OdxTable);
				row = dgvTables.Rows[dgvTables.Rows.Add()];
				row.Tag = _wizTable.OdxTable;
				dgvTables.AdjustHeight(1);
			}
			else
			{
				row = dgvTables.CurrentCell.OwningRow;
			}
			row.Cells[0].Value = _wizTable.OdxTable.Name;
			// Shows the Physical value of the table's first node.
			row.Cells[1].Value = _wizTable.OdxTable.Nodes[0].Physical;
			ShowTableList(true);

			// Saving returns to the list instead of advancing, so the user must press Next again.
			return false;
		}

		public void buttonImport_Click()
		{
			_wizTable.buttonImport_Click();
		}

		public void RefreshScroll()
		{
			if (_wizTable.Visible)
				_wizTable.RefreshScroll();
		}

		#endregion

		#region Private Methods

		private void ShowTableList(bool visible)
		{
			WelnetixMethod.Trace("ShowTableList({0})", visible);
			// The grid and Add button show together, with the editor opposite. Showing the list
			// also tells the host to collapse the layout and hide the import button.
			buttonAddTable.Visible = dgvTables.Visible = visible;
			_wizTable.Visible = !visible;
			if (visible)
			{
				OnExpandLayout(this, new WelnetixPanelWizard.WizardEventArgs(false, null));
				OnShowImportButton(this, new WelnetixPanelWizard.WizardEventArgs(false, null));
			}
		}

		private void OnClearError(object sender, EventArgs e)
		{
			if (ClearError != null)
				ClearError(sender, e);
		}

		private void OnExpandLayout(object sender, WelnetixPanelWizard.WizardEventArgs e)
		{
			if (ExpandLayout != null)
				ExpandLayout(sender, e);
		}

		private void OnShowImportButton(object sender, WelnetixPanelWizard.WizardEventArgs e)
		{
			if (ShowImportButton != null)
				ShowImportButton(sender, e);
		}

		#endregion

		#region Private Event Handlers

		private void buttonAddTable_Click(object sender, EventArgs e)
		{
			// Clearing the selection makes the next save take the add path in buttonNext_Click.
			dgvTables.CurrentCell = null;
			OnClearError(this, EventArgs.Empty);
			_wizTable.EditTable(new OdxTable(_odxDatabase), true);
			ShowTableList(false);
			_wizTable.SetNameFocus();
		}

		private void dgvTables_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Header clicks have row index -1.
			if (e.RowIndex < 0)
				return;

			try
			{
				OnClearError(this, EventArgs.Empty);
				if (e.ColumnIndex == _deleteColumn.Index)
				{
					DataGridViewRow row = dgvTables.Rows[e.RowIndex];
					OdxTable odxTable = row.Tag as OdxTable;
					if (odxTable == null)
						return;

					if (WelnetixMessageBox.ConfirmDelete(odxTable.Name))
					{
						_odxDatabase.DeleteTable(odxTable);
						dgvTables.Rows.Remove(row);
						dgvTables.AdjustHeight(1);
					}
				}
				else if (dgvTables.CurrentCell != null)
				{
					OdxTable odxTable = dgvTables.CurrentCell.OwningRow.Tag as OdxTable;
					if (odxTable != null)
					{
						_wizTable.EditTable(odxTable, false);
						ShowTableList(false);
						_wizTable.SetNameFocus();
					}
				}
			}
			catch (Exception ex)
			{
				// Errors from delete or edit are shown in a message box so they don't escape the
				// event handler.
				WelnetixMessageBox.Error(ex);
			}
		}

		#endregion
	}
}

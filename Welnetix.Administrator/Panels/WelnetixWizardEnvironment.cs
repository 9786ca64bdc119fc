/*
 * Builds a six-page wizard around one shared WelnetixEnvironmentFile and shows it as a dialog.
 * Create constructs the sheet and runs InitializeWizard, which seeds the file's host name and
 * AutoSave and adds the pages. It then prompts, and returns the file only on OK, otherwise null.
 */
using System.Windows.Forms;
using System.Drawing;

using System.ComponentModel;

using Welnetix.Administrator.Utilities;

namespace Welnetix.Administrator.Panels
{
	/// <summary>
	/// Wizard that fills one WelnetixEnvironmentFile across its pages; the caller gets that file
	/// only when the dialog ends with OK.
	/// </summary>
	public class WelnetixWizardEnvironment : AdministratorWizardSheet
	{
		public WelnetixEnvironmentFile EnvironmentFile { get { return _environmentFile; } }
		private WelnetixEnvironmentFile _environmentFile = new WelnetixEnvironmentFile();


		private System.ComponentModel.IContainer components;

		public WelnetixWizardEnvironment()
		{
			InitializeComponent();
		}

		public  void InitializeWizard(AdministratorForm mainForm)
		{
			MainForm = mainForm;
			// MainForm must be assigned first, since the host name is read through it.
			_environmentFile.Connection.HostName = MainForm.GetSelectedHostName();
			_environmentFile.AutoSave            = true;

			WelnetixWizardPageEnvironment pageEnvironment;
			AddWizardPage( pageEnvironment = new WelnetixWizardPageEnvironment() );
			AddWizardPage( new WelnetixWizardPageDatabase() );
			AddWizardPage( new WelnetixWizardPageDatabaseOracle());
			AddWizardPage( new WelnetixWizardPageDatabaseSqlSvr());
			AddWizardPage( new WelnetixWizardPageDatabaseOdbc  ());
			AddWizardPage( new WelnetixWizardPageTables() );
			// Only the first page is handed the file here, after all six pages have been added.
			pageEnvironment .InitializePage(_environmentFile);
		}

		static public WelnetixEnvironmentFile Create(AdministratorForm mainForm)
		{
			WelnetixWizardEnvironment wizard = new WelnetixWizardEnvironment();

			wizard.InitializeWizard(mainForm);

			// Stays null for any result other than OK, such as Cancel, so callers must check for
			// null.
			WelnetixEnvironmentFile ev = null;
			DialogResult dialogResult = wizard.Prompt("Welnetix Wizard", new Size(640, 640));
			if( dialogResult == DialogResult.OK )
				ev = wizard.EnvironmentFile;
			return ev;
		}



		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose, not from a finalizer.
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// WelnetixWizardEnvironment
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(476, 98);
			this.Name = "WelnetixWizardEnvironment";
			this.ResumeLayout(false);

		}

		#endregion

	}
}

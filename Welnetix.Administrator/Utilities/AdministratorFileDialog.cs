/*
 * Shows a small modal form where the user picks a host, port and file name, then opens or saves an
 * AdministratorHost.File on that host. The Show methods fill fields and controls and show the
 * form. OK copies the control values back into the same fields, refuses a file the main form
 * already has open, and runs DoWork on a background worker; DoWork connects and then reads or
 * writes. The static OpenFile overloads never show the form and run the same DoWork from the
 * values they are given. The nested BrowseDialog wraps the system open or save dialog for picking
 * a local path.
 */
using System;
using System.IO;
using System.Net;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Welnetix.Administrator.Utilities
{
	public class AdministratorFileDialog : Form
	{
		/// <summary>
		/// Maps the file type to a dialog title, filter and default extension. Prompt shows the
		/// system dialog and, on OK, updates FileName and Directory. A file type outside the listed
		/// cases leaves title, filter and extension null.
		/// </summary>
		public class BrowseDialog
		{
			private string _title;
			private string _fileFilter;
			private string _defaultExt;
			private string _directory;
			private string _fileName;
			/// <summary>
			/// True selects an OpenFileDialog, where the file must exist; false selects a
			/// SaveFileDialog, which asks before overwriting.
			/// </summary>
			private bool _openFile;

			public BrowseDialog(string directory, string fileName, AdministratorHost.File.FileType fileType, bool openFile)
			{
				_directory = directory;
				_fileName = fileName;
				_openFile = openFile;
				switch (fileType)
				{
					case AdministratorHost.File.FileType.Environment:
						_title = "Browse Welnetix Environment File";
						_fileFilter = "Welnetix Environment File (*.xml)|*.xml|All Files (*.*)|*.*";
						_defaultExt = "xml";
						break;
					case AdministratorHost.File.FileType.Configuration:
						_title = "Browse OmniSearch Configuration File";
						_fileFilter = "OmniSearch Configuration File (*.xml)|*.xml|All Files (*.*)|*.*";
						_defaultExt = "xml";
						break;
					case AdministratorHost.File.FileType.Odbc:
						_title = "Browse Odbc Datasource File";
						_fileFilter = "Odbc Datasource File (*.dsn)|*.dsn|All Files (*.*)|*.*";
						_defaultExt = "dsn";
						break;
					case AdministratorHost.File.FileType.Sql:
						_title = "Browse Sql File";
						_fileFilter = "Sql File (*.sql)|*.sql|All Files (*.*)|*.*";
						_defaultExt = "sql";
						break;
					case AdministratorHost.File.FileType.Log:
						_title = "Browse Log File";
						_fileFilter = "Log File (*.log)|*.log|All Files (*.*)|*.*";
						_defaultExt = "log";
						break;
					case AdministratorHost.File.FileType.All:
						_title = "Browse File";
						_fileFilter = "All Files (*.*)|*.*";
						_defaultExt = "";
						break;
				}
			}
			/// <summary>
			/// Promts the user and returns true if the user
			/// clicks OK. The FileName and Directory properties
			/// should also be set.
			/// </summary>
			public bool Prompt(IWin32Window parent)
			{
				FileDialog fileDialog;
				if (_openFile)
				{
					fileDialog = new OpenFileDialog();
					((OpenFileDialog)fileDialog).CheckFileExists = true;
				}
				else
				{
					fileDialog = new SaveFileDialog();
					((SaveFileDialog)fileDialog).OverwritePrompt = true;
				}
				fileDialog.AddExtension = true;
				fileDialog.Filter = _fileFilter;
				fileDialog.DefaultExt = _defaultExt;
				fileDialog.Title = _title;
				fileDialog.InitialDirectory = _directory;
				try
				{
					// FileInfo only tests the preset name. A path whose name part is empty, such
					// as "C:\data\", is not preset. A value FileInfo rejects, such as null,
					// throws, the exception is dropped, and the dialog opens with no preset name.
					FileInfo fileInfo = new FileInfo(_fileName);
					if (!string.IsNullOrEmpty(fileInfo.Name))
					{
						fileDialog.FileName = _fileName;
					}
				}
				catch (System.Exception)
				{
				}
				DialogResult dialogResult = fileDialog.ShowDialog(parent);
				if (dialogResult == DialogResult.OK)
				{
					_fileName = fileDialog.FileName;
					// Directory follows the chosen file: picking C:\logs\a.log sets it to C:\logs,
					// so the next browse starts there.
					_directory = new FileInfo(_fileName).DirectoryName;
				}
				return dialogResult == DialogResult.OK;
			}

			/// <summary>
			/// Last directory used by the dialog
			/// </summary>
			public string Directory
			{
				get { return _directory; }
			}
			public string FileName
			{
				get { return _fileName; }
			}
		}
		/// <summary>
		/// Starting folder passed to the Show methods; it is replaced whenever Browse returns OK.
		/// </summary>
		public string Directory
		{
			get { return _directory; }
		}
		private AdministratorForm _mainForm;
		private AdministratorHost.File _hostFile;
		private bool _openFile;
		private string _directory;
		private string _fileName;
		private string _hostName;
		private int _port;
		private string _message;
		private IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private Label label1;
		private Label label2;
		protected AdministratorComboBox comboBoxHost;
		protected TextBox textBoxFilename;
		private Button buttonOK;
		private Button buttonCancel;
		private Button buttonBrowse;
		private Label label3;
		private TextBox textBoxPort;
		/// <summary>
		/// The Log and All types fall to the default case, so the caption becomes just "Open " or
		/// "Save ".
		/// </summary>
		private string Title
		{
			get
			{
				switch (_hostFile.GetFileType())
				{
					case AdministratorHost.File.FileType.Configuration: return " OmniSearch Configuration File";
					case AdministratorHost.File.FileType.Environment: return " Welnetix Environment File";
					case AdministratorHost.File.FileType.Odbc: return " Odbc Datasource File";
					case AdministratorHost.File.FileType.Sql: return " Sql File";
					default: return string.Empty;
				}
			}
		}
		public AdministratorFileDialog()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// The form instance only carries state for CheckIfFileOpened and DoWork. If the file is
		/// already open, the exception escapes before any worker is created.
		/// </summary>
		public static void OpenFile(AdministratorForm mainForm, AdministratorHost.File hostFile, string fileName, string hostName, int port)
		{
			AdministratorFileDialog dialog = new AdministratorFileDialog();
			dialog.PerformOpenFile(mainForm, hostFile, fileName, hostName, port);
		}
		/// <summary>
		/// Takes the name, host and port from the host file itself and runs the caller's worker
		/// with its dialog hidden. It does not call CheckIfFileOpened or _mainForm.OpenFile.
		/// </summary>
		public static void OpenFile(AdministratorForm mainForm, AdministratorHost.File hostFile, string message, AdministratorBackgroundWorker worker)
		{
			AdministratorFileDialog dialog = new AdministratorFileDialog();
			dialog.PerformOpenFile(mainForm, hostFile, message, worker);
		}

		/// <summary>
		/// The port is always the default admin port and the file name box starts empty, so OK
		/// starts disabled. Browse is offered only when the host equals this machine's DNS host
		/// name.
		/// </summary>
		public DialogResult ShowOpenFileDialog(AdministratorForm mainForm, AdministratorHost.File hostFile, string hostName, string directory)
		{
			_mainForm = mainForm;
			_hostFile = hostFile;
			_openFile = true;
			_directory = directory;
			_hostName = hostName;
			_port = WelnetixConnection.DEFAULT_ADMIN_PORT;
			this.Text = "Open " + this.Title;
			this.PopulateComboBoxHost();
			this.comboBoxHost.Text = _hostName;
			this.textBoxPort.Text = _port.ToString();
			this.buttonBrowse.Visible = _hostName == Dns.GetHostName();
			// Assigning Text raises TextChanged only when the value changes, so the handler is
			// called directly to set OK's state for the initial text.
			this.textBoxFilename_TextChanged(this.textBoxFilename, EventArgs.Empty);
			this.ActiveControl = this.textBoxFilename;
			return this.ShowDialog();
		}
		/// <summary>
		/// Prefills host, port and name from the host file's current connection. Browse appears
		/// only for a local connection.
		/// </summary>
		public DialogResult ShowSaveFileDialog(AdministratorForm mainForm, AdministratorHost.File hostFile, string directory)
		{
			_mainForm = mainForm;
			_hostFile = hostFile;
			_openFile = false;
			_directory = directory;
			this.Text = "Save " + this.Title;
			this.PopulateComboBoxHost();
			this.comboBoxHost.Text = hostFile.Connection.HostName;
			this.textBoxPort.Text = hostFile.Connection.Port.ToString();
			this.textBoxFilename.Text = hostFile.FullName;
			this.buttonBrowse.Visible = hostFile.Connection.IsLocal;
			this.textBoxFilename_TextChanged(this.textBoxFilename, EventArgs.Empty);
			this.ActiveControl = this.textBoxFilename;
			return this.ShowDialog();
		}
		private void PerformOpenFile(AdministratorForm mainForm, AdministratorHost.File hostFile, string fileName, string hostName, int port)
		{
			_mainForm = mainForm;
			_hostFile = hostFile;
			_openFile = true;
			_fileName = fileName;
			_hostName = hostName;
			_port = port;
			this.CheckIfFileOpened();
			AdministratorBackgroundWorker worker = new AdministratorBackgroundWorker();
			worker.DoWork += this.DoWork;
			worker.Run();
			_mainForm.OpenFile(_hostFile);
		}
		private void PerformOpenFile(AdministratorForm mainForm, AdministratorHost.File hostFile, string message, AdministratorBackgroundWorker worker)
		{
			_mainForm = mainForm;
			_hostFile = hostFile;
			_message = message;
			_openFile = true;
			_fileName = hostFile.FullName;
			_hostName = hostFile.Connection.HostName;
			_port = hostFile.Connection.Port;
			worker.DoWork += this.DoWork;
			worker.HideDialog = true;
			worker.Run();
		}
		private void textBoxFilename_TextChanged(object sender, EventArgs e)
		{
			this.buttonOK.Enabled = !string.IsNullOrEmpty(this.textBoxFilename.Text);
		}
		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			BrowseDialog dialog = new BrowseDialog(_directory, this.textBoxFilename.Text, _hostFile.GetFileType(), _openFile);
			if (dialog.Prompt(this))
			{
				this.textBoxFilename.Text = dialog.FileName;
				_directory = dialog.Directory;
			}
		}
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		private void buttonOK_Click(object sender, EventArgs e)
		{
			_hostName = this.comboBoxHost.Text;
			_fileName = this.textBoxFilename.Text;
			// An unparsable port such as "abc" leaves 0, which DoWork then passes to Connect.
			_port = 0;
			int.TryParse(this.textBoxPort.Text, out _port);
			// CheckIfFileOpened throws before any worker is created, so nothing is transferred. A
			// failure, there or in the transfer, is shown and the dialog stays open.
			try
			{
				this.CheckIfFileOpened();
				AdministratorBackgroundWorker worker = new AdministratorBackgroundWorker();
				worker.DoWork += this.DoWork;
				worker.Run(this);
				if (_openFile)
				{
					_mainForm.OpenFile(_hostFile);
				}
			}
			catch (System.Exception x)
			{
				WelnetixMessageBox.Error(x);
				return;
			}
			// Returns OK to ShowOpenFileDialog or ShowSaveFileDialog. Cancel returns Cancel
			// through buttonCancel's DialogResult.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
		private void CheckIfFileOpened()
		{
			// Asks the main form whether this host, name and file type is already open.
			if (_mainForm.CheckOpenFile(_hostName, _fileName, _hostFile.GetFileType()))
			{
				throw new System.Exception(_fileName + " is currently opened");
			}
		}
		/// <summary>
		/// Runs on the worker. The entered name is stored in FullName and the connection is made
		/// before Read or Write, so the transfer uses the host, port and name chosen here.
		/// </summary>
		private void DoWork(object sender, DoWorkEventArgs e)
		{
			AdministratorBackgroundWorker worker = sender as AdministratorBackgroundWorker;
			worker.GetAdministratorHost(_mainForm, _hostName, _port);
			// Only the worker overload of PerformOpenFile sets _message; otherwise the status
			// reflects the open or save mode.
			if (_message != null)
			{
				worker.Status = _message;
			}
			else
			{
				worker.Status = _openFile ? "Opening file..." : "Saving file...";
			}
			_hostFile.FullName = _fileName;
			_hostFile.Connection.Connect(_hostName, _port);
			if (_openFile)
			{
				_hostFile.Read();
			}
			else
			{
				_hostFile.Write();
			}
		}
		/// <summary>
		/// Replaces the list each time a Show method runs. A host typed outside the list still
		/// works, because OK reads Text rather than the selection.
		/// </summary>
		private void PopulateComboBoxHost()
		{
			this.comboBoxHost.Items.Clear();
			this.comboBoxHost.Items.AddRange(_mainForm.GetHostNames());
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds a three-column grid: labels, inputs in the stretching column, and buttons. Rows
		/// hold host, port and file, with a filler row last. Enter triggers OK and Esc triggers
		/// Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.label1 = new Label();
			this.comboBoxHost = new AdministratorComboBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.buttonBrowse = new Button();
			this.label2 = new Label();
			this.textBoxFilename = new TextBox();
			this.label3 = new Label();
			this.textBoxPort = new TextBox();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.comboBoxHost, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonOK, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.buttonBrowse, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.textBoxFilename, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.textBoxPort, 1, 1);
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new Padding(20, 20, 20, 0);
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new Size(432, 122);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Dock = DockStyle.Fill;
			this.label1.Location = new Point(23, 20);
			this.label1.Name = "label1";
			this.label1.Size = new Size(60, 29);
			this.label1.TabIndex = 0;
			this.label1.Text = "Host Name";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// comboBoxHost
			// 
			this.comboBoxHost.Dock = DockStyle.Fill;
			this.comboBoxHost.FormattingEnabled = true;
			this.comboBoxHost.Location = new Point(89, 23);
			this.comboBoxHost.Name = "comboBoxHost";
			this.comboBoxHost.Size = new Size(202, 21);
			this.comboBoxHost.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new Point(334, 23);
			this.buttonOK.Margin = new Padding(40, 3, 3, 3);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new Point(334, 52);
			this.buttonCancel.Margin = new Padding(40, 3, 3, 3);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Location = new Point(334, 81);
			this.buttonBrowse.Margin = new Padding(40, 3, 3, 3);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new Size(75, 23);
			this.buttonBrowse.TabIndex = 8;
			this.buttonBrowse.Text = "Browse";
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Dock = DockStyle.Fill;
			this.label2.Location = new Point(23, 78);
			this.label2.Name = "label2";
			this.label2.Size = new Size(60, 29);
			this.label2.TabIndex = 4;
			this.label2.Text = "File Name";
			this.label2.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxFilename
			// 
			this.textBoxFilename.Dock = DockStyle.Fill;
			this.textBoxFilename.Location = new Point(89, 81);
			this.textBoxFilename.Name = "textBoxFilename";
			this.textBoxFilename.Size = new Size(202, 20);
			this.textBoxFilename.TabIndex = 5;
			this.textBoxFilename.TextChanged += new EventHandler(this.textBoxFilename_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Dock = DockStyle.Fill;
			this.label3.Location = new Point(23, 49);
			this.label3.Name = "label3";
			this.label3.Size = new Size(60, 29);
			this.label3.TabIndex = 2;
			this.label3.Text = "Port";
			this.label3.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxPort
			// 
			this.textBoxPort.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.textBoxPort.Location = new Point(89, 52);
			this.textBoxPort.Name = "textBoxPort";
			this.textBoxPort.Size = new Size(100, 20);
			this.textBoxPort.TabIndex = 3;
			// 
			// AdministratorFileDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(432, 134);
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(440, 160);
			this.Name = "AdministratorFileDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Show;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Open File";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}

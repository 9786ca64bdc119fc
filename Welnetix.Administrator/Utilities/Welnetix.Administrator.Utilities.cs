/*
 * Runs a modal wizard dialog that holds a list of page controls and moves between them with its
 * Previous, Next, Finish and Cancel buttons. Each button click raises a cancellable event on the
 * active page. The page can veto the move, and for Next and Previous it can replace the proposed
 * target page type before the sheet looks that type up and shows the page. Pages reach the sheet
 * through WizardParent, which is set when they are added or pushed. Through it they change button
 * states or push a temporary sub-page, which swaps the navigation buttons for an OK button that
 * pops it again. Closing with DialogResult other than OK asks the active page and then the user to
 * confirm.
 */
#define TRACE
#define DEBUG

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Welnetix.Administrator.Utilities
{
	public class AdministratorWizardSheet : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panelButtons;
		private AdministratorLine lineSeparator;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		protected System.Windows.Forms.Button buttonPrevious;
		protected System.Windows.Forms.Button buttonNext;
		protected System.Windows.Forms.Button buttonCancel;
		protected System.Windows.Forms.Button buttonFinish;
		private System.Windows.Forms.Panel panelPage;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Private Methods

		/// <summary>
		/// Cancel sits in column 3 and Finish in column 2, so the visual order is Previous, Next,
		/// Finish, Cancel, matching tab indexes 0 to 3; the button panel docks at the bottom and
		/// the page panel fills the rest.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelButtons = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.buttonPrevious = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonFinish = new System.Windows.Forms.Button();
			this.panelPage = new System.Windows.Forms.Panel();
			this.lineSeparator = new Welnetix.Administrator.Utilities.AdministratorLine();
			this.panelButtons.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.lineSeparator);
			this.panelButtons.Controls.Add(this.tableLayoutPanel1);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Location = new System.Drawing.Point(0, 207);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(476, 35);
			this.panelButtons.TabIndex = 1;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = ( (System.Windows.Forms.AnchorStyles)
				( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 4;
			this.tableLayoutPanel1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this.tableLayoutPanel1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this.tableLayoutPanel1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this.tableLayoutPanel1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this.tableLayoutPanel1.Controls.Add( this.buttonPrevious, 0, 0 );
			this.tableLayoutPanel1.Controls.Add( this.buttonNext, 1, 0 );
			this.tableLayoutPanel1.Controls.Add( this.buttonCancel, 3, 0 );
			this.tableLayoutPanel1.Controls.Add( this.buttonFinish, 2, 0 );
			this.tableLayoutPanel1.Location = new System.Drawing.Point( 138, 6 );
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 29F ) );
			this.tableLayoutPanel1.Size = new System.Drawing.Size( 318, 29 );
			this.tableLayoutPanel1.TabIndex = 5;
			// 
			// buttonPrevious
			// 
			this.buttonPrevious.Anchor = ( (System.Windows.Forms.AnchorStyles)
				( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
			this.buttonPrevious.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonPrevious.Location = new System.Drawing.Point( 3, 3 );
			this.buttonPrevious.Margin = new System.Windows.Forms.Padding( 3, 3, 1, 3 );
			this.buttonPrevious.Name = "buttonPrevious";
			this.buttonPrevious.Size = new System.Drawing.Size( 75, 23 );
			this.buttonPrevious.TabIndex = 0;
			this.buttonPrevious.Text = "< &Previous";
			this.buttonPrevious.Click += new EventHandler( buttonPrevious_Click );
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = ( (System.Windows.Forms.AnchorStyles)
				( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
			this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonNext.Location = new System.Drawing.Point( 80, 3 );
			this.buttonNext.Margin = new System.Windows.Forms.Padding( 1, 3, 4, 3 );
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size( 75, 23 );
			this.buttonNext.TabIndex = 1;
			this.buttonNext.Text = "&Next >";
			this.buttonNext.Click += new EventHandler( buttonNext_Click );
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)
				( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point( 240, 3 );
			this.buttonCancel.Margin = new System.Windows.Forms.Padding( 1, 3, 3, 3 );
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size( 75, 23 );
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new EventHandler( buttonCancel_Click );
			// 
			// buttonFinish
			// 
			this.buttonFinish.Anchor = ( (System.Windows.Forms.AnchorStyles)
				( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
			this.buttonFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonFinish.Location = new System.Drawing.Point( 163, 3 );
			this.buttonFinish.Margin = new System.Windows.Forms.Padding( 4, 3, 1, 3 );
			this.buttonFinish.Name = "buttonFinish";
			this.buttonFinish.Size = new System.Drawing.Size( 75, 23 );
			this.buttonFinish.TabIndex = 2;
			this.buttonFinish.Text = "&Finish";
			this.buttonFinish.Click += new EventHandler( buttonFinish_Click );
			// 
			// panelPage
			// 
			this.panelPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPage.Location = new System.Drawing.Point( 0, 0 );
			this.panelPage.Name = "panelPage";
			this.panelPage.Size = new System.Drawing.Size( 476, 207 );
			this.panelPage.TabIndex = 2;
			// 
			// lineSeparator
			// 
			this.lineSeparator.Dock = System.Windows.Forms.DockStyle.Top;
			this.lineSeparator.Location = new System.Drawing.Point( 0, 0 );
			this.lineSeparator.Name = "lineSeparator";
			this.lineSeparator.Size = new System.Drawing.Size( 476, 1 );
			this.lineSeparator.TabIndex = 4;
			this.lineSeparator.TabStop = false;
			// 
			// AdministratorWizardSheet
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 476, 254 );
			this.Controls.Add( this.panelPage );
			this.Controls.Add( this.panelButtons );
			this.HelpButton = true;
			this.MinimizeBox = false;
			this.Name = "AdministratorWizardSheet";
			this.Padding = new System.Windows.Forms.Padding( 0, 0, 0, 12 );
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Administrator Wizard";
			this.panelButtons.ResumeLayout( false );
			this.panelButtons.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout( false );
			this.ResumeLayout( false );
		}

		#endregion
		
		/// <summary>
		/// Pages read this through their own MainForm property via WizardParent.
		/// </summary>
		public AdministratorForm MainForm
		{
			get { return _mainForm; }
			set { _mainForm = value; }
		}

		/// <summary>
		/// Close wins over every other flag: it relabels Finish as Close, hides the other three
		/// buttons and makes Finish the accept button. Otherwise each flag enables its button, and
		/// Enter goes to Finish when enabled, else to Next; e.g. Previous|Next enables those two,
		/// disables Finish and makes Next the accept button. Buttons hidden by Close are not shown
		/// again here.
		/// </summary>
		internal AdministratorWizardButtons WizardButtons
		{
			set
			{
				if( (value & AdministratorWizardButtons.Close ) != 0 )
				{
					buttonFinish.Text = "Close";
					buttonPrevious.Visible = buttonNext.Visible = buttonCancel.Visible = false;
					this.AcceptButton = buttonFinish;
				}
				else
				{
					buttonPrevious.Enabled 
						= ( value & AdministratorWizardButtons.Previous ) != 0;
					buttonNext.Enabled 		
						= ( value & AdministratorWizardButtons.Next ) != 0;
					buttonFinish.Enabled 		
						= ( value & AdministratorWizardButtons.Finish ) != 0;

					this.AcceptButton = ( buttonFinish.Enabled )
						? (IButtonControl) buttonFinish
						: (IButtonControl) buttonNext;
				}
			}
		}

		/// <summary>
		/// Close focuses buttonFinish because WizardButtons reuses that button as Close; any other
		/// value leaves focus unchanged.
		/// </summary>
		internal AdministratorWizardButtons ActiveWizardButton
		{
			set
			{
				switch( value )
				{
					case AdministratorWizardButtons.Next:
					{
						this.ActiveControl = buttonNext;
						break;
					}
					case AdministratorWizardButtons.Previous:
					{
						this.ActiveControl = buttonPrevious;
						break;
					}
					case AdministratorWizardButtons.Finish:
					{
						this.ActiveControl = buttonFinish;
						break;
					}
					case AdministratorWizardButtons.Close:
					{
						this.ActiveControl = buttonFinish;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Enables or disables the whole button panel, Cancel included, as one unit.
		/// </summary>
		internal bool EnableWizardButtons
		{
			set { panelButtons.Enabled = value; }
		}

		private AdministratorForm _mainForm = null;
		private AdministratorWizardPage _activePage = null;
		/// <summary>
		/// Non-null only while a pushed sub-page is showing; buttonFinish_Click uses it to choose
		/// between popping back and ending the dialog.
		/// </summary>
		private AdministratorWizardPage _tempPage = null;

		private System.Collections.Generic.List<AdministratorWizardPage> _pages
			= new System.Collections.Generic.List<AdministratorWizardPage>();

		/// <summary>
		/// Computed on the first ResizeToFit and reused afterwards, because IsEmpty holds only
		/// while both dimensions are zero.
		/// </summary>
		private Size _maxPageSize;
	
		public AdministratorWizardSheet()
		{
			InitializeComponent();
		}

		//
		// Public Methods
		//

		public DialogResult Prompt( string title, Size minimumSize )
		{
			// The dialog is owned by the currently active form, which CenterParent centres on;
			// pages should be added before this call because OnLoad sizes and activates from
			// _pages.
			Text = title;
			MinimumSize = minimumSize;

			return ShowDialog( ActiveForm );
		}

		/// <summary>
		/// Only records the page; it joins panelPage and gets PageLoad the first time SetActivePage
		/// shows it.
		/// </summary>
		public void AddWizardPage( AdministratorWizardPage page )
		{
			_pages.Add( page );
			page.Dock = DockStyle.Fill;
			page.WizardParent = this;
		}

		/// <summary>
		/// Matches the exact runtime type, so a derived page does not satisfy its base type; the
		/// earliest match in _pages wins, and a missing type throws rather than returning null.
		/// </summary>
		internal AdministratorWizardPage GetWizardPage( Type pageType )
		{
			AdministratorWizardPage retPage = null;
			foreach ( AdministratorWizardPage page in _pages )
			{
				if ( page.GetType() == pageType )
				{
					retPage = page;
					break;
				}
			}
			if ( retPage == null )
				throw new Exception
					( string.Format( "Cannot find page {0}", pageType.ToString() ) );
			return retPage;
		}

		/// <summary>
		/// A page must already be active, since its enabled buttons are saved into its ButtonState
		/// for PopWizardPage to restore; the pushed page is not added to _pages.
		/// </summary>
		internal void PushWizardPage( AdministratorWizardPage newPage )
		{
			_activePage.ButtonState = AdministratorWizardButtons.None;
			if ( buttonNext.Enabled )
				_activePage.ButtonState |= AdministratorWizardButtons.Next;
			if ( buttonPrevious.Enabled )
				_activePage.ButtonState |= AdministratorWizardButtons.Previous;
			if ( buttonFinish.Enabled )
				_activePage.ButtonState |= AdministratorWizardButtons.Finish;

			newPage.Dock = DockStyle.Fill;
			newPage.WizardParent = this;
			panelPage.Controls.Add( newPage );
			// PageLoad runs before PreviousPage is set, so a load handler cannot yet see the page
			// it came from.
			newPage.OnPageLoad( new AdministratorWizardPage.PageLoadEventArgs() );
			newPage.PreviousPage = _activePage;
			newPage.Visible = true;
			_activePage = newPage;
			AdministratorWizardPage.PageShowEventArgs e = new AdministratorWizardPage.PageShowEventArgs();
			newPage.OnPageShow( e ); // could cancel
			// On cancel the pushed page is detached again; the old page was never hidden and the
			// buttons are unchanged.
			if ( e.Cancel ) // if cancelled, return to old page
			{
				_activePage = newPage.PreviousPage;
				panelPage.Controls.Remove( newPage );
				return;
			}
			_tempPage = newPage;
			newPage.PreviousPage.Visible = false;

			// Only after a successful show does Finish become OK and Previous/Next hide, leaving
			// OK and Cancel as the only actions.
			buttonFinish.Text = "OK";
			buttonPrevious.Visible = buttonNext.Visible = false;
		}

		private void buttonHelp_Click( object sender, EventArgs e )
		{
			if ( _activePage != null )
				_activePage.OnPageHelp( new AdministratorWizardPage.PageHelpEventArgs() );
			else
				AdministratorMessageBox.ShowMessage( "Help is not available." );
		}

		private void buttonPrevious_Click( object sender, EventArgs e )
		{
			// Pages reached by Next or by a push have PreviousPage set, so Previous retraces the
			// actual path; otherwise it falls back to list order, where the first page maps to
			// itself.
			Type pageType = (_activePage.PreviousPage == null)
				? GetPageType( -1 ) : _activePage.PreviousPage.GetType();
			AdministratorWizardPage.PagePreviousEventArgs ev =
				new AdministratorWizardPage.PagePreviousEventArgs( pageType, false );
			// The handler may cancel or assign ev.Page another page type, which SetActivePage
			// resolves through GetWizardPage and so must be in _pages.
			_activePage.OnPagePrevious( ev );
			if ( !ev.Cancel )
				SetActivePage( ev.Page );
		}

		private void buttonNext_Click( object sender, EventArgs e )
		{
			AdministratorWizardPage.PageNextEventArgs ev =
				new AdministratorWizardPage.PageNextEventArgs( GetPageType( 1 ), false );
			_activePage.OnPageNext( ev );
			if ( !ev.Cancel )
			{
				AdministratorWizardPage tempPage = _activePage; // save off old page
				SetActivePage( ev.Page );
				// PreviousPage is linked only when the page really changed, so a cancelled
				// PageShow or a same-page target never links a page to itself.
				if ( _activePage != tempPage )
					_activePage.PreviousPage = tempPage;
			}
		}

		private void buttonFinish_Click( object sender, EventArgs e )
		{
			AdministratorWizardPage.PageFinishEventArgs ev = new AdministratorWizardPage.PageFinishEventArgs();
			_activePage.OnPageFinish( ev );
			if ( !ev.Cancel )
			{
				// While a pushed page shows, Finish acts as its OK and returns to the page
				// underneath instead of ending the dialog.
				if ( _tempPage != null )
					PopWizardPage();
				else
				{
					// Setting OK before Close is what lets OnFormClosing skip the page's
					// PageClosing event and the confirmation prompt.
					DialogResult = DialogResult.OK;
					Close(); // very important
				}
			}
		}

		private void buttonCancel_Click( object sender, EventArgs e )
		{
			AdministratorWizardPage.PageCancelEventArgs ev = new AdministratorWizardPage.PageCancelEventArgs();
			if ( _activePage != null )
				_activePage.OnPageCancel( ev );
			// When this goes ahead, DialogResult is not OK, so OnFormClosing still raises
			// PageClosing and may ask for confirmation.
			if ( ev.Cancel )
				return;
			Close(); // this will close the form, all other handling happens in OnFormClosing
		}

		protected override void OnLoad( EventArgs e )
		{
			// Sizing happens before the first page is shown so it already has the common size;
			// with no pages, _activePage stays null.
			ResizeToFit();
			if ( _pages.Count > 0 )
				SetActivePage( _pages[0] );
			base.OnLoad( e );
		}

		protected override void OnFormClosing( FormClosingEventArgs e )
		{
			if ( DialogResult != DialogResult.OK ) // if they hit the X button at the top, etc.
			{
				AdministratorWizardPage.PageClosingEventArgs ev = new AdministratorWizardPage.PageClosingEventArgs();
				if ( _activePage != null )
					_activePage.OnPageClosing( ev );
				// A page can veto the close outright, or set SkipPrompt to close without the
				// question; a false answer from Prompt also cancels.
				if ( ev.Cancel )
				{
					e.Cancel = true;
					return;
				}
				if ( !ev.SkipPrompt && !AdministratorMessageBox.Prompt( "Are you sure ?" ) )
				{
					e.Cancel = true;
					return;
				}
			}
			base.OnFormClosing( e );
		}


		//
		// Private Methods
		//

		private void ResizeToFit()
		{
			// Width starts at the button panel's width so the buttons always fit, and height takes
			// the tallest page; e.g. pages 480x320 and 400x360 with a 476-wide panel give 480x360.
			if ( _maxPageSize.IsEmpty )
			{
				_maxPageSize.Width = panelButtons.Width; // minimum possible works
				foreach ( AdministratorWizardPage page in _pages )
				{
					if ( page.Width > _maxPageSize.Width )
						_maxPageSize.Width = page.Width;
					if ( page.Height > _maxPageSize.Height )
						_maxPageSize.Height = page.Height;
				}
			}
			Size pageSize = _maxPageSize;
			foreach ( AdministratorWizardPage page in _pages )
				page.Size = pageSize;
			// The button strip is stacked below the page area, e.g. 360 + 35 = 395.
			pageSize.Height += panelButtons.Height;
			// Size is assigned first and ClientSize last, so the client area ends at pageSize and
			// the frame grows around it.
			ClientSize = Size = pageSize;
		}

		private void SetActivePage( Type pageType )
		{
			SetActivePage( GetWizardPage( pageType ) );
		}

		/// <summary>
		/// Parents a page and raises PageLoad only on its first show; PageShow fires on every
		/// activation. A cancel hides the new page and restores the former one, which is null if
		/// the very first page cancels.
		/// </summary>
		private void SetActivePage( AdministratorWizardPage newPage )
		{
			AdministratorWizardPage tempPage = _activePage;
			if ( !panelPage.Controls.Contains( newPage ) )
			{
				panelPage.Controls.Add( newPage );
				newPage.OnPageLoad( new AdministratorWizardPage.PageLoadEventArgs() );
			}
			newPage.Visible = true;
			_activePage = newPage;
			AdministratorWizardPage.PageShowEventArgs ev = new AdministratorWizardPage.PageShowEventArgs();
			newPage.OnPageShow( ev ); // could cancel
			if ( ev.Cancel ) // if cancelled, return to old page
			{
				newPage.Visible = false;
				_activePage = tempPage;
			}

			// hide all other pages
			foreach ( AdministratorWizardPage page in _pages )
				if ( page != _activePage )
					page.Visible = false;

			Activate();
		}

		/// <summary>
		/// Undoes PushWizardPage: the previous page reappears without a new PageShow, and the
		/// ButtonState saved at push time is reapplied through WizardButtons, which recomputes the
		/// enables and the accept button.
		/// </summary>
		private void PopWizardPage()
		{
			_activePage.Visible = false;
			_activePage = _activePage.PreviousPage;
			_activePage.Visible = true;

			buttonFinish.Text = "Finish";
			buttonFinish.Enabled = false;
			buttonPrevious.Visible = buttonNext.Visible = true;
			this.WizardButtons = _activePage.ButtonState;

			panelPage.Controls.Remove( _tempPage );
			_tempPage = null;
		}

		/// <summary>
		/// Finds the active page by reference and offsets its index, keeping the current index when
		/// the result leaves the list; an active page missing from _pages starts at -1, so +1
		/// yields the first page.
		/// </summary>
		private Type GetPageType( int changed ) // -1 for previous, +1 for next
		{
			int pageNumber = -1;
			for ( int ind = 0; ind < _pages.Count; ind++ )
			{
				if ( _activePage == _pages[ ind ] ) // pointer compare
				{
					pageNumber = ind;
					break;
				}
			}

			int newPageNum = pageNumber + changed;
			if ( newPageNum < 0 || newPageNum >= _pages.Count )
				newPageNum = pageNumber;

			return _pages[ newPageNum ].GetType();
		}
	}

	/// <summary>
	/// Base control for one wizard step: a banner header with a title and subtitle, plus events the
	/// sheet raises at each navigation point, most carrying a Cancel flag that vetoes the step.
	/// </summary>
	[Serializable]
	[ToolboxItem( false )]
	public class AdministratorWizardPage : UserControl
	{
		#region Events

		#region Event Triggering

		//
		// Event Handlers
		//

		[Category( "Behavior - Wizard" )]
		public event EventHandler<PageLoadEventArgs> PageLoad;

		/// <summary>
		/// These raisers are public so the sheet can call them; an override in a derived page fires
		/// the event only if it calls the base method.
		/// </summary>
		public virtual void OnPageLoad( PageLoadEventArgs e )
		{
			if ( PageLoad != null )
				PageLoad( this, e );
		}

		[Category( "Behavior - Wizard" )]
		public event EventHandler<PageShowEventArgs> PageShow;

		/// <summary>
		/// Raised on every activation, after the page is already visible and current; Cancel makes
		/// the sheet revert to the former page.
		/// </summary>
		public virtual void OnPageShow( PageShowEventArgs e )
		{
			if ( PageShow != null )
				PageShow( this, e );
		}

		[Category( "Behavior - Wizard" )]
		public event EventHandler<PageHelpEventArgs> PageHelp;

		public virtual void OnPageHelp( PageHelpEventArgs e )
		{
			if ( PageHelp != null )
				PageHelp( this, e );
		}

		[Category( "Behavior - Wizard" )]
		public event EventHandler<PagePreviousEventArgs> PagePrevious;

		public virtual void OnPagePrevious( PagePreviousEventArgs e )
		{
			if ( PagePrevious != null )
				PagePrevious( this, e );
		}

		[Category( "Behavior - Wizard" )]
		public event EventHandler<PageNextEventArgs> PageNext;

		public virtual void OnPageNext( PageNextEventArgs e )
		{
			if ( PageNext != null )
				PageNext( this, e );
		}

		[Category( "Behavior - Wizard" )]
		public event EventHandler<PageFinishEventArgs> PageFinish;

		public virtual void OnPageFinish( PageFinishEventArgs e )
		{
			if ( PageFinish != null )
				PageFinish( this, e );
		}

		[Category( "Behavior - Wizard" )]
		public event EventHandler<PageCancelEventArgs> PageCancel;

		public virtual void OnPageCancel( PageCancelEventArgs e )
		{
			if ( PageCancel != null )
				PageCancel( this, e );
		}

		[Category( "Behavior - Wizard" )]
		public event EventHandler<PageClosingEventArgs> PageClosing;

		public virtual void OnPageClosing( PageClosingEventArgs e )
		{
			if ( PageClosing != null )
				PageClosing( this, e );
		}

		#endregion

		#region Event Classes

		public class PageLoadEventArgs : EventArgs
		{
			public PageLoadEventArgs() : base()
			{
			}
		}

		public class PageShowEventArgs : CancelEventArgs
		{
			public PageShowEventArgs() : base()
			{
			}
		}

		public class PageHelpEventArgs : EventArgs
		{
			public PageHelpEventArgs() : base()
			{
			}
		}

		/// <summary>
		/// Page carries the proposed target type in and the chosen one out, since the sheet reads
		/// it back after the handler returns.
		/// </summary>
		public class PagePreviousEventArgs : CancelEventArgs
		{
			private Type _page;

			public Type Page
			{
				get { return _page; }
				set { _page = value; }
			}

			public PagePreviousEventArgs( Type pageType, bool cancel )
				: base()
			{
				_page = pageType;
				this.Cancel = cancel;
			}
		}

		/// <summary>
		/// Shares Page and Cancel with the Previous args, so one handler shape serves both
		/// directions.
		/// </summary>
		public class PageNextEventArgs : PagePreviousEventArgs
		{
			public PageNextEventArgs( Type pageType, bool cancel )
				: base( pageType, cancel )
			{
			}
		}

		public class PageFinishEventArgs : CancelEventArgs
		{
			public PageFinishEventArgs()
				: base()
			{
			}
		}

		public class PageCancelEventArgs : CancelEventArgs
		{
			public PageCancelEventArgs()
				: base()
			{
			}
		}

		public class PageClosingEventArgs : CancelEventArgs
		{
			/// <summary>
			/// Defaults to false, so the sheet asks for confirmation unless a PageClosing handler
			/// sets it.
			/// </summary>
			private bool _skipPrompt;

			public bool SkipPrompt
			{
				get { return _skipPrompt; }
				set { _skipPrompt = value; }
			}

			public PageClosingEventArgs()
				: base()
			{
			}
		}

		#endregion

		#endregion

		#region Fields

		private AdministratorWizardSheet _wizardParent;
		/// <summary>
		/// Set by the sheet on forward navigation or a push; Previous follows it ahead of list
		/// order.
		/// </summary>
		private AdministratorWizardPage _previousPage = null;
		/// <summary>
		/// The sheet writes this in PushWizardPage and reapplies it in PopWizardPage.
		/// </summary>
		private AdministratorWizardButtons _buttonState;

		#endregion

		#region Public Methods

		public AdministratorWizardPage()
		{
			InitializeComponent();

			panelHeader.BackgroundImage = Welnetix.Administrator.Utilities.Properties.Resources.WizardBanner;
		}

		[Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public AdministratorWizardSheet WizardParent
		{
			get { return _wizardParent; }
			set { _wizardParent = value; }
		}

		[Category( "Behavior" )]
		public string Title
		{
			get { return labelTitle.Text; }
			set { labelTitle.Text = value; }
		}

		[Category( "Behavior" )]
		public string Subtitle
		{
			get { return labelSubtitle.Text; }
			set { labelSubtitle.Text = value; }
		}

		/// <summary>
		/// Reads through WizardParent, so it works only after the page has been added to or pushed
		/// onto a sheet.
		/// </summary>
		protected AdministratorForm MainForm
		{
			get { return _wizardParent.MainForm; }
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		Browsable( false )]
		internal AdministratorWizardPage PreviousPage
		{
			get { return _previousPage; }
			set { _previousPage = value; }
		}

		[Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public AdministratorWizardButtons ButtonState
		{
			get { return _buttonState; }
			set { _buttonState = value; }
		}

		/// <summary>
		/// This and PushWizardPage forward to the owning sheet, so WizardParent must already be
		/// set.
		/// </summary>
		public AdministratorWizardPage GetWizardPage( Type pageType )
		{
			return _wizardParent.GetWizardPage( pageType );
		}

		public void PushWizardPage( AdministratorWizardPage page )
		{
			_wizardParent.PushWizardPage( page );
		}

		/// <summary>
		/// These setters act on the sheet's shared buttons, so a setting made by one page persists
		/// after navigation until another page changes it.
		/// </summary>
		protected AdministratorWizardButtons WizardButtons
		{
			set { _wizardParent.WizardButtons = value; }
		}
		protected AdministratorWizardButtons ActiveWizardButton
		{
			set { _wizardParent.ActiveWizardButton = value; }
		}
		protected bool EnableWizardButtons
		{
			set { _wizardParent.EnableWizardButtons = value; }
		}

		/// <summary>
		/// Centres the containing form over its owner; e.g. an 800-wide owner at X 100 and a
		/// 400-wide form give X = 100 + (800 - 400) / 2 = 300, and the same calculation is used for
		/// Y. A form without an owner stays where it is.
		/// </summary>
		protected void CenterParent()
		{
			if( ParentForm.Owner == null )
				return;
			ParentForm.Location = new Point( 
				ParentForm.Owner.Location.X + ( ParentForm.Owner.Width - ParentForm.Width ) / 2, 
				ParentForm.Owner.Location.Y + ( ParentForm.Owner.Height - ParentForm.Height ) / 2 );
		}

		#endregion

		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.Panel panelHeader;
		private System.Windows.Forms.Label labelSubtitle;
		private System.Windows.Forms.Label labelTitle;
		protected AdministratorLine separatorLine;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Private Methods

		private void InitializeComponent()
		{
			this.panelHeader = new System.Windows.Forms.Panel();
			this.labelSubtitle = new System.Windows.Forms.Label();
			this.labelTitle = new System.Windows.Forms.Label();
			this.separatorLine = new Welnetix.Administrator.Utilities.AdministratorLine();
			this.panelHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelHeader
			// 
			this.panelHeader.BackColor = System.Drawing.SystemColors.ControlText;
			this.panelHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panelHeader.Controls.Add( this.labelSubtitle );
			this.panelHeader.Controls.Add( this.labelTitle );
			this.panelHeader.Controls.Add( this.separatorLine );
			this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelHeader.Location = new System.Drawing.Point( 0, 0 );
			this.panelHeader.Name = "panelHeader";
			this.panelHeader.Size = new System.Drawing.Size( 480, 64 );
			this.panelHeader.TabIndex = 0;
			// 
			// labelSubtitle
			// 
			this.labelSubtitle.BackColor = System.Drawing.Color.Transparent;
			this.labelSubtitle.ForeColor = System.Drawing.Color.White;
			this.labelSubtitle.Location = new System.Drawing.Point( 22, 27 );
			this.labelSubtitle.Name = "labelSubtitle";
			this.labelSubtitle.Size = new System.Drawing.Size( 340, 26 );
			this.labelSubtitle.TabIndex = 1;
			this.labelSubtitle.Text = "Header subtitle will help a user complete a certain task in the wizard by clarify" +
				"ing the task in some way.";
			// 
			// labelTitle
			// 
			this.labelTitle.BackColor = System.Drawing.Color.Transparent;
			this.labelTitle.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.labelTitle.ForeColor = System.Drawing.Color.White;
			this.labelTitle.Location = new System.Drawing.Point( 8, 9 );
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size( 380, 13 );
			this.labelTitle.TabIndex = 2;
			this.labelTitle.Text = "Header Title";
			// 
			// separatorLine
			// 
			this.separatorLine.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.separatorLine.Location = new System.Drawing.Point( 0, 63 );
			this.separatorLine.Name = "separatorLine";
			this.separatorLine.Size = new System.Drawing.Size( 480, 1 );
			this.separatorLine.TabIndex = 3;
			this.separatorLine.TabStop = false;
			// 
			// AdministratorWizardPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.panelHeader );
			this.Name = "AdministratorWizardPage";
			this.Size = new System.Drawing.Size( 480, 320 );
			this.panelHeader.ResumeLayout( false );
			this.ResumeLayout( false );
		}

		#endregion
	}
}

/*
 * Starts the Windows Forms app, routes UI-thread exceptions to a dialog, passes an optional single
 * file argument to the main form and runs its message loop.
 */
using System;
using System.Xml.XPath;
using System.Threading;
using System.Windows.Forms;
using Welnetix.OmniSearch.Windows;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.OdxQuery
{
	static class Program
	{
		[STAThread]
		static void Main( string[] args )
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// Add the event handler for handling UI thread exceptions to the event.
			Application.ThreadException += new ThreadExceptionEventHandler( OnThreadException );

			MainForm mainForm = new MainForm();

			// This throw happens before Application.Run, so the handler above does not catch it
			// and the form is never shown.
			if( args.Length > 1 )
			{
				throw new Exception( "Usage: odxquery [query_file | environment_file]" ); 
			}
			if( args.Length == 1 )
			{
				mainForm.Filename = args[0];
			}

			Application.Run( mainForm );
		}

		//
		// Handler for thread-level exceptions
		//
		private static void OnThreadException( object sender, ThreadExceptionEventArgs e )
		{
			// Handling ThreadException keeps the message loop running after the dialog closes.
			OmniSearchDlgMessage.Show( e.Exception );
		}
	}
}

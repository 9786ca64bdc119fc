/*
 * Runs a native translation routine on a string in place: the text is copied into a fixed-size
 * buffer, passed to the unmanaged call, and written back to the caller only when the returned
 * status has no error.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Data.SqlTypes;

namespace Welnetix.OmniAccess.DL
{
	#region DL Classes

	public class DLCommandClass
	{
		[DllImport("odxdl.dll", EntryPoint = "dl_translate", CharSet = CharSet.Ansi)]
		public static extern int dl_translate([MarshalAsAttribute(UnmanagedType.LPStr)] StringBuilder buf, int size, ref Welnetix.OmniAccess.OA.oastatusStruct dl_status);
		
		public static int call_dl_translate(ref string buf )
		{
			Welnetix.OmniAccess.OA.oastatusStruct status = new Welnetix.OmniAccess.OA.oastatusStruct();
			// The same 2048 is passed to the native call as the buffer size.
			int RSIZE = 2048;
			StringBuilder new_buf = new StringBuilder(RSIZE);
			new_buf.Append( buf );

			try
			{
				dl_translate(new_buf, RSIZE, ref status);
				if (status.error != 0)
					return (status.error);
			}
			catch( System.DllNotFoundException )
			{
			}
		
			// A missing library leaves status at its zeroed default, so this branch still runs and
			// buf gets back its own text.
			if (status.error == 0)
				buf = new_buf.ToString();

			return (status.error);
		}


	}
	#endregion
}

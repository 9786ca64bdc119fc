using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Welnetix.OmniAccess
{
    /// <summary>
    /// Managed declarations of the native access engine's entry points and the structures they
    /// share; each structure's field order and fixed sizes must match the native layout byte for
    /// byte.
    /// </summary>
    public static class OdxOA
    {
        public const int OADEFAULT_PORT = 7555;
        public const int OAINTERNAL_PORT = 7888;

        /// <summary>
        /// Upper bound on how many Version records a caller is expected to request from the network
        /// agent.
        /// </summary>
        public const int OALIMIT_MAX_VERSIONS = 200;

        [DllImport("odxoa.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "CLoaconnect")]
        public static extern int Connect(
                               string dsnFile,
                               string options,
                             [In, Out]
                               Status status,
                               string userName,
                               string password, ref int instance);

        [DllImport("odxoa.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "CLoaopencursor")]
        public static extern int OpenCursor(int instance,
                             string options,
                           [In, Out]
                             Status status, ref int cursor);

        [DllImport("odxoa.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "CLoaexecsql")]
        public static extern int ExecuteSql(int cursor,
                            string options,
                           [In, Out]
                            Status status,
                            string statement);

        /// <summary>
        /// numColumns is the fourth parameter (index 3), which SizeParamIndex uses to size the
        /// marshalled array; it must not exceed lists.Length.
        /// </summary>
        [DllImport("odxoa.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "CLoadescribe")]
        public static extern int Describe(int cursor,
                            string options,
                           [In, Out]
                            Status status,
                           int numColumns,
                           [In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)]
                            SelectList[] lists);

        [DllImport("odxoa.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "CLoaclosecursor")]
        public static extern int CloseCursor(int cursor,
                            string options,
                            [In, Out]
                            Status status);

        [DllImport("odxoa.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "CLoadisconnect")]
        public static extern int Disconnect(int instance,
                            string options,
                           [In, Out]
                            Status status);

        [DllImport("odxoa.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "oaerror")]
        public static extern IntPtr GetErrorMessage([In, Out] Status status, string options, StringBuilder buffer);

        /// <summary>
        /// Marshalled as a class so callers share one instance, which [In, Out] lets the native
        /// call both read and fill in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class Status
        {
            // atomic data types, non Byte based integers or
            // floats, as well as 1-byte values, must be padded
            // with filler bytes to make the structures even
            // 4-byte multiples in size (that is, all members
            // must fall on 4-byte fraction boundaries in
            // order for all to line-up correctly, otherwise
            // all results beyond those mis-aligned by 1-3
            // bytes are junk).

            public int error;                                // indicates an error has occurred if <>0
            public int warn;                                 // indicates one or more warnings
            public int info;                                 // indicates one or more informational messages

            public int count;                                // rows affected by the request
            public int bufflen;                              // length of text retrieved by reads

            public int instance;                             // connection instance number
            public int cursor;                               // cursor number

            public int transaction;                          // 0=no transaction active 1=in transaction

            public int cpu;                                  // ms cpu required by this request
            public int elapsed;                              // ms elapsed by this request

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public int[] data;           // 32 user-definable integer field

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string buffer;   // read() subroutine text return area
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string native_error;  // present if error = 100 (ODBC error encountered)

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string location;          // source file where error detected
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string context;           // data compared against when error occurred

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs0;             // up to eight specific messages may populate
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs1;             // these when error '100' = non ODBC based
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs2;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs3;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs4;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs5;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs6;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string msgs7;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string reserved;      // may be defined in future versions of the library

            public Status() {
                // ByValArray needs exactly 32 elements when marshalled, so the array is created up
                // front rather than left null.
                data = new int[32];
            }

            public Status(IntPtr dlStatus)
            {
                data = new int[32];
                // The 32-element array must exist before the copy fills it.
                this.CopyFrom(dlStatus);
            }

            public void CopyFrom(IntPtr dlStatus)
            {
                // Fills this object from a native status block.
                OdxDL.CopyStatus(this, dlStatus);
            }

            public void CopyTo(IntPtr dlStatus)
            {
                // Writes this object's fields back into a native status block; the inverse of
                // CopyFrom.
                OdxDL.CopyStatus(dlStatus, this);
            }

            public string ErrorMessage
            {
                get
                {
                    StringBuilder buffer = new StringBuilder(256);
                    // MAXLEN is one less than the builder's capacity so the native side leaves
                    // room for the terminating null; with 256 it passes "MAXLEN=255".
                    GetErrorMessage(this, "MAXLEN=" + (buffer.Capacity-1), buffer);
                    return buffer.ToString();
                }
            }
        }

        // SelectList contains a select list description. In order to
        // process a query column (or otherwise reference a column),
        // it is necessary to describe that column with this
        // descriptor (or a subset of the elements of this descriptor).
        //
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct SelectList           //  select list descriptor
        {
            // atomic data types, non Byte based integers or floats,
            // as well as 1-byte values, must be padded with filler
            // bytes in order to insure this structure can be of
            // universal byte lengths on all platforms.

            public int type;                      // column item type
            public int subtype;                   // column item subtype

            // description:

            [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Ansi, Size = 132)]
            public struct SelectItem {
                [FieldOffset(0), MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
			    public string expression;
                [FieldOffset(0)]
			    public ColumnItem column;

                /// <summary>
                /// The four name widths sum to 132 (33+33+33+33), matching the 132-byte overlay.
                /// </summary>
                public struct ColumnItem {
                    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
				    public string environment;   // left <env>.<db>.<fil>.<col>  format environment name optional
                    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
				    public string database;      // left <db>.<fil>.<col>         format definition name optional
                    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
				    public string table;         // left <fil>.<col>       format file name required
                    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
				    public string column;        // right <col>            column name, required
                }
            }

            public SelectItem selectItem;

            // other or generic select list data item:

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 36)]
            public string alias;          // user requested alternate name for this column

            // buffer requirement area:

            public int datatype;          // this data's datatype and preferred buffer requirement
            public int length;            // this data's preferred buffer length
            public int usage;             // usage within the select list
            public int occurrences;       // column occurrences
            public int offset;            // byte offset of where a select list member begins within a record

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string options;        // may be defined in future versions of the library

            // data-requested requirement area:

            public int reqDatatype;       // user override datatype and requested buffer requirement
            public int reqLength;         // user override buffer length
            public int reqUsage;          // user override usage within select list
            public int reqOffset;         // user override buffer byte offset of where column begins within a record

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string reqOptions;     // user override options

            //  result data area:

            public IntPtr data;           // pointer to data buffer
            public IntPtr nullIndicator;  // optional save area for database NULL flag
            public IntPtr dataLength;     // optional save area for database length returned
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Version
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string tag;           // build tag
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string product;       // product name
            public int version_no;       // integer version no.
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string version;       // full version string
        }
    }
}

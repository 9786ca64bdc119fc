/*
 * Declares the managed side of calls into odxoa.dll. It defines a status block and a version
 * record with fixed sequential layouts, plus four imported entry points. CLoaversion fills the
 * status by reference and receives an unmanaged pointer to a version array with its size.
 * new_oaVersion and destroy_oaVersion take that same kind of pointer, and oaVersion_SizeOf returns
 * an int size.
 */
using System;
using System.Runtime.InteropServices;

namespace Welnetix.OmniAccess.OA
{
    /// <summary>
    /// The access engine's status block passed by ref; the same layout as OdxOA.Status.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct oastatusStruct
    {
        public int error;                                // indicates an error has occurred if <>0
        public int warn;
        public int info;
        public int count;
        public int bufflen;
        public int instance;
        public int cursor;
        public int transaction;
        public int cpu;
        public int elapsed;

        /// <summary>
        /// Marshalled inline as exactly 32 ints, 128 bytes, between elapsed and buffer. Field order
        /// and every SizeConst fix the offsets the native side reads, so none can change
        /// independently.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] data;

        /// <summary>
        /// ByValTStr with SizeConst 256 stores the string inline in a 256-byte ANSI field that
        /// includes its terminator, so at most 255 characters come through.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string buffer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string native_error;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string location;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string context;

        /// <summary>
        /// 2048 bytes copied as they are. Unlike the ByValTStr fields around it, the marshaller
        /// does not turn this block into text.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8 * 256)]
        public byte[] msgs;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string reserved;
    }

    public class OACommandClass
    {
        /// <summary>
        /// Strings are marshalled as ANSI. status is passed by ref, so whatever the native call
        /// writes into it comes back into the caller's struct.
        /// </summary>
        [DllImport("odxoa.dll", EntryPoint = "CLoaversion", CharSet = CharSet.Ansi)]
        public static extern int CLoaversion(int nameStyle, string options, ref oastatusStruct status,
            ref string version, int arraySize, IntPtr versions);

        [DllImport("odxoa.dll", EntryPoint = "new_oaVersion", CharSet = CharSet.Ansi)]
        public static extern IntPtr new_oaVersion(IntPtr versions, int arraySize);

        [DllImport("odxoa.dll", EntryPoint = "destroy_oaVersion", CharSet = CharSet.Ansi)]
        public static extern void destroy_oaVersion(IntPtr versions);

        [DllImport("odxoa.dll", EntryPoint = "oaVersion_SizeOf", CharSet = CharSet.Ansi)]
        public static extern int oaVersion_SizeOf();

        /// <summary>
        /// One version record; the same layout as OdxOA.Version.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct oaversion_classStruct
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string tag;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string product;
            public int version_no;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string version;
        }
    }
}

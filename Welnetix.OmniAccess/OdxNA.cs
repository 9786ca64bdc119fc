/*
 * Declares the P/Invoke entry points of the native odxna.dll library, each marshaled as an ANSI,
 * stdcall function that returns an int. Apart from ConnectHost, every call takes an instance
 * number as its first argument. Unlike the OdxOA functions, these take the status block as a raw
 * IntPtr; OdxOA.Status can read such a block with CopyFrom and write one with CopyTo.
 */
using System;
using System.Runtime.InteropServices;

namespace Welnetix.OmniAccess
{
    public static class OdxNA
    {
        [DllImport("odxna.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "na_connect")]
        public static extern int ConnectHost(
                               string host, int port,
                               string options, IntPtr status);

        /// <summary>
        /// SizeParamIndex=1 makes numVersions the element count the marshaler uses, so it must not
        /// exceed versions.Length; [In, Out] copies the filled entries back into the managed array.
        /// </summary>
        [DllImport("odxna.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "na_system_information")]
        public static extern int GetSystemInformation(
                                   int instance, int numVersions,
                                   [In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=1)]
                                    OdxOA.Version[] versions, IntPtr status);

        /// <summary>
        /// [In, Out] copies the fields the native call fills back into the caller's info object.
        /// </summary>
        [DllImport("odxna.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "na_file_information")]
        public static extern int GetFileInformation(
                                   int instance,
                                     string filename,
                                   [In, Out]
                                    OdxDL.FileInfo info, IntPtr status);

        /// <summary>
        /// checksum is passed by reference, so the value the native side writes is visible to the
        /// caller after the call.
        /// </summary>
        [DllImport("odxna.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "na_copy_file")]
        public static extern int CopyFile(
                                   int instance,
                                     string clientFilename,
                                     string serverFilename,
                                     string options,
                                   [In, Out]
                                    OdxDL.FileInfo info,
                                   ref uint checksum,
                                   IntPtr status);

        [DllImport("odxna.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "na_operations")]
        public static extern int DoOperation(int instance,
                                     string operation, IntPtr status);

        [DllImport("odxna.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "na_disconnect")]
        public static extern int DisconnectHost(int instance,
                                     string options, IntPtr status);
    }
}

/*
 * Probes and starts the odxnet.exe server through the native odxns.dll. IsOdxNetRunning opens a
 * connection, closes it again on success and reports whether the connect returned zero.
 * LaunchOdxNet starts the executable minimized with a port argument.
 */
namespace Welnetix.OmniAccess;

using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

public static class OdxNS
{
    [DllImport("odxns.dll", EntryPoint = "nsconnect", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    private static extern int ConnectHost(
        ref int instance,
        string host,
        int port,
        string appName,
        string options,
        int sendBufferLength,
        IntPtr sendBuffer,
        int recvBufferLength,
        IntPtr recvBuffer,
        ref int returnedLength);

    [DllImport("odxns.dll", EntryPoint = "nsdisconnect", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    private static extern int DisconnectHost(int instance, string options);

    public static bool IsOdxNetRunning(string host, int port)
    {
        int length = 0;
        int instance = 0;
        // Zero lengths and null buffers mean no payload is sent or requested, so only the
        // connection itself is exercised.
        int retValue = ConnectHost(
            ref instance,
            host, port,
            "ODXODBC",
            string.Empty,
            0, IntPtr.Zero,
            0, IntPtr.Zero,
            ref length);
        // Only a successful connect is disconnected, and the disconnect result does not affect the
        // return value.
        if (retValue == 0)
        {
            DisconnectHost(instance, string.Empty);
        }

        return retValue == 0;
    }

    public static void LaunchOdxNet()
    {
        LaunchOdxNet(OdxOA.OAINTERNAL_PORT);
    }

    public static void LaunchOdxNet(int port)
    {
        string home = Environment.GetEnvironmentVariable("WELNETIX_HOME");
        // When WELNETIX_HOME is unset, the executable is looked up through the normal process
        // search path instead.
        string fileName = home == null ? "odxnet.exe" : home + @"\bin\odxnet.exe";

        ProcessStartInfo info = new ProcessStartInfo(fileName);
        // For example, port 5000 gives the argument -port=5000.
        info.Arguments = "-port=" + port;
        info.WindowStyle = ProcessWindowStyle.Minimized;

        Process process = new Process();
        process.StartInfo = info;
        // Start does not wait for the server to exit, and the Process object is not kept.
        process.Start();
    }
}

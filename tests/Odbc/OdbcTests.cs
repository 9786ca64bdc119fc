/*
 * Drives OmniSearchOdbc directly, first on the example environment file and then through a server
 * on a local port that the test starts and stops itself. Launch and Shutdown control that server
 * from outside. Count runs the same statement each time, so a successful reconnect shows up as an
 * unchanged result.
 */
using System;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Welnetix.OmniAccess;
using Welnetix.OmniSearch.Configuration;
using Xunit;

namespace Welnetix.Tests.Odbc
{
    public class OdbcTests
    {
        static readonly string Home = Environment.GetEnvironmentVariable("WELNETIX_HOME");
        static readonly string Sales = Path.Combine(Path.GetDirectoryName(Home), "examples", "sales.xml");

        [Fact]
        public void EnvironmentGivesItsLinesAndCountsItsData()
        {
            var odbc = new OmniSearchOdbc { ConnectionString = Sales };
            try
            {
                // XmlContent is expected to be the file with each line trimmed and all lines
                // joined with nothing between them.
                Assert.Equal(string.Concat(File.ReadAllLines(Sales).Select(l => l.Trim())), odbc.XmlContent);

                // examples/sales.sql: order i belongs to customer (i * 7) % 100 + 1, whose region is North when id % 4 == 0.
                var stmt = odbc.ExecuteQuery("select count(*) from orders o join customers c on o.customer_id = c.id where c.region = 'North'");
                Assert.True(stmt.Read());
                // Worked: (7i mod 100) mod 4 equals 3i mod 4, so customer (7i mod 100)+1 is a
                // multiple of 4 exactly when i mod 4 is 1. That holds for 100 of the 400 orders;
                // order 1, for example, goes to customer 8.
                Assert.Equal(Enumerable.Range(1, 400).Count(i => ((i * 7) % 100 + 1) % 4 == 0), stmt.GetInt32(0));
            }
            finally
            {
                odbc.Disconnect();
            }
        }

        [Fact]
        public void ServerEnvironmentConnectsOnlyWhileTheServerListensAndReconnectsAfterARestart()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The listener only reserves a free port and is stopped at once, so nothing is
            // listening when Connect first runs.
            listener.Stop();

            var odbc = new OmniSearchOdbc { ConnectionString = string.Format("[localhost:{0}]{1}", port, Sales), As = "sales" };
            try
            {
                var e = Assert.Throws<OdbcException>(() => odbc.Connect());
                // With no server, the connect must fail with native error 17808 as its first
                // error.
                Assert.Equal(17808, e.Errors[0].NativeError);

                Launch(port);
                odbc.Connect();
                Assert.Equal(100, Count(odbc));

                // A restarted server drops the session: the statement reconnects once and runs again.
                Shutdown(port);
                // After the restart the old session is gone, yet Count must still return 100
                // through the reconnect.
                Launch(port);
                Assert.Equal(100, Count(odbc));
            }
            finally
            {
                odbc.Disconnect();
                Shutdown(port);
            }
        }

        static int Count(OmniSearchOdbc odbc)
        {
            var stmt = odbc.ExecuteQuery("select count(*) from customers");
            Assert.True(stmt.Read());
            return stmt.GetInt32(0);
        }

        static void Launch(int port)
        {
            // LaunchOdxNet may return before the server accepts connections. The loop tries a TCP
            // connect up to 100 times and sleeps 100 ms after each failure, about 10 seconds in
            // all. If the server never answers, it returns silently.
            OdxNS.LaunchOdxNet(port);
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) return;
                }
                catch (SocketException)
                {
                }
            }
        }

        static void Shutdown(int port)
        {
            // Runs the server executable from the home's bin folder with -port and -shutdown and
            // blocks in WaitForExit until it ends, so the port is free for the next Launch.
            var info = new ProcessStartInfo(Path.Combine(Home, "bin", "welnetix.exe"), "-port=" + port + " -shutdown") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(info))
            {
                p.WaitForExit();
            }
        }
    }
}

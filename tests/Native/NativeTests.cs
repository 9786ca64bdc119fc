/*
 * Calls into the native layer through OdxDL, DLCommandClass and OdxNS for three jobs: extracting
 * one item from a select list, translating environment variables in a path, and probing whether a
 * server listens on a host and port.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Welnetix.OmniAccess;
using Welnetix.OmniAccess.DL;
using Xunit;

namespace Welnetix.Tests.Native
{
    public class NativeTests
    {
        [Fact]
        public void GetSelectItemReturnsTheNthItemWithoutAliasAndRetriesALongOne()
        {
            string sql = "select distinct a.id, upper(b.name) as n, 'x,y' from t where a.id = 1";
            // Items are numbered from zero. DISTINCT is skipped, the alias "as n" is dropped, and
            // the comma inside 'x,y' does not split the item.
            Assert.Equal("a.id", OdxDL.GetSelectItem(sql, string.Empty, 0));
            Assert.Equal("upper(b.name)", OdxDL.GetSelectItem(sql, string.Empty, 1));
            Assert.Equal("'x,y'", OdxDL.GetSelectItem(sql, string.Empty, 2));

            // Longer than the first 1024-character buffer: the length comes back in status.info.
            string longItem = "coalesce(" + new string('c', 1500) + ")";
            Assert.Equal(longItem, OdxDL.GetSelectItem("select a, " + longItem + " from t", string.Empty, 1));

            // The statement has three items, so index 3 is expected to throw with "not found" in
            // the message.
            Exception e = Assert.Throws<Exception>(() => OdxDL.GetSelectItem(sql, string.Empty, 3));
            Assert.Contains("not found", e.Message);
        }

        [Fact]
        public void TranslateMakesAUsablePathAndFailsOnAnUndefinedVariable()
        {
            string home = Environment.GetEnvironmentVariable("HOME");
            string spec = "%HOME%\\data\\sales.env\r\n";
            // Returns 0 on success: %HOME% is expanded, backslashes become slashes and the
            // trailing CR LF is removed.
            Assert.Equal(0, DLCommandClass.call_dl_translate(ref spec));
            Assert.Equal(home + "/data/sales.env", spec);

            spec = "${WELNETIX_NO_SUCH_VARIABLE}/sales.env";
            // An undefined variable makes both entry points return nonzero and leaves spec as it
            // was.
            Assert.NotEqual(0, DLCommandClass.call_dl_translate(ref spec));
            Assert.NotEqual(0, OdxDL.Translate(ref spec));
            Assert.Equal("${WELNETIX_NO_SUCH_VARIABLE}/sales.env", spec);
        }

        [Fact]
        public void IsOdxNetRunningOnlyWhenSomethingListens()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                Assert.True(OdxNS.IsOdxNetRunning("localhost", port));
                // The probe must succeed both for localhost and for the machine's own host name.
                Assert.True(OdxNS.IsOdxNetRunning(Dns.GetHostName(), port));
            }
            finally
            {
                listener.Stop();
            }
            // After Stop nothing listens on the port, so the probe must report false.
            Assert.False(OdxNS.IsOdxNetRunning("localhost", port));
        }
    }
}

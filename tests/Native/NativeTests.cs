using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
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
            Assert.Equal("a.id", OdxDL.GetSelectItem(sql, string.Empty, 0));
            Assert.Equal("upper(b.name)", OdxDL.GetSelectItem(sql, string.Empty, 1));
            Assert.Equal("'x,y'", OdxDL.GetSelectItem(sql, string.Empty, 2));

            // Longer than the first 1024-character buffer: the length comes back in status.info.
            string longItem = "coalesce(" + new string('c', 1500) + ")";
            Assert.Equal(longItem, OdxDL.GetSelectItem("select a, " + longItem + " from t", string.Empty, 1));

            Exception e = Assert.Throws<Exception>(() => OdxDL.GetSelectItem(sql, string.Empty, 3));
            Assert.Contains("not found", e.Message);
        }

        [Fact]
        public void TranslateMakesAUsablePathAndFailsOnAnUndefinedVariable()
        {
            string home = Environment.GetEnvironmentVariable("HOME");
            string spec = "%HOME%\\data\\sales.env\r\n";
            Assert.Equal(0, DLCommandClass.call_dl_translate(ref spec));
            Assert.Equal(home + "/data/sales.env", spec);

            spec = "${WELNETIX_NO_SUCH_VARIABLE}/sales.env";
            Assert.Throws<InvalidOperationException>(() => DLCommandClass.call_dl_translate(ref spec));
            Assert.Throws<InvalidOperationException>(() => OdxDL.Translate(ref spec));
        }

        [Fact]
        public void Base64RoundTrip()
        {
            byte[] data = Encoding.ASCII.GetBytes("<E>10247<B>refused");
            IntPtr status = OdxDL.NewStatus();
            try
            {
                StringBuilder text = new StringBuilder(data.Length * 2);
                Assert.Equal(0, OdxDL.Base64Encode(data, data.Length, status, text.Capacity, text, out int size));
                text.Length = size;
                Assert.Equal(Convert.ToBase64String(data), text.ToString());

                byte[] back = new byte[size * 2];
                Assert.Equal(0, OdxDL.Base64Decode(text.ToString(), size, status, back.Length, back, out size));
                Array.Resize(ref back, size);
                Assert.Equal(data, back);
            }
            finally
            {
                OdxDL.DeleteStatus(status);
            }
        }

        [Fact]
        public void IsOdxNetRunningOnlyWhenSomethingListens()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                Assert.True(OdxNS.IsOdxNetRunning("localhost", port));
                Assert.True(OdxNS.IsOdxNetRunning(Dns.GetHostName(), port));
            }
            finally
            {
                listener.Stop();
            }
            Assert.False(OdxNS.IsOdxNetRunning("localhost", port));
        }

        [Fact]
        public void EveryLicenceCallIsRefused()
        {
            IntPtr status = OdxDL.NewStatus();
            try
            {
                byte[] input = Encoding.ASCII.GetBytes("request");
                Assert.NotEqual(0, OdxDL.WebRequestLicense(input, input.Length, status, new OdxDL.LicenseRequest(), out int requestId));
                Assert.Equal(0, requestId);
                Assert.NotEqual(0, new OdxOA.Status(status).error);
                byte[] output = new byte[1024];
                Assert.NotEqual(0, OdxDL.WebValidateLicense(input, input.Length, status, output.Length, output, out int size));
                Assert.Equal(0, size);
                Assert.NotEqual(0, OdxDL.WebTransferLicense(input, input.Length, status, new OdxDL.LicenseTransfer(), out int licenseId));
                Assert.Equal(0, licenseId);
                Assert.NotEqual(0, OdxDL.DeleteLicenseRequest(1, status));
                Assert.NotEqual(0, OdxDL.DeleteTransferDate(1, status));
                StringBuilder code = new StringBuilder(64);
                Assert.NotEqual(0, OdxDL.GenerateLicense("request", code, status));
                Assert.Equal(string.Empty, code.ToString());
            }
            finally
            {
                OdxDL.DeleteStatus(status);
            }
        }
    }
}

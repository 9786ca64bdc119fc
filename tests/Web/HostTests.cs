/*
 * Stops the web host, checks that nothing accepts connections on ports 8480 and 9480, then starts
 * it again and confirms Default.aspx still answers 200.
 */
using System.Net.Sockets;
using Xunit;

namespace Welnetix.Tests.Web
{
    /// <summary>site/host.sh: stop returns once nginx and the FastCGI server have exited.</summary>
    [Collection("Web")]
    public class HostTests
    {
        [Fact]
        public void StopReturnsOnceNginxAndTheFastCgiServerHaveExited()
        {
            Assert.Equal(200, WebHost.Send("Default.aspx").Status);
            try
            {
                WebHost.Run("stop");
                foreach (int port in new[] { 8480, 9480 })
                    Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port).Dispose());
            }
            finally
            {
                // The restart sits in finally so a failed check still leaves the host running for
                // the other tests in the Web collection.
                Assert.Equal(0, WebHost.Run("start"));
            }
            Assert.Equal(200, WebHost.Send("Default.aspx").Status);
        }
    }
}

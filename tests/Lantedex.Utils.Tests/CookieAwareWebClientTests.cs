/*
 * Runs a small HttpListener server on loopback that answers two requests. It sets a cookie on the
 * first response and records the Cookie header of the second request. The test then checks that
 * CookieAwareWebClient sent the cookie it received back with the second request.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class CookieAwareWebClientTests
    {
        [Fact]
        public void SendsTheCookieOfTheFirstResponseWithTheSecondRequest()
        {
            // Binding to port 0 lets the system choose a free port. The port is read, released,
            // and then given to HttpListener as its prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();

            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            try
            {
                // The server runs on its own task because GetContext blocks until a request
                // arrives, while the client calls run on this thread.
                var server = Task.Run(() =>
                {
                    string received = null;
                    for (int i = 0; i < 2; i++)
                    {
                        var context = listener.GetContext();
                        received = context.Request.Headers["Cookie"];
                        if (i == 0)
                            context.Response.Headers.Add("Set-Cookie", "id=42; Path=/");
                        context.Response.Close();
                    }
                    return received;
                });

                using (var client = new CookieAwareWebClient())
                {
                    client.DownloadString(prefix + "first");
                    client.DownloadString(prefix + "second");
                }
                // Result waits for the server task, and received holds the Cookie header of the
                // second request.
                Assert.Equal("id=42", server.Result);
            }
            finally
            {
                // The listener is closed in finally so the port is freed even if an assertion
                // fails.
                listener.Close();
            }
        }
    }
}

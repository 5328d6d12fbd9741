/*
 * Gives each test a local endpoint that records a single request: the constructor picks a port,
 * starts the listener and starts receiveAsync, whose task is exposed as Arrived. A test sends to
 * Url, then awaits Arrived to get the method, the URL without its query, the Authorization header,
 * the content type, the body and the decoded query pairs. FormDecode turns query strings and form
 * bodies into ordered pairs, and Arrived.HeaderParameters does the same for an OAuth header, so
 * tests can recompute a signature over what was actually received.
 */
using System.Net;
using System.Net.Sockets;

namespace Enough.Tests
{
    /// <summary>
    /// An HttpListener on 127.0.0.1 and a free port that takes one request, keeps what arrived and
    /// answers "ok".
    /// </summary>
    sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public LoopbackServer()
        {
            // Port 0 makes the system pick a free port, which is read and then released so the
            // HttpListener can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/resource";
            probe.Stop();
            // HttpListener requires every prefix to end in a slash, which Url itself does not
            // have.
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            // Receiving starts in the constructor, so a test can send first and await Arrived
            // afterwards.
            Arrived = receiveAsync();
        }

        public string Url { get; }

        public Task<Arrived> Arrived { get; }

        private async Task<Arrived> receiveAsync()
        {
            var context = await listener.GetContextAsync();
            var request = context.Request;
            string body;
            using (var reader = new StreamReader(request.InputStream))
            {
                body = await reader.ReadToEndAsync();
            }
            var response = System.Text.Encoding.UTF8.GetBytes("ok");
            context.Response.OutputStream.Write(response);
            context.Response.Close();
            // RawUrl keeps the query undecoded; splitting at the first '?' gives the path for the
            // signature base URL and the encoded query for FormDecode, e.g. /resource?a=1 gives
            // /resource and a=1.
            var pathAndQuery = request.RawUrl.Split('?', 2);
            return new Arrived(request.HttpMethod, "http://" + request.Url.Authority + pathAndQuery[0],
                request.Headers["Authorization"], request.ContentType, body, FormDecode(pathAndQuery.Length > 1 ? pathAndQuery[1] : ""));
        }

        public static List<KeyValuePair<string, string>> FormDecode(string encoded)
        {
            // Empty pieces, as from an empty string, are dropped; each piece is split at its first
            // '=' and both sides are URL-decoded, which also turns '+' into a space, so a=1&b=x+y
            // gives (a, 1) and (b, x y) in that order.
            return encoded.Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split('=', 2))
                .Select(pair => new KeyValuePair<string, string>(WebUtility.UrlDecode(pair[0]), WebUtility.UrlDecode(pair[1])))
                .ToList();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    sealed record Arrived(string Method, string Url, string Authorization, string ContentType, string Body, List<KeyValuePair<string, string>> Query)
    {
        /// <summary>
        /// The pairs of an Authorization header of the form OAuth k="v", k2="v2".
        /// </summary>
        public List<KeyValuePair<string, string>> HeaderParameters()
        {
            Assert.StartsWith("OAuth ", Authorization);
            // Pairs are split at ", " and each value is unquoted and then percent-decoded, keeping
            // the order of the header.
            return Authorization.Substring("OAuth ".Length).Split(", ")
                .Select(pair => pair.Split('=', 2))
                .Select(pair => new KeyValuePair<string, string>(pair[0], Uri.UnescapeDataString(pair[1].Trim('"'))))
                .ToList();
        }
    }
}

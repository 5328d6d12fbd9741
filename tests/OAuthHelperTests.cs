/*
 * Each test starts a LoopbackServer, makes one OAuthHelper call against its Url and then hands the
 * response, the method and the parameters that reached the server to verifyAsync. Which parameters
 * count depends on where the credentials went: the Authorization header plus the query for a
 * header-signed GET, the query alone or the form body alone when
 * OAuthAuthorizationPosition.InParameters is passed, and the header alone for multipart and raw
 * bodies. verifyAsync recomputes the signature with OAuthSigner.Sign from the fixed secrets, so a
 * test fails if the helper sent anything other than what it signed.
 */
using Enough.OAuth;
using Enough.OAuth.Util;
using Windows.Web.Http;

namespace Enough.Tests
{
    /// <summary>
    /// Each call as a caller makes it, against a loopback server that recomputes the signature of
    /// what arrived.
    /// </summary>
    public class OAuthHelperTests
    {
        private const string ConsumerKey = "key";
        private const string ConsumerSecret = "consumer secret";
        private const string Token = "token";
        private const string TokenSecret = "token secret";

        /// <summary>
        /// The values include a space, '+', ',', '!' and a non-ASCII letter, so the encoding of
        /// query, form body and signature base string is exercised.
        /// </summary>
        private static readonly KeyValuePair<string, string>[] Parameters =
        {
            new KeyValuePair<string, string>("status", "Hello Ladies + Gentlemen, a signed OAuth request!"),
            new KeyValuePair<string, string>("include_entities", "true"),
            new KeyValuePair<string, string>("city", "Zürich"),
        };

        /// <summary>
        /// Checks that the response is the server's and that oauth_signature verifies over the
        /// method, URL and parameters that arrived.
        /// </summary>
        private static async Task<Arrived> verifyAsync(LoopbackServer server, HttpResponseMessage response, string method,
            IEnumerable<KeyValuePair<string, string>> arrivedParameters)
        {
            Assert.Equal(System.Net.HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("ok", await response.Content.ReadAsStringAsync());
            var arrived = await server.Arrived;
            Assert.Equal(method, arrived.Method);
            // oauth_signature is not itself signed, so it is removed before recomputing; the
            // consumer key and token must still be among the rest.
            var signed = arrivedParameters.Where(p => p.Key != "oauth_signature").ToList();
            Assert.Contains(signed, p => p.Key == "oauth_consumer_key" && p.Value == ConsumerKey);
            Assert.Contains(signed, p => p.Key == "oauth_token" && p.Value == Token);
            // Assert.Single fails if the signature is missing or sent twice, for instance both in
            // the header and in the parameters.
            var signature = Assert.Single(arrivedParameters, p => p.Key == "oauth_signature").Value;
            // The signature is recomputed from the method and the query-free URL as the server saw
            // them, so the helper must have signed exactly that method and URL.
            Assert.Equal(OAuthSigner.Sign(ConsumerSecret, TokenSecret, arrived.Method, arrived.Url, signed), signature);
            return arrived;
        }

        [Fact]
        public async Task GetAsync_WithHeader_SendsParametersInQuery()
        {
            using var server = new LoopbackServer();
            var response = await OAuthHelper.GetAsync(server.Url, ConsumerKey, ConsumerSecret, Token, TokenSecret, Parameters);
            var arrived = await server.Arrived;
            // The query carries only the caller's parameters, sorted ordinally by key (city,
            // include_entities, status), while the oauth_ values travel in the header.
            Assert.Equal(Parameters.OrderBy(p => p.Key, StringComparer.Ordinal), arrived.Query);
            await verifyAsync(server, response, "GET", arrived.HeaderParameters().Concat(arrived.Query));
        }

        [Fact]
        public async Task GetAsync_InParameters_SendsCredentialsInQueryWithoutHeader()
        {
            using var server = new LoopbackServer();
            var response = await OAuthHelper.GetAsync(server.Url, ConsumerKey, ConsumerSecret, Token, TokenSecret, Parameters, OAuthAuthorizationPosition.InParameters);
            // With InParameters the query alone must carry both the caller's parameters and the
            // oauth_ parameters.
            var arrived = await verifyAsync(server, response, "GET", (await server.Arrived).Query);
            Assert.Null(arrived.Authorization);
            // The signature comes after all other parameters in the query.
            Assert.Equal("oauth_signature", arrived.Query.Last().Key);
        }

        [Fact]
        public async Task PostFormUrlEncodedAsync_WithHeader_SendsParametersInBody()
        {
            using var server = new LoopbackServer();
            var response = await OAuthHelper.PostFormUrlEncodedAsync(server.Url, ConsumerKey, ConsumerSecret, Token, TokenSecret, Parameters);
            var arrived = await server.Arrived;
            var form = LoopbackServer.FormDecode(arrived.Body);
            // The form body keeps the caller's order, unlike the GET query, which arrives sorted.
            Assert.Equal(Parameters, form);
            await verifyAsync(server, response, "POST", arrived.HeaderParameters().Concat(form));
        }

        [Fact]
        public async Task PostFormUrlEncodedAsync_InParameters_SendsCredentialsInBodyWithoutHeader()
        {
            using var server = new LoopbackServer();
            var response = await OAuthHelper.PostFormUrlEncodedAsync(server.Url, ConsumerKey, ConsumerSecret, Token, TokenSecret, Parameters, OAuthAuthorizationPosition.InParameters);
            var form = LoopbackServer.FormDecode((await server.Arrived).Body);
            var arrived = await verifyAsync(server, response, "POST", form);
            Assert.Null(arrived.Authorization);
            // As in the query case, the signature is the last form field.
            Assert.Equal("oauth_signature", form.Last().Key);
        }

        [Fact]
        public async Task PostMultipartFormDataAsync_SendsPartsWithSignedHeader()
        {
            using var server = new LoopbackServer();
            var content = new HttpMultipartFormDataContent();
            content.Add(new HttpStringContent("a picture"), "media");
            var response = await OAuthHelper.PostMultipartFormDataAsync(server.Url, content, ConsumerKey, ConsumerSecret, Token, TokenSecret);
            // Only the header parameters are signed here; the multipart parts are not among them.
            var arrived = await verifyAsync(server, response, "POST", (await server.Arrived).HeaderParameters());
            // The parts must arrive as multipart form data that carries the part's name and its
            // text.
            Assert.StartsWith("multipart/form-data", arrived.ContentType);
            Assert.Contains("name=media", arrived.Body);
            Assert.Contains("a picture", arrived.Body);
        }

        [Fact]
        public async Task PostAsync_SendsCallersContentWithSignedHeader()
        {
            using var server = new LoopbackServer();
            var response = await OAuthHelper.PostAsync(server.Url, new HttpStringContent("raw body"), ConsumerKey, ConsumerSecret, Token, TokenSecret);
            var arrived = await verifyAsync(server, response, "POST", (await server.Arrived).HeaderParameters());
            // The caller's content is sent unchanged as the body, and only the header parameters
            // were signed.
            Assert.Equal("raw body", arrived.Body);
        }
    }
}

// Stand-in for the Windows Runtime's Windows.Web.Http: real requests through System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Windows.Foundation;
using Net = System.Net.Http;

namespace Windows.Web.Http
{
    public enum HttpCompletionOption
    {
        ResponseContentRead,
        ResponseHeadersRead
    }

    /// <summary>
    /// This struct has no members and no progress is ever reported, unlike Windows, whose
    /// operations report bytes sent and received.
    /// </summary>
    public struct HttpProgress
    {
    }

    public sealed class HttpClient
    {
        private static readonly Net.HttpClient client = new Net.HttpClient();

        /// <summary>
        /// Sent with every request as given, without validation.
        /// </summary>
        public IDictionary<string, string> DefaultRequestHeaders { get; } = new Dictionary<string, string>();

        public IAsyncOperationWithProgress<HttpResponseMessage, HttpProgress> GetAsync(Uri uri, HttpCompletionOption completionOption)
        {
            var request = new Net.HttpRequestMessage(Net.HttpMethod.Get, uri);
            return new TaskOperation<HttpResponseMessage, HttpProgress>(sendAsync(request, (Net.HttpCompletionOption)completionOption));
        }

        public IAsyncOperationWithProgress<HttpResponseMessage, HttpProgress> PostAsync(Uri uri, IHttpContent content)
        {
            // Content that is not this stub's HttpContent throws InvalidCastException here, while
            // Windows accepts any IHttpContent.
            var request = new Net.HttpRequestMessage(Net.HttpMethod.Post, uri) { Content = ((HttpContent)content).Content };
            return new TaskOperation<HttpResponseMessage, HttpProgress>(sendAsync(request, Net.HttpCompletionOption.ResponseContentRead));
        }

        private async Task<HttpResponseMessage> sendAsync(Net.HttpRequestMessage request, Net.HttpCompletionOption completionOption)
        {
            foreach (var header in DefaultRequestHeaders)
            {
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            return new HttpResponseMessage(await client.SendAsync(request, completionOption).ConfigureAwait(false));
        }
    }

    public sealed class HttpResponseMessage
    {
        internal HttpResponseMessage(Net.HttpResponseMessage response)
        {
            StatusCode = response.StatusCode;
            Content = new HttpContent(response.Content);
        }

        /// <summary>
        /// This is System.Net.HttpStatusCode here rather than the Windows.Web.Http enum of the same
        /// name.
        /// </summary>
        public HttpStatusCode StatusCode { get; }

        public IHttpContent Content { get; }
    }

    public interface IHttpContent
    {
        IAsyncOperationWithProgress<string, ulong> ReadAsStringAsync();
    }

    /// <summary>
    /// The stand-in's own base of the contents: it holds the System.Net.Http content that is sent or
    /// was received.
    /// </summary>
    public class HttpContent : IHttpContent
    {
        internal readonly Net.HttpContent Content;

        internal HttpContent(Net.HttpContent content)
        {
            Content = content;
        }

        public IAsyncOperationWithProgress<string, ulong> ReadAsStringAsync()
        {
            return new TaskOperation<string, ulong>(Content.ReadAsStringAsync());
        }
    }

    public sealed class HttpStringContent : HttpContent
    {
        public HttpStringContent(string content)
            : base(new Net.StringContent(content))
        {
        }
    }

    public sealed class HttpFormUrlEncodedContent : HttpContent
    {
        public HttpFormUrlEncodedContent(IEnumerable<KeyValuePair<string, string>> content)
            : base(new Net.FormUrlEncodedContent(content))
        {
        }
    }

    public sealed class HttpMultipartFormDataContent : HttpContent
    {
        public HttpMultipartFormDataContent()
            : base(new Net.MultipartFormDataContent())
        {
        }

        public void Add(IHttpContent content, string name)
        {
            ((Net.MultipartFormDataContent)Content).Add(((HttpContent)content).Content, name);
        }
    }
}

/*
 * Sends OAuth 1.0 signed GET and POST requests through Windows.Web.Http. Each public method first
 * calls OAuthSigner.CreateOAuthParameters to build and sign the protocol parameters. It then
 * places them either in the Authorization header or among the request's own parameters.
 * prepareClient creates a fresh HttpClient for each call and adds the header only for the Header
 * position. The form, multipart and plain POST methods share postAsync, while GetAsync builds its
 * own query string. The signature covers the url exactly as passed, before any query string is
 * appended.
 */
using Enough.OAuth.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Windows.Foundation;
using Windows.Web.Http;

namespace Enough.OAuth
{
    public static class OAuthHelper
    {
        public static IAsyncOperationWithProgress<HttpResponseMessage, HttpProgress> PostFormUrlEncodedAsync(string url, string consumerKey, string consumerSecret, 
            string token = "", string tokenSecret = "", 
            IEnumerable<KeyValuePair<string, string>> parameters = null, OAuthAuthorizationPosition position = OAuthAuthorizationPosition.Header)
        {
            // The caller's parameters are included in the signature here even in Header mode,
            // since form fields count toward the OAuth base string.
            var oauthParameters = OAuthSigner.CreateOAuthParameters(consumerKey, consumerSecret, token, tokenSecret, OAuthSigner.Post, url, parameters);
            HttpFormUrlEncodedContent content;
            if(position == OAuthAuthorizationPosition.InParameters)
            {
                if (parameters != null)
                {
                    oauthParameters.AddRange(parameters);
                }

                // The sort orders by key, then value, ordinally, so a caller field such as "count"
                // lands before every "oauth_" entry; the signature is then moved to the end of the
                // body.
                oauthParameters.Sort(new ParameterComparer());
                // First always finds a match, because CreateOAuthParameters always appends the
                // signature.
                var signaturePair = oauthParameters.First(p => p.Key == OAuthParameters.SIGNATURE);
                oauthParameters.Remove(signaturePair);
                oauthParameters.Add(signaturePair);
                content = new HttpFormUrlEncodedContent(oauthParameters);
            } else
            {
                if (parameters == null)
                {
                    // A null parameter list becomes an empty form body rather than a missing one.
                    parameters = new KeyValuePair<string, string>[] { };
                }
                content = new HttpFormUrlEncodedContent(parameters);
            }
            // postAsync receives the real position, so InParameters sends no Authorization header.
            return postAsync(url, position, content, oauthParameters);
        }

        public static IAsyncOperationWithProgress<HttpResponseMessage, HttpProgress> PostMultipartFormDataAsync(string url, HttpMultipartFormDataContent content,
            string consumerKey, string consumerSecret, 
            string token = "", string tokenSecret = "", 
            IEnumerable<KeyValuePair<string, string>> parameters = null, OAuthAuthorizationPosition position = OAuthAuthorizationPosition.Header)
        {
            var oauthParameters = OAuthSigner.CreateOAuthParameters(consumerKey, consumerSecret, token, tokenSecret, OAuthSigner.Post, url, parameters);
            if (position == OAuthAuthorizationPosition.InParameters)
            {
                foreach(var oauthParameter in oauthParameters)
                {
                    // Each OAuth parameter becomes its own named text part of the multipart body;
                    // the caller's parameters are signed but not added to the content here.
                    content.Add(new HttpStringContent(oauthParameter.Value),oauthParameter.Key);
                }
            }
            // Header is passed whatever the position, so the Authorization header is sent in both
            // cases.
            return postAsync(url, OAuthAuthorizationPosition.Header, content, oauthParameters);
        }

        public static IAsyncOperationWithProgress<HttpResponseMessage, HttpProgress> GetAsync(string url, string consumerKey, string consumerSecret,
            string token = "", string tokenSecret = "",
            IEnumerable<KeyValuePair<string, string>> parameters = null, OAuthAuthorizationPosition position = OAuthAuthorizationPosition.Header, HttpCompletionOption completionOption=HttpCompletionOption.ResponseContentRead)
        {
            var oauthParameters = OAuthSigner.CreateOAuthParameters(consumerKey, consumerSecret, token, tokenSecret, OAuthSigner.Get, url, parameters);
            
            var builder = new StringBuilder();
            builder.Append(url);
            
            if (position == OAuthAuthorizationPosition.InParameters)
            {
                if (parameters != null)
                {
                    oauthParameters.AddRange(parameters);
                }

                oauthParameters.Sort(new ParameterComparer());
                var signaturePair = oauthParameters.First(p => p.Key == OAuthParameters.SIGNATURE);
                oauthParameters.Remove(signaturePair);
                oauthParameters.Add(signaturePair);
                // Values are escaped with WebUtility.UrlEncode and keys are appended as given;
                // pairs are joined after the url as ?k=v&k=v.
                char separator = '?';
                foreach (var p in oauthParameters)
                {
                    builder.Append(separator);
                    builder.Append(p.Key).Append('=').Append(WebUtility.UrlEncode(p.Value));
                    separator = '&';
                }
            } else if (parameters != null)
            {
                // In Header mode only the caller's parameters form the query, sorted the same way
                // the signature base string sorts them.
                var orderedParameters = parameters.OrderBy(p => p, new ParameterComparer());
                char separator = '?';
                foreach (var p in orderedParameters)
                {
                    builder.Append(separator);
                    builder.Append(p.Key).Append('=').Append(WebUtility.UrlEncode(p.Value));
                    separator = '&';
                }
            }


            url = builder.ToString();

            var client = prepareClient(position, oauthParameters);
            return client.GetAsync(new Uri(url), completionOption);
        }

        public static IAsyncOperationWithProgress<HttpResponseMessage, HttpProgress> PostAsync(string url, IHttpContent content,
            string consumerKey, string consumerSecret,
            string token = "", string tokenSecret = "",
            IEnumerable<KeyValuePair<string, string>> parameters = null, OAuthAuthorizationPosition position = OAuthAuthorizationPosition.Header)
        {
            var oauthParameters = OAuthSigner.CreateOAuthParameters(consumerKey, consumerSecret, token, tokenSecret, OAuthSigner.Post, url, parameters);
            // The content body is not part of the signature: only the separately passed parameters
            // are signed, and the header is always used.
            return postAsync(url, OAuthAuthorizationPosition.Header, content, oauthParameters);
        }

        private static IAsyncOperationWithProgress<HttpResponseMessage, HttpProgress> postAsync(string url, OAuthAuthorizationPosition position, IHttpContent content, ParameterList authParameters)
        {
            var client = prepareClient(position, authParameters);
            return client.PostAsync(new Uri(url), content);
        }

        private static HttpClient prepareClient(OAuthAuthorizationPosition position, ParameterList authParameters)
        {
            // A new client per request keeps each Authorization header to one call, since the
            // header is set on DefaultRequestHeaders.
            var client = new HttpClient();
            
            if (position == OAuthAuthorizationPosition.Header)
            {
                OAuthSigner.AddAuthorizationHeader(client, authParameters);
            }
            return client;
        }
    }
}

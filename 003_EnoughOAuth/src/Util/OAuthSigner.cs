/*
 * Builds and signs OAuth 1.0 HMAC-SHA1 protocol parameters and formats them as an Authorization
 * header. CreateOAuthParameters assembles the protocol fields and passes them, with the caller's
 * parameters, to Sign. It then appends the resulting signature. The returned list is either turned
 * into the header by AddAuthorizationHeader or merged into the request by OAuthHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;
using Windows.Storage.Streams;
using Windows.Web.Http;

namespace Enough.OAuth.Util
{
    public static class OAuthSigner
    {
        public const string Post = "POST";
        public const string Get = "GET";

        public static ParameterList CreateOAuthParameters(string consumerKey, string consumerSecret, string token, string tokenSecret, string method, string url, IEnumerable<KeyValuePair<string,string>> parameters)
        {
            var authParameters = new ParameterList();
            authParameters.Add(OAuthParameters.CONSUMER_KEY, consumerKey);
            authParameters.Add(OAuthParameters.VERSION, "1.0");
            // The timestamp is whole UTC seconds since 1970, and the nonce is a fresh GUID string
            // for each call.
            var timeStamp = DateTime.UtcNow.SinceEpoch().ToString();
            authParameters.Add(OAuthParameters.TIMESTAMP, timeStamp);
            var nonce = Guid.NewGuid().ToString();
            authParameters.Add(OAuthParameters.NONCE, nonce);
            authParameters.Add(OAuthParameters.SIGNATURE_METHOD, "HMAC-SHA1");
            // An empty or null token leaves oauth_token out of both the header and the signature.
            if (!String.IsNullOrEmpty(token))
            {
                authParameters.Add(OAuthParameters.TOKEN, token);
            }


            //this is the first list for signing, but it shouldn't contain any signing parameters.
            var signingParameters = new ParameterList(authParameters);
            if(parameters!= null)
            {
                signingParameters.AddRange(parameters);
            }

            var sign = Sign(consumerSecret, tokenSecret, method, url, signingParameters);
            // The signature is added after signing, so it is never part of its own base string,
            // and it ends up last in insertion order.
            authParameters.Add(OAuthParameters.SIGNATURE, sign);
            return authParameters;
        }

        /// <summary>
        /// signs the given http call
        /// </summary>
        public static string Sign(string consumerSecret, string tokenSecret, string method, string url, IEnumerable<KeyValuePair<string, string>> parameters)
        {
            var sb = new StringBuilder();
            // The base string is METHOD&encoded-url&encoded-params; the method is upper-cased, so
            // "get" still signs as GET.
            sb.Append(method.ToUpper()).Append('&');
            OAuthEncoding.Encode(url, sb);
            sb.Append('&');

            var paramsSb = new StringBuilder();
            
            // Pairs are sorted by key, then value, and each side is percent-encoded; the joined
            // string is then encoded again, so a=1 and b="x y" become a%3D1%26b%3Dx%2520y.
            var orderedParameters = parameters.OrderBy(p => p, new ParameterComparer());
            foreach (var parameter in orderedParameters)
            {
                if (paramsSb.Length > 0)
                {
                    paramsSb.Append('&');
                }
                OAuthEncoding.Encode(parameter.Key, paramsSb);
                paramsSb.Append('=');
                OAuthEncoding.Encode(parameter.Value, paramsSb);
            }
            
            OAuthEncoding.Encode(paramsSb.ToString(), sb);
            // The key is the encoded "consumerSecret&tokenSecret"; with no token secret it still ends in '&'.
            var keyMaterial = CryptographicBuffer.ConvertStringToBinary(OAuthEncoding.Encode(consumerSecret) + "&" + OAuthEncoding.Encode(tokenSecret ?? ""), BinaryStringEncoding.Utf8);
            var hasher = MacAlgorithmProvider.OpenAlgorithm("HMAC_SHA1");
            CryptographicKey key = hasher.CreateKey(keyMaterial);
            IBuffer buffer = CryptographicBuffer.ConvertStringToBinary(sb.ToString(), BinaryStringEncoding.Utf8);
            IBuffer hmaced = CryptographicEngine.Sign(key,buffer);
            // The HMAC-SHA1 digest of the UTF-8 base string is returned as Base64.
            return CryptographicBuffer.EncodeToBase64String(hmaced);
        }

        public static string CreateAuthorizationHeaderValue(ParameterList authParameters)
        {
            var builder = new StringBuilder().Append("OAuth");
            string separator = " ";
            // Produces OAuth k="v", k2="v2" with sorted pairs; values are percent-encoded, keys
            // are not.
            foreach (var parameter in authParameters.OrderBy(p => p, new ParameterComparer()))
            {
                builder.Append(separator);
                builder.Append(parameter.Key).Append("=\"").Append(OAuthEncoding.Encode(parameter.Value)).Append("\"");
                separator = ", ";
            }
            return builder.ToString();
        }

        public static void AddAuthorizationHeader(HttpClient client, ParameterList authParameters)
        {
            // DefaultRequestHeaders applies the header to every request this client sends.
            client.DefaultRequestHeaders.Add("Authorization", CreateAuthorizationHeaderValue(authParameters));
        }

    }
}

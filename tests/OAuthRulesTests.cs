/*
 * Tests the pieces the helper is built on, without any network: OAuthSigner.Sign against a known
 * reference example, OAuthEncoding.Encode on unreserved, reserved and multi-byte characters,
 * ParameterComparer ordering, ParameterList.AllParamsAsGet, what CreateOAuthParameters includes,
 * the Authorization header format and the truncation in SinceEpoch.
 */
using Enough.OAuth;
using Enough.OAuth.Util;

namespace Enough.Tests
{
    public class OAuthRulesTests
    {
        private static KeyValuePair<string, string> pair(string key, string value)
        {
            return new KeyValuePair<string, string>(key, value);
        }

        [Fact]
        public void Sign_GivesThePublishedOAuthCoreExampleSignature()
        {
            var parameters = new ParameterList
            {
                { "file", "vacation.jpg" },
                { "size", "original" },
                { "oauth_consumer_key", "dpf43f3p2l4k3l03" },
                { "oauth_token", "nnpp935s01sl7vtp" },
                { "oauth_signature_method", "HMAC-SHA1" },
                { "oauth_timestamp", "1191242096" },
                { "oauth_nonce", "kllo9940pd9333jh" },
                { "oauth_version", "1.0" },
            };
            var signature = OAuthSigner.Sign("kd94hf93k423kf44", "pfsferu6ol9j7j98", "GET", "http://photos.example.net/photos", parameters);
            Assert.Equal("tR3+Ty81lMeYAr/Fid0kMTYa/WM=", signature);
        }

        [Fact]
        public void Encode_KeepsUnreservedAndEscapesTheRest()
        {
            Assert.Equal("AZaz09-._~", OAuthEncoding.Encode("AZaz09-._~"));
            // Every character outside the unreserved set is escaped as %XX with uppercase hex, so
            // a space gives %20 rather than '+', and '%' itself gives %25.
            Assert.Equal("%20%21%26%2B%2F%3D%25%09", OAuthEncoding.Encode(" !&+/=%\t"));
            // Non-ASCII text is escaped byte by byte in UTF-8: é gives two bytes, and the emoji
            // outside the Basic Multilingual Plane gives four, so its surrogate pair must be
            // encoded as one character.
            Assert.Equal("%C3%A9", OAuthEncoding.Encode("é"));
            Assert.Equal("%F0%9F%98%80", OAuthEncoding.Encode("\U0001F600"));
        }

        [Fact]
        public void ParameterComparer_OrdersOrdinallyByKeyThenValue()
        {
            // Ordinal comparison puts uppercase before lowercase (B is 0x42, a is 0x61) and
            // compares values as strings, so "10" sorts before "2".
            var sorted = new[] { pair("b", "1"), pair("a", "2"), pair("a", "10"), pair("B", "0") }
                .OrderBy(p => p, new ParameterComparer());
            Assert.Equal(new[] { pair("B", "0"), pair("a", "10"), pair("a", "2"), pair("b", "1") }, sorted);
        }

        [Fact]
        public void AllParamsAsGet_JoinsInListOrderWithoutEncoding()
        {
            // An empty list gives an empty string; otherwise pairs are joined with '&' in
            // insertion order, values are not encoded, and the object value 5 appears as "5".
            Assert.Equal("", new ParameterList().AllParamsAsGet);
            var parameters = new ParameterList { { "b", "x y" }, { "a", "1" } };
            parameters.Add("count", (object)5);
            Assert.Equal("b=x y&a=1&count=5", parameters.AllParamsAsGet);
        }

        [Fact]
        public void CreateOAuthParameters_LeavesTokenOutWhenEmptyAndSignsLast()
        {
            // With an empty token, oauth_token is left out entirely rather than sent empty, and
            // oauth_signature comes last.
            var withoutToken = OAuthSigner.CreateOAuthParameters("key", "secret", "", "", OAuthSigner.Get, "http://127.0.0.1/", null);
            Assert.DoesNotContain(withoutToken, p => p.Key == "oauth_token");
            Assert.Equal("oauth_signature", withoutToken.Last().Key);

            var withToken = OAuthSigner.CreateOAuthParameters("key", "secret", "token", "", OAuthSigner.Get, "http://127.0.0.1/", null);
            Assert.Contains(pair("oauth_token", "token"), withToken);
        }

        [Fact]
        public void CreateAuthorizationHeaderValue_SortsAndQuotesEncodedValues()
        {
            var parameters = new ParameterList { { "oauth_nonce", "a b" }, { "oauth_consumer_key", "key" } };
            // The expected header sorts the pairs by key, encodes and quotes each value, and joins
            // them with ", " after "OAuth ".
            Assert.Equal("OAuth oauth_consumer_key=\"key\", oauth_nonce=\"a%20b\"", OAuthSigner.CreateAuthorizationHeaderValue(parameters));
        }

        [Fact]
        public void SinceEpoch_TruncatesToWholeSeconds()
        {
            // 90.9 seconds after the epoch gives 90: the fraction is dropped, not rounded.
            Assert.Equal(90, new DateTime(1970, 1, 1).AddSeconds(90.9).SinceEpoch());
        }
    }
}

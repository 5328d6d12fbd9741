/*
 * Names the standard OAuth 1.0 protocol parameters; OAuthSigner uses them as keys, and OAuthHelper
 * finds the signature entry by SIGNATURE to move it last.
 */
namespace Enough.OAuth.Util
{
    static class OAuthParameters
    {
        public const string CALL_BACK = "oauth_callback";
		public const string CONSUMER_KEY = "oauth_consumer_key";
		public const string VERSION = "oauth_version";
		public const string TIMESTAMP = "oauth_timestamp";
		public const string NONCE = "oauth_nonce";
		public const string SIGNATURE_METHOD = "oauth_signature_method";
		public const string TOKEN = "oauth_token";
		public const string VERIFIER = "oauth_verifier";
		public const string SIGNATURE = "oauth_signature";
    }
}

using System;
using System.Linq;
using System.Net;
using System.Text;

namespace Enough.OAuth.Util
{
    /// <summary>
    /// Percent-encoding used for the signature base string and the Authorization header values.
    /// </summary>
    public sealed class OAuthEncoding
    {
        /// <summary>
		/// Encode the given string.
		/// </summary>
		/// <param name="toEncode">String to encode</param>
		/// <returns>Encoded string</returns>
		public static string Encode(string toEncode)
		{
			StringBuilder output = new StringBuilder();
			Encode(toEncode, output);
			return output.ToString();
		}

		/// <summary>
		/// Encode the given string and add the encoded result to the given String builder.
		/// </summary>
		/// <param name="toEncode">String to encode</param>
		/// <param name="appendBuilder">SB to append result to</param>
        public static void Encode(string toEncode, StringBuilder appendBuilder)
		{
			for (int i = 0; i < toEncode.Length; i++)
			{
				char c = toEncode[i];
				// Unreserved characters pass through unchanged; everything else is escaped.
				if (c >= 'A' && c <= 'Z' || c >= 'a' && c <= 'z' || c >= '0' && c <= '9' || c == '-' || c == '.' || c == '_' || c == '~')
				{
					appendBuilder.Append(c);
				}
				else if (c <= 127)
				{
					appendBuilder.Append('%');
					// The hex is uppercase and padded to two digits, so a tab becomes "%09" and a
					// space "%20".
					var s = string.Format("{0:X}", (int)c);
					if (s.Length == 1)
					{
						appendBuilder.Append("0");
					}
					appendBuilder.Append(s);
				}

				else
				{
					// Characters above 127 are handed to WebUtility.UrlEncode, which encodes them
					// as UTF-8 bytes; a surrogate pair goes as one character.
					appendBuilder.Append(WebUtility.UrlEncode(char.IsSurrogatePair(toEncode, i) ? toEncode.Substring(i++, 2) : c.ToString()));
				}
			}
		}
    }
}

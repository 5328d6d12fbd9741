// Stand-in for the Windows Runtime's Windows.Security.Cryptography and its Core namespace: HMAC-SHA1
// through System.Security.Cryptography.
using System;
using System.Security.Cryptography;
using System.Text;
using Windows.Storage.Streams;

namespace Windows.Security.Cryptography
{
    /// <summary>
    /// The encoding argument is ignored and the text is always encoded as UTF-8.
    /// </summary>
    public enum BinaryStringEncoding
    {
        Utf8
    }

    public static class CryptographicBuffer
    {
        public static IBuffer ConvertStringToBinary(string value, BinaryStringEncoding encoding)
        {
            return new ByteBuffer(Encoding.UTF8.GetBytes(value));
        }

        public static string EncodeToBase64String(IBuffer buffer)
        {
            return Convert.ToBase64String(((ByteBuffer)buffer).Bytes);
        }
    }
}

namespace Windows.Security.Cryptography.Core
{
    public sealed class MacAlgorithmProvider
    {
        private MacAlgorithmProvider()
        {
        }

        /// <summary>
        /// Only HMAC_SHA1 is stood in for.
        /// </summary>
        public static MacAlgorithmProvider OpenAlgorithm(string algorithm)
        {
            // Any name but HMAC_SHA1 throws NotSupportedException in this stub, while the Windows
            // provider also opens other MAC algorithms such as HMAC_SHA256.
            if (algorithm != "HMAC_SHA1")
            {
                throw new NotSupportedException(algorithm);
            }
            return new MacAlgorithmProvider();
        }

        public CryptographicKey CreateKey(IBuffer keyMaterial)
        {
            return new CryptographicKey(((ByteBuffer)keyMaterial).Bytes);
        }
    }

    public sealed class CryptographicKey
    {
        internal readonly byte[] Material;

        internal CryptographicKey(byte[] material)
        {
            Material = material;
        }
    }

    public static class CryptographicEngine
    {
        public static IBuffer Sign(CryptographicKey key, IBuffer data)
        {
            using (var hmac = new HMACSHA1(key.Material))
            {
                return new ByteBuffer(hmac.ComputeHash(((ByteBuffer)data).Bytes));
            }
        }
    }
}

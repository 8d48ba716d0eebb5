/*
 * Checks the MD5, SHA-1 and HMAC-MD5 cryptographers against fixed digests of one UTF-8 string.
 * Each theory runs once with hex output and once with Base64 output.
 */
using System.Text;
using WelviDor.Cryptography;
using Xunit;

namespace WelviDor.Tests
{
    // Expected digests computed independently with python3 hashlib/hmac.
    public class CryptographyTests
    {
        /// <summary>
        /// Includes non-ASCII characters, so the chosen encoding changes the digest.
        /// </summary>
        private const string Text = "WelviDor 海贝";
        /// <summary>
        /// Used only by the HMAC test.
        /// </summary>
        private const string Key = "secret-key";

        [Theory]
        [InlineData(DataMode.Hex, "8b17f30a9f1ff286f91c0e961be599bf")]
        [InlineData(DataMode.Base64, "ixfzCp8f8ob5HA6WG+WZvw==")]
        public void Md5(DataMode mode, string expected)
        {
            // The expected hex output is lowercase.
            Assert.Equal(expected, new MD5HashCryptographer().DoEncrypt(Text, Encoding.UTF8, mode));
        }

        [Theory]
        [InlineData(DataMode.Hex, "c4497b930aa728420011e17205bf5769fda3dd41")]
        [InlineData(DataMode.Base64, "xEl7kwqnKEIAEeFyBb9Xaf2j3UE=")]
        public void Sha1(DataMode mode, string expected)
        {
            Assert.Equal(expected, new SHA1HashCryptographer().DoEncrypt(Text, Encoding.UTF8, mode));
        }

        [Theory]
        [InlineData(DataMode.Hex, "9c121d7375809da79755f020e314db6f")]
        [InlineData(DataMode.Base64, "nBIdc3WAnaeXVfAg4xTbbw==")]
        public void HmacMd5(DataMode mode, string expected)
        {
            Assert.Equal(expected, new HMACMD5HashCryptographer().DoEncrypt(Text, Key, Encoding.UTF8, mode));
        }
    }
}

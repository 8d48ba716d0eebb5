using System;
using System.Text;
using System.Security.Cryptography;

namespace WelviDor.Cryptography
{
	public class SHA1HashCryptographer : AbstractHashCryptographer
	{
		public override CryptoAlgorithm CryptoAlgorithm
		{
			get
			{
				return CryptoAlgorithm.SHA1;
			}//End of CryptoAlgorithm
		}//End of Override

		public override string DoEncrypt(string plainText, System.Text.Encoding encoding, DataMode encryptedType)
		{
			byte[] bytes = encoding.GetBytes(plainText);
			SHA1 sha1 = new SHA1CryptoServiceProvider();
			// The digest is always 20 bytes regardless of input length, so even an empty string
			// gives a full digest.
			byte[] result = sha1.ComputeHash(bytes);
			return BytesToString(result, encoding, encryptedType);
		}//End of method

		public override string DoEncrypt(string plainText, string key, System.Text.Encoding encoding, DataMode encryptedType)
		{
			// SHA-1 is unkeyed, so this overload always throws.
			throw new NotSupportedException();
		}//End of override
	}//End of class
}//End of namespace

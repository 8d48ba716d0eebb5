using System;
using System.Text;
using System.Security.Cryptography;

namespace WelviDor.Cryptography
{
	public class MD5HashCryptographer : AbstractHashCryptographer
	{
		public override CryptoAlgorithm CryptoAlgorithm
		{
			get
			{
				return CryptoAlgorithm.MD5;
			}//End of CryptoAlgorithm
		}//End of override

		public override string DoEncrypt(string plainText, System.Text.Encoding encoding, DataMode encryptedType)
		{
			byte[] bytes = encoding.GetBytes(plainText);
			MD5 md5 = new MD5CryptoServiceProvider();
			// The digest is always 16 bytes, whatever the input length; even an empty string
			// yields a full digest.
			byte[] result = md5.ComputeHash(bytes);
			return BytesToString(result, encoding, encryptedType);
		}//End of override

		public override string DoEncrypt(string plainText, string key, System.Text.Encoding encoding, DataMode encryptedType)
		{
			// MD5 is unkeyed, so this overload always throws.
			throw new NotSupportedException();
		}//End of override
	}//End of class
}//End of namespace

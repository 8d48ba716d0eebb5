using System.Text;
using System.Security;
using System.Security.Cryptography;

namespace WelviDor.Cryptography
{
	public class HMACMD5HashCryptographer : AbstractHashCryptographer
	{
		public override CryptoAlgorithm CryptoAlgorithm
		{
			get
			{
				return CryptoAlgorithm.HMACMD5;
			}//End of CryptoAlgorithm
		}//End of override

		public override string DoEncrypt(
			string plainText, string key, System.Text.Encoding encoding, 
			DataMode encryptedType)
		{
			// The key and the text use the same encoding, so changing the encoding changes the
			// 16-byte hash for identical strings.
			byte[] bytesKey		= encoding.GetBytes(key);
			HMACMD5 hmac		= new HMACMD5(bytesKey);
			byte[] bytesText	= encoding.GetBytes(plainText);
			byte[] result		= hmac.ComputeHash(bytesText);
			return BytesToString(result, encoding, encryptedType);
		}//End of override
	}//End of class
}//End of namespace

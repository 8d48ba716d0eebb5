/*
 * Converts hash output bytes to a string in the form DataMode picks. Derived classes supply the
 * algorithm tag and the keyed DoEncrypt, and pass their digest to BytesToString. The unkeyed
 * DoEncrypt throws NotSupportedException unless a subclass overrides it.
 */
using System;
using System.Text;

namespace WelviDor.Cryptography
{
	public abstract class AbstractHashCryptographer
	{
		public abstract CryptoAlgorithm CryptoAlgorithm
		{
			get;
		}//End of CryptoAlgorithm

		public virtual string DoEncrypt(string plainText, System.Text.Encoding encoding, DataMode encryptedType)
		{
			throw new NotSupportedException();
		}//End of method

		public abstract string DoEncrypt(string plainText, string key, System.Text.Encoding encoding, DataMode encryptedType);

		protected string BytesToString(byte[] bytes, System.Text.Encoding encoding, DataMode mode)
		{
			switch (mode)
			{
				case DataMode.Base64:
					return Convert.ToBase64String(bytes);
				case DataMode.Text:
					return encoding.GetString(bytes);
				// Any mode other than Base64 or Text lands here and writes two lowercase hex
				// digits per byte, so bytes {0x0A, 0xFF} give "0aff".
				default:
					StringBuilder builder = new StringBuilder(bytes.Length * 2);
					foreach (byte b in bytes)
					{
						builder.Append(b.ToString("x2"));
					}
					return builder.ToString();
			}
		}//End of method
	}//End of class
}//End of namespace

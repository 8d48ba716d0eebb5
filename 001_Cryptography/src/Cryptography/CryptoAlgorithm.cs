namespace WelviDor.Cryptography
{
	public enum CryptoAlgorithm
	{
		MD5,
		SHA1,
		HMACMD5
	}//End of enum
}//End of namespace

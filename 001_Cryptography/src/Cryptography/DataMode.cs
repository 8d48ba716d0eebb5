namespace WelviDor.Cryptography
{
	/// <summary>
	/// 哈希结果的文本形式
	/// </summary>
	public enum DataMode
	{
		/// <summary>
		/// 十六进制（小写）
		/// </summary>
		Hex,
		/// <summary>
		/// Base64
		/// </summary>
		Base64,
		/// <summary>
		/// 按编码直接转为文本
		/// </summary>
		Text
	}//End of enum
}//End of namespace

// Stand-in for ChinaBank's (网银在线) CBSecurity library, which can't be had: the MD5 signature of
// its pay gate, upper-case hex MD5 of the text's UTF-8 bytes.
namespace cn.com.chinabank.CBSecurity
{
	using System;
	using System.Security.Cryptography;
	using System.Text;

	public class MD5Util
	{
		public static string getMD5(string text)
		{
			using (MD5 md5 = MD5.Create())
			{
				StringBuilder hex = new StringBuilder(32);
				foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
				{
					hex.Append(b.ToString("X2"));
				}
				return hex.ToString();
			}
		}

		public static bool verifyMD5(string text, string md5)
		{
			return string.Equals(getMD5(text), md5, StringComparison.OrdinalIgnoreCase);
		}
	}
}

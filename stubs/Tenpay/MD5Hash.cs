// Part of the stand-in for the Tenpay (财付通) MD5 interface library, which can't be had: the
// signature helper of its CBMD5 namespace, upper-case hex MD5 of the text's UTF-8 bytes.
namespace CBMD5
{
	using System.Security.Cryptography;
	using System.Text;

	public static class MD5Hash
	{
		public static string GetMD5(string text)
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
	}
}

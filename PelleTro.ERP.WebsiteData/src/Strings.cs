using System.Text.RegularExpressions;

namespace PelleTro.ERP.WebsiteData
{
	/// <summary>
	/// 字符串函数
	/// </summary>
	public static class Strings
	{
		/// <summary>
		/// input 是否匹配正则表达式 pattern(null 不匹配)
		/// </summary>
		public static bool RegexValid(string input, string pattern)
		{
			return input != null && Regex.IsMatch(input, pattern);
		}

		/// <summary>
		/// 截取前 length 个字符(不加省略号)
		/// </summary>
		public static string CutLenStr(string text, int length)
		{
			if (text == null || text.Length <= length)
			{
				return text;
			}
			return text.Substring(0, length);
		}
	}
}

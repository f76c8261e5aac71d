using System.Text.RegularExpressions;

namespace PelleTro.ERP.WebsiteData
{
	/// <summary>
	/// 工具函数
	/// </summary>
	public static class Utils
	{
		/// <summary>
		/// s 中的数字(第一段连续数字)，没有数字时为 "-1"(不属于任何组)
		/// </summary>
		public static string GetNumString(string s)
		{
			Match number = Regex.Match(s, "[0-9]+");
			return number.Success ? number.Value : "-1";
		}
	}
}

/*
 * Keeps the language an admin is editing in session under the SiteLanguage key, separate from
 * Website's front-site Language key, and lists the languages from App_Data/WebsiteInfo.xml.
 */
using System.Collections;
using System.Web;
using PelleTro.ERP.Data;

namespace PelleTro.ERP.WebsiteData
{
	/// <summary>
	/// 后台：管理员正在编辑的站点语言(保存在 Session 中)
	/// </summary>
	public static class SiteInfo
	{
		private const string SiteLanguageKey = "SiteLanguage";

		/// <summary>
		/// 正在编辑的语言编号，未选择时为第一种语言
		/// </summary>
		public static string SiteLanguage()
		{
			HttpContext context = HttpContext.Current;
			// When there is no HTTP context or no session, as outside a request, the first listed
			// language is used.
			string language = context == null || context.Session == null ? null : (string)context.Session[SiteLanguageKey];
			return language ?? Website.DefaultLanguage();
		}

		/// <summary>
		/// 语言列表：编号 → 名称(WebsiteInfo.xml 的 LanguageList)
		/// </summary>
		public static SortedList SiteLanguageList()
		{
			// Website.GetLanguage checks a query-string language against the keys of this list.
			return new XmlProvider(Website.SettingsFile("WebsiteInfo.xml")).ReadNode("descendant::LanguageList", "Value", "Text");
		}

		/// <summary>
		/// 选择要编辑的语言
		/// </summary>
		public static void SetSiteLanguage(string languageId)
		{
			HttpContext.Current.Session[SiteLanguageKey] = languageId;
		}
	}
}

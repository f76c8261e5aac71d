/*
 * Resolves the front site's current language and reads per-language settings from XML files under
 * App_Data. GetLanguage takes the language from the query string, then the session, then the first
 * LanguageList entry. Every other lookup here, as well as CartObj and Function.ClassUrl, keys on
 * that language. The value readers share ReadValue and Value, which turn a missing node or column
 * into an empty string.
 */
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using PelleTro.ERP.Data;

namespace PelleTro.ERP.WebsiteData
{
	/// <summary>
	/// 前台站点：当前语言、界面文化、站点设置(App_Data 下的 XML 文件)
	/// </summary>
	public static class Website
	{
		/// <summary>
		/// 会员组登录验证码(MD5)的 Session 键
		/// </summary>
		public const string CodeString = "GroupLoginCode";

		private const string LanguageKey = "Language";

		/// <summary>
		/// App_Data 下设置文件的物理路径
		/// </summary>
		internal static string SettingsFile(string fileName)
		{
			// HttpRuntime.AppDomainAppPath is the application's physical root, so this works
			// without a current request.
			return Path.Combine(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data"), fileName);
		}

		/// <summary>
		/// LanguageList 中的第一种语言
		/// </summary>
		internal static string DefaultLanguage()
		{
			return (string)new XmlProvider(SettingsFile("WebsiteInfo.xml")).ReadNode("descendant::LanguageList")["Value"];
		}

		/// <summary>
		/// 当前前台语言编号：查询参数 Language(记入 Session)，否则 Session 中记住的语言，否则第一种语言
		/// </summary>
		public static string GetLanguage()
		{
			HttpContext context = HttpContext.Current;
			HttpSessionState session = context == null ? null : context.Session;
			string remembered = session == null ? null : (string)session[LanguageKey];
			string language = context == null ? null : context.Request.QueryString["Language"];
			// 只接受 LanguageList 中的数字编号；与记住的相同则不必再查
			if (language == null || (language != remembered && !(Regex.IsMatch(language, "^[0-9]+$") && SiteInfo.SiteLanguageList().ContainsKey(language))))
			{
				// Example: with "2" remembered, a query of "abc" or an unlisted "99" keeps "2";
				// with nothing remembered, the first listed language is used.
				language = remembered ?? DefaultLanguage();
			}
			if (session != null && language != remembered)
			{
				// The session is written only when the language changes, so a valid query language
				// carries over to later requests that omit the parameter.
				session[LanguageKey] = language;
			}
			return language;
		}

		/// <summary>
		/// 当前语言的界面文化(WebsiteInfo.xml 中 LanguageList 的 Culture)
		/// </summary>
		public static string GetUICulture()
		{
			DataRow row = new XmlProvider(SettingsFile("WebsiteInfo.xml")).ReadNode(string.Format("descendant::LanguageList[Value='{0}']", GetLanguage()));
			// When no node matches, Value gives an empty culture.
			return Value(row, "Culture");
		}

		/// <summary>
		/// 是否使用 URL 重写(有后缀名即重写)
		/// </summary>
		public static bool IsURLRewriter()
		{
			return GetPostfixName() != "";
		}

		/// <summary>
		/// URL 重写的后缀名，没有则返回空
		/// </summary>
		public static string GetPostfixName()
		{
			return Function.GetPostfixName();
		}

		/// <summary>
		/// 站点信息(WebsiteInfo.xml 当前语言的 Info)中的一项
		/// </summary>
		public static string GetHtmlValue(string name)
		{
			// This XPath compares Language as a number, unlike the quoted comparisons in the two
			// readers below.
			return ReadValue("WebsiteInfo.xml", string.Format("descendant::Info[Language={0}]", GetLanguage()), name);
		}

		/// <summary>
		/// 频道设置(ChannelSet.xml 当前语言的 ChannelSet)中的一项
		/// </summary>
		public static string GetMenuConfigHtmlValue(string name)
		{
			return ReadValue("ChannelSet.xml", string.Format("descendant::ChannelSet[Language='{0}']", GetLanguage()), name);
		}

		/// <summary>
		/// 会员注册协议(Register.xml 当前语言的 Regist)中的一项
		/// </summary>
		public static string GetMemberAgreementHtmlValue(string name)
		{
			return ReadValue("Register.xml", string.Format("descendant::Regist[Language='{0}']", GetLanguage()), name);
		}

		private static string ReadValue(string fileName, string xPath, string name)
		{
			return Value(new XmlProvider(SettingsFile(fileName)).ReadNode(xPath), name);
		}

		private static string Value(DataRow row, string name)
		{
			// A null row or a missing column gives "", so a missing setting never comes back as
			// null.
			if (row == null || !row.Table.Columns.Contains(name))
			{
				return "";
			}
			return (string)row[name];
		}
	}
}

/*
 * Tracks front-site member login in session state. Login checks the name and the MD5 password
 * against the member table and stores MemberId, MemberName and GroupId, while Validate looks only
 * at MemberId. LogIn is separate from Login: it writes the PelleTroGroupLogin cookie for a member
 * group and records its expiry and an ID in session. Out removes these session keys and several
 * more, and expires that cookie.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using PelleTro.ERP.Data;

namespace PelleTro.ERP.WebsiteData
{
	/// <summary>
	/// 前台会员登录
	/// </summary>
	public static class MemberLogin
	{
		private const string GroupCookieName = "PelleTroGroupLogin";

		/// <summary>
		/// 是否有会员登录
		/// </summary>
		public static bool Validate()
		{
			return HttpContext.Current.Session["MemberId"] != null;
		}

		/// <summary>
		/// 退出登录(不转向)
		/// </summary>
		public static void Out()
		{
			HttpContext context = HttpContext.Current;
			foreach (string key in new string[] { "MemberId", "MemberName", "GroupId", "GroupName", "MemberLogin", "LogState", "LogID", "LogPassState" })
			{
				context.Session.Remove(key);
			}
			HttpCookie cookie = new HttpCookie(GroupCookieName);
			cookie.Expires = DateTime.Now.AddDays(-1);
			context.Response.Cookies.Add(cookie);
		}

		/// <summary>
		/// 验证会员名和密码，成功时保存会员编号、会员名和会员组
		/// </summary>
		public static bool Login(string memberName, string password)
		{
			IDb db = new DbFactory().DriverDb();
			db.Open();
			IDataParameter[] parameters = { new SqlParameter("@MemberName", memberName), new SqlParameter("@Password", Function.MD5(password)) };
			DataRow row = db.TopRow("MemberId,MemberName,MemberGroup", "member", "MemberName=@MemberName AND Password=@Password", parameters, "");
			// The connection is closed before the result is checked, so it is closed on both
			// paths.
			db.Close();
			if (row == null)
			{
				return false;
			}
			HttpSessionState session = HttpContext.Current.Session;
			session["MemberId"] = (string)row["MemberId"];
			session["MemberName"] = (string)row["MemberName"];
			session["GroupId"] = (string)row["MemberGroup"];
			return true;
		}

		/// <summary>
		/// 会员组登录时"记住我"：保存 hours 小时的登录 Cookie
		/// </summary>
		public static void LogIn(string groupId, string groupName, int hours)
		{
			HttpContext context = HttpContext.Current;
			HttpCookie cookie = new HttpCookie(GroupCookieName);
			cookie["GroupId"] = groupId;
			// The group name is URL-encoded so that Chinese text, ";" or "=" survive in the cookie
			// value; anything reading it back must decode it.
			cookie["GroupName"] = HttpUtility.UrlEncode(groupName);
			// With hours of 24 the cookie lasts a day. With 0 it expires immediately, and a
			// negative value makes the browser delete it.
			cookie.Expires = DateTime.Now.AddHours(hours);
			context.Response.Cookies.Add(cookie);
			// The session keeps the expiry as a DateTime, not as a string.
			context.Session["LogState"] = cookie.Expires;
			context.Session["LogID"] = groupName + "_memberlogin";
		}
	}
}

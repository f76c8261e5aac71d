/*
 * Logs admin managers in and out against the manager table, through the IDb that DbFactory
 * supplies. Login matches the name and the MD5 password using parameters. It then records the new
 * login count, time and IP, keeping the previous time and IP as the LastLogin values, and writes a
 * log row. Only after that does it fill the session and set a cookie. Validate checks only the
 * session's ManagerName, and Out clears the same session keys, expires the cookie and redirects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using PelleTro.ERP.Data;

namespace PelleTro.ERP.WebsiteData
{
	/// <summary>
	/// 后台管理员登录
	/// </summary>
	public static class ManagerLogin
	{
		private const string CookieName = "PelleTroWebSite";

		/// <summary>
		/// 验证用户名和密码；成功时记下登录次数、时间、IP，写日志并保存登录状态
		/// </summary>
		public static bool Login(string managerName, string password)
		{
			HttpContext context = HttpContext.Current;
			IDb db = new DbFactory().DriverDb();
			db.Open();
			// The password is compared in Function.MD5's uppercase hex form, so the stored column
			// must hold the same form.
			IDataParameter[] parameters = { new SqlParameter("@ManagerName", managerName), new SqlParameter("@Password", Function.MD5(password)) };
			DataRow row = db.TopRow("ManagerId,ManagerName,PenName,Password,LoginTime,LoginIP,LoginCount", "manager", "ManagerName=@ManagerName AND Password=@Password", parameters, "");
			if (row == null)
			{
				// The connection is closed on the failed-login path as well, before returning.
				db.Close();
				return false;
			}
			string now = DateTime.Now.ToString();
			string ip = Function.GetIP();
			// Each row lists a column name, a value, a type name and a length, in that order; a
			// stored LoginCount of 4 is written back as 5.
			string[,] login = {
				{ "LoginCount", (Convert.ToInt32(row["LoginCount"]) + 1).ToString(), "int", "0" },
				{ "LastLoginTime", (string)row["LoginTime"], "DateTime", "0" },
				{ "LastLoginIP", (string)row["LoginIP"], "NVarChar", "32" },
				{ "LoginTime", now, "DateTime", "0" },
				{ "LoginIP", ip, "NVarChar", "32" } };
			db.Update("manager", login, "ManagerId=" + (string)row["ManagerId"]);
			string[,] log = {
				{ "ManagerName", (string)row["ManagerName"], "NVarChar", "32" },
				{ "Url", context.Request.Path, "NVarChar", "255" },
				{ "Info", "管理员登录", "NVarChar", "255" },
				{ "AddTime", now, "DateTime", "0" },
				{ "AddIp", ip, "NVarChar", "32" } };
			db.Insert("log", log);
			db.Close();

			// The session is filled only after the database work, so an exception from the update
			// or the insert leaves the manager logged out.
			context.Session["ManagerName"] = (string)row["ManagerName"];
			context.Session["penName"] = (string)row["PenName"];
			context.Session["password"] = (string)row["Password"];
			context.Session["managerLogin"] = true;
			HttpCookie cookie = new HttpCookie(CookieName);
			cookie["managerName"] = (string)row["ManagerName"];
			context.Response.Cookies.Add(cookie);
			return true;
		}

		/// <summary>
		/// 是否有管理员登录
		/// </summary>
		public static bool Validate()
		{
			return HttpContext.Current.Session["ManagerName"] != null;
		}

		/// <summary>
		/// 退出登录并转到后台登录页(结束当前请求)
		/// </summary>
		public static void Out()
		{
			HttpContext context = HttpContext.Current;
			context.Session.Remove("ManagerName");
			context.Session.Remove("penName");
			context.Session.Remove("password");
			context.Session.Remove("managerLogin");
			HttpCookie cookie = new HttpCookie(CookieName);
			// A cookie with the same name and an expiry in the past makes the browser delete the
			// stored cookie.
			cookie.Expires = DateTime.Now.AddDays(-1);
			context.Response.Cookies.Add(cookie);
			// Redirect with true ends the response by throwing ThreadAbortException, so no code
			// after a call to Out runs.
			context.Response.Redirect("~/admin/Login.aspx", true);
		}
	}
}

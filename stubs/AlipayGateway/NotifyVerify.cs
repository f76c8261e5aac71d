// Stand-in for Alipay's gateway (https://www.alipay.com/cooperate/gateway.do), a billing service
// that is not rebuilt here. It answers only the notification check (service=notify_verify) that
// PayOnline/Alipay_Return1.aspx.cs makes at the address in the AlipayGateway setting: "true" when
// the partner and notify_id are a line "partner notify_id" of App_Data/AlipayNotify.txt (written
// only by whoever owns the site's files, e.g. a test), else "false" (a notification Alipay did not send).
namespace AlipayGateway
{
	using System;
	using System.IO;
	using System.Web;

	public class NotifyVerify : IHttpHandler
	{
		public bool IsReusable
		{
			get { return true; }
		}

		public void ProcessRequest(HttpContext context)
		{
			HttpRequest request = context.Request;
			string file = context.Server.MapPath("~/App_Data/AlipayNotify.txt");
			bool sent = request.QueryString["service"] == "notify_verify" && File.Exists(file)
				&& Array.IndexOf(File.ReadAllLines(file), request.QueryString["partner"] + " " + request.QueryString["notify_id"]) >= 0;
			context.Response.ContentType = "text/plain";
			context.Response.Write(sent ? "true" : "false");
		}
	}
}

// Stand-in for the CommonAliPay library (Alipay's trade helper), which can't be had. It signs a
// standard trade the way Alipay's notifications are checked (PayOnline/Alipay_Return1.aspx.cs):
// the non-empty parameters sorted by name, joined as name=value&..., the merchant key appended,
// lower-case hex MD5 of the UTF-8 bytes; then it sends the browser to the gateway.
namespace CommonAliPay
{
	using System.Collections.Generic;
	using System.Security.Cryptography;
	using System.Text;
	using System.Web;
	using System.Web.UI;

	public class AliPay
	{
		public void CreateStandardTrade(string gatewayUrl, StandardGoods goods, Page page)
		{
			StringBuilder signed = new StringBuilder();
			StringBuilder query = new StringBuilder();
			foreach (KeyValuePair<string, string> parameter in goods.Parameters)
			{
				if (!string.IsNullOrEmpty(parameter.Value))
				{
					signed.Append(signed.Length == 0 ? "" : "&").Append(parameter.Key).Append('=').Append(parameter.Value);
					query.Append(parameter.Key).Append('=').Append(HttpUtility.UrlEncode(parameter.Value)).Append('&');
				}
			}
			string sign = Md5(signed.Append(goods.Key).ToString());
			page.Response.Redirect(gatewayUrl + "?" + query + "sign=" + sign + "&sign_type=" + HttpUtility.UrlEncode(goods.SignType));
		}

		private static string Md5(string text)
		{
			using (MD5 md5 = MD5.Create())
			{
				StringBuilder hex = new StringBuilder(32);
				foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
				{
					hex.Append(b.ToString("x2"));
				}
				return hex.ToString();
			}
		}
	}
}

// Stand-in for the Tenpay (财付通) MD5 interface class, which can't be had. It builds the signed
// pay-gate and order-query URLs and checks the signed pay and query results Tenpay sends back. A signature
// is MD5Hash.GetMD5 of "name=value&...&key=" + Key over the signed parameters in Tenpay's order.
// No request is made to Tenpay from the server; the browser is sent to the URLs built here.
namespace PelleTro.ERP.WebsiteData
{
	using System;
	using System.Collections.Specialized;
	using System.Globalization;
	using System.Text;
	using System.Web;
	using System.Web.Configuration;
	using CBMD5;

	public class Md5tenPay
	{
		public const string PayGateUrl = "https://www.tenpay.com/cgi-bin/v1.0/pay_gate.cgi";
		public const string QueryGateUrl = "https://www.tenpay.com/cgi-bin/cfbi_query_order_v3.cgi";
		private string _date = DateTime.Now.ToString("yyyyMMdd");

		public string Desc { get; set; }

		/// <summary>The order date as yyyyMMdd; a date-time text is turned into that form.</summary>
		public string Date
		{
			get { return _date; }
			set
			{
				DateTime date;
				_date = DateTime.TryParse(value, out date) ? date.ToString("yyyyMMdd") : value;
			}
		}

		public string Bargainor_Id { get; set; }

		public long Sp_billno { get; set; }

		public long Total_fee { get; set; }

		public string Key { get; set; }

		public string Transaction_id { get; private set; }

		public string Attach { get; private set; }

		public int PayResult { get; private set; }

		public string PayErrMsg { get; private set; }

		public string PayResultStr
		{
			get
			{
				switch (PayResult)
				{
					case 0:
						return "支付成功";
					case 3:
						return "支付失败：";
					default:
						return "交易未完成（" + PayResult + "）";
				}
			}
		}

		public bool GetPayUrl(out string url)
		{
			if (string.IsNullOrEmpty(Bargainor_Id) || string.IsNullOrEmpty(Key))
			{
				url = "商户号或商户密钥为空";
				return false;
			}
			// Tenpay's transaction id: merchant id, date and a ten-digit serial (the bill number).
			Transaction_id = Bargainor_Id + Date + (Sp_billno % 10000000000L).ToString("D10");
			url = SignedUrl(PayGateUrl, new string[,] {
				{ "cmdno", "1" }, { "date", Date }, { "bargainor_id", Bargainor_Id },
				{ "transaction_id", Transaction_id }, { "sp_billno", Sp_billno.ToString(CultureInfo.InvariantCulture) },
				{ "total_fee", Total_fee.ToString(CultureInfo.InvariantCulture) }, { "fee_type", "1" },
				{ "return_url", Domain() + "PayOnline/TenReturn.aspx" }, { "attach", Attach } })
				+ "&bank_type=0&purchaser_id=&desc=" + HttpUtility.UrlEncode(Desc ?? "");
			return true;
		}

		public void InitQueryParam(string date, string transactionId, long billNo, string attach)
		{
			Date = date;
			Transaction_id = transactionId;
			Sp_billno = billNo;
			Attach = attach;
		}

		public bool GetQueryUrl(out string url)
		{
			// The merchant id is the first ten digits of a Tenpay transaction id.
			string bargainorId = Bargainor_Id;
			if (string.IsNullOrEmpty(bargainorId) && Transaction_id != null && Transaction_id.Length >= 10)
			{
				bargainorId = Transaction_id.Substring(0, 10);
			}
			if (string.IsNullOrEmpty(bargainorId) || string.IsNullOrEmpty(Key))
			{
				url = "商户号或商户密钥为空";
				return false;
			}
			url = SignedUrl(QueryGateUrl, new string[,] {
				{ "cmdno", "2" }, { "date", Date }, { "bargainor_id", bargainorId },
				{ "transaction_id", Transaction_id }, { "sp_billno", Sp_billno.ToString(CultureInfo.InvariantCulture) },
				{ "attach", Attach }, { "return_url", Domain() + "PayOnline/QueryReturn.aspx" } });
			return true;
		}

		/// <summary>Reads and checks the signed pay result Tenpay sends back to return_url (signed as a query result is).</summary>
		public bool GetPayValueFromUrl(NameValueCollection query, out string errorMessage)
		{
			return GetQueryValueFromUrl(query, out errorMessage);
		}

		/// <summary>Reads and checks the signed order-query result that Tenpay sends back.</summary>
		public bool GetQueryValueFromUrl(NameValueCollection query, out string errorMessage)
		{
			int payResult;
			long billNo;
			long totalFee;
			if (!int.TryParse(query["pay_result"], out payResult) || !long.TryParse(query["sp_billno"], out billNo)
				|| !long.TryParse(query["total_fee"], out totalFee) || string.IsNullOrEmpty(query["sign"]))
			{
				errorMessage = "返回参数不完整";
				return false;
			}
			if (string.IsNullOrEmpty(Key))
			{
				errorMessage = "商户密钥为空，无法验证签名";
				return false;
			}
			string signed = "cmdno=" + query["cmdno"] + "&pay_result=" + query["pay_result"] + "&date=" + query["date"]
				+ "&transaction_id=" + query["transaction_id"] + "&sp_billno=" + query["sp_billno"]
				+ "&total_fee=" + query["total_fee"] + "&fee_type=" + query["fee_type"] + "&attach=" + query["attach"]
				+ "&key=" + Key;
			if (!string.Equals(MD5Hash.GetMD5(signed), query["sign"], StringComparison.OrdinalIgnoreCase))
			{
				errorMessage = "签名验证失败";
				return false;
			}
			Date = query["date"];
			Transaction_id = query["transaction_id"];
			Sp_billno = billNo;
			Total_fee = totalFee;
			Attach = query["attach"];
			PayResult = payResult;
			PayErrMsg = query["pay_info"];
			errorMessage = "";
			return true;
		}

		private static string Domain()
		{
			return WebConfigurationManager.AppSettings["domain"].Trim();
		}

		/// <summary>The gateway URL with the parameters and the signature of "name=value&...&key=Key".</summary>
		private string SignedUrl(string gatewayUrl, string[,] parameters)
		{
			StringBuilder signed = new StringBuilder();
			StringBuilder url = new StringBuilder(gatewayUrl + "?");
			for (int i = 0; i < parameters.GetLength(0); i++)
			{
				signed.Append(parameters[i, 0]).Append('=').Append(parameters[i, 1]).Append('&');
				url.Append(parameters[i, 0]).Append('=').Append(HttpUtility.UrlEncode(parameters[i, 1] ?? "")).Append('&');
			}
			return url.Append("sign=").Append(MD5Hash.GetMD5(signed.Append("key=").Append(Key).ToString())).ToString();
		}
	}
}

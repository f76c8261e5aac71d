// Part of the stand-in for the CommonAliPay library (Alipay's trade helper), which can't be had:
// the goods of a standard trade, turned into Alipay's request parameters.
namespace CommonAliPay
{
	using System.Collections.Generic;
	using System.Globalization;

	public class StandardGoods
	{
		private readonly SortedDictionary<string, string> _parameters = new SortedDictionary<string, string>(System.StringComparer.Ordinal);

		public StandardGoods(string service, string partner, string key, string signType, string subject, string outTradeNo,
			decimal price, int quantity, string sellerEmail, string buyerEmail, string logisticsType, decimal logisticsFee,
			string logisticsPayment, string paymentType)
		{
			Key = key;
			SignType = signType;
			_parameters["service"] = service;
			_parameters["partner"] = partner;
			_parameters["subject"] = subject;
			_parameters["out_trade_no"] = outTradeNo;
			_parameters["price"] = price.ToString("0.00", CultureInfo.InvariantCulture);
			_parameters["quantity"] = quantity.ToString(CultureInfo.InvariantCulture);
			_parameters["seller_email"] = sellerEmail;
			_parameters["buyer_email"] = buyerEmail;
			_parameters["logistics_type"] = logisticsType;
			_parameters["logistics_fee"] = logisticsFee.ToString("0.00", CultureInfo.InvariantCulture);
			_parameters["logistics_payment"] = logisticsPayment;
			_parameters["payment_type"] = paymentType;
			_parameters["_input_charset"] = "utf-8";
		}

		public string Notify_Url
		{
			get { return Parameter("notify_url"); }
			set { _parameters["notify_url"] = value; }
		}

		public string Body
		{
			get { return Parameter("body"); }
			set { _parameters["body"] = value; }
		}

		internal string Key { get; private set; }

		internal string SignType { get; private set; }

		/// <summary>The request parameters in ordinal order of their names.</summary>
		internal IDictionary<string, string> Parameters
		{
			get { return _parameters; }
		}

		private string Parameter(string name)
		{
			string value;
			return _parameters.TryGetValue(name, out value) ? value : null;
		}
	}
}

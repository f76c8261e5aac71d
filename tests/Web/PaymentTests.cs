/*
 * Checks the online-payment pages for five gateways. The gateway is chosen by the number stored in
 * the payment row's PInterface, and the asserted URLs pair 1 to 5 with ChinaBank, Alipay, Tenpay,
 * 99bill and PayPal. Order writes a delivery row, a payment method holding the merchant key, and
 * an order. LinkInterface.aspx is fetched without following redirects, so the gateway URL and
 * query can be read from Location and re-signed here. The return and notify pages are then called
 * with wrong and right signatures. PurchaserState, read by State, must stay 0 until a correctly
 * signed call sets it to 1. Tenpay's bill numbers are mapped back to real order numbers through
 * the RewirteOrederNum table.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 47 to 53: the way to each payment gateway and the gateways' signed returns.
    /// Each order's payment method carries the merchant key the test signs with.</summary>
    [Collection("Site")]
    public class PaymentTests
    {
        private readonly Site site;

        public PaymentTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void ThePayPageSendsTheBuyerToTheGatewayWithTheSignedOrder()
        {
            string returns = site.Url + "PayOnline/";
            // The gateway number is appended to a fixed prefix to make each order number distinct;
            // gateway 3 gives "10470000000000003". The gateway URL is stored under the extra key
            // "gateway", which AlipaySign has to skip.
            Func<int, NameValueCollection> pay = gateway =>
            {
                int id = Order(gateway, "1047000000000000" + gateway, "key47");
                // Redirects are not followed, so the response's Location header still holds the
                // gateway URL.
                Browser buyer = new Browser(site) { FollowRedirects = false };
                Uri location = new Uri(buyer.Get("PayOnline/LinkInterface.aspx?Id=" + id).Location);
                NameValueCollection query = HttpUtility.ParseQueryString(location.Query);
                query["gateway"] = location.GetLeftPart(UriPartial.Path);
                return query;
            };

            var chinaBank = pay(1);
            // The default order total of 110.00 is sent as the amount.
            Assert.Equal(new[] { "https://pay3.chinabank.com.cn/PayGate", "merchant", returns + "WangYinReceive.aspx", "110.00", "10470000000000001" },
                new[] { chinaBank["gateway"], chinaBank["v_mid"], chinaBank["v_url"], chinaBank["v_amount"], chinaBank["v_oid"] });
            // ChinaBank's MD5 runs over amount, CNY, order number, merchant, return URL and key,
            // joined with no separators.
            Assert.Equal(CartOrderTests.Md5("110.00CNY10470000000000001merchant" + returns + "WangYinReceive.aspxkey47"), chinaBank["v_md5info"]);

            var alipay = pay(2);
            // Alipay gets the goods price of 100.00 and the delivery fee of 10.00 as separate
            // values.
            Assert.Equal(new[] { "https://www.alipay.com/cooperate/gateway.do", "partner47", "10470000000000002", "100.00", "10.00", returns + "Alipay_Return.aspx" },
                new[] { alipay["gateway"], alipay["partner"], alipay["out_trade_no"], alipay["price"], alipay["logistics_fee"], alipay["notify_url"] });
            Assert.Equal(AlipaySign(alipay, "key47"), alipay["sign"]);

            var tenpay = pay(3);
            string billNo = tenpay["sp_billno"];
            // Tenpay's sp_billno differs from the order number. The page must have stored the
            // mapping row that the return page later uses to find the order.
            Assert.Equal("10470000000000003", site.Scalar("SELECT RealOredrNum FROM RewirteOrederNum WHERE TenOrderNum = ?", billNo));
            // total_fee is in cents: 110.00 becomes 11000.
            Assert.Equal(new[] { "https://www.tenpay.com/cgi-bin/v1.0/pay_gate.cgi", "merchant", "11000", returns + "TenReturn.aspx" },
                new[] { tenpay["gateway"], tenpay["bargainor_id"], tenpay["total_fee"], tenpay["return_url"] });
            // The date and transaction_id are taken from the redirect itself because the page
            // generates them.
            Assert.Equal(CartOrderTests.Md5("cmdno=1&date=" + tenpay["date"] + "&bargainor_id=merchant&transaction_id=" + tenpay["transaction_id"] + "&sp_billno=" + billNo
                + "&total_fee=11000&fee_type=1&return_url=" + returns + "TenReturn.aspx&attach=&key=key47"), tenpay["sign"]);

            var bill99 = pay(4);
            Assert.Equal(new[] { "https://www.99bill.com/webapp/receiveMerchantInfoAction.do", "merchant", "10470000000000004", "110.00", returns + "QuickReturn.aspx" },
                new[] { bill99["gateway"], bill99["merchant_id"], bill99["orderid"], bill99["amount"], bill99["merchant_url"] });
            Assert.Equal(CartOrderTests.Md5("merchant_id=merchant&orderid=10470000000000004&amount=110.00&merchant_url=" + returns + "QuickReturn.aspx&merchant_key=key47"), bill99["mac"]);

            var payPal = pay(5);
            // For PayPal only the fields are compared. item_name carries the order number, which
            // the return page later uses.
            Assert.Equal(new[] { "https://www.paypal.com/cgi-bin/webscr", "merchant", "10470000000000005", "110.00", returns + "PayPalReturn.aspx" },
                new[] { payPal["gateway"], payPal["business"], payPal["item_name"], payPal["amount"], payPal["return"] });
        }

        [Fact]
        public void ThePayPageChargesTheCentsAndGivesEachTenpayOrderItsOwnBillNumber()
        {
            Browser buyer = new Browser(site) { FollowRedirects = false };
            Func<int, NameValueCollection> pay = id => HttpUtility.ParseQueryString(new Uri(buyer.Get("PayOnline/LinkInterface.aspx?Id=" + id).Location).Query);
            var first = pay(Order(3, "10540000000000001", "key54", "99.50"));
            // The pause of just over a second separates the two Tenpay requests, and they must
            // still receive different bill numbers.
            Thread.Sleep(1100);
            var second = pay(Order(3, "10540000000000002", "key54", "99.50"));
            // 99.50 becomes 9950 cents for Tenpay, while 99bill keeps "99.50".
            Assert.Equal("9950", first["total_fee"]);
            Assert.NotEqual(first["sp_billno"], second["sp_billno"]);
            Assert.Equal("99.50", pay(Order(4, "10540000000000003", "key54", "99.50"))["amount"]);
        }

        [Fact]
        public void AnAlipayNotificationPaysOnlyWhenSignedAndConfirmedByAlipay()
        {
            Order(2, "10480000000000001", "key48");
            var notice = new NameValueCollection { { "notify_id", "notice48" }, { "out_trade_no", "10480000000000001" }, { "total_fee", "110.00" }, { "trade_status", "TRADE_FINISHED" }, { "sign_type", "MD5" } };
            notice["sign"] = AlipaySign(notice, "key48");
            // The notification is posted as form fields with WebClient, outside any browser
            // session.
            Action notify = () => new WebClient().UploadValues(site.Url + "PayOnline/Alipay_Return.aspx", notice);

            notify();
            // Even with a correct signature, no payment is recorded until the notify id is
            // confirmed.
            Assert.Equal(0, State("10480000000000001"));

            // A line holding the partner and notify_id is appended to App_Data/AlipayNotify.txt as
            // the confirmation. After this, a wrong key and a trade_status other than
            // TRADE_FINISHED must still leave the order unpaid.
            File.AppendAllText(Path.Combine(site.Root, "App_Data", "AlipayNotify.txt"), "partner47 notice48\n");
            notice["sign"] = AlipaySign(notice, "wrong");
            notify();
            Assert.Equal(0, State("10480000000000001"));

            notice["trade_status"] = "WAIT_BUYER_PAY";
            notice["sign"] = AlipaySign(notice, "key48");
            notify();
            Assert.Equal(0, State("10480000000000001"));
            // trade_status is part of the signed values, so it is signed again after being
            // restored.
            notice["trade_status"] = "TRADE_FINISHED";

            notice["sign"] = AlipaySign(notice, "key48");
            notify();
            Assert.Equal(1, State("10480000000000001"));
        }

        [Fact]
        public void AChinaBankReturnPaysOnlyWhenSigned()
        {
            Order(1, "10490000000000001", "key49");
            string paid = "PayOnline/WangYinReceive.aspx?v_oid=10490000000000001&v_pstatus=20&v_amount=110.00&v_moneytype=CNY&v_md5info=";

            // ChinaBank's return MD5 covers the order number, status 20, amount, currency and key.
            new Browser(site).Get(paid + CartOrderTests.Md5("1049000000000000120110.00CNYwrong"));
            Assert.Equal(0, State("10490000000000001"));
            new Browser(site).Get(paid + CartOrderTests.Md5("1049000000000000120110.00CNYkey49"));
            Assert.Equal(1, State("10490000000000001"));
        }

        [Fact]
        public void A99billReturnPaysOnlyWhenSigned()
        {
            Order(4, "10500000000000001", "key50");
            // The amount is written "110" with no decimals here. The mac covers the listed fields
            // in this fixed order and ends with merchant_key.
            string paid = "PayOnline/QuickReturn.aspx?merchant_id=merchant&orderid=10500000000000001&amount=110&date=20260101&succeed=Y&merchant_param=&couponid=&couponvalue=&mac=";
            string signed = "merchant_id=merchant&orderid=10500000000000001&amount=110&date=20260101&succeed=Y&merchant_key=";

            new Browser(site).Get(paid + CartOrderTests.Md5(signed + "wrong"));
            Assert.Equal(0, State("10500000000000001"));
            new Browser(site).Get(paid + CartOrderTests.Md5(signed + "key50"));
            Assert.Equal(1, State("10500000000000001"));
        }

        [Fact]
        public void ATenpayReturnPaysTheMappedOrderOnlyWhenSigned()
        {
            Order(3, "10510000000000001", "key51");
            // The mapping row is inserted directly because no pay page visit created one in this
            // test.
            site.Execute("INSERT INTO RewirteOrederNum (TenOrderNum, RealOredrNum) VALUES ('5100051', '10510000000000001')");

            new Browser(site).Get(TenpayResult("TenReturn.aspx", 1, "5100051", "wrong"));
            Assert.Equal(0, State("10510000000000001"));
            new Browser(site).Get(TenpayResult("TenReturn.aspx", 1, "5100051", "key51"));
            Assert.Equal(1, State("10510000000000001"));
        }

        [Fact]
        public void APayPalReturnPaysTheOrder()
        {
            // The payment method gets an empty key, and the PayPal return is sent with only
            // item_name.
            Order(5, "10520000000000001", "");
            new Browser(site).Get("PayOnline/PayPalReturn.aspx?item_name=10520000000000001");
            Assert.Equal(1, State("10520000000000001"));
        }

        [Fact]
        public void ATenpayQueryIsSignedAndItsSignedResultShown()
        {
            Order(3, "10530000000000001", "key53");
            site.Execute("INSERT INTO RewirteOrederNum (TenOrderNum, RealOredrNum) VALUES ('5300053', '10530000000000001')");
            Browser buyer = new Browser(site) { FollowRedirects = false };

            Page form = buyer.Get("PayOnline/Query.aspx");
            // The bargainor_id expected in the signature is 1234567890, the first ten digits of
            // the transaction id typed in, and not the merchant user name.
            Uri query = new Uri(buyer.Post(form, "btQuery", "tbDate", "20260101", "tbTranID", "1234567890202601010005300053", "tbBillNo", "5300053", "tbMemo", "m53").Location);
            var sent = HttpUtility.ParseQueryString(query.Query);
            Assert.Equal("https://www.tenpay.com/cgi-bin/cfbi_query_order_v3.cgi", query.GetLeftPart(UriPartial.Path));
            Assert.Equal(CartOrderTests.Md5("cmdno=2&date=20260101&bargainor_id=1234567890&transaction_id=1234567890202601010005300053&sp_billno=5300053&attach=m53&return_url="
                + site.Url + "PayOnline/QueryReturn.aspx&key=key53"), sent["sign"]);

            Page result = buyer.Get(TenpayResult("QueryReturn.aspx", 2, "5300053", "key53"));
            Assert.Contains("<span id=\"labTransid\">1234567890202601010005300053</span>", result.Html);
            Assert.Contains("<span id=\"labBillno\">5300053</span>", result.Html);
            Assert.Contains("<span id=\"labTotalFee\">11000</span>", result.Html);
            // The attach value m<53> from the result must be shown HTML-encoded.
            Assert.Contains("<span id=\"labAttach\">m&lt;53&gt;</span>", result.Html);
            Assert.Contains("<span id=\"labResult\">支付成功</span>", result.Html);
            // The same result signed with a wrong key must show the signature failure text.
            Assert.Contains("签名验证失败", buyer.Get(TenpayResult("QueryReturn.aspx", 2, "5300053", "wrong")).Html);
        }

        /// <summary>An order of 100 plus 10 delivery (or the given total), paid through a payment method of the given gateway with the given key.</summary>
        private int Order(int gateway, string orderNum, string key, string total = "110.00")
        {
            // The delivery charge of 10 is what lifts the goods price of 100 to the default total
            // of 110.00.
            int delivery = site.Execute("INSERT INTO Delivery (DeliveryName, DeliveryMoney, SiteLanguage, DInterface, Manner) VALUES ('快递', 10, 1, 'EXPRESS', 'BUYER_PAY')");
            // All payment rows share the partner id "partner47". The key argument becomes IKey,
            // which every gateway signature in these tests uses.
            int payment = site.Execute("INSERT INTO Payment (PaymentName, SiteLanguage, UserName, IKey, PartnerId, Email, PInterface) VALUES ('在线支付', 1, 'merchant', ?, 'partner47', 'shop@example.com', ?)", key, gateway);
            return site.Execute("INSERT INTO orderTable (OrderNum, MemberId, ConsigneeName, TotalPrices, DeliveryId, PaymentId, SiteLanguage) VALUES (?, 0, '王五', ?, ?, ?, 1)", orderNum, total, delivery, payment);
        }

        private int State(string orderNum)
        {
            // The tests read 0 as unpaid and 1 as paid.
            return Convert.ToInt32(site.Scalar("SELECT PurchaserState FROM orderTable WHERE OrderNum = ?", orderNum));
        }

        /// <summary>Alipay's signature: the non-empty parameters but sign and sign_type, sorted and joined, the key appended, lower-case MD5.</summary>
        private static string AlipaySign(NameValueCollection parameters, string key)
        {
            // Empty values are dropped and the keys are sorted ordinally. "gateway" is excluded as
            // well because pay adds it to the parsed query.
            var signed = parameters.AllKeys.Where(k => k != "sign" && k != "sign_type" && k != "gateway" && parameters[k] != "").OrderBy(k => k, StringComparer.Ordinal);
            return CartOrderTests.Md5(string.Join("&", signed.Select(k => k + "=" + parameters[k])) + key).ToLowerInvariant();
        }

        /// <summary>A successful Tenpay result for a bill (cmdno 1: payment, 2: query) signed with the key.</summary>
        private static string TenpayResult(string page, int cmdno, string billNo, string key)
        {
            // total_fee is fixed at 11000 cents. attach holds raw < and >, which are
            // percent-encoded in the URL.
            string values = "cmdno=" + cmdno + "&pay_result=0&date=20260101&transaction_id=1234567890202601010005300053&sp_billno=" + billNo + "&total_fee=11000&fee_type=1&attach=m<53>";
            // The signature covers the values before encoding, so the page has to verify against
            // the decoded query.
            return "PayOnline/" + page + "?" + values.Replace("<", "%3C").Replace(">", "%3E") + "&sign=" + CartOrderTests.Md5(values + "&key=" + key);
        }
    }
}

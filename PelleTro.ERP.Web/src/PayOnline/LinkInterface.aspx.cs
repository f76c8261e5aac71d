/*
 * Sends the customer to an online payment gateway for the order named by the Id query value.
 * GoToInterface loads the orderList row and switches on its PInterface column to one of five
 * builder methods. Each builder reads the merchant id, key and amounts from that same row, then
 * signs or assembles a request and ends with a redirect; ZhiFuBao instead hands a trade to AliPay.
 * A PInterface value outside 1 to 5 matches no case, so nothing is sent. GetGoodTable supplies
 * product names and quantities, and GetRewriteOrderNum records a time-based substitute order
 * number used by CaiFuTong.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using cn.com.chinabank.CBSecurity;
using CommonAliPay;
using PelleTro.ERP.Data;
using System.Web.Configuration;
using System.Data.SqlClient;
using System.Data.Common;
using PelleTro.ERP.WebsiteData;
namespace PelleTro.ERP.Web.PayOnline
{
    public partial class LinkInterface : System.Web.UI.Page
    {
        /// <summary>
        /// The v_ fields hold the WangYin request parameters and are filled only by WangYin.
        /// </summary>
        protected string v_amount;
        protected string v_moneytype;
        protected string v_md5info;
        protected string v_mid;
        protected string v_url;
        protected string v_oid;


        protected void Page_Load(object sender, EventArgs e)
        {

            // The redirect happens only on the first request, not on postbacks.
            if (!IsPostBack)
            {
                GoToInterface();
            }
        }
        protected void GoToInterface()
        {
            // If Id is absent, Convert.ToInt32 of null yields 0.
            int orderId = Convert.ToInt32(Request.QueryString["Id"]);
            DataRow orderrow = GetOrder(orderId);
            // 1 WangYin, 2 ZhiFuBao, 3 CaiFuTong, 4 KuaiQian, 5 PayPal.
            switch (Convert.ToInt32(orderrow["PInterface"]))
            {
                case 1:
                    WangYin(orderrow);
                    break;
                case 2:
                    ZhiFuBao(orderrow);
                    break;
                case 3:
                    CaiFuTong(orderrow);
                    break;
                case 4:
                    KuaiQian(orderrow);
                    break;
                case 5:
                    PayPal(orderrow);
                    break;
            }
        }

        protected void WangYin(DataRow orderrow)
        {
            int Id = Convert.ToInt32(Request.QueryString["Id"]);
            v_mid = orderrow["UserName"].ToString();
            string domain = WebConfigurationManager.AppSettings["domain"].Trim();
            // The domain setting is joined directly to the path, so it must end with a slash.
            v_url = domain+"PayOnline/WangYinReceive.aspx";
            string key = orderrow["IKey"].ToString();
            v_oid = orderrow["OrderNum"].ToString();
            v_amount = orderrow["TotalPrices"].ToString();
            v_moneytype = "CNY";
            // The signed text joins amount, currency, order number, merchant id, return URL and
            // key with no separators. Any change to this order changes the digest.
            string text = v_amount + v_moneytype + v_oid + v_mid + v_url + key;
            v_md5info = MD5Util.getMD5(text);
            // Only the digest travels with the redirect; the key itself is never placed in the
            // URL.
            Response.Redirect("https://pay3.chinabank.com.cn/PayGate?v_mid=" + v_mid + "&v_url=" + v_url + "&v_amount=" + v_amount + "&v_moneytype=" + v_moneytype + "&v_md5info=" + v_md5info + "&v_oid=" + v_oid);    //链接到网银支付接口
        }

        protected void ZhiFuBao(DataRow orderrow)
        {
            AliPay aliPay = new AliPay();
            string key=orderrow["IKey"].ToString();
            string partner = orderrow["PartnerId"].ToString();
            string email = orderrow["Email"].ToString();
            string amount = orderrow["TotalPrices"].ToString();    
            // The subject joins every product name with a trailing space, for example "Pen Book ".
            DataTable goods=GetGoodTable(orderrow["OrderNum"].ToString());
            string subject=string.Empty;
            for(int i=0;i<goods.Rows.Count;i++)
            {
                subject +=goods.Rows[i]["ProductName"]+" ";
            }
            string deliveryName =orderrow["DeliveryName"].ToString();
            // ".00" is appended to the stored fee, so "10" becomes "10.00".
            string logisticsFee=orderrow["DeliveryMoney"].ToString()+".00";
            string transportType=orderrow["DInterface"].ToString();
            string paymentType=orderrow["Manner"].ToString();
            string payOrderNum = orderrow["OrderNum"].ToString();
            // The goods price is the total minus the fee, with quantity 1. For example, a total of
            // 110 and a fee of 10 give 100, so price plus fee equals the order total.
            StandardGoods sg = new StandardGoods("trade_create_by_buyer",partner,key, "MD5",subject, payOrderNum, Convert.ToDecimal(amount) - Convert.ToDecimal(logisticsFee), 1, email, email, transportType,Convert.ToDecimal(logisticsFee),paymentType,"1");
            string domain = WebConfigurationManager.AppSettings["domain"].Trim();
            // The notify address is built from the same domain setting as the other return pages.
            sg.Notify_Url = domain+"PayOnline/Alipay_Return.aspx";
            sg.Body = "实际购买情况以提交的订单为准";
            // The gateway address, the trade and this page are passed to AliPay, which carries out
            // the hand-off.
            aliPay.CreateStandardTrade("https://www.alipay.com/cooperate/gateway.do", sg, this);
        }
        
        protected void KuaiQian(DataRow orderrow)
        {
            int orderId = Convert.ToInt32(Request.QueryString["Id"]);
            string payOrderId = orderrow["OrderNum"].ToString();
            string merchant_id = orderrow["UserName"].ToString();
            string merchant_key = orderrow["IKey"].ToString();
            string amount = orderrow["TotalPrices"].ToString();
            decimal sum = Convert.ToDecimal(amount);
            string domain = WebConfigurationManager.AppSettings["domain"].Trim();
            string merchant_url = domain+"PayOnline/QuickReturn.aspx";
            // The MAC input lists the fields in a fixed order with merchant_key last. The key is
            // hashed but is not sent in the redirect.
            string text="merchant_id=" + merchant_id + "&orderid=" + payOrderId + "&amount=" + sum.ToString() + "&merchant_url=" + merchant_url + "&merchant_key=" + merchant_key;
            // With "MD5", this call returns the digest as an uppercase hexadecimal string.
            string mac = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(text, "MD5");
            // The amount comes from the same decimal sum used in the MAC text, so both show the
            // same formatting.
            Response.Redirect("https://www.99bill.com/webapp/receiveMerchantInfoAction.do?" + "merchant_id=" + merchant_id + "&orderid=" + payOrderId
                  + "&amount=" + sum + "&currency=1&merchant_url=" + merchant_url + "&issupportdes=2" + "&mac=" + mac);
        }

        protected void CaiFuTong(DataRow orderrow)
        {
            int orderId = Convert.ToInt32(Request.QueryString["Id"]);
            Md5tenPay tenpay = new Md5tenPay();
            DataTable goods=GetGoodTable(orderrow["OrderNum"].ToString());
            string desc=string.Empty;
            for(int i=0;i<goods.Rows.Count;i++)
            {
                desc +=goods.Rows[i]["ProductName"]+" ";
            }
            tenpay.Desc = desc;
            tenpay.Date = orderrow["AddTime"].ToString();
            tenpay.Bargainor_Id = orderrow["UserName"].ToString();   //商户号
            // GetRewriteOrderNum returns a twelve-digit yyMMddHHmmss string, which fits in a long.
            tenpay.Sp_billno = long.Parse(GetRewriteOrderNum(orderrow["OrderNum"].ToString()));   //订单号
            string amount = orderrow["TotalPrices"].ToString();
            // The amount is converted to hundredths, so 12.34 becomes 1234. The cast drops
            // anything below one hundredth.
            tenpay.Total_fee =(long)(Convert.ToDecimal(amount) * 100);   //Total_fee需要相应的币种来传送
            tenpay.Key = orderrow["IKey"].ToString();  //商家密钥
            string domain = WebConfigurationManager.AppSettings["domain"].Trim();
            string url="";
            // When GetPayUrl reports failure, url holds a message, which is shown in an alert.
            if (!tenpay.GetPayUrl(out url))
            {
                Response.Write("<script>alert('" + Server.HtmlEncode(url) + "')</script>");
            }
            Response.Redirect(url);
        }

        protected void PayPal(DataRow orderrow)
        {
            string business=orderrow["UserName"].ToString();
            string item_name=orderrow["OrderNum"].ToString();
            DataTable goods=GetGoodTable(orderrow["OrderNum"].ToString());
            string amount=orderrow["TotalPrices"].ToString();
            string subject=string.Empty;
            for(int i=0;i<goods.Rows.Count;i++)
            {
                subject +=goods.Rows[i]["ProductName"]+" ";
            }
            // The quantity sums Num over all goods rows, so rows with 2 and 3 give 5.
            int quantity=0;
            for(int i=0;i<goods.Rows.Count;i++)
            {
                quantity +=Convert.ToInt32(goods.Rows[i]["Num"]);
            }
            string domain = WebConfigurationManager.AppSettings["domain"].Trim();
            string return_url= domain+"PayOnline/PayPalReturn.aspx";
            string cancel_return=domain+"Index.aspx";
            string name=orderrow["ConsigneeName"].ToString();
            string address=orderrow["ConsigneeAddress"].ToString();
            // The currency is fixed to USD, and the order number is sent as the item name.
            Response.Redirect("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business="+business+"&currency_code=USD&item_name="+item_name
            +"&quantity="+quantity+"&amount="+amount+"&return="+return_url+"&cancel_return="+cancel_return+"&first_name="+name+"&address1="+address);
        }

        protected DataRow GetOrder(int orderId)
        {
            DbFactory df = new DbFactory();
            IDb myDb = df.DriverDb();
            myDb.Open();
            // orderId is an int, so the numeric condition holds only digits.
            DataRow orderrow=myDb.TopRow("*","orderList","OrderId="+orderId,"");
            myDb.Close();
            return orderrow;
        }
        protected DataTable GetGoodTable(string ordernum)
        {
            DbFactory df = new DbFactory();
            IDb myDb = df.DriverDb();
            myDb.Open();
            // Single quotes are doubled so the order number stays inside the string literal.
            DataTable goods=myDb.DataTable("*","goodsList","OrderNum='"+ordernum.Replace("'", "''")+"'","");
            myDb.Close();
            return goods;
        }
        /// <summary>
        /// Builds a yyMMddHHmmss number from the local clock and stores it next to the real order
        /// number, so the two can be matched later.
        /// </summary>
        protected string GetRewriteOrderNum(string realnum)
        {
            string year = DateTime.Now.Year.ToString();
            year = year.Substring(2, 2);
            string month = DateTime.Now.Month.ToString("00");
            string day = DateTime.Now.Day.ToString();
            string hour = DateTime.Now.Hour.ToString("00");
            string minute = DateTime.Now.Minute.ToString("00");
            string second = DateTime.Now.Second.ToString("00");
            // Day is formatted without a pattern, so a single digit is padded here; day 5 becomes
            // "05".
            if (day.Length < 2)
            {
                day = "0" + day;
            }
            string tenordernum = year + month + day + hour + minute + second;
            DbFactory df = new DbFactory();
            IDb myDb = df.DriverDb();
            myDb.Open();
            // Each inner row is column name, value, type and size.
            string[,] valueArr = new string[2,4]{ { "TenOrderNum", tenordernum, "NVChar", "32" },                    { "RealOredrNum", realnum, "NVChar", "32" } };
            myDb.Insert("RewirteOrederNum", valueArr);
            myDb.Close();
            return tenordernum;
        }
    }
}

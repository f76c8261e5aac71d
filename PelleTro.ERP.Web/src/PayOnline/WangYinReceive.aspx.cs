/*
 * Handles the payment result sent back by the WangYin gateway. Page_Load, wired up through OnInit
 * and InitializeComponent, reads v_oid and stops unless it is all digits. It then fetches that
 * order's key, rebuilds the signature text from order number, status, amount, currency and key,
 * and checks it against v_md5info. The order's PurchaserState in orderTable is set to 1 only when
 * the signature matches and the status is "20". The shown code writes nothing to the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.Common;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;


namespace PelleTro.ERP.Web.PayOnline
{
    public partial class WangYinReceive : System.Web.UI.Page
    {
        protected string v_oid;     //产生的定单号，只有在数据库中有对应记录的定单号，这里才能接受到。 
        protected string v_pstatus;  //20(支付成功)、30(支付失败)
        protected string v_pstring;  //  支付结果信息
        protected string v_pmode;     //支付类型 CMBCHINA-NET 招行    CCB-NET 龙卡    ICBC-NET 工行
        protected string v_md5info;  //签名  
        protected string v_amount;  //订单实际支付金额
        protected string v_moneytype; // 订单实际支付币种 CNY 人民币 USD 美元
        protected string status_msg;

        private void Page_Load(object sender, System.EventArgs e)
        {
            //设置自己的私钥
            v_oid = Request["v_oid"];
            // Restricting v_oid to digits matters because it is inserted unquoted into the
            // conditions in GetKey and in the update.
            if (v_oid == null || !Strings.RegexValid(v_oid, "^[0-9]+$"))
            {
                return;
            }
            string key = GetKey(v_oid);
            // 非交易成功，都返回20，可以在v_pstring中查看具体返回信息。
            v_pstatus = Request["v_pstatus"];
            v_pstring = Request["v_pstring"];
            v_pmode = Request["v_pmode"];
            v_md5info = Request["v_md5info"];
            v_amount = Request["v_amount"];
            v_moneytype = Request["v_moneytype"];

            // This concatenation order, with no separators, differs from the one LinkInterface
            // uses when it signs the request.
            string text = v_oid + v_pstatus + v_amount + v_moneytype + key;
            bool md5Validate = cn.com.chinabank.CBSecurity.MD5Util.verifyMD5(text, this.v_md5info);
            if (md5Validate)    //验证md5签名成功
            {
                // Any other status leaves the order unchanged.
                if (v_pstatus.Equals("20")) // 支付成功
                {
                    DbFactory df = new DbFactory();
                    IDb myDb = df.DriverDb();
                    myDb.Open();
                    // Each row is column name, value, type and size.
                    string[,] valueArr = new string[1,4] { { "PurchaserState", "1", "int", "0" } };
                    myDb.Update("orderTable", valueArr,string.Format("OrderNum ={0}", v_oid));
                    myDb.Close();
                }
            }
        }
        protected string GetKey(string ordernum)
        {
            DbFactory df = new DbFactory();
            IDb myDb = df.DriverDb();
            myDb.Open();
            DataRow dr = myDb.TopRow("*", "orderList", string.Format("OrderNum ={0}", ordernum), "");
            myDb.Close();
            // This assumes a matching orderList row exists for the order number.
            return dr["IKey"].ToString();
        }

        protected override void OnInit(EventArgs e)
        {
            // Page_Load is attached before base.OnInit runs.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}

/*
 * Handles the return from an online payment on the first, non-postback load. Md5tenPay checks the
 * query-string parameters using a key looked up for sp_billno. Only when the check passes and
 * PayResult is 0 does it continue. It then finds the real order number mapped to that bill number
 * in RewirteOrederNum and sets PurchaserState to 1 on that order in orderTable.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP;
using CBMD5;
using System.Data.OleDb;

namespace PelleTro.ERP.Web.PayOnline
{
    public class TenReturn : System.Web.UI.Page
    {
        private string localhost;
        public string LocalHost   //LocalHost 为webpage 的属性
        {
            get { return localhost; }
            set { localhost = value; }
        }

        private void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                Md5tenPay md5Tenpay = new Md5tenPay();//具体阅读相关变量
                // The key is chosen per bill number, so the verification depends on sp_billno
                // being present in the query string.
                md5Tenpay.Key = Query.GetKey(Request.QueryString["sp_billno"]);
                // A failed check or any nonzero PayResult ends the load before the database is
                // opened.
                if (!md5Tenpay.GetPayValueFromUrl(Request.QueryString, out string errmsg) || md5Tenpay.PayResult != 0)
                {
                    return;
                }


                //临时订单==>>正式订单
                DbFactory dbF = new DbFactory();
                IDb driverdb = dbF.DriverDb();
                driverdb.Open();

                //判断
                // 此处将查询条件具体化，可以只用TopRow对数据库进行查询，
                DataRow rewriteRow = driverdb.TopRow("*", "RewirteOrederNum", String.Format("TenOrderNum='{0}'", md5Tenpay.Sp_billno.ToString().Replace("'", "''")), "");

                // The real order number is put into the condition without quotes, so the match on
                // OrderNum is numeric.
                string realOrderNum = rewriteRow["RealOredrNum"].ToString();


                String[,] aUpdateString =
                {
                        {"PurchaserState", "1" ,"int","0"}

                };
               
              
                // Setting PurchaserState to 1 on every row matching OrderNum is the only change
                // made to the order.
                driverdb.Update("orderTable", aUpdateString, String.Format("OrderNum ={0}", realOrderNum));

                driverdb.Close();
            }
            else
            { }

        }
    }
}

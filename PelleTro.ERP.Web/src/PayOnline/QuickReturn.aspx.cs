/*
 * Handles the payment return call by rebuilding the signed string from the returned fields plus
 * the order's stored key and hashing it with MD5. Only when that hash equals the posted mac and
 * succeed is "Y" does it set the order's PurchaserState to 1. GetKey has to run before the hash,
 * because the key is part of the signed string.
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
using System.Security.Cryptography;

namespace PelleTro.ERP.Web.PayOnline
{
    public class QuickReturn : System.Web.UI.Page
    {
        private void Page_Load(object sender, System.EventArgs E)
        {
            // Every parameter read here must be present: a missing one makes Request[...] null,
            // and ToString then throws before any check runs.
            string merchant_id = Request["merchant_id"].ToString();//取背书数据
            string order_no = Request["orderid"].ToString();
            string key = GetKey(order_no);
            string amount = Request["amount"].ToString();
            string trad_date = Request["date"].ToString();
            string succeed = Request["succeed"].ToString();
            string mac = Request["mac"].ToString();
            string merchant_param = Request["merchant_param"].ToString();
            string couponid = Request["couponid"].ToString();
            string couponvalue = Request["couponvalue"].ToString();

            //以下对返回的数据作背书验证
            //**********************************************
            string Macstr = "merchant_id=" + merchant_id + "&orderid=" + order_no + "&amount=" + amount + "&date=" + trad_date + "&succeed=" + succeed + "&merchant_key=" + key;//背书数据
            // The helper returns upper-case hex and the comparison below is case-sensitive, so a
            // lower-case mac never matches.
            string TrueMac = FormsAuthentication.HashPasswordForStoringInConfigFile(Macstr, "MD5"); //校验证书
            //******************************************** 

            if (mac == TrueMac)//判断是否与返回的背书相同
            {

                if (succeed == "Y")//succeed=Y表示支付成功
                {
                    DbFactory dbFactory = new DbFactory();
                    IDb dbclient = dbFactory.DriverDb();
                    dbclient.Open();
                    string[,] cellValues = 
                    {
                        {"PurchaserState","1","int","0"}
                    };

                    // Sets PurchaserState to 1 on the orderTable row whose OrderNum matches, with
                    // single quotes doubled inside the literal.
                    dbclient.Update("orderTable", cellValues, string.Format("OrderNum ='{0}'", order_no.Replace("'", "''")));
                    dbclient.Close();
                }
            }
        }

        /// <summary>
        /// Reads IKey from the first orderList row with this order number. The signing key
        /// therefore comes from orderList, while the status update targets orderTable.
        /// </summary>
        protected string GetKey(string ordernum)
        {
            DbFactory dbFactory = new DbFactory();
            IDb dbclient = dbFactory.DriverDb();
            dbclient.Open();
            DataRow dr = dbclient.TopRow("*", "orderList", string.Format("OrderNum='{0}'", ordernum.Replace("'", "''")), "");
            dbclient.Close();
            return dr["IKey"].ToString();
        }


    }
}

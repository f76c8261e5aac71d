/*
 * Handles the payment gateway's posted notice for an order and sets the order's PurchaserState to
 * 1 when it checks out. Page_Load loads the order row by out_trade_no to get the merchant key and
 * partner id, then asks the gateway's notify_verify service whether notify_id is genuine. It then
 * rebuilds the signature from the posted fields: keys sorted by BubbleSort, sign, sign_type and
 * empty values dropped, pairs joined as key=value with &, the key appended, and the whole string
 * hashed by GetMD5. The update runs only when the hash matches the posted sign, the gateway
 * replied "true", the order number is all digits and the trade status is one of three accepted
 * values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Xsl;
using System.Collections.Specialized;
using System.Net;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;
using System.Data.SqlClient;
namespace PelleTro.ERP.Web.PayOnline
{
    public class Alipay_Return1 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        //****** MD5 加密算法 **********
        //默认输入编码为:UTF-8
        public static string GetMD5(string s, string _input_charset)
        {
            // Encodes s with the named charset, hashes it and returns 32 lowercase hex digits;
            // PadLeft keeps bytes below 0x10 at two digits, so 0x0a becomes "0a" rather than "a".
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(System.Text.Encoding.GetEncoding(_input_charset).GetBytes(s));
            StringBuilder sb = new StringBuilder(32);
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("x").PadLeft(2, '0'));
            }
            return sb.ToString();
        }

        //****** 冒泡排序 **********
        public static string[] BubbleSort(string[] r)
        {
            // Sorts in place by ordinal character order, so uppercase keys sort before lowercase
            // ones, and returns the same array. Each pass carries the smallest remaining item down
            // to index i, and a pass with no swap ends the sort early; e.g. {"b","a","c"} becomes
            // {"a","b","c"} after one pass and stops on the second.
            for (int i = 0; i < r.Length; i++)//从数组中第一个记录开始到结束
            {
                bool swapped = false;   //设定标记为未交换
                for (int j = r.Length - 2; j >= i; j--) //如果r[j+1]<r[j],置交换标记为true并交换r[j+1]和r[j]的值 
                {
                    if (string.CompareOrdinal(r[j + 1], r[j]) < 0)
                    {
                        string temp = r[j + 1];
                        r[j + 1] = r[j];
                        r[j] = temp;
                        swapped = true;
                    }
                }
                if (!swapped)//本轮未发生交换则跳出循环
                {
                    break;
                }
            }
            return r;
        }

        /// <summary>
        /// Issues a GET with a timeout in milliseconds and returns the body with its line breaks
        /// removed, since ReadLine drops them; any exception becomes an error-prefixed message
        /// instead of being thrown, so callers compare the returned text.
        /// </summary>
        public String Get_Http(String a_strUrl, int timeout)
        {
            string strResult;
            try
            {
                HttpWebRequest myReq = (HttpWebRequest)HttpWebRequest.Create(a_strUrl);
                myReq.Timeout = timeout;
                HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
                Stream myStream = HttpWResp.GetResponseStream();
                // Encoding.Default is the system code page, not UTF-8.
                StreamReader sr = new StreamReader(myStream, Encoding.Default);
                StringBuilder strBuilder = new StringBuilder();
                while (-1 != sr.Peek())
                {
                    strBuilder.Append(sr.ReadLine());
                }
                strResult = strBuilder.ToString();
                HttpWResp.Close();
            }
            catch (Exception exp)
            {
                strResult = "错误：" + exp.Message;
            }

            return strResult;
        }


        protected void Page_Load(object sender, EventArgs e)
        {

            // Gateway base URL comes from the AlipayGateway app setting.
            string url = System.Web.Configuration.WebConfigurationManager.AppSettings["AlipayGateway"] + "?";

            // The order row is read before any check, because the key and partner id both checks
            // need are stored with the order.
            DataRow dr = GetOrderRow();
            string key = dr["IKey"].ToString();
            string _input_charset = "utf-8";
            string partner = dr["PartnerId"].ToString();

            url = url + "service=notify_verify&" + "partner=" + partner + "&notify_id=" + Request.Form["notify_id"];

            #region 
            // 120000 ms gives a two-minute timeout; responseTxt must later equal exactly "true",
            // so an error message or any other reply fails verification.
            string responseTxt = Get_Http(url, 120000);


            int i;
            NameValueCollection coll;
            //接收所有参数
            //Request.Form:获取FORM表单方式提交数据.
            //Request.QueryString:获取地址栏参数.
            //如果是GET方式接收的数据，请使用Request.QueryString
            coll = Request.Form;

            //获取全部参数的字符串名称
            string[] requestarr = coll.AllKeys;

            //动态获取URL地址栏参数,并对获取的参数按照首字母过ASCII排序,不包括最后一个sign参数和sign_type参数
            requestarr = (BubbleSort(requestarr));
            // Builds the string to sign from every posted field in sorted key order.
            StringBuilder sbOld = new StringBuilder();
            ////遍历读出参数到数组里..
            for (i = 0; i < requestarr.Length; i++)
            {
                // Skips empty values and the two sign fields; the & is left off only after the
                // last key. E.g. posted a=1, b empty, c=3 gives "a=1&c=3", and the key is then
                // appended with no separator.
                if (coll[requestarr[i]] != "" && requestarr[i] != "sign" && requestarr[i] != "sign_type")
                {
                    //组合待加密参数
                    if (i == (requestarr.Length - 1))
                    {
                        sbOld.Append(requestarr[i] + "=" + coll[requestarr[i]]);
                    }
                    else
                    {
                        sbOld.Append(requestarr[i] + "=" + coll[requestarr[i]] + "&");
                    }

                }
            }

            //组合待加密参数的最后一位
            sbOld.Append(key);

            //获取加密后的参数
            string computedSign = GetMD5(sbOld.ToString(), _input_charset);
            
            //取得订单编号
            string out_trade_no = Request.Form["out_trade_no"];

            //Order Amount
            string total_fee = Request.Form["total_fee"];

            //获取支付宝发来的sign
            string alipaysign = Request.Form["sign"];

                        
            #endregion

            // All four conditions must hold; the digits-only check means only a numeric order
            // number reaches the update filter below.
            if (computedSign == alipaysign && responseTxt == "true" && Regex.IsMatch(out_trade_no ?? "", "^[0-9]+$") && Regex.IsMatch(Request.Form["trade_status"] ?? "", "^(WAIT_SELLER_SEND_GOODS|WAIT_BUYER_CONFIRM_GOODS|TRADE_FINISHED)$"))
            {

                DbFactory Fact = new DbFactory();
                IDb Db = Fact.DriverDb();
                Db.Open();
                // Each row is column name, value, type name and a size field.
                string[,] EditParameter ={  
                                {"PurchaserState","1","int","0"}
                            };
                // Sets 1 whenever the checks pass, so a repeated notice for the same order writes
                // 1 again.
                Db.Update("orderTable", EditParameter, "OrderNum =" + out_trade_no);
                Db.Close();
            }


        }

        /// <summary>
        /// Reads the first orderList row for the posted out_trade_no through a parameterized
        /// filter; Page_Load takes IKey and PartnerId from it.
        /// </summary>
        protected DataRow GetOrderRow()
        {
            String OrderNum = Request.Form["out_trade_no"];
            DbFactory Fact = new DbFactory();
            IDb Db = Fact.DriverDb();
            Db.Open();
            DataRow dr;
            SqlParameter[] parameters = {
                new SqlParameter("@OrderNum",OrderNum)
            };
            dr = Db.TopRow("*", "orderList", "OrderNum =@OrderNum",parameters, "");
            Db.Close();
            return dr;
        }

}
}

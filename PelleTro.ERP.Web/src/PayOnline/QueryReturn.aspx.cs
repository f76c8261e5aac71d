/*
 * Renders the result of a Tenpay payment query whose parameters arrive in the request URL. On the
 * first load, Page_Load builds an Md5tenPay object, sets its key from the sp_billno query value
 * and asks it to read the query string. On failure only the error label is filled; otherwise the
 * labels show the transaction id, bill number, fee, attach text and result.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.WebsiteData;  //调用程序集类



namespace PelleTro.ERP.Web.PayOnline
{
    //交易信息查询返回页面类
    /// <summary>
    /// Shows the payment query result passed back in the URL by Tenpay.
    /// </summary>
    public class QueryReturn : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected Label Label1;
        protected Label Label2;
        protected Label labTransid;
        protected Label Label3;
        protected Label labBillno;
        protected Label Label4;
        protected Label labTotalFee;
        protected Label Label7;
        protected Label labAttach;
        protected Label Label5;
        protected Label labResult;
        protected Label labErrmsg;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs only on the initial GET, so a postback leaves the labels as they were.
            if (!IsPostBack)
            {

                string strMsg = "";
                Md5tenPay objPay = new Md5tenPay();
                // The key is chosen per bill number, taken from the same query string that is
                // parsed next.
                objPay.Key = Query.GetKey(Request.QueryString["sp_billno"]);

                //得到从财付通 返回的参数信息 
                if (!objPay.GetQueryValueFromUrl(Request.QueryString, out strMsg))
                {
                    // Labels write their text unencoded, so the message is HTML-encoded here.
                    labErrmsg.Text = Server.HtmlEncode(strMsg);
                }
                else
                {
                    //显示查询结果
                    labTransid.Text = objPay.Transaction_id;
                    labAttach.Text = Server.HtmlEncode(objPay.Attach);
                    labBillno.Text = objPay.Sp_billno.ToString();
                    labTotalFee.Text = objPay.Total_fee.ToString();
                    labResult.Text = objPay.PayResultStr;
                    // A result code of 3 appends PayErrMsg directly to the result text, with no
                    // separator.
                    if (objPay.PayResult == 3)
                    {
                        labResult.Text += objPay.PayErrMsg;
                    }
                }

            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion

    }
}

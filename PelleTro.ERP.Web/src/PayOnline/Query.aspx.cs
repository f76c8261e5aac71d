/*
 * Builds a payment query from the form fields, then either redirects the browser to the resulting
 * URL or shows the returned text as an error. The date box is prefilled on first load. On click,
 * the typed values go to Md5tenPay.InitQueryParam and the key comes from GetKey. GetKey maps the
 * entered bill number through RewirteOrederNum to the real order number, then reads that order's
 * IKey from orderList.
 */
using System;
using System.Data;
using System.Data.OleDb;
using PelleTro;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;

namespace PelleTro.ERP.Web.PayOnline
{
    public partial class Query : System.Web.UI.Page
    {


        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                // The yyyyMMdd format gives eight digits with no separators.
                tbDate.Text = System.DateTime.Now.ToString("yyyyMMdd");
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit (EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit (e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btQuery.Click += new System.EventHandler (this.btQuery_Click);
            this.Load += new System.EventHandler (this.Page_Load);
        }
        #endregion

        private void btQuery_Click (object sender, System.EventArgs e)
        {
            Md5tenPay tenpay = new Md5tenPay();

            // long.Parse throws on an empty or non-numeric bill number, so nothing is queried in
            // that case.
            tenpay.InitQueryParam(tbDate.Text.Trim(), tbTranID.Text.Trim(), long.Parse(tbBillNo.Text.Trim()), tbMemo.Text.Trim()); 

            tenpay.Key = GetKey(tbBillNo.Text);

            string queryUrl="";
            // On failure the out string carries the text that is shown as the error message.
            if(!tenpay.GetQueryUrl(out queryUrl))
            {
                labErrmsg.Text=Server.HtmlEncode(queryUrl);
            }
            else
            {
                Response.Redirect(queryUrl);
            }
        }

        public static string GetKey(string billno)
        {
            DbFactory dBFactory = new DbFactory();
            IDb iDb = dBFactory.DriverDb();
            iDb.Open();

            // Single quotes are doubled so the bill number stays inside the SQL string literal,
            // and a null becomes an empty string.
            DataRow rewriteRow=iDb.TopRow("*","RewirteOrederNum",string.Format("TenOrderNum='{0}'",(billno ?? "").Replace("'", "''")),"");

            string trueOrderNum= rewriteRow["RealOredrNum"].ToString();

            DataRow dr= iDb.TopRow("*","orderList",string.Format("OrderNum='{0}'",trueOrderNum.Replace("'", "''")),"");
           
            iDb.Close();

            return dr["IKey"].ToString();
        }
    }
}

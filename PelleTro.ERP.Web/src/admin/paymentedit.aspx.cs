/*
 * Edits one payment method record. On the first request, Bind takes PaymentId from the query
 * string, loads that row from the payment table into the form and keeps the id in the hidden
 * PaymentId field. A later UpDate_Click postback reads that hidden field to target its update, so
 * an edit only reaches an existing row when the page was opened with a valid id. Four navigation
 * buttons hand the request to other admin pages.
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


namespace PelleTro.ERP.Web.admin
{
    public partial class PaymentEdit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "示例CWMS后台管理";
            // Msg is hidden on every request, so it appears only on the postback whose handler
            // turns it back on.
            Msg.Visible = false;
            if (!IsPostBack)
            {
                // Loading only on the first request keeps the user's posted edits from being
                // overwritten with database values.
                Bind();
                //当选择框选择时时绑定用户名，密钥和合作伙伴ID框进行联动显示
                ddlInterface.Attributes.Add("onchange", "ShowTB(this.options[this.selectedIndex].value)"); 
            }
        }
        protected void Bind()
        {                    
            string MenuId = (string)Session["MenuId"];
            string FileName = (string)Session["FileName"];
            string menuName = (string)Session["MenuName"];
            MenuName.Text = menuName;
            DbFactory dbf = new DbFactory();
            IDb db = dbf.DriverDb();
            db.Open();
            string paymentId = Request.QueryString["PaymentId"];//获取paymentid
            int paymentIdValue;
            // A missing, empty or non-numeric PaymentId skips loading and leaves the form and the
            // hidden id blank; for example, ?PaymentId=abc fails TryParse and nothing is read.
            if (paymentId == null | paymentId == "" || !int.TryParse(paymentId, out paymentIdValue))
            {
            }
            else
            {
                // The filter is built from the parsed integer, so ?PaymentId=7 yields
                // "PaymentId=7".
                DataRow dr = db.TopRow("*",
                                         "payment",
                                         string.Format("PaymentId={0}", paymentIdValue),
                                         "");
                // These two direct casts need non-null string columns, while the fields below use
                // ToString, which turns a database null into an empty string.
                PaymentContent.Value = (string)dr["PaymentContent"];
                PaymentName.Text = (string)dr["PaymentName"];
                // Storing the raw id lets UpDate_Click find the row after postback.
                PaymentId.Value = paymentId;
                tbUserName.Text = dr["UserName"].ToString();
                tbEmail.Text = dr["Email"].ToString();
                tbIKey.Text = dr["IKey"].ToString();
                tbParterID.Text = dr["PartnerId"].ToString();
                // The stored PInterface number is used as a list position: a value of 2 selects
                // the third item of ddlInterface.
                ddlInterface.SelectedIndex = Convert.ToInt32(dr["PInterface"]);
                // A boolean column value prints as "True" or "False"; true selects the first radio
                // item, and anything else, including a null, selects the second.
                if (dr["PaymentIsShow"].ToString() == "True")
                {
                    IsShow.SelectedIndex = 0;
                }
                else
                {
                    IsShow.SelectedIndex = 1;
                }
                db.Close();
            }        
        }
        protected void UpDate_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                // Convert.ToInt32 expects every interface item to carry a numeric value.
                if (Convert.ToInt32(ddlInterface.SelectedValue) == 0) //如果未选择支付接口
                {
                    Msg.Text = "请选择支付接口";
                    Msg.Visible = true;
                }
                else
                {
                    string showValue = IsShow.SelectedValue; 
                    DbFactory dbf = new DbFactory();
                    IDb db = dbf.DriverDb();
                    db.Open();
                    // Each row gives the column name, value, type name and size, with size "0"
                    // used for the NText and int columns. SiteLanguage comes from SiteInfo at save
                    // time, and PaymentIsShow and PInterface pass the selected list values as int
                    // text.
                    string[,] param = new string[9, 4]{
                                        {
                                            "PaymentName",
                                            PaymentName.Text,
                                            SqlDbType.NVarChar.ToString(),
                                            "32"
                                        },
                                       {
                                            "PaymentContent",
                                            PaymentContent.Value,
                                            SqlDbType.NText.ToString(),
                                            "0"
                                        },
                                       {
                                            "SiteLanguage",
                                            SiteInfo.SiteLanguage(),
                                            "int",
                                            "0"
                                        },
                                       {
                                            "PaymentIsShow",
                                            showValue,
                                            "int",
                                            "0"
                                        },
                                       {
                                            "UserName",
                                            tbUserName.Text,
                                            SqlDbType.NVarChar.ToString(),
                                            "32"
                                        },
                                       {
                                            "IKey",
                                            tbIKey.Text,
                                            SqlDbType.NVarChar.ToString(),
                                            "32"
                                        },
                                       {
                                            "PartnerId",
                                            tbParterID.Text,
                                            SqlDbType.NVarChar.ToString(),
                                            "32"
                                        },
                                       {
                                            "Email",
                                            tbEmail.Text,
                                            SqlDbType.NVarChar.ToString(),
                                            "32"
                                        },
                                       {
                                            "PInterface",
                                            ddlInterface.SelectedValue,
                                            "int",
                                            "0"
                                        }
                    };          //接口、、用户名\合作伙伴ID\密钥\付款方Email
                    int paymentIdValue;
                    // If the hidden field is empty or not numeric, TryParse leaves 0, so the
                    // update targets PaymentId =0.
                    int.TryParse(PaymentId.Value, out paymentIdValue);
                    db.Update("Payment", param, string.Format("PaymentId ={0}", paymentIdValue));
                    db.Close();
                    Msg.Text = "支付方式更新成功！";
                    Msg.Visible = true;
                }

            }
        }
        protected void DeliveryAddBt_Click(Object sender, EventArgs e)
        {
            // Server.Transfer runs the target page within the same request, so the browser address
            // stays unchanged; passing false drops the posted form and query string.
            Server.Transfer("DeliveryAdd.aspx", false);
        }
        protected void DeliveryListBt_Click(Object sender, EventArgs e)
        {
            // The delivery list is served by OrderSet.aspx.
            Server.Transfer("OrderSet.aspx", false);
        }
        protected void PaymentAddBt_Click(Object sender, EventArgs e)
        {
            Server.Transfer("PaymentAdd.aspx", false);
        }
        protected void PaymentListBt_Click(Object sender, EventArgs e)
        {
            Server.Transfer("PaymentList.aspx", false);
        }
    }
}

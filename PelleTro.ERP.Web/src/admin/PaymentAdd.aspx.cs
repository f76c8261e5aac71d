/*
 * Adds a payment method for the current site language. Add_Click checks the page validators and
 * the chosen interface, writes one Payment row from the form, the session menu id and
 * SiteInfo.SiteLanguage, then clears most inputs. Page_Load fills the menu name from session on
 * the first request and adds the client onchange handler to the interface dropdown. The other four
 * buttons move the request server-side to other admin pages.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PelleTro.ERP.WebsiteData;

using PelleTro.ERP.Data;

namespace PelleTro.ERP.Web.admin
{
    public partial class PaymentAdd : System.Web.UI.Page
    {
        /// <summary>
        /// The onchange handler is added only on the first request; attributes stay in view state,
        /// so postbacks keep it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "示例CWMS后台管理";
            
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
                ddlInterface.Attributes.Add("onchange", "ShowTB(this.options[this.selectedIndex].value)");
            }
        }

        /// <summary>
        /// Only the menu name is used here; the other session values are read but not used.
        /// </summary>
        protected void Bind()
        {
            //提取菜单变量
            string sMenuId = (string)Session["MenuId"];
            string sFileName = (string)Session["FileName"];
            string sMenuName = (string)Session["MenuName"];
            MenuName.Text = sMenuName;
        }

        protected void Add_Click(object sender, EventArgs e)
        {
            // When a validator fails, nothing is written and the form keeps its input so the user
            // can correct it.
            if (Page.IsValid)
            {
                // Interface value 0 means nothing is chosen, and no row is written. The value must
                // be numeric or Convert throws.
                if (Convert.ToInt32(ddlInterface.SelectedValue) == 0)
                {
                    Msg.Text = "请选择支付接口";
                    Msg.Visible = true;
                    // Returning here skips the clearing below, so the entered values stay on
                    // screen after this warning.
                    return;
                }
                else
                {
                    //是否在网站显示
                    int inIsShow;
                    // Parsing and then calling ToString makes a non-numeric IsShow value throw
                    // before the database is opened.
                    inIsShow = Convert.ToInt32(IsShow.SelectedValue);

                    DbFactory mydbF = new DbFactory();
                    IDb mydbI;

                    mydbI = mydbF.DriverDb();
                    mydbI.Open();
                    // Each row gives the column name, its value, a type name and a length; the
                    // NVarChar fields use 32.
                    string[,] Param = 
                    {
                     {"PaymentName", PaymentName.Text, "NVarChar","32"},
                     {"PaymentContent", PaymentContent.Value, "NText","0"},
                     {"MenuId", (string)Session["MenuId"], "int","0"},
                     {"SiteLanguage",SiteInfo.SiteLanguage(), "int","0"},
                     {"PaymentIsShow",inIsShow.ToString(), "int","0"},
                     {"UserName",tbUserName.Text,"NVarChar","32"},
                     {"IKey",tbIKey.Text,"NVarChar","32"},
                     {"PartnerId",tbParterID.Text,"NVarChar","32"},
                     {"Email",tbEmail.Text,"NVarChar","32"},
                     {"PInterface",ddlInterface.SelectedValue,"int","0"},


                     };

                    mydbI.Insert("Payment", Param);
                    mydbI.Close();

                    Msg.Text = "支付方式添加成功！";
                    Msg.Visible = true;

                }
            
                //清空文本信息
                PaymentName.Text = "";
                // Clearing runs only after a successful insert, and fields not reset here, such as
                // tbUserName and IsShow, keep their values.
                PaymentContent.Value = "";
                tbEmail.Text = "";
                tbIKey.Text = "";
                tbParterID.Text = "";
                ddlInterface.SelectedIndex = 0;
                
            }
        
        }

        protected void DeliveryAddBt_Click(object sender, EventArgs e)
        {
            // Server.Transfer runs the target page within this same request, with no browser round
            // trip; false means the target does not get this page's form and query string values.
            Server.Transfer("DeliveryAdd.aspx", false);
        }
        protected void DeliveryListBt_Click(object sender, EventArgs e)
        {
            Server.Transfer("OrderSet.aspx", false);
        }
        protected void PaymentAddBt_Click(object sender, EventArgs e)
        {
            Server.Transfer("PaymentAdd.aspx", false);
        }
        protected void PaymentListBt_Click(object sender, EventArgs e)
        {
            Server.Transfer("PaymentList.aspx", false);
        }
    }
}

/*
 * Lists every payment method in a paged grid, deletes one method when the grid raises a delete
 * command, and sends four buttons on to the related delivery and payment admin pages. Bind also
 * copies the menu name stored in session into the page header. Each read and delete opens its own
 * connection from DbFactory and closes it before the grid is bound.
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

using System.Data;

namespace PelleTro.ERP.Web.admin
{
    public partial class PaymentList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "示例CWMS后台管理";
            
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }
        }
        
        /// <summary>
        /// The empty where string applies no filter, so every Payment row is listed, with the
        /// newest id first.
        /// </summary>
        protected void Bind()
        {
            //提取菜单变量
            string sMenuId = (string)Session["MenuId"];
            string sFileName = (string)Session["FileName"];
            string sMenuName = (string)Session["MenuName"];
            // If the session has no MenuName, the label shows nothing.
            MenuName.Text = sMenuName;

            DbFactory mydbF = new DbFactory();
            IDb mydbI;

            mydbI = mydbF.DriverDb();
            mydbI.Open();
            string strWhere = "";
            DataTable dt = mydbI.DataTable("PaymentId,PaymentName,PaymentIsShow", "Payment", strWhere, "PaymentId DESC");
            mydbI.Close();

            gvPaymentList.DataSource = dt;
            gvPaymentList.DataBind();
        }

        protected void PaymentList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvPaymentList.PageIndex = e.NewPageIndex;
            Bind();
        }

        /// <summary>
        /// The deleted method's id comes from the first data key of the row at e.RowIndex. The grid
        /// is then rebound on the same page index, and the success message is shown.
        /// </summary>
        protected void PaymentList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int intCurrentRow = e.RowIndex;/////////要删除的当前行号
            int PaymentId = System.Convert.ToInt32(gvPaymentList.DataKeys[intCurrentRow].Values[0]);

            DbFactory mydbF = new DbFactory();
            IDb mydbI;

            mydbI = mydbF.DriverDb();
            mydbI.Open();
            mydbI.Delete("Payment", string.Format("PaymentId={0}", PaymentId));
            mydbI.Close();

            //刷新
            Bind();
            Msg.Text = "支付方式删除成功！";
            Msg.Visible = true;
        }

        protected void DeliveryAddBt_Click(object sender, EventArgs e)
        {
            // Server.Transfer runs the target page inside this same request, so the browser
            // address does not change. Passing false means this page's form and query string are
            // not carried over.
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

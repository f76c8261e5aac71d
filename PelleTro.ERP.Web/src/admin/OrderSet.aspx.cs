/*
 * Lists delivery methods from the Delivery table in a paged grid, lets the admin delete one, and
 * has buttons that hand the request to the delivery and payment add and list pages. Bind refetches
 * all rows on every call, so paging and deleting first change grid state and then call Bind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace PelleTro.ERP.Web.admin
{
    public partial class OrderSet : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "星川CWMS后台管理";
            Msg.Visible = false;

            if (!IsPostBack)
            {
                Bind();
            }

        }

        protected void Bind()
        {
            string MenuId = (string)Session["MenuId"];
            string FileName = (string)Session["FileName"];
            string menuName = (string)Session["MenuName"];
            // The label text comes from session; a missing value leaves it empty.
            MenuName.Text = menuName;

            PelleTro.ERP.Data.DbFactory DbFactory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb Db = DbFactory.DriverDb();
            Db.Open();

            // Columns, table, empty filter so every row is read, and newest id first.
            DataTable dtDelivery = Db.DataTable("DeliveryId,DeliveryName,DeliveryMoney,DeliveryIsShow", "Delivery", "", "DeliveryId DESC");
            Db.Close();

            DeliveryList.DataSource = dtDelivery;
            DeliveryList.DataBind();
        }

        protected void DeliveryList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The index must be set before rebinding because the data source is not kept across
            // postbacks.
            DeliveryList.PageIndex = e.NewPageIndex;
            Bind();
        }

        #region GridEvent
        protected void DeliveryList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int row = e.RowIndex; //获取行索引
            // RowIndex counts rows on the displayed page, which is how DataKeys is indexed;
            // Values[0] is the first key field, so a key of 7 builds the filter DeliveryId=7.
            string DeliveryId = DeliveryList.DataKeys[row].Values[0].ToString();

            PelleTro.ERP.Data.DbFactory DbFactory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb Db = DbFactory.DriverDb();
            Db.Open();
            Db.Delete("Delivery", string.Format("DeliveryId={0}", DeliveryId));
            Db.Close();

            // Rebinding removes the deleted row from the grid before the message is shown.
            Bind();
            Msg.Text = "运送方式删除成功！";
            Msg.Visible = true;
        }

        protected void DeliveryAddBt_Click(object sender, EventArgs e)
        {
            // With preserveForm false the target page does not receive this page's form and query
            // values; the browser URL stays the same.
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

        #endregion
    }
}

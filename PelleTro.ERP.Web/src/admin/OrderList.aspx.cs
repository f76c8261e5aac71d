/*
 * Lists orders for the current site language in a grid, newest first. Bind needs MenuId in the
 * session and calls ManagerLogin.Out when it is missing. Once Search_Click sets the hidden
 * IsSearch field to "1", Bind adds the state drop-downs and the order number to the filter. Paging
 * rebinds through the same Bind.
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
    public class OrderList : System.Web.UI.Page
    {
        protected ContentChannel ContentChannel;
        protected HyperLink ProductLink;
        protected Label Msg;
        protected Label MenuName;
        protected DropDownList BargainorStateList;
        protected DropDownList PurchaserStateList;
        protected TextBox OrderNum;
        protected HiddenField IsSearch;
        protected Button Search;
        protected GridView gvOrderList;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "星河CWMS后台管理";
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        protected void Bind()
        {
            string menuId = (string)Session["MenuId"];
            string fileName = (string)Session["FileName"];
            string menuName = (string)Session["MenuName"];
            // Without MenuId in the session, nothing is bound.
            if (menuId == null)
            {
                ManagerLogin.Out();
            }
            else
            {
                ProductLink.NavigateUrl = "Product.aspx?menuId=" + menuId;
                MenuName.Text = menuName;
                DbFactory dbf = new DbFactory();
                IDb db = dbf.DriverDb();
                db.Open();
                string where,bargainorState,purchaserState,orderNum;
                // The hidden field keeps its value across postbacks. After one search, every later
                // Bind, including paging, applies the search filter.
                if (IsSearch.Value == "1")
                {
                    purchaserState = PurchaserStateList.SelectedValue;
                    bargainorState = BargainorStateList.SelectedValue;
                    //模糊搜索
                    where = string.Format("BargainorState IN({0}) AND PurchaserState IN({1}) AND SiteLanguage={2}",bargainorState,purchaserState,SiteInfo.SiteLanguage());
                    orderNum = OrderNum.Text;
                    // This is a substring match, so "123" finds every order number containing 123.
                    // Quotes are doubled before the value enters the literal.
                    if (orderNum != "" && orderNum != null)
                    {
                        where = where +" AND OrderNum LIKE '%"+orderNum.Replace("'", "''")+"%'";
                    }
                }
                else//默认搜索
                {
                    where = string.Format("SiteLanguage={0}", SiteInfo.SiteLanguage());
                }
                // OrderId DESC puts the highest order ids, the newest orders, first.
                DataTable dt = db.DataTable("OrderNum,OrderId,TotalPrices,PurchaserState,BargainorState,AddTime,AddIP", "orderTable", where, "OrderId DESC");
                db.Close();
                gvOrderList.DataSource = dt;
                gvOrderList.DataBind();
            }
        }

        protected void ProductList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new page index must be set before Bind, because the grid needs its data source
            // again on each postback.
            gvOrderList.PageIndex = e.NewPageIndex;
            Bind();
        }

        protected void ProductList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {

        }

        protected void ProductList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

        }

        protected void ProductList_RowEditing(object sender, GridViewEditEventArgs e)
        {

        }

        protected void ProductList_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {

        }

        protected void Search_Click(object sender, EventArgs e)
        {
            // The flag is set before Bind, so this call and all later ones use the search filter.
            IsSearch.Value = "1";
            Bind();
        }
    }
}

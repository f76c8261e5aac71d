/*
 * Shows the products of the menu recorded in session, with class and keyword search and bulk soft
 * deletion. Bind builds the filter, loads ProductList rows into gvProductList and, on first load
 * only, fills ClassList with the class list; every handler that changes data or paging calls Bind
 * again. The hidden IsSearch field survives postbacks, so once Search sets it to 1 the filter
 * keeps being applied while paging or after deletes.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace PelleTro.ERP.Web.admin
{
    public partial class ProductList : System.Web.UI.Page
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
            ///获取用户菜单

            string MenuId = (string) Session["MenuId"];
            string FileName = (string)Session["FileName"];
            string menuName = (string)Session["MenuName"];

            // With no MenuId in session the manager is logged out and nothing is bound.
            if (MenuId == null)
            {
                PelleTro.ERP.WebsiteData.ManagerLogin.Out();
                return;
            };

            // Any op parameter, whatever its value, adds op=Hidden: menu 5 gives
            // Product.aspx?menuId=5&op=Hidden, otherwise Product.aspx?menuId=5.
            string op = Request.Params["op"] == null ? "" : "&op=Hidden";
            ProductLink.NavigateUrl = "Product.aspx?menuId=" + MenuId + op;

            MenuName.Text = menuName;

            ///获取产品列表

            Data.DbFactory DbFactory = new Data.DbFactory();
            Data.IDb Db = DbFactory.DriverDb();
            Db.Open();

            //查询窗口
            DataTable dtProductClass = Db.DataTable("OrderId,ClassName,FileName,ParentId,ProductClassId", "ProductClass", string.Format("MenuId={0} AND DeleteClass=0", MenuId), "OrderId ASC");
            String sql;
            string productClassListId;
            string classId;
            string productName;
            // In search mode the id list that ChildIdList builds from the class table for the
            // selected class fills the IN(...) clause.
            if (IsSearch.Value == "1")
            {
                classId = ClassList.SelectedValue;
                productClassListId = PelleTro.ERP.WebsiteData.Function.ChildIdList(dtProductClass, "ProductClassId", "ParentId", classId, true);
                sql = string.Format("MenuId={0} AND ProductClassId IN({1}) AND Delete=0", MenuId, productClassListId);
                productName = ProductName.Text;
                // The keyword filter is added only for non-empty text; single quotes are doubled
                // so the keyword stays inside the literal, e.g. O'Neil becomes '%O''Neil%'.
                if (!(productName == "" | productName == null))
                {
                    sql = string.Format("{0} AND ( ProductName LIKE '%{1}%' OR  ProductName LIKE '%{1}%' OR  ProductNumber LIKE '%{1}%' OR  ProductShortContent LIKE '%{1}%' OR  ProductContent LIKE '%{1}%') AND Delete=0", sql, productName.Replace("'", "''"));
                }
            }
            else
            {
                // Without a search, every product of the menu not flagged as deleted.
                sql = string.Format("MenuId={0} AND Delete=0", MenuId);
            }

            // Newest first, then by class and by order id.
            DataTable dtProduct = Db.DataTable("ClassName,ProductId,ProductName,PicPathSmall,PicPathBig,AddTime", "ProductList", sql, "AddTime DESC,ProductClassId ASC,OrderId ASC");
            Db.Close();

            gvProductList.DataSource = dtProduct;
            gvProductList.DataBind();

            //绑定搜索类别
            dtProductClass.Columns.Add("ClassNameText");
            // Clone copies the columns, including the new ClassNameText, but no rows;
            // PopulateTable fills it starting at parent id 0, and ClassNameText is the column the
            // list displays.
            DataTable dtClassList = dtProductClass.Clone();
            PelleTro.ERP.WebsiteData.Function.PopulateTable(dtProductClass, dtClassList, "ClassName", "ProductClassId", "ParentId", 0, 0);

            // Bound only on first load so the user's selected class survives postbacks for Search
            // to read.
            if (!IsPostBack)
            {
                ClassList.DataSource = dtClassList;
                ClassList.DataTextField = "ClassNameText";
                ClassList.DataValueField = "ProductClassId";
                ClassList.DataBind();
            }
        }

        protected void ProductList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The index must be set before rebinding because the data source is not kept across
            // postbacks.
            gvProductList.PageIndex = e.NewPageIndex;
            Bind();
        }

        protected void ProductList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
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
            // Set before Bind so this and later postbacks apply the filter.
            IsSearch.Value = "1";
            Bind();
        }

        protected void btnAll_Click(object sender, EventArgs e)
        {
            // Rows holds only the rows of the current page, so only those are checked.
            for (int i = 0; i < gvProductList.Rows.Count; i++)
            {
                CheckBox chk = (CheckBox)gvProductList.Rows[i].FindControl("chkDelete");
                chk.Checked = true;
            }
        }

        protected void btnReverse_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvProductList.Rows.Count; i++)
            {
                // Each row's box is flipped.
                CheckBox chk = (CheckBox)gvProductList.Rows[i].FindControl("chkDelete");

                if (chk.Checked)
                {
                    chk.Checked = false;
                }
                else
                {
                    chk.Checked = true;
                }
            }
        }

        protected void btnCancell_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvProductList.Rows.Count; i++)
            {
                // Clears every box on the current page.
                CheckBox chk = (CheckBox)gvProductList.Rows[i].FindControl("chkDelete");

                chk.Checked = false;
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            ArrayList deletelist = new ArrayList();

            for (int i = 0; i < gvProductList.Rows.Count; i++)
            {
                CheckBox chk = (CheckBox)gvProductList.Rows[i].FindControl("chkDelete");

                if (chk.Checked)
                {
                    // DataKeys[i] lines up with Rows[i]; each checked row adds a condition such as
                    // ProductId=12.
                    int productId = Convert.ToInt32(gvProductList.DataKeys[i].Value);

                    deletelist.Add("ProductId=" + productId);
                }
            }

            Data.DbFactory DbFactory = new Data.DbFactory();
            Data.IDb Db = DbFactory.DriverDb();

            Db.Open();

            /**
            产品删除
            */
            string[,] updateData = new string[,]
				{{"Delete","1","bit","1"}};
            // Sets Delete to 1 rather than removing rows; the Delete=0 filter in Bind then hides
            // them.
            Db.Update("product", updateData, deletelist);

            Db.Close();

            // Rebinding refreshes the grid so the flagged products disappear.
            Bind();

            Msg.Text = "产品删除成功！";
            Msg.Visible = true;
        }
    }
}

/*
 * Manages the product categories of the menu whose id is held in session. It lists them as a tree
 * in a grid and a parent dropdown, adds, renames and reorders them, and soft-deletes them. Every
 * change writes to the database and then calls Bind, which requeries and rebinds both lists;
 * handlers set the grid's page or edit index before calling Bind. Deleting flags the checked
 * categories, all their descendants and their products. Folder names must be unique among
 * undeleted categories when adding and editing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

// 产品分类管理
namespace PelleTro.ERP.Web.admin
{
    public partial class ProductClass : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //  标题
            Page.Title = "星辰CWMS后台管理";

            //  提示信息框
            Msg.CssClass = "msg";
            // The message is hidden on every request and shown again only by a handler that
            // completes its change.
            Msg.Visible = false;

            if (!IsPostBack)
            {
                // Postback handlers call Bind themselves after changing state.
                Bind();
            }
        }


        //  绑定数据
        protected void Bind()
        {
            //  获得菜单栏目的ID
            String menuId = (String)Session["MenuId"];

            //  文件名
            String menuFileName = (String)Session["FileName"];

            //  菜单名
            String menuName = (String)Session["MenuName"];


            // Without a menu id in session the manager is logged out and nothing is bound.
            if (menuId == null)
            {
                //  管理员退出
                ManagerLogin.Out();
                return;
            }

            // Any op parameter, whatever its value, is passed on to the product page as op=Hidden.
            String signString = (Request.Params["op"] == null) ? "" : "&op=Hidden";
            ProductLink.NavigateUrl = "Product.aspx?menuId=" + menuId + signString;

            //  实例化
            DbFactory dbFac = new DbFactory();
            IDb db = dbFac.DriverDb();//   实例化
            db.Open();

            String whereStr = String.Format("MenuId={0} AND DeleteClass=0", menuId);
            DataTable dt = db.DataTable
                (
                "OrderId,ClassName,FileName,ParentId,ProductClassId",
                "ProductClass",
                whereStr,
                "OrderId ASC"
                );

            db.Close();//    关闭
            // The new column starts empty for PopulateTable to fill; Clone copies the schema,
            // including this column, but no rows.
            dt.Columns.Add("ClassNameText");//   增加ClassNameText列
            DataTable tempDt = dt.Clone();

            // PopulateTable fills tempDt from dt starting at ParentId 0, and only tempDt is bound
            // afterwards.
            WebsiteData.Function.PopulateTable(dt, tempDt, "ClassName", "ProductClassId", "ParentId", 0, 0);

            //  绑定数据
            ProductClassList.DataSource = tempDt;
            ProductClassList.DataBind();

            //  绑定下拉列表,添加分类加载数据
            ClassList.DataSource = tempDt;
            ClassList.DataTextField = "ClassNameText";
            // The dropdown value is a category id, which AddClass_Click stores as the new
            // category's ParentId.
            ClassList.DataValueField = "ProductClassId";
            ClassList.DataBind();
        }



        //  分页操作事件(翻页)
        protected void ProductClassList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Bind must follow each index change so the grid re-renders with its new page or edit
            // row.
            ProductClassList.PageIndex = e.NewPageIndex;
            Bind();
        }


        //  关闭编辑状态
        protected void ProductClassList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // An EditIndex of -1 takes every row out of edit mode.
            ProductClassList.EditIndex = -1;
            Bind();
        }


        //  进入编辑状态
        protected void ProductClassList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            ProductClassList.EditIndex = e.NewEditIndex;
            Bind();
        }


        //  确认修改
        protected void ProductClassList_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            if (IsValid)
            {
                // The row index counts rows on the current page, the same index DataKeys uses
                // below.
                int Index = e.RowIndex;//   序号

                //  排序
                String orderId = ((TextBox)ProductClassList.Rows[Index].Cells[1].Controls[0]).Text;

                //  分类名称
                String className = ((TextBox)ProductClassList.Rows[Index].FindControl("ClassName")).Text;

                //  文件名
                String fileName = ((TextBox)ProductClassList.Rows[Index].FindControl("FileName")).Text;

                DbFactory dbFac = new DbFactory();
                IDb db = dbFac.DriverDb();
                db.Open();

                String[,] updateItems = new String[,]    
                {
                    {"ClassName",className,"NVarChar","32"},
                    {"FileName",fileName,"NVarChar","32"},
                    {"OrderId",orderId,"int","0"}
                };

                // The first data key is the category id, so only the edited category is updated.
                String classId = ProductClassList.DataKeys[Index].Values[0].ToString();
                String whereString = String.Format("ProductClassId={0}", classId);

                db.Update("ProductClass",updateItems,whereString);
                
                db.Close();

                Msg.Text = "分类编辑成功！";
                Msg.Visible = true;
            }

            // Edit mode is left and the grid rebound even when validation fails, so an invalid
            // edit is discarded.
            ProductClassList.EditIndex = -1;
            Bind();
        }


        //  文件夹是否重复
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            DbFactory dbFac = new DbFactory();
            IDb db = dbFac.DriverDb();
            db.Open();

            // Quotes in the typed name are doubled before it is placed in the SQL. Deleted
            // categories are ignored, so a name freed by deletion can be reused. A match in any
            // menu fails validation, because the count does not filter by menu.
            Int32 count = db.Scalar("count(FileName)", "ProductClass", String.Format("FileName='{0}' AND DeleteClass=0", args.Value.Replace("'", "''")));

            db.Close();

            if (count > 0)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }

        //  行绑定事件
        protected void ProductClassList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            HiddenField ParentIdHiddenField = (HiddenField)e.Row.FindControl("ParentIdHiddenField");
            String parentId = "";
            if (ParentIdHiddenField != null)
            {
                parentId = ParentIdHiddenField.Value;
            }

            // Rows with ParentId 0 get no delete box and no edit button; rows without the hidden
            // field keep an empty parentId and are left as they are.
            if (parentId == "0")
            {
                ((CheckBox)e.Row.FindControl("chkDelete")).Visible = false;
                ((Button)e.Row.FindControl("EditBt")).Visible = false;
            }
        }

        //   添加分类
        protected void AddClass_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                DbFactory dbFac = new DbFactory();
                IDb db = dbFac.DriverDb();
                db.Open();

                // The LimitGruop value comes from the first ProductMenu row with ParentId 0 that
                // the query returns; if there is none, an empty string is stored.
                DataRow dr = db.TopRow("LimitGruop", "ProductMenu", String.Format("ParentId={0}", 0), "");
                string limitGroup = string.Empty;
                if (dr != null)
                {
                    limitGroup = dr["LimitGruop"].ToString();
                }

                // ParentId comes from the dropdown selection, and SiteLanguage comes from the site
                // settings rather than the menu.
                String[,] addItems = new String[,]    
                {
                    {"ParentId",ClassList.SelectedValue,"int","0"},
                    {"ClassName",ClassName.Text,"NVarChar","32"},
                    {"FileName",FileName.Text,"NVarChar","32"},
                    {"MenuId",(String)Session["MenuId"],"int","0"},
                    {"SiteLanguage",WebsiteData.SiteInfo.SiteLanguage(),"int","0"},
                    {"LimitGruop",limitGroup,"NVarChar","32"}
                };

                db.Insert("ProductClass", addItems);

                db.Close();

                Msg.Text = "分类添加成功！";
                Msg.Visible = true;

                //  清空所有文字
                ClassName.Text = "";
                // Both fields are cleared before rebinding so the next add starts empty.
                FileName.Text = "";

                Bind();
            }
        }

        //  修改分类文件夹是否重复
        protected void ProductClassListCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // This check runs while a row is being edited; EditIndex locates that row's id, which
            // is excluded from the count so keeping the same name passes.
            String id = ProductClassList.DataKeys[ProductClassList.EditIndex].Values[0].ToString();

            DbFactory dbFac = new DbFactory();
            IDb db = dbFac.DriverDb();
            db.Open();

            Int32 count = db.Scalar("count(FileName)", "ProductClass", String.Format("FileName='{0}' AND ProductClassId<>{1} AND DeleteClass=0", args.Value.Replace("'", "''"), id));

            db.Close();

            if (count > 0)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }

        //  全选
        protected void btnAll_Click(object sender, EventArgs e)
        {
            for (Int32 i = 0; i < ProductClassList.Rows.Count; ++i)
            {
                CheckBox chkDel = (CheckBox)ProductClassList.Rows[i].FindControl("chkDelete");

                chkDel.Checked = true;
            }
        }


        //   反选
        protected void btnReverse_Click(object sender, EventArgs e)
        {
            for (Int32 i = 0; i < ProductClassList.Rows.Count; ++i)
            {
                CheckBox chkDel = (CheckBox)ProductClassList.Rows[i].FindControl("chkDelete");

                // Flips each row's checkbox, so checked rows become unchecked and the reverse.
                if (chkDel.Checked)
                {
                    chkDel.Checked = false;
                }
                else
                {
                    chkDel.Checked = true;
                }
            }
        }

     
        //   取消
        protected void btnCancell_Click(object sender, EventArgs e)
        {
            for (Int32 i = 0; i < ProductClassList.Rows.Count; ++i)
            {
                CheckBox chkDel = (CheckBox)ProductClassList.Rows[i].FindControl("chkDelete");

                chkDel.Checked = false;
            }
        }

        //   删除
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            ArrayList whereStrArray = new ArrayList();//    删除条件
            ArrayList deleteId = new ArrayList();

            // Only rows on the current grid page are examined; DataKeys[i] lines up with row i.
            for (Int32 i = 0; i < ProductClassList.Rows.Count; ++i)
            {
                CheckBox chkDel = (CheckBox)ProductClassList.Rows[i].FindControl("chkDelete");

                if (chkDel.Checked)
                {
                    Int32 id = Convert.ToInt32(ProductClassList.DataKeys[i].Value);

                    whereStrArray.Add("ProductClassId=" + id);

                    deleteId.Add(id);
                }
            }

            DbFactory dbFac = new DbFactory();
            IDb db = dbFac.DriverDb();
            db.Open();

            // Every undeleted category in every menu is loaded, so descendants are found whatever
            // menu they belong to.
            DataTable dt = db.DataTable
                 (
                    "ProductClassId,ParentId",
                    "productClass",
                    String.Format("DeleteClass=0"),
                    ""
                );

            //  一次生成子节点类
            for (Int32 j = 0; j < deleteId.Count; ++j)
            {
                // deleteId grows while the outer loop runs over it, so appended children are
                // scanned in turn and every descendant is collected. Deleting 5, whose child is 8,
                // whose child is 12, appends 8 on the pass for 5 and 12 on the pass for 8. If a
                // parent and its child are both checked, the child is added twice.
                for (Int32 number = 0; number < dt.Rows.Count; ++number)
                {
                    if (Convert.ToInt32(dt.Rows[number]["ParentId"]) == Convert.ToInt32(deleteId[j].ToString()))
                    {
                        deleteId.Add(Convert.ToInt32(dt.Rows[number]["ProductClassId"]));
                        whereStrArray.Add("ProductClassId=" + Convert.ToInt32(dt.Rows[number]["ProductClassId"]));
                    }
                }
            }


            // The same single-id conditions first flag the categories and then the products filed
            // under them.
            String[,] updateItems = new String[1, 4]    
            {
                {"DeleteClass","1","bit","1"}
            };


            //  删除类
            db.Update("ProductClass", updateItems, whereStrArray);

            updateItems = new String[1, 4]    
            {
                {"Delete","1","bit","1"}
            };        

            //  删除产品
            db.Update("product", updateItems, whereStrArray);

            db.Close();

            // The grid is rebound before the message is set; Bind does not change Msg, so the
            // message stays visible.
            Bind();

            Msg.Text = "分类删除成功！";
            Msg.Visible = true;
        }
    }
}

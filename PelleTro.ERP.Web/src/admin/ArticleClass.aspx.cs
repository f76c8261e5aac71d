/*
 * Manages the article classes of the menu whose id is held in Session["MenuId"]. A grid lists and
 * edits them, a form adds one under a parent picked from a drop-down, and check boxes select rows
 * for deletion. Bind is the refresh step: the handlers that change the grid's page, edit row or
 * data call it again, so grid and drop-down show the database state. Two server validators reject
 * a FileName already used by another ArticleClass row. Top-level classes (ParentId 0) have their
 * edit button and delete box hidden.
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
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.admin
{
    public partial class ArticleClass : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            Page.Title = "星河CWMS后台管理";
            // Reset on every request so that the error class set by a failed delete does not carry
            // over into the next message.
            Msg.CssClass = "msg";
            Msg.Visible = false;

            if (!IsPostBack)
            {
                this.Bind();
            }
        }

        /// <summary>
        /// 绑定数据到绑定控件
        /// </summary>
        protected void Bind()
        {
            // All three values come from session, but only MenuId is checked. Without it the
            // manager is logged out and nothing is bound.
            string menuId = (string)Session["MenuId"];
            string FileName = (string)Session["FileName"];
            string menuName = (string)Session["MenuName"];

            if (menuId == null)
            {
                ManagerLogin.Out();
                return;
            }

            // Any op value, not only "Hidden", adds "&op=Hidden" to the article link; no op adds
            // nothing.
            string parm = Request.Params["op"] == null ? "" : "&op=Hidden";
            ArticleLink.NavigateUrl = "Article.aspx?menuId=" + menuId + parm;

            //绑定DataGrid
            DbFactory db = new DbFactory();
            IDb dbclient = db.DriverDb();
            dbclient.Open();

            // Classes are filtered by menu only, not by site language.
            string sqlWhere = string.Format("MenuId={0}", menuId);
            DataTable dataTable = dbclient.DataTable("OrderId,ClassName,FileName,ParentId,ArticleClassId", "ArticleClass", sqlWhere, "OrderId ASC");
            dbclient.Close();

            //绑定 DropDownList
            dataTable.Columns.Add("ClassNameText");
            // The ClassNameText column added just above exists before Clone, so the copy carries
            // it too; the drop-down reads its text from that column.
            DataTable newTable = dataTable.Clone();
            // Fills newTable from the rows of dataTable using the ClassName, ArticleClassId and
            // ParentId columns, starting from parent 0. Both controls bind to this copy rather
            // than to the raw query result.
            Function.PopulateTable(dataTable, newTable, "ClassName", "ArticleClassId", "ParentId", 0, 0);

            ArticleClassList.DataSource = newTable;
            ArticleClassList.DataBind();

            ClassList.DataSource = newTable;
            ClassList.DataTextField = "ClassNameText";
            ClassList.DataValueField = "ArticleClassId";
            ClassList.DataBind();
        }

        /// <summary>
        /// 点击DataGrid的页号按钮时执行
        /// </summary>
        /// <param name="sender">响应对象</param>
        /// <param name="e">参数</param>
        protected void ArticleClassList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            ArticleClassList.PageIndex = e.NewPageIndex;
            this.Bind();
        }

        /// <summary>
        /// 取消编辑模式时执行
        /// </summary>
        /// <param name="sender">响应对象</param>
        /// <param name="e">参数</param>
        protected void ArticleClassList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            ArticleClassList.EditIndex = -1;
            this.Bind();
        }

        /// <summary>
        /// 单击ITemTemplate模板中的单元格时执行
        /// </summary>
        /// <param name="sender">响应对象</param>
        /// <param name="e">参数</param>
        protected void ArticleClassList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            ArticleClassList.EditIndex = e.NewEditIndex;
            this.Bind();
        }

        /// <summary>
        /// 更新行时执行
        /// </summary>
        /// <param name="sender">响应对象</param>
        /// <param name="e">参数</param>
        protected void ArticleClassList_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            if (IsValid)
            {
                int iRow = e.RowIndex;
                // In edit mode the order value sits in the first control of cell 1, while the
                // other two fields are template text boxes found by id. All three reads depend on
                // the grid's column layout.
                string OrderId = ((TextBox)ArticleClassList.Rows[iRow].Cells[1].Controls[0]).Text;
                string ClassName = ((TextBox)ArticleClassList.Rows[iRow].FindControl("ClassName")).Text;
                string FileName = ((TextBox)ArticleClassList.Rows[iRow].FindControl("FileName")).Text;

                DbFactory db = new DbFactory();
                IDb dbclient = db.DriverDb();
                dbclient.Open();

                string[,] cellValues = {
                                    {"ClassName",ClassName,"NVarChar","32"},
                                    {"FileName",FileName,"NVarChar","32"},
                                    {"OrderId",OrderId,"int","0"}
                                    };

                // The first data key of the edited row is the ArticleClassId used in the where
                // clause.
                string articleClassId = ArticleClassList.DataKeys[iRow].Values[0].ToString();
                string sqlWhere = string.Format("ArticleClassId={0}", articleClassId);

                dbclient.Update("ArticleClass", cellValues, sqlWhere);
                dbclient.Close();

                Msg.Text = "分类编辑成功！";
                Msg.Visible = true;
            }

            // Edit mode ends whether or not validation passed. On failure the rebind discards the
            // typed values and no success message shows.
            ArticleClassList.EditIndex = -1;
            this.Bind();
        }

        /// <summary>
        /// 检查文件名是否重复
        /// </summary>
        /// <param name="source">源对象</param>
        /// <param name="args">文件名</param>
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            DbFactory db = new DbFactory();
            IDb dbclient = db.DriverDb();
            dbclient.Open();
            // Counts matches across the whole ArticleClass table, not per menu, so a FileName used
            // under any menu is rejected. A count of 1, for example, makes the page invalid, and
            // AddClass_Click then skips the insert.
            int Count = dbclient.Scalar("count(FileName)", "ArticleClass", string.Format("FileName='{0}'", args.Value.Replace("'", "''")));
            dbclient.Close();

            if (Count > 0)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }

        /// <summary>
        /// DataGrid控件中，当数据绑定到行时执行
        /// 父级栏目不能删除与编辑
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">参数</param>
        protected void ArticleClassList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            HiddenField hidden = (HiddenField)e.Row.FindControl("ParentIdHiddenField");

            string parentId = "";
            if (hidden != null)
            {
                parentId = hidden.Value;
            }

            // Header and footer rows have no hidden field, so parentId stays "" and they are left
            // alone. Only rows with ParentId "0" lose their delete box and edit button.
            if (parentId == "0")
            {
                ((CheckBox)e.Row.FindControl("chkDelete")).Visible = false;
                ((Button)e.Row.FindControl("EditBt")).Visible = false;
            }
        }

        /// <summary>
        /// 添加分类
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">参数</param>
        protected void AddClass_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                DbFactory dbFactory = new DbFactory();
                IDb client = dbFactory.DriverDb();
                client.Open();

                // LimitGruop is copied from the first ArticleMenu row with ParentId 0, or left
                // empty when there is none. It is then stored on the new class.
                DataRow topRow = client.TopRow("LimitGruop", "ArticleMenu", string.Format("ParentId={0}", 0), " ParentId ");
                string LimitGruop = string.Empty;
                if (topRow != null)
                {
                    LimitGruop = topRow["LimitGruop"].ToString();
                }

                // The parent is the drop-down's selected ArticleClassId and the menu comes from
                // session. After the text boxes are cleared, Bind shows the new class in the list.
                string[,] cellValues =
                                    {
                                    {"ParentId",ClassList.SelectedValue,"int","0"},
                                    {"ClassName",ClassName.Text,"NVarChar","32"},
                                    {"FileName",FileName.Text,"NVarChar","32"},
                                    {"MenuId",(string)Session["MenuId"],"int","0"},
                                    {"SiteLanguage",SiteInfo.SiteLanguage(),"int","0"},
                                    {"LimitGruop",LimitGruop,"NVarChar","32"}
                                    };

                client.Insert("ArticleClass", cellValues);
                client.Close();
                Msg.Text = "分类添加成功！";
                Msg.Visible = true;
                ClassName.Text = "";
                FileName.Text = "";
                this.Bind();
            }
        }

        /// <summary>
        /// 检查文件名是否重复
        /// </summary>
        /// <param name="source">源对象</param>
        /// <param name="args">参数</param>
        protected void ArticleClassListCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // Relies on the grid still being in edit mode when validation runs, so EditIndex
            // points at the row being saved. That row's own id is excluded, so keeping its current
            // FileName passes.
            string ArticleClassId = ArticleClassList.DataKeys[ArticleClassList.EditIndex].Values[0].ToString();
            DbFactory db = new DbFactory();
            IDb dbclient = db.DriverDb();
            dbclient.Open();
            int Count = dbclient.Scalar("count(FileName)", "ArticleClass", string.Format("FileName='{0}' AND ArticleClassId<>{1}", args.Value.Replace("'", "''"), ArticleClassId));
            dbclient.Close();

            if (Count > 0)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">参数</param>
        protected void btnAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < ArticleClassList.Rows.Count; i++)
            {
                CheckBox chk = (CheckBox)ArticleClassList.Rows[i].FindControl("chkDelete");
                // Setting Checked to Visible selects only rows whose box RowDataBound left
                // visible, so top-level classes are not selected.
                chk.Checked = chk.Visible;
            }
        }

        /// <summary>
        /// 反选
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">参数</param>
        protected void btnReverse_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < ArticleClassList.Rows.Count; i++)
            {
                CheckBox chk = (CheckBox)ArticleClassList.Rows[i].FindControl("chkDelete");

                // Checked boxes are cleared, and unchecked ones become checked only if they are
                // visible, which keeps top-level classes out.
                if (chk.Checked)
                    chk.Checked = false;
                else
                    chk.Checked = chk.Visible;
            }
        }

        /// <summary>
        /// 全不选
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">参数</param>
        protected void btnCancell_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < ArticleClassList.Rows.Count; i++)
            {
                CheckBox chk = (CheckBox)ArticleClassList.Rows[i].FindControl("chkDelete");
                chk.Checked = false;
            }
        }

        /// <summary>
        /// 删除选中的节点
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">参数</param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            ArrayList list = new ArrayList();

            for (int i = 0; i < ArticleClassList.Rows.Count; i++)
            {
                CheckBox chk = (CheckBox)ArticleClassList.Rows[i].FindControl("chkDelete");

                if (chk.Checked)
                {
                    // DataKeys[i] lines up with Rows[i] on the current grid page, and each checked
                    // row adds one "ArticleClassId=n" condition.
                    int ArticleClassId = Convert.ToInt32(ArticleClassList.DataKeys[i].Value);

                    list.Add("ArticleClassId=" + ArticleClassId);
                }
            }

            DbFactory db = new DbFactory();
            IDb dbclient = db.DriverDb();
            dbclient.Open();
            try
            {
                // Any exception from the delete is caught: the connection is closed and the error
                // style is shown instead of rebinding.
                dbclient.Delete("articleClass", list);
                dbclient.Close();
                this.Bind();

                Msg.Text = "分类删除成功！";
                Msg.Visible = true;
            }
            catch
            {
                dbclient.Close();
                Msg.CssClass = "errorMsg";
                Msg.Text = "分类删除出错,请重试！";
                Msg.Visible = true;
            }
        }
    }
}

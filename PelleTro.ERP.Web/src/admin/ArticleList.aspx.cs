/*
 * Lists and manages the articles of one menu in the admin area. Bind reads the menu id and name
 * from session and logs the manager out when no menu id is present. Otherwise it queries
 * ArticleList for that menu, filters by category tree and keyword while the hidden IsSearch flag
 * is "1", and binds the grid and the class drop-down. The grid's paging, edit, cancel and update
 * events change grid state and call Bind to re-query. RowUpdating and btnDelete_Click write to the
 * article table, with HaveTitle blocking a duplicate title in the target class.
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
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;

namespace PelleTro.ERP.Web.admin
{
    public partial class ArticleList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            Page.Title = "云帆CWMS后台管理";
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }
        }
        #region "方法"
        protected void Bind()
        {
            string menuId = ((string)Session["MenuId"]);
            string fileName = ((string)Session["FileName"]);
            string menuName = ((string)Session["MenuName"]);

            // Without a menu id there is nothing to list, so the manager session is ended and
            // nothing is bound.
            if (menuId == null)
            {
                ManagerLogin.Out();
            }
            else
            {

                // Any op parameter on the current request, whatever its value, carries on to the
                // add link as op=Hidden.
                string DisplayHidden = (Request.Params["op"] == null) ? "" : "&op=Hidden";
                ArticleLink.NavigateUrl = "Article.aspx?menuId=" + menuId + DisplayHidden;
                MenuName.Text = menuName;

                DbFactory myDbFactory = new DbFactory();
                IDb myIDb = myDbFactory.DriverDb();

                myIDb.Open();


                // CategoryTable具有继承关系（树型结构），用来从根节点向子目录查询SQL的.
                DataTable CategoryTable = myIDb.DataTable("OrderId,ClassName,FileName,ParentId,ArticleClassId", "ArticleClass", string.Format("MenuId={0}", menuId), "OrderId ASC");


                string Sql;

                // IsSearch is a hidden form field, so once Search_Click sets it to "1" the filter
                // stays on for later paging and editing postbacks.
                if (IsSearch.Value == "1")
                {
                    // 分类查询条件
                    string ArticleClassId = ClassList.SelectedValue;
                    // The selected class id and the class tree go to ChildIdList, and its result
                    // is placed as-is inside IN(...), so it must be a list of class ids the SQL
                    // can read.
                    string ChildCategoryIdList = PelleTro.ERP.WebsiteData.Function.ChildIdList(CategoryTable, "ArticleClassId", "ParentId", ArticleClassId, true);
                    // PreviousPage=0 appears in both branches, so only articles with that field at
                    // 0 are ever listed.
                    Sql = string.Format("MenuId={0} AND ArticleClassId IN({1}) AND PreviousPage={2}", menuId, ChildCategoryIdList, 0);
                    // 标题查询条件
                    string KeyWords = ArticleTitle.Text;
                    if (!(KeyWords == "" || KeyWords == null))
                    {
                        // The same keyword fills both LIKE patterns through {1}; single quotes are
                        // doubled first, e.g. it's becomes it''s.
                        Sql = string.Format("{0} AND (Title LIKE '%{1}%' OR ArticleContent LIKE '%{1}%')", Sql, KeyWords.Replace("'", "''"));
                    }
                }
                else
                {
                    Sql = string.Format("MenuId={0} AND PreviousPage={1}", menuId, 0);
                }

                // Newest first; ties are ordered by class id and then by OrderId.
                DataTable ArticleTable = myIDb.DataTable("ClassName,ArticleId,Title,Author,AddTime,PreviousPage,IsTop,IsNew,ArticleClassId", "ArticleList", Sql, "AddTime DESC,ArticleClassId ASC,OrderId ASC");

                // 数据表绑定GridView
                gvArticleList.DataSource = ArticleTable;
                gvArticleList.DataBind();

                // generate the Category DropDownList 
                CategoryTable.Columns.Add("ClassNameText");
                // Clone copies only the schema, including the ClassNameText column just added, so
                // ClassTable starts empty. PopulateTable then fills it from CategoryTable,
                // starting from parent id 0.
                DataTable ClassTable = CategoryTable.Clone();
                PelleTro.ERP.WebsiteData.Function.PopulateTable(CategoryTable, ClassTable, "ClassName", "ArticleClassId", "ParentId", 0, 0);
                // Bound only on the first load, so the class chosen by the user survives the
                // search postback that reads ClassList.SelectedValue above.
                if (!IsPostBack)
                {
                    ClassList.DataSource = ClassTable;
                    ClassList.DataTextField = "ClassNameText";
                    ClassList.DataValueField = "ArticleClassId";
                    ClassList.DataBind();
                }

                Initilization(myIDb);

                myIDb.Close();
            }
        }
        
        protected void Initilization(IDb myIDb)
        {
            for (int i = 0; i < gvArticleList.Rows.Count; i++)
            {
                int ArticleId = Convert.ToInt32(gvArticleList.DataKeys[i].Value);
                DataSet ds = myIDb.DataSet("*", "article", string.Format("ArticleId={0}", ArticleId), "");
                int ArticleClassId = Convert.ToInt32(ds.Tables[0].Rows[0]["ArticleClassId"]);
            }
        }

        /// <summary>
        /// Builds the same class table as Bind, on its own connection, for the menu id held in
        /// session.
        /// </summary>
        protected DataTable BindArticleClass()
        {
            DbFactory myDbFactory = new DbFactory();
            IDb myIDb = myDbFactory.DriverDb();
            myIDb.Open();
            DataTable ArticleClassTable = myIDb.DataTable("OrderId,ClassName,FileName,ParentId,ArticleClassId", "ArticleClass", string.Format("MenuId={0}", (string)Session["MenuId"]), "OrderId ASC");
            //声明一个表用来存储新行
            ArticleClassTable.Columns.Add("ClassNameText");
            DataTable ClassTable = ArticleClassTable.Clone();
            PelleTro.ERP.WebsiteData.Function.PopulateTable(ArticleClassTable, ClassTable, "ClassName", "ArticleClassId", "ParentId", 0, 0);

            myIDb.Close();

            return ClassTable;
        }


        /// <summary>
        /// Looks up one class name on its own connection; ClassID is written into the condition as
        /// its string form.
        /// </summary>
        protected string GetClassName(Object ClassID)
        {
            DbFactory myDbFactory = new DbFactory();
            IDb myIDb = myDbFactory.DriverDb();

            myIDb.Open();
            DataRow dr = myIDb.TopRow("OrderId,ClassName,FileName,ParentId,ArticleClassId", "ArticleClass", string.Format("ArticleClassId={0}", ClassID.ToString()), "");
            string className = dr["ClassName"].ToString();
            myIDb.Close();
            return className;
        }
        #endregion
        #region "事件"

        /// <summary>
        /// The grid keeps no data source between requests, so each paging, edit or cancel step
        /// calls Bind to re-query and re-bind.
        /// </summary>
        protected void ArticleList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvArticleList.PageIndex = e.NewPageIndex;
            Bind();
        }

        protected void ArticleList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // -1 means no row is in edit mode.
            gvArticleList.EditIndex = -1;
            Bind();
        }

        protected void ArticleList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            gvArticleList.EditIndex = e.NewEditIndex;
            Bind();
        }

        protected void ArticleList_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // The article id comes from the grid's data keys, and the new values come from the
            // edit row's template controls, found by ID.
            int ArticleId = Convert.ToInt32(gvArticleList.DataKeys[e.RowIndex].Value);
            TextBox tb = (TextBox)gvArticleList.Rows[e.RowIndex].FindControl("gvtbTitle");					
            string Title = tb.Text;
            tb = (TextBox)gvArticleList.Rows[e.RowIndex].FindControl("gvtbAuthor");
            string Author = tb.Text;
            DropDownList ddl = (DropDownList)gvArticleList.Rows[e.RowIndex].FindControl("ddlArticleClass");
            string ArticleClassId = ddl.SelectedValue;

            DbFactory myDbFactory = new DbFactory();
            IDb myIDb = myDbFactory.DriverDb();

            myIDb.Open();
            // The current title and class are read first because the update below selects its rows
            // by that old pair, not by ArticleId.
            DataSet ds = myIDb.DataSet("Title,ArticleClassId", "article", string.Format("ArticleId={0}", ArticleId), "");
            string oldTitle = ds.Tables[0].Rows[0]["Title"].ToString();
            int oldArticleClassId = Convert.ToInt32(ds.Tables[0].Rows[0]["ArticleClassId"]);

            // HaveTitle leaves this article out of the count, so saving an unchanged title is not
            // treated as a clash.
            if (HaveTitle(Title, Convert.ToInt32(ArticleClassId), ArticleId))
            {
                Msg.Text = "数据库中已有此标题的新闻";
                Msg.Visible = true;
            }
            else
            {

                string[,] Values ={
                                     { "Title", Title, "NVChar", "32" },
                                     { "Author", Author, "NVChar", "32" },
                                     { "ArticleClassId", ArticleClassId, "int", "0" }
                                 };
                myIDb.Update("article", Values, string.Format("Title='{0}' AND ArticleClassId={1} ", oldTitle.Replace("'", "''"), oldArticleClassId));

            }

            myIDb.Close();

            // The grid leaves edit mode and is rebound whether or not the update ran, so after a
            // clash the message shows over the unchanged list.
            gvArticleList.EditIndex = -1;
            Bind();
        }


        /// <summary>
        /// Returns true when another article (ArticleId not equal to id) with PreviousPage 0 in the
        /// given class already has exactly this title. A null title is compared as an empty string.
        /// </summary>
        protected bool HaveTitle(string Title, int ArticleClassId, int id)
        {
            DbFactory myDbFactory = new DbFactory();
            IDb myIDb = myDbFactory.DriverDb();

            myIDb.Open();
            int existValue = myIDb.Scalar("count(Title)", "article", string.Format("Title='{0}' AND ArticleClassId={1} AND ArticleId<>{2} AND PreviousPage={3}", (Title ?? "").Replace("'", "''"), ArticleClassId, id, 0));
            myIDb.Close();

            if (existValue != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        protected void Search_Click(object sender, System.EventArgs e)
        {
            IsSearch.Value = "1";
            Bind();
        }

        /// <summary>
        /// This button and the two below act only on the rows rendered on the current grid page.
        /// </summary>
        protected void btnAll_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < gvArticleList.Rows.Count; i++)
            {
                CheckBox chkF = ((CheckBox)(gvArticleList.Rows[i].FindControl("chkDelete")));
                chkF.Checked = true;
            }
        }

        protected void btnReverse_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < gvArticleList.Rows.Count; i++)
            {
                CheckBox chkF = ((CheckBox)(gvArticleList.Rows[i].FindControl("chkDelete")));
                if (chkF.Checked)
                {
                    chkF.Checked = false;
                }
                else
                {
                    chkF.Checked = true;
                }
            }
        }

        protected void btnCancell_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < gvArticleList.Rows.Count; i++)
            {
                CheckBox chkF = ((CheckBox)(gvArticleList.Rows[i].FindControl("chkDelete")));
                chkF.Checked = false;
            }
        }

        protected void btnDelete_Click(object sender, System.EventArgs e)
        {
            DbFactory myDbFactory = new DbFactory();
            IDb myIDb = myDbFactory.DriverDb();

            myIDb.Open();
            System.Collections.ArrayList DeleteCondition = new ArrayList();
            for (int i = 0; i < gvArticleList.Rows.Count; i++)
            {                
                int ArticleId = Convert.ToInt32(gvArticleList.DataKeys[i].Value);
                // Every row on the page is read from the article table, checked or not, but only
                // checked rows add a condition.
                System.Data.DataRow dr = myIDb.TopRow("*", "article", string.Format("ArticleId={0}", ArticleId), "");
                string Title = dr["Title"].ToString();
                int ArticleClassId = Convert.ToInt32(dr["ArticleClassId"]);
                CheckBox chkF = ((CheckBox)(gvArticleList.Rows[i].FindControl("chkDelete")));
                if (chkF.Checked)
                {
                    // Each condition matches by title and class, so every article sharing that
                    // pair is removed. Delete receives the whole list in one call.
                    DeleteCondition.Add("Title='" + Title.Replace("'", "''") + "'" + "AND ArticleClassId=" + ArticleClassId);
                }
            }
            myIDb.Delete("article", DeleteCondition);
            myIDb.Close();
            // Bind runs before the message is set and does not touch Msg, so the success text
            // still shows.
            Bind();
            Msg.Text = "文章删除成功！";
            Msg.Visible = true;
        }
    }
}

/*
 * Edits one page of a multi-page article whose pages chain through the PreviousPage column: a
 * page's predecessor is its own PreviousPage value, its successor is the row whose PreviousPage is
 * its id, and 0 marks either end. The first load fills the class list and the form for the
 * ArticleId query value and keeps the neighbour ids in two hidden fields. Previous, Next and
 * Insert copy the form into a DataTable in Session["EditTable"] before redirecting, so edits to
 * several pages build up there. Edit writes every cached row back and clears the cache, and Delete
 * removes the current page and relinks the chain.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using FredCK.FCKeditorV2;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;
namespace PelleTro.ERP.Web.admin
{
    public class ArticleEdit : System.Web.UI.Page
    {
        protected ContentChannel ContentChannel;
        protected HyperLink ArticleLink;
        protected Label Msg;
        protected Label MenuName;
        /// <summary>
        /// Shows the current id; Insert_Click and InsertToCache parse its text back to an int, so
        /// it must hold a plain number whenever those run.
        /// </summary>
        protected Label ShowArticleId;
        protected DropDownList ArticleClassIdList;
        protected TextBox lbTitle;
        protected TextBox Author;
        protected TextBox AddTime;
        protected TextBox Intro;
        protected TextBox tb_KeyWords;
        /// <summary>
        /// Hold the successor and predecessor ids as text, 0 when there is none; they survive
        /// postbacks, so the buttons and the cache can read them without another query.
        /// </summary>
        protected HiddenField nextpage;
        protected HiddenField privorpage;
        protected FCKeditor ArticleContent;
        protected RadioButtonList rbl_IsTop;
        protected RadioButtonList rbl_IsNew;
        protected Button Previous;
        protected Button Next;
        protected Button Edit;
        protected Button Button2;
        protected Button Button1;
        //加载页面
        protected void Page_Load(object sender, System.EventArgs e)
        {
            Page.Title = "示例CWMS后台管理";
            // Hidden at the start of every request, so a message shows only when a handler makes
            // it visible again.
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }
            else
            {
                // On postback the style returns to normal, so the error style set during the first
                // load does not carry over.
                Msg.CssClass = "msg";
            }
        }
        //绑定
        protected void Bind()
        {
            // All three values come from session, but only MenuId is checked, and its absence is
            // treated as an expired session.
            string menuid = (string)Session["MenuId"];
            string filename = (string)Session["FileName"];
            string menuname = (string)Session["MenuName"];
            if (menuid == null)
            {
                //session失效后，返回后台主页
               ManagerLogin.Out();            
            }
            else
            {
                // Only the presence of op matters: any value is passed on as op=Hidden in every
                // link and redirect this page builds.
                string strOp = Request.Params["op"]==null ? "" : "&op=Hidden" ;
                ArticleLink.NavigateUrl = "Article.aspx?menuId=" + menuid + strOp;
                MenuName.Text = menuname;

                // A missing ArticleId converts to 0, which shows the prompt to choose an article
                // and disables saving.
                int myArticleId = Convert.ToInt32(Request.QueryString["ArticleId"]);
                if (myArticleId == 0)
                {
                    string op = Request.Params["op"]==null ? "" : "?op=Hidden" ;
                    ShowArticleId.Text = "→ <a href=\"ArticleList.aspx" + op + "\">请选择需编辑的文章</a>";
                    Msg.Text = "→ <a href=\"ArticleList.aspx" + op + "\">请选择需编辑的文章</a>";
                    Msg.CssClass = "errorMsg";
                    Msg.Visible = true;
                    Edit.Enabled = false;
                  
                }
                else
                {
                    ShowArticleId.Text = myArticleId.ToString();
                   

                    DbFactory mydbfactory = new DbFactory();
                    IDb mydb = mydbfactory.DriverDb();
                    // 连接数据库
                    mydb.Open();
                    // 绑定文章分类下拉列表
                    DataTable dt = mydb.DataTable("ClassName,ParentId,ArticleClassId", "ArticleClass", string.Format("MenuId={0}",menuid), "OrderId ASC");
               
                    // The extra column receives the display text, and cloning after adding it
                    // gives the output table the same columns. PopulateTable fills that table from
                    // dt using the name, id and parent columns, with 0 and 0 as its last
                    // arguments.
                    dt.Columns.Add("ClassNameText");
                    DataTable dtreturn = dt.Clone();
                    Function.PopulateTable(dt, dtreturn, "ClassName", "ArticleClassId", "ParentId", 0, 0);

                    // Items show ClassNameText and carry the class id, which Initialization later
                    // matches against the article's ArticleClassId.
                    ArticleClassIdList.DataSource = dtreturn;
                    ArticleClassIdList.DataTextField = "ClassNameText";
                    ArticleClassIdList.DataValueField = "ArticleClassId";
                    ArticleClassIdList.DataBind();

                    //读取文章信息
                    Initialization(myArticleId, mydb);
                    //控制向上滑动图片
                    LBtnOpreationt();
                    // 关闭数据库连接
                    mydb.Close();
                }

            }//end if menuid != null
        }//end bind
        //读取文章信息并绑定
        protected void Initialization(int articleId, IDb myIDb)
        {
            // Expects the id to match a row; with no row, Rows[0] throws before any field is set.
            DataSet ds = myIDb.DataSet("*", "article", string.Format("ArticleId={0}",articleId), "");
            lbTitle.Text = ds.Tables[0].Rows[0]["Title"].ToString();
            AddTime.Text = ds.Tables[0].Rows[0]["AddTime"].ToString();
            Author.Text = ds.Tables[0].Rows[0]["Author"].ToString();
            // Compares the stored class id, as text, with each item value; with no match the list
            // keeps its default selection.
            for (int i = 0; i < ArticleClassIdList.Items.Count; i++)
            {
                if (ArticleClassIdList.Items[i].Value == ds.Tables[0].Rows[0]["ArticleClassId"].ToString())
                {
                    ArticleClassIdList.SelectedIndex = i;
                }
            }

            ArticleContent.Value = ds.Tables[0].Rows[0]["ArticleContent"].ToString();
            //获取文章简介
            Intro.Text = ds.Tables[0].Rows[0]["Intro"].ToString();
            // The stored number is used directly as the item index, so 0 picks the first option
            // and 1 the second.
            rbl_IsTop.SelectedIndex = Convert.ToInt32(ds.Tables[0].Rows[0]["IsTop"].ToString());
            rbl_IsNew.SelectedIndex = Convert.ToInt32(ds.Tables[0].Rows[0]["IsNew"].ToString());
            tb_KeyWords.Text = ds.Tables[0].Rows[0]["KeyWords"].ToString();

            // Must run before LBtnOpreationt, which reads these two hidden fields to decide which
            // buttons to show.
            privorpage.Value = GetPreviousPageId(articleId, myIDb).ToString();
            nextpage.Value = GetNextPageId(articleId, myIDb).ToString();
        }//end initialization
        //按钮修改
        protected void Edit_Click(object sender, System.EventArgs e)
        {
            // IsValid reflects the page validators for this postback.
            if (IsValid == true)
            {
                DbFactory mydbfactory = new DbFactory();
                IDb mydb = mydbfactory.DriverDb();
                mydb.Open();
                DataTable dataTable = new DataTable();
                // The cache may already hold rows for other pages reached through Previous or
                // Next, and creating it only when missing keeps those rows.
                dataTable = (DataTable)Session["EditTable"];

                if (dataTable == null)
                {
                    dataTable = CreatTable();
                    Session["EditTable"] = dataTable;
                }

                // Adds or refreshes the row for the page on screen, so the loop below saves it
                // together with every page edited earlier.
                InsertToCache(dataTable);

                for(int i=0;i<dataTable.Rows.Count;i++)
                {
                    // Each entry gives column name, value, type name and size. AddTime and
                    // PreviousPage are cached but not written back here.
                    string[,] strParam = {
                    {"ArticleClassId",dataTable.Rows[i]["ArticleClassId"].ToString(),"int","0"},
                    {"Title",dataTable.Rows[i]["Title"].ToString(),"NVarChar","32"},
                    {"Author",dataTable.Rows[i]["Author"].ToString(),"NVarChar","32"},
                    {"ArticleContent",dataTable.Rows[i]["ArticleContent"].ToString(),"NText","0"},
                    {"Intro",dataTable.Rows[i]["Intro"].ToString(),"NText","0"},
                    {"IsTop",dataTable.Rows[i]["IsTop"].ToString(),"int","0"},
                    {"IsNew",dataTable.Rows[i]["IsNew"].ToString(),"int","0"},
                    {"KeyWords",dataTable.Rows[i]["KeyWords"].ToString(),"NText","0"}
                    };
                    // The cast to int holds because CreatTable types the ArticleId column as int.
                    mydb.Update("article", strParam, string.Format("ArticleId={0}", (int)dataTable.Rows[i]["ArticleId"]));
                
                }
                // 关闭数据库连接
                mydb.Close();
                //跳转到当前菜单的文章列表页面
                Msg.Text = ("文章更新成功！");
                Msg.Visible = true;
                // Clearing the cache after saving keeps a later editing session from rewriting
                // these rows.
                Session["EditTable"] = null;
                string strOp = Request.Params["op"]==null ? "" : "&op=Hidden" ;
                Response.Redirect( "ArticleList.aspx?MenuId="+Session["MenuId"]+strOp);
            }
        }
        //按钮上一篇
        protected void Previous_Click(object sender, System.EventArgs e)
        {
            DataTable dataTable = new DataTable();
            dataTable = (DataTable)Session["EditTable"];
            // Saves the form into the cache before leaving, so changes on this page are kept until
            // Edit writes them.
            if (dataTable == null)
            {
                dataTable = CreatTable();
                Session["EditTable"] = dataTable;
            }
            InsertToCache(dataTable);

            string strOp = Request.Params["op"]==null ? "" : "&op=Hidden" ;
            // 跳转到编辑页面
            Response.Redirect("ArticleEdit.aspx?ArticleId="+Convert.ToInt32(privorpage.Value)+ strOp);
        }
        //按钮下一篇
        protected void Next_Click(object sender, System.EventArgs e)
        {
            // Works like Previous_Click but moves to the successor id.
            DataTable dataTable = new DataTable();
            dataTable = (DataTable)Session["EditTable"];
            if (dataTable == null)
            {
                dataTable = CreatTable();
                Session["EditTable"] = dataTable;
            }
            InsertToCache(dataTable);
            string strOp = Request.Params["op"]==null ? "" : "&op=Hidden" ;
            // 跳转到编辑页面
            Response.Redirect("ArticleEdit.aspx?ArticleId=" + Convert.ToInt32(nextpage.Value) + strOp);
        }
        /// <summary>
        /// Builds the cache layout. Its column names match the article table, so InsertToCache and
        /// Edit_Click can use the same names.
        /// </summary>
        protected DataTable CreatTable()
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add(new System.Data.DataColumn("ArticleId", typeof(int)));
            dataTable.Columns.Add(new System.Data.DataColumn("ArticleClassId", typeof(int)));
            dataTable.Columns.Add(new System.Data.DataColumn("Title", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("Author", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("ArticleContent", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("AddTime", typeof(DateTime)));
            dataTable.Columns.Add(new System.Data.DataColumn("PreviousPage", typeof(int)));
            dataTable.Columns.Add(new System.Data.DataColumn("Intro", typeof(string)));
            dataTable.Columns.Add(new System.Data.DataColumn("IsTop", typeof(int)));
            dataTable.Columns.Add(new System.Data.DataColumn("IsNew", typeof(int)));
            dataTable.Columns.Add(new System.Data.DataColumn("KeyWords", typeof(string)));
            return dataTable;
        }
        //控制向上图标显示
        public void LBtnOpreationt()
        {
            
            // 设置控件是否显示
            if (Convert.ToInt32(nextpage.Value) != 0)
            {
                // Buttons are only made visible here, never hidden, so a zero id leaves their
                // visibility unchanged.
                Next.Visible = true;
            }
            if (Convert.ToInt32(privorpage.Value) != 0)
            {
                Previous.Visible = true;
            }
        }
        //按钮插入下篇
        protected void Insert_Click(object sender, System.EventArgs e)
        {
            // An empty editor blocks the move to ArticleEditInsert and shows a prompt instead.
            if (ArticleContent.Value == "")
            {
                Msg.Text = "请填写文章内容";
                Msg.Visible = true;
            }
            else
            {
                DataTable dataTable = new DataTable();
                dataTable = (DataTable)Session["EditTable"];
                if (dataTable == null)
                {
                    // The new table is not put into session here; InsertToCache stores it when it
                    // finishes.
                    dataTable = CreatTable();
                }

                InsertToCache(dataTable);

                string strOp = Request.Params["op"]==null ? "" : "&op=Hidden" ;
                // Passes the current id as previorid to the insert page.
                Response.Redirect("ArticleEditInsert.aspx?previorid=" + Convert.ToInt32(ShowArticleId.Text) + strOp);
            }

        }
        //按钮删除
        protected void Delete_Click(object sender, System.EventArgs e)
        {
            // 获取需要删除的文章编号
            int myArticleId = Convert.ToInt32(Request.QueryString["ArticleId"]);
            // 打开数据库连接
            DbFactory mydbfactory = new DbFactory();
            // The current row is read before the delete, so its PreviousPage and MenuId are still
            // available afterwards.
            IDb mydb = mydbfactory.DriverDb();
            mydb.Open();
            // 获取当前文章记录
            DataSet dscurrentArticle = mydb.DataSet("*", "article", "ArticleId=" + myArticleId, "");
            // 获取当前文章的前一条记录
            int PreviousPage = Convert.ToInt32(dscurrentArticle.Tables[0].Rows[0]["PreviousPage"]);
            // 删除当前文章
            mydb.Delete("article", string.Format("ArticleId={0}", myArticleId));
            // 获取当前文章的下一条记录
            DataSet dsnextPageArticle = mydb.DataSet("*", "article", string.Format("PreviousPage={0}", myArticleId), "");
            // 获取preivousPage变量，处理前后删除问题
            string strOp = Request.Params["op"]==null ? "" : "&op=Hidden" ;
            // A successor exists, so it takes over the deleted page's PreviousPage to keep the
            // chain linked. For example, with 5 ← 8 ← 12, deleting 8 finds 12, sets its
            // PreviousPage to 5, and then opens 5.
            if (dsnextPageArticle.Tables[0].Rows.Count > 0)
            {
                int nextpageid = Convert.ToInt32(dsnextPageArticle.Tables[0].Rows[0]["ArticleId"]);
                // The deleted page was the first one, so its successor becomes the new first page
                // with PreviousPage 0 and is opened next.
                if (PreviousPage == 0)
                {
                    // 修改过的值
                    string[,] strParam = {
                {"PreviousPage","0","int","0"}
            
                    };
                    // 更新当前文章下一条记录
                    mydb.Update("article", strParam, string.Format("ArticleId={0}", nextpageid));
                    // 关闭数据库连接                   
                    mydb.Close();
                    // 重定向到当前文章的下一条记录
                    Response.Redirect("ArticleEdit.aspx?ArticleId=" + nextpageid +strOp);
                }
                else
                {

                    // 修改过的值
                    string[,] strParam = {
                        {"PreviousPage",PreviousPage.ToString(),"int","0"}
                
                    };
                    // 更新当前文章下一条记录
                    mydb.Update("article", strParam, string.Format("ArticleId={0}", nextpageid));

                    // 关闭数据库连接                  
                    mydb.Close();
                    // 重定向到当前文章的上一条记录
                    Response.Redirect("ArticleEdit.aspx?ArticleId=" + PreviousPage + strOp);

                }
            }
            else
            {
                // With no successor, a lone page returns to the article list for the MenuId read
                // from the deleted row, and a last page opens its predecessor.
                if (PreviousPage == 0)
                {
                    // 关闭数据库连接                  
                    mydb.Close();
                    //跳转到当前菜单的文章列表页面
                    Response.Redirect("ArticleList.aspx?MenuId=" + Convert.ToInt32(dscurrentArticle.Tables[0].Rows[0]["MenuId"])+strOp);
                }
                else
                {
                    // 关闭数据库连接                  
                    mydb.Close();
                    // 重定向到当前文章的上一条记录
                    Response.Redirect("ArticleEdit.aspx?ArticleId=" + PreviousPage+strOp);
                }

            }

        }//end delete
        //判断当前文章是否有下一条记录
        protected int GetNextPageId(int currentid, IDb myIDb)
        {
            // Returns the ArticleId of the first row whose PreviousPage is the current id, or 0
            // when there is none, which LBtnOpreationt treats as no next page.
            DataSet ds = myIDb.DataSet("*", "article", string.Format("PreviousPage ={0}",currentid), "");
            if (ds.Tables[0].Rows.Count > 0)
            {
                return Convert.ToInt32(ds.Tables[0].Rows[0]["ArticleId"]);
            }
            else
            {
                return 0;
            }
        }
        //获取当前文章的上一条记录，即previousID
        protected int GetPreviousPageId(int currentid, IDb myIDb)
        {
            // Reads the page's own PreviousPage; like Initialization, it needs the row to exist.
            DataSet ds = myIDb.DataSet("*", "article", string.Format("ArticleId ={0}",currentid), "");
            return Convert.ToInt32(ds.Tables[0].Rows[0]["PreviousPage"]);
        }
        //判断文章是否已在某分类下存在同名标题
        protected bool ExistTitle(string title, int articleclassid, int articleid)
        {
            DbFactory mydbfactory = new DbFactory();
            IDb mydb = mydbfactory.DriverDb();
            mydb.Open();

            // Looks only at first pages (PreviousPage 0) in the same class and excludes the given
            // id. Single quotes in the title are doubled before it goes into the filter, and a
            // null title is passed as it is.
            DataSet ds = mydb.DataSet("*", "article", string.Format("Title = '{0}' AND ArticleClassId = {1} AND PreviousPage = 0 AND ArticleId <> {2}",  title == null ? title : title.Replace("'", "''"), articleclassid, articleid),"");
            mydb.Close();
            // Any matching row means the title is already taken.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        protected void InsertToCache(DataTable table)
        {
            // An existing row is found by the query ArticleId, while a new row takes its id from
            // ShowArticleId; after the first load both hold the same id.
            int myArticleId = Convert.ToInt32(Request.QueryString["ArticleId"]);
            int i;
            // i is declared outside the loop so the check below can tell whether the loop ended by
            // break (found) or ran to the end.
            for (i = 0; i < table.Rows.Count; i++)
            {
                if (Convert.ToInt32(table.Rows[i]["ArticleId"]) == myArticleId)
                {
                    table.Rows[i]["ArticleClassId"] = ArticleClassIdList.SelectedValue;
                    table.Rows[i]["Title"] = lbTitle.Text;
                    table.Rows[i]["ArticleContent"] = ArticleContent.Value;
                    table.Rows[i]["PreviousPage"] = Convert.ToInt32(privorpage.Value);
                    // The text goes into a DateTime column, so it must parse as a date.
                    table.Rows[i]["AddTime"] = AddTime.Text;
                    table.Rows[i]["ArticleClassId"] = Convert.ToInt32(ArticleClassIdList.Items[ArticleClassIdList.SelectedIndex].Value);
                    table.Rows[i]["Author"] = Author.Text;
                    table.Rows[i]["Intro"] = Intro.Text;
                    table.Rows[i]["IsTop"] = Convert.ToInt32(rbl_IsTop.SelectedValue);
                    table.Rows[i]["IsNew"] = Convert.ToInt32(rbl_IsNew.SelectedValue);
                    table.Rows[i]["KeyWords"] = tb_KeyWords.Text.Trim();
                    break;
                }
            }
            // i equals the row count only when no row matched. For example, an empty table gives i
            // = 0 = Rows.Count, and a new row is added.
            if (i >= table.Rows.Count)
            {
                DataRow dataRow = table.NewRow();
                dataRow["ArticleId"] = Convert.ToInt32(ShowArticleId.Text);
                dataRow["ArticleClassId"] = ArticleClassIdList.SelectedValue;
                dataRow["Title"] = lbTitle.Text;
                dataRow["ArticleContent"] = ArticleContent.Value;
                dataRow["PreviousPage"] = Convert.ToInt32(privorpage.Value);
                dataRow["AddTime"] = AddTime.Text;
                dataRow["ArticleClassId"] = Convert.ToInt32(ArticleClassIdList.Items[ArticleClassIdList.SelectedIndex].Value);
                dataRow["Author"] = Author.Text;
                dataRow["Intro"] = Intro.Text;
                dataRow["IsTop"] = Convert.ToInt32(rbl_IsTop.SelectedValue);
                dataRow["IsNew"] = Convert.ToInt32(rbl_IsNew.SelectedValue);
                dataRow["KeyWords"] = tb_KeyWords.Text.Trim();
                table.Rows.Add(dataRow);
            }
            // Stored back on every call, which also registers a table that Insert_Click created
            // without saving it.
            Session["EditTable"] = table;
        }
    }
}

/*
 * Lets an administrator add follow-on articles to one being edited, linked to it through
 * PreviousPage. BindData fills the class list and shows the title, author and time of the article
 * held in Session["EditTable"]. Each Insert_Click caches the editor content as a row in
 * Session["EditInsert"] and clears the editor for the next page. Edit_Click caches the current
 * content too, writes the EditTable rows' content and keywords back with Updata, and then Insert
 * adds every cached row and threads them into the chain after the edited article. Both session
 * tables must survive these postbacks, and Insert clears them at the end.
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
    public class ArticleEditInsert : System.Web.UI.Page
    {
        protected ContentChannel ContentChannel;
        protected HyperLink ArticleLink;
        protected Label Msg;
        protected Label MenuName;
        protected DropDownList ArticleClassIdList;
        protected Label ShowArticleTitle;
        protected Label ShowArticleAuthor;
        protected Label ShowAddTime;
        protected TextBox tb_KeyWords;
        protected FredCK.FCKeditorV2.FCKeditor ArticleContent;
        protected Button Edit;
        protected Button Button2;

        //设置页标题
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "示例CWMS后台管理";
                        
            if (!IsPostBack)
            {

                BindData();
                

            }

        }

        /// <summary>
        /// The menu comes from the article named by the previorid query value, and a missing value
        /// converts to 0. If that gives nothing, Session["MenuId"] is used; with neither, the
        /// manager is logged out and nothing is bound.
        /// </summary>
        protected void BindData()
        {
            //获得参数栏目ID
            DbFactory myFactory = new DbFactory();
            IDb myIDb = myFactory.DriverDb();
            myIDb.Open();
            int pid = Convert.ToInt32(Request.QueryString["previorid"]);
            DataRow drMenuId;
            drMenuId = myIDb.TopRow("MenuId", "article", string.Format("ArticleId={0}", pid), "");
            string menuid = drMenuId["MenuId"].ToString();
            // MenuId is empty when the article row carries no menu, since a DBNull value also
            // converts to an empty string.
            if (menuid == "")
            {
                menuid = (string)Session["MenuId"];
                if (menuid == null)
                {
                    ManagerLogin.Out();
                    return;
                }
            }
            DataRow drShowMenu = myIDb.TopRow("MenuName,FileName,MenuId", "menu", string.Format("MenuId={0}",Convert.ToInt32(menuid)) , "");
            int articleClassNum = myIDb.Scalar("count(ArticleClassId)", "ArticleClass", string.Format("MenuId={0}", menuid));
            // A menu with no classes gets one default class named after the menu, so the drop-down
            // has an item to choose.
            if (articleClassNum < 1)//需自动初始化默认article分类
            {
                string[,] intoString ={  
                                    {"ClassName", (string)drShowMenu["MenuName"], "NVarChar","32" },
                                    {"FileName", (string)drShowMenu["FileName"], "NVarChar","32" },
                                    { "MenuId",menuid, "int","0" }, 
                                    { "SiteLanguage",PelleTro.ERP.WebsiteData.SiteInfo.SiteLanguage(), "int","0" }                                      
                                   };
                myIDb.Insert("ArticleClass", intoString);

            }

            DataTable classTable;
            
            // Once this is read the connection is closed, and everything after it works on
            // in-memory tables and session.
            classTable = myIDb.DataTable("ClassName,ParentId,ArticleClassId", "ArticleClass", string.Format("MenuId={0}", menuid), "OrderId ASC");
            myIDb.Close();
            classTable.Columns.Add("ClassNameText");       
            DataTable classList;
            // ClassNameText is added before Clone because Clone copies only the schema; the empty
            // copy then has the column the drop-down uses as its text.
            classList = classTable.Clone();
            Function.PopulateTable(classTable, classList, "ClassName", "ArticleClassId", "ParentId", 0, 0);
            ArticleClassIdList.DataSource = classList;
            ArticleClassIdList.DataTextField = "ClassNameText";
            ArticleClassIdList.DataValueField = "ArticleClassId";
            ArticleClassIdList.DataBind();

            string articleClassId = Request.QueryString["articleClassId"];
            if (articleClassId != null)
            {
                ArticleClassIdList.SelectedValue = articleClassId;
            }

            DataTable dt = new DataTable();
            // Session["EditTable"] must hold a table with at least one row, and row 0 is the
            // article being edited.
            dt = (DataTable)Session["EditTable"];          
            ShowArticleTitle.Text = dt.Rows[0]["Title"].ToString();          
            ShowAddTime.Text = dt.Rows[0]["AddTime"].ToString();
            ShowArticleAuthor.Text = dt.Rows[0]["Author"].ToString();
            // This loop runs after the selection from the query value, so the edited article's own
            // class wins whenever it is in the list.
            for (int i = 0; i < ArticleClassIdList.Items.Count; i++)
            {
                if (ArticleClassIdList.Items[i].Value == dt.Rows[0]["ArticleClassId"].ToString())
                {
                    ArticleClassIdList.SelectedIndex = i;
                }
            }
            //显示菜单名
            Session["MenuName"] = (string)drShowMenu["MenuName"];
            Session["FileName"] = (string)drShowMenu["FileName"];
            // Session["MenuId"] is refreshed here; InsertToCache and Edit_Click's redirect read it
            // later.
            Session["MenuId"] = (string)drShowMenu["MenuId"];
            MenuName.Text = (string)drShowMenu["MenuName"];
        }

        /// <summary>
        /// Each click adds one cached page and clears the editor for the next one. Nothing reaches
        /// the database until Edit_Click.
        /// </summary>
        protected void Insert_Click(object sender, EventArgs e)
        {
            if (ArticleContent.Value == "")
            {
                Msg.Text = "请填写新闻内容";
                Msg.Visible = true;
            }
            else
            {                   
                DataTable dt = new DataTable();
                dt = (DataTable)Session["EditInsert"];

                if (dt == null)
                {
                    dt = GetTable();
                    Session["EditInsert"] = dt;
                }

                InsertToCache(dt);//调用存缓方法
                ArticleContent.Value = "";

            }
        }

        //得到临时表的字段
        public DataTable GetTable()
        {
            // Schema of the cache rows. PreviousPage here is only a placeholder, because Insert
            // computes the real link.
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add(new DataColumn("Title", typeof(string)));
            dataTable.Columns.Add(new DataColumn("ArticleContent", typeof(string)));
            dataTable.Columns.Add(new DataColumn("Author", typeof(string)));
            dataTable.Columns.Add(new DataColumn("MenuId", typeof(int)));
            dataTable.Columns.Add(new DataColumn("ArticleClassId", typeof(int)));
            dataTable.Columns.Add(new DataColumn("AddTime", typeof(string)));
            dataTable.Columns.Add(new DataColumn("PreviousPage", typeof(int)));
            dataTable.Columns.Add(new DataColumn("KeyWords", typeof(string)));
            return dataTable;
        }

        //用数据表临时存缓数据
        protected void InsertToCache(DataTable table)
        {
            // The labels keep their text across postbacks through view state, so every cached row
            // carries the edited article's title, author and time. Only content, keywords and
            // class come from the current post.
            DataRow datarow = table.NewRow();
            datarow["Title"] = ShowArticleTitle.Text;
            datarow["ArticleContent"] = ArticleContent.Value;
            datarow["Author"] = ShowArticleAuthor.Text;
            datarow["MenuId"] = Convert.ToInt32(Session["MenuId"]);
            datarow["PreviousPage"] = 0;
            // The class is taken from the selection at click time, so cached pages can differ in
            // class.
            datarow["ArticleClassId"] = Convert.ToInt32(ArticleClassIdList.Items[ArticleClassIdList.SelectedIndex].Value);
            datarow["AddTime"] = ShowAddTime.Text;
            
            datarow["KeyWords"] = tb_KeyWords.Text;
            table.Rows.Add(datarow);
            Session["EditInsert"] = table;
        }

        //编辑多个插入
        protected void Edit_Click(object sender, EventArgs e)
        {
            //编辑一个后可插入多条同样的
            DbFactory myFactory = new DbFactory();
            IDb myIDb = myFactory.DriverDb();
            myIDb.Open();
            if (ArticleContent.Value == "")
            {
                Msg.Text = "请填写新闻内容";
                Msg.Visible = true;
            }
            else
            {             
                DataTable dt = new DataTable();
                dt = (DataTable)Session["EditInsert"];

                if (dt == null)
                {
                    dt = GetTable();
                    Session["EditInsert"] = dt;
                }

                // Whatever is still in the editor becomes the last cached page before anything is
                // written.
                InsertToCache(dt);//调用存缓方法

                DataTable dt2 = new DataTable();
                dt2 = (DataTable)Session["EditTable"];
                DataSet ods = myIDb.DataSet("*", "article", string.Format("ArticleId={0}", dt2.Rows[0]["ArticleId"]), "");
                string title = ods.Tables[0].Rows[0]["Title"].ToString(); //找到数据库的本标题即可找出当前栏目

                string[,] article ={{ "Title",dt2.Rows[0]["Title"].ToString(),"NVChar","32" },
                               { "Author", dt2.Rows[0]["Author"].ToString(),"NVChar","32" }, 
                               { "ArticleClassId", dt2.Rows[0]["ArticleClassId"].ToString(),"NVChar","32" },
                               { "AddTime", dt2.Rows[0]["AddTime"].ToString(),"NVChar","32" }};

                // The order of these calls matters. The edited article is updated first, then the
                // cached rows are inserted, and Insert relies on the newest ids to link them.
                Updata(dt2, myIDb);//先更新本条记录
                Insert(dt, myIDb);//找到对应同一栏目下的新插入的记录

                myIDb.Close();

                // Any op value, even an empty one, is passed on as op=Hidden; for example, MenuId
                // 5 gives ArticleList.aspx?MenuId=5&op=Hidden. Without op, nothing is appended.
                string op = Request.Params["op"] == null ? "" : "&op=Hidden";

               Response.Redirect("ArticleList.aspx?MenuId=" + Convert.ToInt32(Session["MenuId"])+ op);

            }
        }

        /// <summary>
        /// Writes each row's ArticleContent and KeyWords back to its ArticleId, so the table needs
        /// an ArticleId column. Clearing the session entry does not affect the table passed in.
        /// </summary>
        public void Updata(DataTable table, IDb myIDb)  //更新数据库
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {               
                    string[,] article ={{ "ArticleContent",table.Rows[i]["ArticleContent"].ToString(),"NText","0" },
                                   {"KeyWords",table.Rows[i]["KeyWords"].ToString(),"NText","0" }

                                       };
                    myIDb.Update("article",article , string.Format("ArticleId={0}",Convert.ToInt32(table.Rows[i]["ArticleId"])));
                    Session["EditTable"] = null;

            }
        }

        //存入数据库
        public void Insert(DataTable table, IDb myIDb)
        {
            // The new rows are chained through PreviousPage. Example: edited article 10 is
            // followed by article 11 (PreviousPage 10), and two cached pages get ids 20 and 21.
            // Row 0 gets PreviousPage 10 and nextPageId becomes 11; row 1 gets PreviousPage 20
            // through GetNextPage; then LinkNextPage sets article 11's PreviousPage to 21, giving
            // the chain 10, 20, 21, 11.
            int nextPageId = 0;
            for (int i = 0; i < table.Rows.Count; i++)//第一次根据传递过来的只一栏目自增ID
            {
                string title = table.Rows[i]["Title"].ToString();
                DateTime time = Convert.ToDateTime(table.Rows[i]["AddTime"]);
                string content = table.Rows[i]["ArticleContent"].ToString();
                string author = table.Rows[i]["Author"].ToString();
                int articleClassId = Convert.ToInt32(table.Rows[i]["ArticleClassId"]);
                int previousPageId = 0;
                if (i == 0)
                {
                    // Row 0 follows the edited article. The article that currently follows it is
                    // remembered in nextPageId so it can be relinked after the loop, and with none
                    // the value stays 0.
                    previousPageId = Convert.ToInt32(Request.QueryString["previorid"]);//此行为找到首位ID
                    DataSet first = myIDb.DataSet("*", "article", string.Format("PreviousPage={0}",previousPageId), "");
                    if (first.Tables[0].Rows.Count > 0)
                    {
                        nextPageId = Convert.ToInt32(first.Tables[0].Rows[0]["ArticleId"]);//再找下一位ID,为下个记录的下一位做出标记 
                    }
                }
                else
                {
                    // Each later row follows the newest article with its own title and class,
                    // which is the row inserted on the previous pass when both match.
                    previousPageId = GetNextPage(table.Rows[i]["Title"].ToString(), Convert.ToInt32(table.Rows[i]["ArticleClassId"]), myIDb);
                }
                string[,] cmdstr ={{ "Title", table.Rows[i]["Title"].ToString(),"NVChar","32" },
                                   {"ArticleContent",table.Rows[i]["ArticleContent"].ToString(),"NText","0"},
                                   {"Author",table.Rows[i]["Author"].ToString(),"NVChar","32"},
                                    {"ArticleClassId",table.Rows[i]["ArticleClassId"].ToString(),"int","0"},
                                   { "AddTime", table.Rows[i]["AddTime"].ToString(),"NVChar","32" },
                                    {"PreviousPage",previousPageId.ToString(),"int","0"},
                                    { "MenuId", table.Rows[i]["MenuId"].ToString(),"int","0"},
                                     {"KeyWords",table.Rows[i]["KeyWords"].ToString(),"NText","0" }
                                  };

                myIDb.Insert("article", cmdstr);//临时数据表插入数据

            }
            LinkNextPage(nextPageId, myIDb); //给倒数第二个记录下个ID赋值

            // Removing the AllNews cache entry and both session tables lets the next edit start
            // empty.
            Cache.Remove("AllNews");
            Session["EditTable"] = null;
            Session["EditInsert"] = null;
           
        }

        //记录下一条的ID

        protected void LinkNextPage(int nextPageId, IDb myIDb)
        {

            // The highest ArticleId in the whole table is taken as the last page just inserted,
            // and the old successor's PreviousPage is pointed at it.
            DataRow dr= myIDb.TopRow("ArticleId", "article", "", "ArticleId DESC");

            int lastArticleId = Convert.ToInt32(dr["ArticleId"]);

             string[,] field ={ { "PreviousPage", lastArticleId.ToString(), "int", "0" } };

             myIDb.Update("article",field , string.Format("ArticleId={0}",nextPageId));
        }

      
        //取下一条ID

        protected int GetNextPage(string title, int articleclassid, IDb myIDb)
        {
            // Single quotes in the title are doubled for the SQL literal. Results come highest
            // ArticleId first and row 0 is returned, so at least one match must exist.
            DataSet next = myIDb.DataSet("*", "article", string.Format("Title='{0}' AND ArticleClassId={1}", title.Replace("'", "''"), articleclassid), " ArticleId DESC");
            return Convert.ToInt32(next.Tables[0].Rows[0]["ArticleId"]);
        }
    }
}

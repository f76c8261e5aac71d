/*
 * Two back-office pages build a multi-page article for one menu. The Article form takes the title,
 * author, time and first page. Its Insert button stages that page as a row of the session
 * DataTable "ArticleTable" and redirects to ArticleInsert.aspx; its Add button stages the page and
 * writes every staged row to the article table at once. ArticleInsert shows the staged title,
 * author and time from the first row and stages each further page on Insert. Its Add writes all
 * staged rows and redirects back to Article.aspx. Each page after the first stores in PreviousPage
 * the ArticleId of the page saved just before it, so rows are written in staging order, and the
 * session table is set to null once written.
 */
using System;
using System.Data;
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
    /// <summary>
    /// Back-office form that adds articles to one menu's content section; "Insert" stages a page in
    /// session and reloads, "Add" stages the current page and then writes every staged page in one
    /// pass.
    /// </summary>
    public class Article : System.Web.UI.Page
    {
        protected ContentChannel ContentChannel;
        protected Label Msg;
        protected Label MenuName;
        protected DropDownList ArticleClassIdList;
        protected TextBox ArticleTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox Author;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox AddTime;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected CustomValidator CustomValidator1;
        protected TextBox Intro;
        protected TextBox tb_KeyWords;
        /// <summary>
        /// Its Value holds the page body; an empty Value stops both buttons with a message before
        /// anything is staged.
        /// </summary>
        protected FredCK.FCKeditorV2.FCKeditor ArticleContent;
        protected RadioButtonList rbl_IsTop;
        protected RadioButtonList rbl_IsNew;
        protected Button Add;
        protected Button Insert;

        /// <summary>
        /// Msg is hidden on every request, so a message appears only in the response of the handler
        /// that sets it. Binding and the default AddTime happen only on the first request, so
        /// postbacks keep what the user typed.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "星辰CWMS后台管理";
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
                // DateTime.Now.ToString() uses the current culture, the same culture
                // Convert.ToDateTime in CustomValidator1_ServerValidate parses with, so the
                // default time passes that check.
                AddTime.Text = System.DateTime.Now.ToString();
            }
        }
        /// <summary>
        /// Loads the menu and its article classes, fills the class dropdown and the author, and
        /// records the menu in session for later postbacks. One open connection serves both reads
        /// and the possible class insert.
        /// </summary>
        protected void Bind()
        {
            // The menu comes from the query string first and falls back to the session copy; with
            // neither, the manager is logged out and nothing is bound.
            string strMenuId = Request.QueryString["menuId"];
            if (strMenuId == null)
            {
                string tmpId = (string)Session["MenuId"];
                if (tmpId == null)
                {
                    ManagerLogin.Out();
                    return;
                }
                else
                    strMenuId = tmpId;
            }
            // Round-tripping through Convert.ToInt32 means only an integer reaches the SQL filters
            // below; a non-numeric id throws here.
            strMenuId = Convert.ToInt32(strMenuId).ToString();
            DbFactory factory = new DbFactory();
            IDb database = factory.DriverDb();
            database.Open();
            // Assumes the menu row exists; a missing row makes the casts of row["MenuName"] below
            // fail.
            DataRow row = database.TopRow("MenuName,FileName,MenuId", "menu", string.Format("MenuId={0}", strMenuId), "");
            // The count decides whether a default class must be created before the dropdown query
            // runs.
            int rowCount = database.Scalar("count(ArticleClassId)", "ArticleClass", string.Format("MenuId={0}", strMenuId));
            // A menu with no article class gets one created from its own name and file name, so
            // the dropdown is never empty.
            if (rowCount < 1)
            {
                // Each entry is name, value, type name and size, the same four-column shape used
                // for the article inserts below.
                string[,] tmpSendData = new string[,] {
						{"ClassName", (string)row["MenuName"], "NVarChar", "32"},
						{"FileName",(string)row["FileName"], "NVarChar", "32"},
						{"MenuId",strMenuId, "int", "0"},
						{"SiteLanguage", SiteInfo.SiteLanguage(),"int","0"}
				};
                database.Insert("ArticleClass", tmpSendData);
            }
            // The class list is read after the possible insert, so a newly created default class
            // is included.
            DataTable tableClass = database.DataTable("ClassName,ParentId,ArticleClassId", "ArticleClass", string.Format("MenuId={0}", strMenuId), "OrderId ASC");
            database.Close();
            tableClass.Columns.Add("ClassNameText");
            // Clone copies only the schema, including the added ClassNameText column, so
            // PopulateTable fills an empty table of the same shape.
            DataTable tableResult = tableClass.Clone();
            // Flattens the parent/child classes into ClassNameText starting from ParentId 0, so
            // the dropdown shows the hierarchy in OrderId order.
            Function.PopulateTable(tableClass, tableResult, "ClassName", "ArticleClassId", "ParentId", 0, 0);
            ArticleClassIdList.DataSource = tableResult;
            ArticleClassIdList.DataTextField = "ClassNameText";
            ArticleClassIdList.DataValueField = "ArticleClassId";
            ArticleClassIdList.DataBind();
            string articleclassId = Request.QueryString["articleClassId"];
            if (articleclassId != null)
            {
                // Setting a value that is not among the bound items throws, so articleClassId must
                // belong to this menu.
                ArticleClassIdList.SelectedValue = articleclassId;
            }
            // A pen name kept in session prefills Author; without one the field keeps its rendered
            // text.
            string penName = (string)Session["penName"];
            if (penName != null)
            {
                Author.Text = penName;
            }

            // These session values let later requests without menuId in the query string fall back
            // to this menu.
            Session["MenuName"] = (string)row["MenuName"];
            Session["FileName"] = (string)row["FileName"];
            Session["MenuId"] = (string)row["MenuId"];
            MenuName.Text = (string)row["MenuName"];
        }

        /// <summary>
        /// Saves the current page together with any pages staged earlier by Insert_Click.
        /// </summary>
        protected void Add_Click(object sender, System.EventArgs e)
        {
            // A missing MenuId falls back to the session copy, as in Bind.
            int menuid = Convert.ToInt32(Request.QueryString["MenuId"] ?? (string)Session["MenuId"]);
            // Validation is checked only after menuid is read, so a non-numeric MenuId throws even
            // on an invalid form; with no value at all Convert.ToInt32 of null yields 0.
            if (!Page.IsValid)
                return;
            // Duplicate titles are only checked against saved articles in the chosen class, not
            // against pages still staged in session.
            if (!HaveTitle(ArticleTitle.Text, Convert.ToInt32(ArticleClassIdList.SelectedValue)))
            {
                // An empty editor Value shows the message and returns before the page is staged or
                // written.
                if (ArticleContent.Value == "")
                {
                    Msg.Text = "请填写文章内容";
                    Msg.Visible = true;
                    return;
                }
                // The current page is appended to the staged table first, so InsertToDB always has
                // at least one row.
                InsertToSession(menuid);
                InsertToDB();
            }
        }
        /// <summary>
        /// Writes staged pages in order: the first gets PreviousPage 0, each later one points to
        /// the highest ArticleId in the previous page's menu and class, i.e. the page just
        /// inserted, chaining the pages together.
        /// </summary>
        protected void InsertToDB()
        {
            // The session table replaces the fresh one at once; its row order is the page order
            // used for linking.
            DataTable tableArticle = new DataTable();
            tableArticle = (DataTable)Session["ArticleTable"];
            DbFactory factory = new DbFactory();
            IDb database = factory.DriverDb();
            // This one connection serves all inserts; GetMaxId opens its own connection for each
            // lookup.
            database.Open();
            // Intro, IsTop, IsNew and KeyWords come from the current form for every row, not from
            // the staged values.
            for (int count = 0; count < tableArticle.Rows.Count; count++)
            {
                String[,] tmpSendData;
                if (count == 0)
                {
                    // Row values become text through ToString, so the DateTime in AddTime is sent
                    // as current-culture text.
                    tmpSendData = new string[,] { 
				{"ArticleClassId", tableArticle.Rows[count]["ArticleClassId"].ToString(), "int", "0"},
				{"Title", tableArticle.Rows[count]["Title"].ToString(), "NVarChar", "32"},
				{"Author",tableArticle.Rows[count]["Author"].ToString(), "NVarChar", "32"},
				{"ArticleContent",tableArticle.Rows[count]["ArticleContent"].ToString(), "NText", "0"},
				{"MenuId", tableArticle.Rows[count]["MenuId"].ToString(), "int", "0"},
				{"AddTime",tableArticle.Rows[count]["AddTime"].ToString(), "DateTime", "0"},
				{"SiteLanguage",tableArticle.Rows[count]["SiteLanguage"].ToString(), "int", "0"},
				{"PreviousPage","0", "int", "0"},
				{"Intro",Intro.Text, "NText", "0"},
                {"IsTop",rbl_IsTop.SelectedValue, "int", "0"},
                {"IsNew",rbl_IsNew.SelectedValue, "int", "0"},
                {"KeyWords",tb_KeyWords.Text, "NText", "0"}};
                    database.Insert("Article", tmpSendData);
                }
                else
                {
                    // Must run after the previous row's insert, or the link would point to an
                    // older article.
                    int Max_id = GetMaxId(Convert.ToInt32(tableArticle.Rows[count - 1]["MenuId"]), Convert.ToInt32(tableArticle.Rows[count - 1]["ArticleClassId"]));
                    // For three staged pages A, B and C, A is inserted with PreviousPage 0; before
                    // B, GetMaxId returns A's new ArticleId, say 41, so B gets 41; before C it
                    // returns B's id, say 42, so C gets 42.
                    tmpSendData = new string[,] { 
				{"ArticleClassId", tableArticle.Rows[count]["ArticleClassId"].ToString(), "int", "0"},
				{"Title", tableArticle.Rows[count]["Title"].ToString(), "NVarChar", "32"},
				{"Author",tableArticle.Rows[count]["Author"].ToString(), "NVarChar", "32"},
				{"ArticleContent",tableArticle.Rows[count]["ArticleContent"].ToString(), "NText", "0"},
				{"MenuId", tableArticle.Rows[count]["MenuId"].ToString(), "int", "0"},
				{"AddTime",tableArticle.Rows[count]["AddTime"].ToString(), "DateTime", "0"},
				{"SiteLanguage",tableArticle.Rows[count]["SiteLanguage"].ToString(), "int", "0"},
				{"PreviousPage",Max_id.ToString(), "int", "0"},
				{"Intro",Intro.Text, "NText", "0"},
                {"IsTop",rbl_IsTop.SelectedValue, "int", "0"},
                {"IsNew",rbl_IsNew.SelectedValue, "int", "0"},
                {"KeyWords",tb_KeyWords.Text, "NText", "0"}};
                    database.Insert("Article", tmpSendData);
                }
            }
            database.Close();
            Msg.Text = "文章添加成功！";
            // Only the title and body are cleared; author, time, intro, keywords and the two flags
            // stay filled for the next article.
            ArticleTitle.Text = "";
            ArticleContent.Value = "";
            Msg.Visible = true;
            // Clearing the staged table starts the next article with an empty chain.
            Session["ArticleTable"] = null;
        }
        /// <summary>
        /// Returns the largest ArticleId in the given menu and class by reading the top row ordered
        /// by ArticleId descending.
        /// </summary>
        protected int GetMaxId(int menuid, int articleClassId)
        {
            DbFactory factory = new DbFactory();
            IDb database = factory.DriverDb();
            database.Open();
            // With no matching article Max_row is null and reading it below fails; in InsertToDB
            // the previous insert guarantees a match.
            DataRow Max_row = database.TopRow("*", "article", string.Format("MenuId={0} AND ArticleClassId={1}", menuid, articleClassId), "ArticleId DESC");
            database.Close();
            return Convert.ToInt32(Max_row["ArticleId"]);
        }
        /// <summary>
        /// Stages the current page without saving and reloads the form for the next page of the
        /// same article.
        /// </summary>
        protected void Insert_Click(object sender, System.EventArgs e)
        {
            // The same checks as Add_Click run in the same order: a valid form, a title not yet
            // used in the chosen class, and a non-empty body.
            if (!Page.IsValid)
                return;
            if (!HaveTitle(ArticleTitle.Text, Convert.ToInt32(ArticleClassIdList.SelectedValue)))
            {
                if (ArticleContent.Value == "")
                {
                    Msg.Text = "请填写文章内容";
                    Msg.Visible = true;
                    return;
                }
                // Unlike Add_Click, the menu id is read only after the checks pass.
                int menuid = Convert.ToInt32(Request.QueryString["MenuId"] ?? (string)Session["MenuId"]);
                InsertToSession(menuid);
                // Keeps the "op" marker across the redirect so the reloaded page is shown the same
                // way.
                string hidden = Request.Params["op"] == null ? "" : "&op=Hidden";
                // Redirect ends this request, so the form is not rendered again here;
                // ArticleInsert.aspx shows the staged row instead.
                Response.Redirect("ArticleInsert.aspx?MenuId=" + menuid + hidden);
            }
        }
        /// <summary>
        /// Appends the form as one row of the staged table. The row keeps the typed columns from
        /// CreatTable, so MenuId, ArticleClassId, IsTop and IsNew are converted to Int32 as they
        /// are assigned.
        /// </summary>
        protected void InsertToSession(int menuid)
        {
            DataTable tableArticle = new DataTable();
            tableArticle = (DataTable)Session["ArticleTable"];
            // The table is created lazily and lives in session until InsertToDB clears it.
            if (tableArticle == null)
            {
                tableArticle = CreatTable();
                Session["ArticleTable"] = tableArticle;
            }
            DataRow row = tableArticle.NewRow();
            row["Title"] = ArticleTitle.Text;
            row["ArticleContent"] = ArticleContent.Value;
            row["Author"] = Author.Text;
            row["MenuId"] = menuid;
            row["ArticleClassId"] = ArticleClassIdList.SelectedValue;
            // AddTime text is parsed into a DateTime column here; CustomValidator1 checks it is
            // parseable beforehand.
            row["AddTime"] = AddTime.Text;
            row["SiteLanguage"] = SiteInfo.SiteLanguage();
            // PreviousPage is staged as 0; InsertToDB sets the real link when it writes the row.
            row["PreviousPage"] = 0;
            row["Intro"] = Intro.Text.Trim();
            row["IsTop"] = rbl_IsTop.SelectedValue.Trim();
            row["IsNew"] = rbl_IsNew.SelectedValue.Trim();
            row["KeyWords"] = tb_KeyWords.Text.Trim();
            tableArticle.Rows.Add(row);
            Session["ArticleTable"] = tableArticle;
        }
        /// <summary>
        /// Defines the twelve staged columns, whose names match the fields InsertToDB reads back.
        /// </summary>
        protected DataTable CreatTable()
        {
            DataTable tableArticle = new DataTable();
            tableArticle.Columns.Add(new DataColumn("Title", typeof(System.String)));
            tableArticle.Columns.Add(new DataColumn("ArticleContent", typeof(System.String)));
            tableArticle.Columns.Add(new DataColumn("Author", typeof(System.String)));
            tableArticle.Columns.Add(new DataColumn("MenuId", typeof(System.Int32)));
            tableArticle.Columns.Add(new DataColumn("ArticleClassId", typeof(System.Int32)));
            tableArticle.Columns.Add(new DataColumn("AddTime", typeof(System.DateTime)));
            tableArticle.Columns.Add(new DataColumn("SiteLanguage", typeof(System.Int32)));
            tableArticle.Columns.Add(new DataColumn("PreviousPage", typeof(System.Int32)));
            tableArticle.Columns.Add(new DataColumn("Intro", typeof(System.String)));
            tableArticle.Columns.Add(new DataColumn("IsTop", typeof(System.Int32)));
            tableArticle.Columns.Add(new DataColumn("IsNew", typeof(System.Int32)));
            tableArticle.Columns.Add(new DataColumn("KeyWords", typeof(System.String)));
            return tableArticle;
        }

        /// <summary>
        /// Accepts any text Convert.ToDateTime can parse under the current culture.
        /// </summary>
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // Unparseable text makes Convert.ToDateTime throw, which the catch turns into an
            // invalid result.
            try
            {
                DateTime dt = Convert.ToDateTime(AddTime.Text);
                args.IsValid = true;
            }
            catch
            {
                args.IsValid = false;
            }
        }


        /// <summary>
        /// Counts saved articles with exactly this title in the class. On a match it also sets and
        /// shows Msg, so callers only need to stop.
        /// </summary>
        protected bool HaveTitle(string Title, int ArticleClassId)
        {
            DbFactory factory = new DbFactory();
            IDb database = factory.DriverDb();
            database.Open();
            // Doubling single quotes keeps the title inside its SQL string literal, e.g. O'Neil
            // becomes O''Neil.
            string safeTitle = Title == null ? "" : Title.Replace("'", "''");
            // ArticleClassId is an int, so only the title needs quoting in the filter.
            int rowCount = database.Scalar("count(Title)", "article", string.Format("Title='{0}' AND ArticleClassId={1}", safeTitle, ArticleClassId));
            database.Close();
            if (rowCount == 0)
                return false;
            Msg.Text = "该类中已存在此标题的文章";
            Msg.Visible = true;
            return true;
        }
    }

    public partial class ArticleInsert : System.Web.UI.Page
    {
        /// <summary>
        /// On a postback Msg gets the css class msg. On the first request LTitle first gets the
        /// current time, and Bind then replaces it with the staged title.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title ="星辰CWMS后台管理";
            Msg.Visible = false;
            if (!IsPostBack)
            {
                LTitle.Text = DateTime.Now.ToString();
                Bind();  
            }
            else
            { 
                Msg.CssClass="msg";
            }
        }
        /// <summary>
        /// Reads the menu and its classes for the MenuId in the query string and shows the first
        /// staged row. It expects Session["ArticleTable"] to hold at least one row, as the Article
        /// form's Insert leaves it.
        /// </summary>
        protected void Bind()
        {
           // A missing MenuId gives 0 from Convert.ToInt32.
           int MenuId =Convert.ToInt32(Request.QueryString["MenuId"]);
             DataTable dt = new DataTable();
             dt = (DataTable)Session["ArticleTable"];

             DbFactory dbFactory = new DbFactory();
            IDb db=dbFactory.DriverDb();

            db.Open();
             DataRow dr = db.TopRow("MenuName,FileName,MenuId", "menu", String.Format("MenuId={0}", MenuId),"");
            DataTable dtArticleClass = new DataTable();

            // Classes are listed flat in ArticleClassId order, without the hierarchy text
            // Article.Bind builds.
            dtArticleClass = db.DataTable("*", "articleClass", String.Format("MenuId={0}", MenuId), "ArticleClassId ASC");

                ArticleClassIdList.DataSource = dtArticleClass;
                ArticleClassIdList.DataTextField = "ClassName";
                ArticleClassIdList.DataValueField = "ArticleClassId";
                ArticleClassIdList.DataBind();
            db.Close();
            // Selects the item whose value matches the first staged page's class; with no match
            // the dropdown keeps its default selection.
            for (int i = 0; i < ArticleClassIdList.Items.Count; i++)
            {
                if (ArticleClassIdList.Items[i].Value ==dt.Rows[0]["ArticleClassId"].ToString())
                {
                    ArticleClassIdList.SelectedIndex = i;
                    break;
                }
            }
            // Title, author and time come from row 0, so every later page of this article shares
            // the first page's title.
            LTitle.Text = dt.Rows[0]["Title"].ToString();
            Author.Text = dt.Rows[0]["Author"].ToString();
            // The staged DateTime is shown as current-culture text, which the validator parses
            // back on the next postback.
            AddTime.Text = dt.Rows[0]["AddTime"].ToString();

            MenuName.Text =(string)dr["MenuName"];
        }
        /// <summary>
        /// Stages the current page, then writes every staged row with each page linked to the one
        /// before. It clears the table and returns to Article.aspx.
        /// </summary>
        protected void Add_Click(object sender, EventArgs e)
        {
            int MenuId = Convert.ToInt32(Request.QueryString["MenuId"]);
            if (IsValid)
            {
                // An empty body shows the message, and the page is neither staged nor written.
                if (ArticleContent.Value == "")
                {
                    Msg.Text = "请填写文章内容";
                    Msg.Visible = true;
                }
                else
                {
                    DataTable dt = new DataTable();
                    // dt is the same object that InsertToSession appends to, so the loop also
                    // writes the page being added.
                    dt = (DataTable)Session["ArticleTable"];
                    InsertToSession(MenuId);
                    DbFactory dbFactory =new DbFactory();
                    IDb db=dbFactory.DriverDb();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                       string[,] values;
                        if (i == 0)
                        {
                            // MenuId and SiteLanguage come from session and SiteInfo rather than
                            // from the staged row.
                            values = new string[12, 4]{ 
                                {"ArticleClassId", dt.Rows[i]["ArticleClassId"].ToString(), "int", "0"}, 
                                {"Title", dt.Rows[i]["Title"].ToString(), "NVarChar", "32"}, 
                                {"Author", dt.Rows[i]["Author"].ToString(), "NVarChar", "32"}, 
                                {"ArticleContent", dt.Rows[i]["ArticleContent"].ToString(), "NText", "0"}, 
                                {"MenuId", (string)Session["MenuId"], "int", "0"}, 
                                {"AddTime", dt.Rows[i]["AddTime"].ToString(), "DateTime", "0"}, 
                                {"SiteLanguage", SiteInfo.SiteLanguage(), "int", "0"},
                                {"PreviousPage", "0", "int", "0"},
                                {"Intro", dt.Rows[i]["Intro"].ToString(), "NText", "0"},
                                {"IsTop", dt.Rows[i]["IsTop"].ToString(), "int", "0"},
                                {"IsNew", dt.Rows[i]["IsNew"].ToString(), "int", "0"},
                                {"KeyWords", dt.Rows[i]["KeyWords"].ToString(), "NText", "0"}};
                            // The connection is opened and closed around each insert.
                            db.Open();
                            db.Insert("article", values);
                            db.Close();
                        }
                        else
                        {
                            // Select finds the newest ArticleId with the previous row's title and
                            // class. Every page shares the first title, so that is the page
                            // inserted in the previous iteration.
                            int previousPage = Select(dt.Rows[i - 1]);

                            // Later pages send nine fields, without Intro, IsTop or IsNew.
                            values = new string[9, 4]{ 
                                {"ArticleClassId", dt.Rows[i]["ArticleClassId"].ToString(), "int", "0"}, 
                                {"Title", dt.Rows[i]["Title"].ToString(), "NVarChar", "32"}, 
                                {"Author", dt.Rows[i]["Author"].ToString(), "NVarChar", "32"}, 
                                {"ArticleContent", dt.Rows[i]["ArticleContent"].ToString(), "NText", "0"}, 
                                {"MenuId", (string)Session["MenuId"], "int", "0"}, 
                                {"AddTime", dt.Rows[i]["AddTime"].ToString(), "DateTime", "0"}, 
                                {"SiteLanguage",SiteInfo.SiteLanguage(), "int", "0"},
                                {"PreviousPage", previousPage.ToString(), "int", "0"},
                                {"KeyWords", dt.Rows[i]["KeyWords"].ToString(), "NText", "0"}
                            };
                            db.Open();
                            db.Insert("article", values);
                            db.Close();
                        }
                    }
                    Msg.Text = "文章添加成功！";
                    Msg.Visible = true;
                Session["ArticleTable"] = null;
                // The op marker is carried back to Article.aspx, as the Article form's redirect
                // does.
                string Hidden =Request.Params["op"] == null ? "" : "&op=Hidden";
                Response.Redirect("Article.aspx?MenuId="+MenuId+Hidden);
                }
            }
        }
         /// <summary>
         /// Returns the ArticleId of the newest article with the row's title in the row's class;
         /// quotes in the title are doubled to keep it inside the SQL literal.
         /// </summary>
         protected int Select(DataRow dr)
        {
            DbFactory dbFactory =new DbFactory();
            IDb db =dbFactory.DriverDb();
            db.Open();
            DataRow article =db.TopRow("ArticleId","article",string.Format("Title='{0}'AND ArticleClassId={1}",Convert.ToString(dr["Title"]).Replace("'", "''"),dr["ArticleClassId"]),"ArticleId desc");
            db.Close();
            return Convert.ToInt32(article["ArticleId"]);
        } 
        /// <summary>
        /// Stages the current page and clears only the editor, staying on this page so the next
        /// page can be typed. No title check is made here.
        /// </summary>
        protected void Insert_Click(object sender, EventArgs e)
        {
              // MenuId is read from the query string only, without a session fallback.
              int MenuId =Convert.ToInt32(Request.QueryString["MenuId"]);
            if (IsValid)
            {
                if (string.IsNullOrEmpty(ArticleContent.Value))
                {
                    Msg.Text = "请填写文章内容";
                    Msg.Visible = true;
                }
                else
                {
                    InsertToSession(MenuId);
                    ArticleContent.Value = "";
                }
            }

        }
        /// <summary>
        /// Appends one page row with the shown title, author, time and chosen class. Intro, IsTop
        /// and IsNew are left DBNull, which Add_Click's first-row insert turns into empty strings
        /// through ToString.
        /// </summary>
        protected void InsertToSession(int menuid)
        {
            DataTable dt = new DataTable();
            dt = (DataTable)Session["ArticleTable"];
            if (dt == null)
            {
                dt=CreatTable();
                Session["ArticleTable"] = dt;
            }
            DataRow dr = dt.NewRow();
            dr["ArticleClassId"] = ArticleClassIdList.SelectedValue;
            dr["Title"] = LTitle.Text;
            dr["Author"] = Author.Text;
            dr["ArticleContent"] = ArticleContent.Value;
            dr["MenuId"] = menuid;
            dr["AddTime"] = AddTime.Text;
            dr["SiteLanguage"]=SiteInfo.SiteLanguage();
            dr["PreviousPage"] = 0;
            dr["KeyWords"] = tb_KeyWords.Text.Trim();
            dt.Rows.Add(dr);
            // The table is also stored under Session["Table"]. The reference under ArticleTable is
            // the same object, so the added row is seen there too.
            Session["Table"] = dt;

        }

        /// <summary>
        /// Applies the same parse check as the Article form's validator.
        /// </summary>
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            try
            {
                DateTime dt =Convert.ToDateTime(AddTime.Text);
                args.IsValid = true;
            }
            catch
            {
                args.IsValid = false;
            }

        }
        /// <summary>
        /// Builds a nine-column staged table; it is used only when no table is in session yet.
        /// </summary>
        protected DataTable CreatTable()
        {
             DataTable dt=new DataTable();
            dt.Columns.Add(new DataColumn("ArticleClassId",typeof(Int32)));
            dt.Columns.Add(new DataColumn("Title",typeof(string)));
            dt.Columns.Add(new DataColumn("Author",typeof(string)));
            dt.Columns.Add(new DataColumn("ArticleContent",typeof(string)));
            dt.Columns.Add(new DataColumn("MenuId",typeof(Int32)));
            dt.Columns.Add(new DataColumn("AddTime",typeof(DateTime)));
            dt.Columns.Add(new DataColumn("SiteLanguage",typeof(Int32)));
            dt.Columns.Add(new DataColumn("PreviousPage",typeof(Int32)));
            dt.Columns.Add(new DataColumn("KeyWords", typeof(string)));
            return dt;
        }
}
}

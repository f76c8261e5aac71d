/*
 * Renders a paged list of articles for the article class whose FileName comes from the query
 * string, inside a culture-specific master page, and limits access by member group. Page_PreInit
 * picks the master page, Page_Load stores the menu's limit group in session and configures the
 * pager, and Bind does the database work: it finds the class, builds the side tree and breadcrumb,
 * pages through articles of the class and its descendants, then checks the visitor's group. Bind
 * runs only on postback or from the pager's PageChanged event, after PageChanging has stored the
 * new page index.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web
{
    public partial class News : BasePage
    {
        /// <summary>
        /// Set by Bind to the class name; stays null when Bind does not find the class.
        /// </summary>
        protected string articleListTitle;
        /// <summary>
        /// Fallback format, replaced in Page_Load by the ArticleDateTimeFormat setting when the
        /// settings can be read.
        /// </summary>
        protected string dateTimeFormat = "yyyy/MM/dd";
       
        /// <summary>
        /// Runs before controls load, so the GetGlobalResourceObject lookups in Page_Load resolve
        /// in the site's culture.
        /// </summary>
        protected override void InitializeCulture()
        {
            this.UICulture = Website.GetUICulture();
        }
        /// <summary>
        /// The master page has to be chosen in PreInit, since ASP.NET rejects MasterPageFile
        /// changes after this stage. With culture "en-US" it tries ~/Master/en-US/News.master, then
        /// ~/Master/en-US/Page.master, then the default Page.master.
        /// </summary>
        private void Page_PreInit(object sender, EventArgs e)
        {
            string language = Website.GetLanguage();
            string masterPath = string.Format("~/Master/{0}", Website.GetUICulture());

            string pageMasterPath = string.Format("{0}/News.master", masterPath);
            if (FSO.FileValid(Server.MapPath(pageMasterPath)))
            {
                MasterPageFile = pageMasterPath;
            }
            else
            {
                pageMasterPath = string.Format("{0}/Page.master", masterPath);
                if (FSO.FileValid(Server.MapPath(pageMasterPath)))
                {
                    MasterPageFile = pageMasterPath;
                }
                else
                {
                    MasterPageFile = "~/Master/Default/Page.master";
                }
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            Validate validate = new Validate();
            // Both checks must pass, or the visitor is sent to message.htm and nothing else runs.
            if (validate.validateC() && validate.validateD())
            {
                MaintainScrollPositionOnPostBack = true;
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                // FileName must be in the query string, or Replace is called on null. Doubling
                // quotes keeps a value such as O'Neil inside one SQL literal as O''Neil.
                DataRow drmenu = db.TopRow("LimitGruop", "menu", String.Format("FileName='{0}'", Request.QueryString["FileName"].Replace("'", "''")), "");
                // This connection serves only the limit-group lookup; Bind opens its own.
                db.Close();
                if (drmenu != null)
                {
                    // The LimitGruop column is stored under the session key LimitGroup, which Bind
                    // reads back; an empty string means the menu has no group restriction.
                    System.Web.HttpContext.Current.Session["LimitGroup"] = drmenu["LimitGruop"].ToString();
                }
                else
                {
                    System.Web.HttpContext.Current.Session["LimitGroup"] =  "";
                }
                ArticleListPager.EnableUrlRewriting = Website.IsURLRewriter();
                // The {0} slot in the rewrite pattern takes the page number.
                ArticleListPager.UrlRewritePattern = "./%FileName%2-%Language%-{0}" + Function.GetPostfixName();
                // Bind replaces this with the real count of matching articles.
                ArticleListPager.RecordCount = 583640;
                ArticleListPager.PageIndexOutOfRangeErrorMessage = this.GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
                ArticleListPager.InvalidPageIndexErrorMessage = this.GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
                ArticleListPager.SubmitButtonText = this.GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();
                // A setting that is missing or not numeric leaves the page size unchanged; if the
                // page size fails to parse, the date format line is skipped and keeps its default.
                try
                {
                    ArticleListPager.PageSize = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ArticlePageSize"));
                    dateTimeFormat = Website.GetMenuConfigHtmlValue("ArticleDateTimeFormat");
                }
                catch 
                {
                }
                // A first request does no binding here.
                if (IsPostBack)
                {
                    Bind();
                }
               
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }
        protected void Bind()
        {   
            string fileName=Request.QueryString["FileName"].Trim();
            
            DbFactory dbFactory =new DbFactory();
            IDb db=dbFactory.DriverDb();
            db.Open();
            // Accepts only lowercase letters, digits and underscores, up to 30 characters,
            // including the empty string; other values skip all lookups and leave the pager shown
            // with no data.
            bool fileNameIsByteDigit = Strings.RegexValid(fileName,"^[a-z0-9_]{0,30}$");
            if (fileNameIsByteDigit)
            {
                // fileName goes into the quoted literal without escaping, so only strings that
                // pass the pattern above reach this query.
                DataRow drArticleClass = db.TopRow("MenuId,ClassName,ArticleClassId", "articleClass", string.Format("FileName='{0}' AND SiteLanguage={1} ", fileName, Website.GetLanguage()), "");
                if (drArticleClass!=null)
                {
                    //设置页标题
                    this.Page.Title = string.Format("{0} - {1}",(string)drArticleClass["ClassName"],Website.GetHtmlValue("WebsiteTitle"));

                    articleListTitle=(string)drArticleClass["ClassName"];
                    // Stores the found class id under the NewsID session key.
                    Session["NewsID"] = drArticleClass["ArticleClassId"];

                    DataTable dtArticleClass = db.DataTable("ClassName,FileName,ParentId,ArticleClassId", "articleClass", string.Format("MenuId={0}", (string)drArticleClass["MenuId"]), "OrderId ASC");
                    //产生树状结构的文章栏目
                     DataTable dtArticleClass2 = db.DataTable("ClassName,FileName,ParentId,ArticleClassId", "articleClass", string.Format("MenuId={0}", (string)drArticleClass["MenuId"]), "OrderId ASC");

                     TreeNode tn = new TreeNode();
                     // Builds the class tree under an empty root node, starting from rows whose
                     // ParentId is 0.
                     Function.PopulateTreeNode(dtArticleClass2, tn, "ClassName", "ArticleClassId", "ParentId", 0, "FileName", "2");

                    // Needs at least one top-level class in this menu, because ChildNodes[0]
                    // throws on an empty collection. Only the children of the first top-level
                    // class are shown in TreeView2.
                    SideMenuTitle.Text = tn.ChildNodes[0].Text;
                    int count =tn.ChildNodes[0].ChildNodes.Count;
                    if (count < 1)
                    {
                        ClassList.Visible=false;
                    }
                    for (int i = 0; i < count; i++)
                        {
                        TreeView2.Nodes.Add(tn.ChildNodes[0].ChildNodes[i]);
                    }
                    //生成首页连接
                    string IndexPagelink;
                    if (Website.IsURLRewriter())
                    {
                        string appRoot = System.Web.VirtualPathUtility.ToAbsolute("~/");
                        // With Language 2 this gives the application root followed by "index2" and
                        // the postfix from Function.GetPostfixName.
                        IndexPagelink = string.Format(appRoot+"index{0}" + Function.GetPostfixName(), Website.GetLanguage());
                    }
                    else
                    {
                        IndexPagelink = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
                    }

                    // The home link comes first, followed by the path that PopulateSiteMapPath
                    // builds from the class table up to the current class.
                    SiteMapPath.Text= string.Format("<a href=\"{0}\" >{1}</a>{2}",IndexPagelink,this.GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"),Function.PopulateSiteMapPath(dtArticleClass,"ClassName","ArticleClassId","ParentId", (string)drArticleClass["ArticleClassId"],"FileName","2"));
                    string parentIdStr = (string)drArticleClass["ArticleClassId"];
                    // Builds the id list for the IN clause from the class table, starting at the
                    // current class.
                    string idString = Function.ChildIdList(dtArticleClass, "ArticleClassId", "ParentId", parentIdStr, true);
                    string ArticleListCondition = string.Format("MenuId={0} AND ArticleClassId IN({1}) AND PreviousPage={2}", (string)drArticleClass["MenuId"], idString, 0);
                    // Uses the same condition as the page query below, so the pager's page count
                    // matches the rows that can be fetched.
                    ArticleListPager.RecordCount = db.Scalar("count(ArticleId)","ArticleList",ArticleListCondition);
                    string ArticleListField = "[ClassName],[FileName],[ArticleId],[Title],[Author],[AddTime],[IsTop],[IsNew],[Intro]";
                    // Fetches one page, ordered by IsTop first and then newest AddTime. ArticleId
                    // is passed as the key column for splitting pages.
                    DataTable dtArticleList = db.DataTablePageSplit(ArticleListField, "ArticleList", ArticleListCondition, "IsTop desc,AddTime DESC,ArticleClassId ASC,OrderId ASC", ArticleListPager.CurrentPageIndex.ToString(), ArticleListPager.PageSize.ToString(), "ArticleId");

                    // Hides the pager when the current page has no rows; the repeater is still
                    // bound to the empty table.
                    if (dtArticleList.Rows.Count == 0)
                    {
                        ArticleListPager.Visible = false;
                    }

                    //绑定该栏目下的记录
                    ArticleList.DataSource = dtArticleList;
                    ArticleList.DataBind();
                    PlealseLogin.Text = this.GetGlobalResourceObject("WebResourcesGlobal", "PlealseLoginText").ToString();

                    #region 验证部分
                    //验证部分
                    if (System.Web.HttpContext.Current.Session["LimitGroup"].ToString() != "")
                    {
                        // A visitor who is not logged in sees NoLoginPanel in place of LoginPanel
                        // and the tree, while the article list stays bound.
                        if (!MemberLogin.Validate())
                        {
                            NoLoginPanel.Visible = true;
                            LoginPanel.Visible = false;
                            TreeView2.Visible = false;
                        }
                        else
                        {
                            // Group membership is matched as an underscore-delimited token. With
                            // LimitGroup "_3_12", GroupId 1 searches "_1_" in "_3_12_" and is
                            // redirected, while GroupId 12 finds "_12_" and stays. The trailing
                            // underscore stops "_1" from matching "_12".
                            string check = "_" + System.Web.HttpContext.Current.Session["GroupId"].ToString();
                            string gruopinfo = string.Empty;
                            if (System.Web.HttpContext.Current.Session["LimitGroup"].ToString() == "")
                            {
                                gruopinfo = "";
                            }
                            else
                            {
                                gruopinfo = System.Web.HttpContext.Current.Session["LimitGroup"].ToString();
                            }
                            if ((gruopinfo + "_").IndexOf(check + "_") < 0)
                            {
                                string appRoot = System.Web.VirtualPathUtility.ToAbsolute("~/");
                                string file = string.Format("Limit" + Function.GetPostfixName());
                                if (!Website.IsURLRewriter())
                                {
                                    file = "Limit.aspx";
                                }
                                // Closed here because Response.Redirect ends the response, so the
                                // Close at the end of Bind would not run.
                                db.Close();
                                Response.Redirect(appRoot+file);
                            }
                        }
                        #endregion
                    }

                }
                else
                {
                    // If no class matches, the pager is hidden and nothing is bound.
                    ArticleListPager.Visible = false;
                }
                
            }
            db.Close();
        }
        protected void ArticleListPager_PageChanged(object src, EventArgs e)
        {
            Bind();
        }
        /// <summary>
        /// PageChanging stores the new index first, so the Bind call from PageChanged reads the
        /// requested page.
        /// </summary>
        protected void ArticleListPager_PageChanging(Object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            ArticleListPager.CurrentPageIndex = e.NewPageIndex;
        }
        /// <summary>
        /// Reads ArticleTitleLenth on every call, and a non-numeric value throws here because this
        /// call is not in a try block. With a length of 10, a 14-character title becomes its first
        /// 10 characters plus "......".
        /// </summary>
        protected string CutTitle(object title)
        {
            int titleLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ArticleTitleLenth"));
            return title.ToString().Length > titleLength ? title.ToString().Substring(0, titleLength)+"......" : title.ToString();
        }
}
}

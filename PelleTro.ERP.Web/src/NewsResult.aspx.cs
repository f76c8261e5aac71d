/*
 * Lists articles whose title or content contains the Content query text, within the article class
 * named by FileName and the classes Function.ChildIdList returns for it. Results are paged with an
 * AspNetPager. Page_Load stores the menu's access group in session, sets pager text, page size and
 * date format from site settings, and calls Bind on postbacks; the pager's PageChanging and
 * PageChanged handlers also lead to Bind. Bind resolves the class by FileName and language, counts
 * the matches for the pager, and binds the current page to the ArticleList repeater.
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

namespace PelleTro.ERP.Web
{
    public partial class NewsResult : BasePage
    {
        /// <summary>
        /// Filled by Bind with the matched class name; it stays null when FileName fails the
        /// pattern or no class row matches.
        /// </summary>
        protected string articleListTitle;
        // 设置时间格式
        protected string dateTimeFormat = "yyyy/MM/dd";
        /// <summary>
        /// 多语言处理
        /// </summary>
        protected override void InitializeCulture()
        {
            this.UICulture = Website.GetUICulture();
        }
        /// <summary>
        /// 页面预加载事件，设置页面文件
        /// </summary>
        private void Page_PreInit(object sender, EventArgs e)
        {
            string filename = Request.QueryString["FileName"].Trim();
            string lang = Website.GetLanguage();

            // Returns at the first master file that exists: NewsResult.master in the culture
            // folder, then that folder's Page.master, else the Default one.
            string pre = "~/Master/" + Website.GetUICulture();
            //该语种下的文章列表模板
            string file = pre + "/NewsResult.master";
            if (FSO.FileValid(Server.MapPath(file)))
            {
                MasterPageFile = file;
                return;
            }
            //该语种下的普通模板
            file = pre + "/Page.master";
            if (FSO.FileValid(Server.MapPath(file)))
            {
                MasterPageFile = file;
                return;
            }
            //使用默认模式显示
            MasterPageFile = "~/Master/Default/Page.master";
        }
        /// <summary>
        /// Page_Load
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Validate myValidate = new Validate();
            // Both Validate checks must pass; otherwise the visitor goes to message.htm.
            if (myValidate.validateC() && myValidate.validateD())
            {
                this.MaintainScrollPositionOnPostBack = true;//记住页面滚动条在回传刷新后的位置。

                DbFactory myDbFactory = new DbFactory();
                IDb myDb = myDbFactory.DriverDb();
                myDb.Open();
                // The menu's LimitGruop value is stored in session as LimitGroup, or an empty
                // string when no menu row matches FileName.
                DataRow LimitGruopRow = myDb.TopRow("LimitGruop", "menu", string.Format("FileName='{0}'", Request.QueryString["FileName"].Replace("'", "''")),"");
                myDb.Close();
                if (LimitGruopRow != null)
                {
                    HttpContext.Current.Session["LimitGroup"] = LimitGruopRow["LimitGruop"].ToString();
                }
                else
                {
                    HttpContext.Current.Session["LimitGroup"] = "";
                }




                this.ArticleListPager.EnableUrlRewriting = Website.IsURLRewriter();
                // Rewritten page links carry the search text as a Content query value, so later
                // pages keep the same filter; page 2 of FileName news in language 1 with an .html
                // postfix becomes ./2-1-2/news.html?Content=....
                this.ArticleListPager.UrlRewritePattern = "./2-%Language%-{0}/%FileName%" + Function.GetPostfixName() + "?Content=%Content%";
                //设置页码显示的总记录数，此值由后台SQL统计出来
                this.ArticleListPager.RecordCount = 583640;
                //在这里实现本地化（显示翻译后的文字）
                this.ArticleListPager.PageIndexOutOfRangeErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
                this.ArticleListPager.InvalidPageIndexErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
                this.ArticleListPager.SubmitButtonText = GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();

                //读取网站设置
                //设置页码显示的页面大小
                try
                {
                    // Both settings sit in one try, so if ArticlePageSize is not a number the date
                    // format is not read either and keeps its yyyy/MM/dd default.
                    this.ArticleListPager.PageSize = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ArticlePageSize"));
                    dateTimeFormat = Website.GetMenuConfigHtmlValue("ArticleDateTimeFormat");
                }
                catch { }


                // Page_Load binds only on postbacks; the pager's events also run Bind.
                if (IsPostBack)
                    Bind();
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }
        /// <summary>
        /// 绑定列表
        /// </summary>
        protected void Bind()
        {

            string FileName = Server.HtmlDecode(Request.QueryString["FileName"].Trim());
            DbFactory myDbFactory = new DbFactory();
            IDb myDb = myDbFactory.DriverDb();
            myDb.Open();
            // The HTML-decoded FileName must match lower-case letters, digits or underscores up to
            // 30 characters before it is placed in the class query; otherwise nothing is bound and
            // only the connection is closed.
            bool fileNameIsValid = Strings.RegexValid(FileName, "^[a-z0-9_]{0,30}$");
            if (fileNameIsValid)
            {
                DataRow ArticleClassRow = myDb.TopRow("MenuId,ClassName,ArticleClassId", "articleClass", "FileName='" + FileName + "' AND SiteLanguage=" + Website.GetLanguage() + " ", "");

                if (ArticleClassRow != null)
                {
                    //设置标题
                    this.Page.Title = string.Format("{0} - {1}", (string)ArticleClassRow["ClassName"], Website.GetHtmlValue("WebsiteTitle"));
                    //设置主体文章大标题
                    articleListTitle = (string)ArticleClassRow["ClassName"];

                    DataTable myDataTable = myDb.DataTable("ClassName,FileName,ParentId,ArticleClassId", "articleClass", "MenuId=" + (string)ArticleClassRow["MenuId"], "OrderId ASC");
                    // The id list built from this menu's class table is placed inside IN(...), so
                    // every class it returns is searched.
                    string childIds = Function.ChildIdList(myDataTable, "ArticleClassId", "ParentId", (string)ArticleClassRow["ArticleClassId"], true);

                    string strsql = "MenuId={0} AND ArticleClassId IN({1}) AND PreviousPage={2} AND (Title LIKE '%{3}%' OR ArticleContent LIKE '%{3}%')";

                    // The search text is HTML-decoded and its single quotes are doubled before it
                    // goes into both LIKE patterns; PreviousPage is fixed at 0.
                    strsql = string.Format(strsql, (string)ArticleClassRow["MenuId"], childIds, 0, Server.HtmlDecode(Request.QueryString["Content"].ToString()).Replace("'", "''"));

                    //读取文章列表

                    //输出记录总数（有条件）
                    ArticleListPager.RecordCount = myDb.Scalar("count(ArticleId)", "ArticleList", strsql);


                    // Results are sorted by class, then OrderId, then newest AddTime, with
                    // ArticleId passed as the key column for page splitting.
                    DataTable MyArticleDataTable = myDb.DataTablePageSplit("[ClassName],[FileName],[ArticleId],[Title],[Author],[AddTime]", "ArticleList", strsql, "ArticleClassId ASC,OrderId ASC,AddTime DESC", ArticleListPager.CurrentPageIndex.ToString(), ArticleListPager.PageSize.ToString(), "ArticleId");

                    // An empty result hides the pager and shows lbMessage instead.
                    if (MyArticleDataTable.Rows.Count == 0)
                    {
                        this.ArticleListPager.Visible = false;
                        this.lbMessage.Visible = true;
                    }
                    this.ArticleList.DataSource = MyArticleDataTable;
                    this.ArticleList.DataBind();
                }
                else
                {
                    this.ArticleListPager.Visible = false;
                }
            }
            myDb.Close();
        }
        /// <summary>
        /// ArticleListPager_PageChanged
        /// </summary>
        protected void ArticleListPager_PageChanged(Object src, EventArgs e)
        {
            this.Bind();
        }
        protected void ArticleListPager_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // Stores the new index before PageChanged calls Bind, so the page query uses it.
            this.ArticleListPager.CurrentPageIndex = e.NewPageIndex;

        }

    }
}

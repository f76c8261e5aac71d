/*
 * Renders a paged list of articles for the article class whose id is held in Session["NewsID"],
 * inside a master page chosen by UI culture. Page_PreInit picks the master. Page_Load resolves the
 * class's FileName, stores the menu's member-group restriction in Session["LimitGroup"] and
 * configures the AspNetPager. Bind then uses FileName and that session value to fill the side
 * tree, the breadcrumb and the article repeater, and to send visitors who lack the required group
 * to the Limit page. Paging goes through PageChanging, which stores the new index, and then
 * PageChanged, which calls Bind again so it reads the page the user picked.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.Web.Controls;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;
using Wuqi.Webdiyer;

namespace PelleTro.ERP.Web
{
    public partial class AllNews : BasePage
    {
        #region 页面变量
       
        /// <summary>
        /// Page_Load replaces this default with the ArticleDateTimeFormat menu setting when that
        /// setting can be read.
        /// </summary>
        protected string dateTimeFormat = "yyyy/MM/dd";       
        /// <summary>
        /// Bind sets this to the class name; it stays null when Bind finds no matching class.
        /// </summary>
        protected string articleListTitle;
        /// <summary>
        /// Page_Load fills this from articleClass and Bind reuses it as the class key; it stays
        /// null when the session id matches no row.
        /// </summary>
        protected string FileName;
        #endregion
        protected override void InitializeCulture()
        {
            // InitializeCulture runs before the control tree is built, so later
            // GetGlobalResourceObject and GetLocalResourceObject lookups resolve in this UI
            // culture.
            UICulture = Website.GetUICulture();
        }
        /// <summary>
        /// MasterPageFile can only be assigned up to PreInit, so the choice has to be made here and
        /// not in Page_Load.
        /// </summary>
        private void Page_PreInit(object sender, EventArgs e)
        {   //加载不同的母版页
            string lang = Website.GetLanguage();            
            // With a culture folder named zh-CN, the code tries ~/Master/zh-CN/AllNews.master,
            // then ~/Master/zh-CN/Page.master, and finally falls back to
            // ~/Master/Default/Page.master.
            string path = string.Format("~/Master/{0}", Website.GetUICulture());
            string fullPath = string.Format("{0}/AllNews.master", path);
            if (FSO.FileValid(Server.MapPath(fullPath)))
            {
                MasterPageFile = fullPath;
            }
            else
            {
                fullPath = string.Format("{0}/Page.master", path);
                if (FSO.FileValid(Server.MapPath(fullPath)))
                {
                    MasterPageFile = fullPath;
                }
                else
                {
                    MasterPageFile = "~/Master/Default/Page.master";
                }
            }
        }
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Validate v = new Validate();
            // Everything below runs only when both Validate checks pass; otherwise the visitor is
            // redirected to message.htm.
            if (v.validateC() && v.validateD())
            {
                MaintainScrollPositionOnPostBack = true;

                //根据文章ID绑定数据信息
                DbFactory df = new DbFactory();
                IDb db = df.DriverDb();
                db.Open();
                // Convert.ToInt32 turns a missing session value into 0, so FileName stays unset
                // unless articleClass has a row with id 0.
                int articleClassId = Convert.ToInt32(Session["NewsID"]);
                DataRow dr = db.TopRow("MenuId,FileName", "articleClass", string.Format("ArticleClassId={0}", articleClassId), "");
                if (dr != null)
                {
                    //当前文章的文件名
                    FileName = dr["FileName"].ToString();
                }
                // When FileName is null, string.Format writes it as empty text, so this lookup
                // searches for FileName=''.
                DataRow drLimit = db.TopRow("LimitGruop", "menu",
                                     string.Format("FileName='{0}'", FileName ), "");
                db.Close();
                //查找当前菜单的限制会员组
                if (drLimit != null)
                {
                    // Bind reads this value. An empty string means no member group is required,
                    // and any other text is the list of allowed groups that Bind matches against.
                    System.Web.HttpContext.Current.Session["LimitGroup"] = drLimit["LimitGruop"].ToString();
                }
                else
                {
                    System.Web.HttpContext.Current.Session["LimitGroup"] = "" ;
                }

                //分页处理
                ArticleListPager.EnableUrlRewriting = Website.IsURLRewriter();
                // For example, with language 1 and a postfix of .html, page 3 is linked as
                // ./A2/1-3.html.
                ArticleListPager.UrlRewritePattern = "./A2/" + Website.GetLanguage() + "-{0}" + Function.GetPostfixName();
                // Bind overwrites RecordCount with the counted rows whenever it runs.
                ArticleListPager.RecordCount = 583640;//查询之后更新记录
                ArticleListPager.PageIndexOutOfRangeErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
                ArticleListPager.InvalidPageIndexErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
                ArticleListPager.SubmitButtonText = GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();
                
                //读取菜单配置
                try
                {
                    // If ArticlePageSize is missing or not numeric, the exception also skips the
                    // next line, so PageSize and dateTimeFormat both keep their previous values.
                    ArticleListPager.PageSize = System.Convert.ToInt32(Website.GetMenuConfigHtmlValue("ArticlePageSize"));
                    dateTimeFormat = Website.GetMenuConfigHtmlValue("ArticleDateTimeFormat");
                }
                catch
                {
                    //异常，说明没有的到菜单配置文件中的值
                
                }
                // Bind runs here only on postbacks. On a pager postback Bind therefore runs twice:
                // first here with the old page index, then from ArticleListPager_PageChanged with
                // the new one.
                if (IsPostBack)
                {
                    Bind();
                }   
            }
            else
            {
                // Response.Redirect ends the request here, so nothing is bound for visitors who
                // fail the checks.
                Response.Redirect("message.htm");   
            }          
        }
        protected void Bind()
        {
            string classCommand = FileName;
            DbFactory df = new DbFactory();
            IDb db = df.DriverDb();
            db.Open();
            // The pattern allows up to 30 lowercase letters, digits and underscores. For example,
            // company_news passes and News fails on the capital letter; when the check fails, Bind
            // only closes the connection.
            bool isValidFileName = Strings.RegexValid(classCommand, "^[a-z0-9_]{0,30}$");
            
            //获取当前栏目的MenuId、栏目名称
            if (isValidFileName)
            {
                // The (string) casts below require MenuId, ClassName and ArticleClassId to come
                // back as strings, or they throw.
                DataRow dr = db.TopRow("MenuId,ClassName,ArticleClassId", "articleClass",
                                         string.Format("FileName='{0}' AND SiteLanguage={1} ",
                                                       classCommand, Website.GetLanguage()), "");
                if (dr != null)
                {
                    //设置标题
                    Page.Title = string.Format("{0} - {1}", (string)dr["ClassName"], 
                        Website.GetHtmlValue("WebsiteTitle"));
                    articleListTitle = (string)dr["ClassName"];
                    //模块选项菜单绑定
                    DataTable dt = db.DataTable("ClassName,FileName,ParentId,ArticleClassId",
                                                "articleClass",
                                                string.Format("MenuId={0}", (string)dr["MenuId"]),
                                                "OrderId ASC");
                    DataTable dtsite = db.DataTable("ClassName,FileName,ParentId,ArticleClassId",
                                                "articleClass",
                                                string.Format("MenuId={0}", (string)dr["MenuId"]),
                                                "OrderId ASC");
                    //绑定树型节点                                           
                    TreeNode tn = new TreeNode();
                    // PopulateTreeNode builds nodes from dt under tn, starting at ParentId 0. The
                    // code then treats tn.ChildNodes[0] as the top class: its text becomes the
                    // side menu title and its children go into TreeView2.
                    PelleTro.ERP.WebsiteData.Function.PopulateTreeNode(dt, tn, "ClassName", "ArticleClassId",
                                       "ParentId", 0, "FileName", "2");
                    //绑定菜单标题
                    SideMenuTitle.Text = tn.ChildNodes[0].Text;
                    int count = tn.ChildNodes[0].ChildNodes.Count;
                    // When the top class has no sub-classes, the ClassList container is hidden.
                    if (count < 1)
                    {
                        ClassList.Visible = false;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        TreeView2.Nodes.Add(tn.ChildNodes[0].ChildNodes[i]);
                    }
                    //主页连接
                    string fullUrl;
                    // With URL rewriting on, language 1 and a postfix of .html, the home link
                    // becomes the site root plus index1.html; otherwise it is
                    // Index.aspx?Language=1.
                    if (Website.IsURLRewriter())
                    {
                        string dir = VirtualPathUtility.ToAbsolute("~/");
                        fullUrl = string.Format(dir + "index{0}" + Function.GetPostfixName(),
                                                  Website.GetLanguage());
                    }
                    else
                    {
                        fullUrl = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
                    }
                    //返回首页路径导航
                    string pageLocation = GetGlobalResourceObject("WebResourcesGlobal" , "TopPageName").ToString();
                    // The breadcrumb is the home link followed by "> " and the AllNew resource
                    // text.
                    SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>{2}", fullUrl,
                            GetGlobalResourceObject("WebResourcesGlobal", "TopPageName")+"  ", "> "  + GetGlobalResourceObject("WebResourcesGlobal" , "AllNew"));
                    //读取列表信息
                    //获取关联栏目Id
                    string reClassId = (string)dr["ArticleClassId"];
                    //包含子栏目的文章Id
                    string classId = Function.ChildIdList(dt, "ArticleClassId", "ParentId", reClassId, true);
                    string liStringWhere = string.Format("MenuId={0} AND ArticleClassId IN({1}) AND PreviousPage={2}",
                                                         (string)dr["MenuId"], classId, 0);
                    //分页
                    ArticleListPager.RecordCount = db.Scalar("count(ArticleId)", "ArticleList", liStringWhere);
                    
                    //列表绑定
                    DataTable articleTable = db.DataTablePageSplit("[ClassName],[FileName],[ArticleId],[Title],[Author],[AddTime]",
                                                    "ArticleList", liStringWhere,
                                                    "ArticleClassId ASC,OrderId ASC,AddTime DESC",
                                                    ArticleListPager.CurrentPageIndex.ToString(),
                                                    ArticleListPager.PageSize.ToString(),
                                                    "ArticleId");
                    //没有记录了，分页隐藏
                    if (articleTable.Rows.Count == 0)
                    {
                        ArticleListPager.Visible = false;
                    }
                    ArticleList.DataSource = articleTable;
                    ArticleList.DataBind();

                    PlealseLogin.Text = GetGlobalResourceObject("WebResourcesGlobal", "PlealseLoginText").ToString();


                    // A non-empty value stored by Page_Load means the menu is restricted to
                    // certain member groups.
                    if (System.Web.HttpContext.Current.Session["LimitGroup"].ToString() != "")
                    {
                        if (!PelleTro.ERP.WebsiteData.MemberLogin.Validate())
                        {
                            NoLoginPanel.Visible = true;
                            LoginPanel.Visible = false;
                            TreeView2.Visible = false;
                        }
                        else
                        {
                            // For example, GroupId 5 gives the search key _5, which becomes _5_ in
                            // the check below.
                            string limitGroup = "_" + System.Web.HttpContext.Current.Session["GroupId"].ToString();
                            string LimitGruopDB = string.Empty;
                            if (System.Web.HttpContext.Current.Session["LimitGroup"].ToString() == "")
                            {
                                LimitGruopDB = "";
                            }
                            else
                            {
                                LimitGruopDB = System.Web.HttpContext.Current.Session["LimitGroup"].ToString();
                            }
                            //过滤不需要的信息
                            if ((LimitGruopDB + "_").IndexOf(limitGroup + "_") < 0)
                            {
                                string dir = VirtualPathUtility.ToAbsolute("~/");
                                string newUrl = string.Format("Limit" + Function.GetPostfixName());
                                if (!Website.IsURLRewriter())
                                {
                                    newUrl = "Limit.aspx";
                                }
                                // Response.Redirect ends the request by aborting it, so the
                                // db.Close at the end of Bind is not reached; the connection is
                                // closed here first.
                                db.Close();
                                Response.Redirect(dir + newUrl);
                            }
                        }
                    }
                }
                else
                {
                    // When no class row matches the file name and language, the pager is hidden
                    // and nothing is bound.
                    ArticleListPager.Visible = false;
                }
            }
            db.Close();
        }   
        protected void ArticleListPager_PageChanged(object src, EventArgs e)
        {
            // This event fires after PageChanging has stored the new index, so Bind fetches the
            // requested page.
            Bind();
        }
        protected void ArticleListPager_PageChanging(object src, PageChangingEventArgs e)
        {
            // Bind reads CurrentPageIndex later, in PageChanged, so the new index has to be set
            // here first.
            ArticleListPager.CurrentPageIndex = e.NewPageIndex;
        }
    }
}

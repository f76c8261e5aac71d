/*
 * Serves a paged list of pictures for one picture category, chosen by the FileName query value.
 * Page_PreInit picks a master page by culture, with fallbacks. Page_Load checks access, stores the
 * menu's group restriction in Session["LimitGroup"] and sizes the pager from menu configuration.
 * Bind then loads the category tree, the breadcrumb, the record count and the current page of
 * rows, and it reads Session["LimitGroup"] set by Page_Load. The pager's PageChanging handler sets
 * the page index before PageChanged calls Bind again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.Web.Controls;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web
{
    /// <summary>
    /// 图片列表
    /// </summary>
    public partial class Pictrue : BasePage
    {
        /// <summary>
        /// Layout defaults used when the menu configuration values cannot be read. Page_Load
        /// overwrites them in order, and if a later conversion throws, the values already assigned
        /// stay.
        /// </summary>
        protected int _rowNum = 5;
        protected int _columnsNum = 3;
        protected int _width = 100;
        protected int _height = 100;
        protected int _titleLength = 10;
        protected int _shortContentLength = 30;
        #region using master page
        protected override void InitializeCulture()
        {
            // Runs before controls are initialized, so resource lookups such as the pager messages
            // below use the site's UI culture.
            this.UICulture = Website.GetUICulture();
        }

        private void Page_PreInit(object sender, EventArgs e)
        {
            string _sLanguage = Website.GetLanguage();


            // The master page folder is named after the UI culture, so each culture can have its
            // own layout.
            string masterFileNameFolder = string.Format("~/Master/{0}", Website.GetUICulture());

            //如果产品模板没有找到，则使用公用的
            string masterFileName = string.Format("{0}/Product.master", masterFileNameFolder);

            // The fallback order is the culture's Product.master, then the culture's Page.master,
            // then the default folder's Page.master. MasterPageFile can only be set during
            // PreInit.
            if (PelleTro.ERP.WebsiteData.FSO.FileValid(Server.MapPath(masterFileName)))
            {
                this.MasterPageFile = masterFileName;
            }
            else
            {
                masterFileName = string.Format("{0}/Page.master", masterFileNameFolder);

                if (PelleTro.ERP.WebsiteData.FSO.FileValid(Server.MapPath(masterFileName)))
                {
                    this.MasterPageFile = masterFileName;
                }
                else
                {
                    //如果不存在，则使用默认
                    this.MasterPageFile = "~/Master/Default/Page.master";
                }
            }

        }
        #endregion

        #region 处理代码体
        protected void Page_Load(object sender, System.EventArgs e)
        {
            Validate validate = new Validate();
            // When either check fails, nothing else runs and the visitor is sent to message.htm.
            if (validate.validateC() && validate.validateD())
            {
                MaintainScrollPositionOnPostBack = true;//在回发时自动回滚页面
                DbFactory dbF = new DbFactory();
                IDb db = dbF.DriverDb();
                db.Open();
                // Single quotes in FileName are doubled to keep the value inside the SQL string
                // literal, and a missing FileName makes Replace throw. The menu row supplies the
                // group restriction that Bind checks.
                DataRow dr = db.TopRow("LimitGruop", "menu", string.Format("FileName='{0}'", Request.QueryString["FileName"].Replace("'", "''")), "");
                db.Close();
                if (dr != null)
                {
                    Session["LimitGroup"] = dr["LimitGruop"].ToString();
                }
                else
                {
                    // An empty string means the menu has no group restriction, which Bind treats
                    // as open to everyone.
                    Session["LimitGroup"] = "";
                }
                PicListPager.EnableUrlRewriting = Website.IsURLRewriter();
                // When rewriting is enabled, the pager fills in the %FileName% and %Language%
                // tokens and puts the page number in {0}.
                PicListPager.UrlRewritePattern = "./%FileName%3-%Language%-{0}" + Function.GetPostfixName();
                // Bind replaces this with the counted rows when the category row is found.
                PicListPager.RecordCount = 583640;


                //设置Pager的显示方式
                PicListPager.PageIndexOutOfRangeErrorMessage = this.GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
                PicListPager.InvalidPageIndexErrorMessage = this.GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
                PicListPager.SubmitButtonText = this.GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();

                //样式风格的数值
                try
                {
                    _rowNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicRowNum"));
                    _columnsNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicColumnsNum"));
                    _width = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListWidth"));
                    _height = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListHeight"));
                    _titleLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListTitleLength"));
                    _shortContentLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListShortContentLength"));
                    // Gives the percent width per column as text, e.g. 3 columns gives 100 / 3 =
                    // 33. A value of 0 throws DivideByZeroException inside the try, and
                    // ColSpanCount stays unset.
                    ColSpanCount = Convert.ToString(100 / _columnsNum);
                }
                catch
                {
                }
                // One page fills the grid, e.g. 5 rows by 3 columns gives 15 pictures per page.
                PicListPager.PageSize = _rowNum * _columnsNum;

                // Binding here happens only on postback; pager navigation reaches Bind through
                // PicListPager_PageChanged.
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
        /// <summary>
        /// Category name shown as the list heading, set by Bind.
        /// </summary>
        protected string picListTitle;
        /// <summary>
        /// 图片列表
        /// </summary>
        protected DataTable picListDataTable;


        /// <summary>
        /// Column width percentage as text, computed in Page_Load for use by the markup.
        /// </summary>
        protected string ColSpanCount;
        /// <summary>
        /// 绑定数据
        /// </summary>
        protected void Bind()
        {
            // The value must match up to 30 lowercase letters, digits or underscores before it is
            // put into SQL. When it fails, nothing is bound and the connection is only closed.
            string fileName = Request.QueryString["FileName"].Trim();
            bool isValid = Strings.RegexValid(fileName, @"^[a-z0-9_]{0,30}$");
            DbFactory dbF = new DbFactory();
            IDb db = dbF.DriverDb();
            db.Open();
            if (isValid)
            {
                // If no row matches this FileName and language, the pager is hidden and the list
                // stays empty.
                DataRow dr = db.TopRow("MenuId,ClassName,PicClassId", "picClass", string.Format("FileName='{0}' AND SiteLanguage={1} ", fileName, Website.GetLanguage()), "");
                if (dr != null)
                {
                    this.Page.Title = string.Format("{0} - {1}", (string)dr["ClassName"], Website.GetHtmlValue("WebsiteTitle"));

                    picListTitle = (string)dr["ClassName"];

                    PageMainContentTitle.Text = picListTitle;

                    DataTable dtPicClass = db.DataTable("ClassName,FileName,ParentId,PicClassId", "picClass", string.Format("MenuId={0}", (string)dr["MenuId"]), "OrderId ASC");
                    DataTable dt = db.DataTable("ClassName,FileName,ParentId,PicClassId", "picClass", string.Format("MenuId={0}", (string)dr["MenuId"]), "OrderId ASC");
                    TreeNode tn = new TreeNode();
                    // Builds the category tree for the whole menu from the flat rows. The first
                    // top-level node's text becomes the side menu title, and its children are
                    // added to TreeView2.
                    Function.PopulateTreeNode(dtPicClass, tn, "ClassName", "PicClassId", "ParentId", 0, "FileName", "3");
                    SideMenuTitle.Text = tn.ChildNodes[0].Text;
                    int child_Cnt = tn.ChildNodes[0].ChildNodes.Count;
                    // With no subcategories, the class list block is hidden and the loop below
                    // adds nothing.
                    if (child_Cnt < 1)
                    {
                        ClassList.Visible = false;
                    }
                    for (int i = 0; i < child_Cnt; i++)
                    {
                        TreeView2.Nodes.Add(tn.ChildNodes[0].ChildNodes[i]);
                    }
                    //面包屑
                    string indexUrl;
                    if (Website.IsURLRewriter())
                    {
                        string root = VirtualPathUtility.ToAbsolute("~/");
                        indexUrl = string.Format(root + "index{0}" + Function.GetPostfixName(), Website.GetLanguage());
                    }
                    else
                    {
                        indexUrl = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
                    }
                    // The breadcrumb is a home link followed by the trail that
                    // Function.PopulateSiteMapPath builds from the category rows for the current
                    // PicClassId.
                    SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>{2}", indexUrl, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), Function.PopulateSiteMapPath(dtPicClass, "ClassName", "PicClassId", "ParentId", (string)dr["PicClassId"], "FileName", "3"));

                    string classID = (string)dr["PicClassId"];

                    // The id list goes into an IN clause, so pictures from the chosen category's
                    // subcategories are listed together with it.
                    string childIdList = Function.ChildIdList(dtPicClass, "PicClassId", "ParentId", classID, true);
                    string _strWhere = string.Format("MenuId={0} AND PicClassId IN({1})", (string)dr["MenuId"], childIdList);

                    // Sets the real total before fetching the page, so the pager's
                    // CurrentPageIndex and PageSize describe this result set.
                    PicListPager.RecordCount = db.Scalar("count(PicId)", "PicList", _strWhere);
                    // Fetches only the current page, newest first, with PicId as the key column
                    // for the split.
                    picListDataTable = db.DataTablePageSplit("ClassName,PicId,Title,PicPathSmall,PicShortContent,FileName", "PicList",
                       _strWhere, "AddTime DESC,PicClassId ASC,OrderId ASC", PicListPager.CurrentPageIndex.ToString(), PicListPager.PageSize.ToString(), "PicId");

                    if (picListDataTable.Rows.Count == 0)
                    {
                        PicListPager.Visible = false;
                    }
                    PlealseLogin.Text = GetGlobalResourceObject("WebResourcesGlobal", "PlealseLoginText").ToString();
                    // A non-empty LimitGroup restricts the list to member groups. Visitors who are
                    // not logged in see the login panel, while the list panel and tree are hidden.
                    if (Session["LimitGroup"].ToString() != "")
                    {
                        if (!PelleTro.ERP.WebsiteData.MemberLogin.Validate())//没登陆
                        {
                            NoLoginPanel.Visible = true;
                            LoginPanel.Visible = false;
                            TreeView2.Visible = false;
                        }
                        else
                        {
                            string userGroup = "_" + Session["GroupId"].ToString();
                            string limitGroup = string.Empty;
                            if (Session["LimitGroup"].ToString() == "")
                            {
                                limitGroup = "";
                            }
                            else
                            {
                                limitGroup = Session["LimitGroup"].ToString();
                            }
                            // Group ids are matched with underscore delimiters so that one id
                            // cannot match inside another. LimitGroup "_2_15" becomes "_2_15_":
                            // GroupId 15 searches for "_15_" and is allowed, while GroupId 5
                            // searches for "_5_", finds nothing and is redirected.
                            if ((limitGroup + "_").IndexOf(userGroup + "_") < 0)
                            {
                                string root = VirtualPathUtility.ToAbsolute("~/");
                                // With rewriting on, the page name is "Limit" plus the site
                                // postfix; otherwise it is Limit.aspx.
                                string limitPage = string.Format("Limit" + Function.GetPostfixName(), "");
                                if (!Website.IsURLRewriter())
                                {
                                    limitPage = "Limit.aspx";
                                }
                                // The connection is closed first because Response.Redirect ends
                                // the request, so the Close at the end of Bind would not run.
                                db.Close();
                                Response.Redirect(root + limitPage);
                            }
                        }
                    }
                }
                else
                {
                    PicListPager.Visible = false;
                }
            }
            db.Close();
        }

        protected void PicListPager_PageChanged(object src, System.EventArgs e)
        {
            Bind();
        }

        protected void PicListPager_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // Stores the requested page before PageChanged calls Bind, which reads
            // CurrentPageIndex for the page split.
            PicListPager.CurrentPageIndex = e.NewPageIndex;
        }
        #endregion
        #region 设计代码体
        /// <summary>
        /// The ClassList control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ClassList;

        /// <summary>
        /// The SideMenuTitle control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label SideMenuTitle;

        /// <summary>
        /// The SideMenu control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Menu SideMenu;

        /// <summary>
        /// The TreeView2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TreeView TreeView2;

        /// <summary>
        /// The SiteMapPath control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal SiteMapPath;

        /// <summary>
        /// The NoLoginPanel control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel NoLoginPanel;

        /// <summary>
        /// The PlealseLogin control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label PlealseLogin;

        /// <summary>
        /// The hidden control.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField hidden;

        /// <summary>
        /// The MemberLogin1 control.
        /// </summary>
        protected global::PelleTro.ERP.Web.Controls.MemberLogin MemberLogin1;

        /// <summary>
        /// The LoginPanel control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel LoginPanel;

        /// <summary>
        /// The PageMainContentTitle control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal PageMainContentTitle;

        /// <summary>
        /// The PicListPager control.
        /// </summary>
        protected global::Wuqi.Webdiyer.AspNetPager PicListPager;
        #endregion
    }
}

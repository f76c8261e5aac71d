/*
 * Renders a paged, multi-column product listing for one product class, with a side menu tree, a
 * breadcrumb, a member access check and a cart summary. PreInit picks a master page by culture and
 * falls back to a default. Page_Load runs a permission check and resolves the class file name from
 * Session["ProductID"]. It then stores the menu's access groups in Session["LimitGroup"] and sizes
 * the pager from menu settings. Bind, run on postback and from the pager's PageChanged event,
 * depends on that FileName field and session value. It loads the class, builds the tree, fetches
 * one page of products and redirects members outside the access groups.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;
using System.Web.Security;



namespace PelleTro.ERP.Web
{
    public class AllProduct : BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl ClassList;
        protected Label SideMenuTitle;
        protected Menu SideMenu;
        protected TreeView TreeView2;
        protected Label lbCart;
        protected Label GoodsCountLabel;
        protected Label GoodsCount;
        protected Label GoodsCountUnit;
        protected Label GrossLabel;
        protected Label Gross;
        protected Button ShowCartBt;
        protected Literal SiteMapPath;
        protected Panel NoLoginPanel;
        protected Label PlealseLogin;
        protected PelleTro.ERP.Web.Controls.MemberLogin MemberLogin1;
        protected HiddenField hidden;
        protected Panel LoginPanel;
        protected Literal PageMainContentTitle;
        protected DataList ProductList;
        protected Wuqi.Webdiyer.AspNetPager ProductListPager;
        /// <summary>
        /// Holds the class name that heads the list. Bind sets it from the class row's ClassName
        /// and copies it into PageMainContentTitle.
        /// </summary>
        protected string productListTitle;
        /// <summary>
        /// Page_Load sets this and Bind reads it, so Page_Load must run first in each request. When
        /// no class row matches it is empty, which still passes Bind's 0-to-30 character regex and
        /// then finds no class row.
        /// </summary>
        protected string FileName;

        /// <summary>
        /// These are layout defaults kept when the menu configuration cannot be read. With 5 rows
        /// and 3 columns the pager shows 15 products per page.
        /// </summary>
        protected int _rowNum = 5;
        protected int _columnsNum = 3;
        protected int _width = 100;
        protected int _height = 100;
        protected int _titleLength = 10;
        protected int _shortContentLength = 30;
        /// <summary>
        /// This prefix is placed before the cart total in Gross.
        /// </summary>
        protected string _moneyUnit = "￥";
        protected bool _isshowbuybutton = true;
        protected bool _isshowprice = true;

        /// <summary>
        /// Setting the UI culture this early makes the GetGlobalResourceObject lookups later in the
        /// page resolve against the site's culture.
        /// </summary>
        protected override void InitializeCulture()
        {
            UICulture = Website.GetUICulture();
        }
        /// <summary>
        /// Master pages are tried in order: the culture folder's AllProduct.master, then that
        /// folder's Page.master, then ~/Master/Default/Page.master. MasterPageFile can only be
        /// assigned during PreInit, so this work cannot move to Page_Load.
        /// </summary>
        private void Page_PreInit(object sender, EventArgs e)
        {
            string language = Website.GetLanguage();
            string templateFolder = String.Format("~/Master/{0}", Website.GetUICulture());
            string tempTemplateFile;

            tempTemplateFile = String.Format("{0}/AllProduct.master", templateFolder);
            if (FSO.FileValid(Server.MapPath(tempTemplateFile)))
            {
                MasterPageFile = tempTemplateFile;
                return;
            }

            tempTemplateFile = String.Format("{0}/Page.master", templateFolder);
            if (FSO.FileValid(Server.MapPath(tempTemplateFile)))
            {
                MasterPageFile = tempTemplateFile;
            }
            else
            {
                MasterPageFile = "~/Master/Default/Page.master";
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            //权限验证
            Data.Validate vali = new Data.Validate();
            // Both checks must pass. Otherwise the visitor is sent to message.htm and none of the
            // page setup below runs.
            if (vali.validateC() && vali.validateD())
            {

                this.MaintainScrollPositionOnPostBack = true;  //页面回传时保持用户滚动条定位能力，保持较好的客户端体验
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();

                //**********************做权限判断*****************************//对应ProductClassId
                int pClassId = Convert.ToInt32(Session["ProductID"]);
                // Convert.ToInt32 turns a missing session value into 0, so the class lookup always
                // receives a number. The matched row's FileName links the class to its menu entry.
                DataRow DrProductClass = db.TopRow("FileName", "productClass", string.Format("ProductClassId={0}", pClassId), "");
                FileName = DrProductClass == null ? "" : DrProductClass["FileName"].ToString();

                // The menu row for that file name supplies the access groups. The connection is
                // closed right after, because Bind opens its own.
                DataRow DrLimitGroup = db.TopRow("LimitGruop", "menu", string.Format("FileName='{0}'", FileName), "");
                db.Close();
                // Both branches assign Session["LimitGroup"], so Bind's ToString call on it meets
                // a value in this request. An empty string means no member check is applied.
                if (DrLimitGroup != null)
                {

                    HttpContext.Current.Session["LimitGroup"] = DrLimitGroup["LimitGruop"].ToString(); ;
                }
                else
                {

                    HttpContext.Current.Session["LimitGroup"] = "";
                }

                // With URL rewriting on, the pager builds page links from ./A3/{language}-{page}
                // plus the postfix, replacing {0} with the page number.
                ProductListPager.EnableUrlRewriting = Website.IsURLRewriter();
                ProductListPager.UrlRewritePattern = "./A3/" + Website.GetLanguage() + "-{0}" + Function.GetPostfixName();
                ProductListPager.RecordCount = 583640;
                ProductListPager.PageIndexOutOfRangeErrorMessage = this.GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
                ProductListPager.InvalidPageIndexErrorMessage = this.GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
                ProductListPager.SubmitButtonText = this.GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();

                //读取节点配置
                try
                {
                    // The settings are parsed in order and any failure jumps to the empty catch.
                    // For example, a bad ProductListWidth leaves _rowNum and _columnsNum
                    // configured but keeps _width and every later field at its default.
                    _rowNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductRowNum"));
                    _columnsNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductColumnsNum"));
                    _width = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListWidth"));
                    _height = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListHeight"));
                    _titleLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListTitleLength"));
                    _shortContentLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListShortContentLength"));
                    _moneyUnit = Website.GetMenuConfigHtmlValue("MoneyUnit");
                    _isshowbuybutton = Convert.ToBoolean(Website.GetMenuConfigHtmlValue("IsShowBuyButton"));
                    _isshowprice = Convert.ToBoolean(Website.GetMenuConfigHtmlValue("IsShowPrice"));
                }
                catch
                { }
                // Page size is rows times columns, so 4 rows and 4 columns give 16 items per page.
                // RepeatColumns makes the DataList wrap after 4.
                ProductListPager.PageSize = _rowNum * _columnsNum;
                ProductList.RepeatColumns = _columnsNum;

                // Only postbacks bind data from here; on a first request Page_Load itself binds
                // nothing.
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
        /// The file name must match ^[a-z0-9_]{0,30}$ before it is placed into the query text. A
        /// name that fails leaves every control untouched, the cart summary included.
        /// </summary>
        protected void Bind()
        {
            string filename = FileName;

            bool valid = Strings.RegexValid(filename, "^[a-z0-9_]{0,30}$");
            if (valid)
            {

                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                // The class row must match the file name, the current site language and
                // DeleteClass=0.
                DataRow DrProductClass = db.TopRow("MenuId,ClassName,ProductClassId", "productClass", string.Format("FileName='{0}' AND SiteLanguage={1} AND DeleteClass={2}", filename, Website.GetLanguage(), 0), "");


                if (DrProductClass != null)
                {
                    this.Page.Title = String.Format("{0} - {1}", (string)DrProductClass["ClassName"], Website.GetHtmlValue("WebsiteTitle"));
                    productListTitle = (string)DrProductClass["ClassName"];
                    PageMainContentTitle.Text = productListTitle;
                    //************************菜单栏***********************//
                    //菜单栏树
                    DataTable treeMenu = db.DataTable("ClassName,FileName,ParentId,ProductClassId,DeleteClass", "productClass", string.Format("MenuId={0} AND DeleteClass={1} ", (string)DrProductClass["MenuId"], 0), "OrderId ASC");
                    DataTable treeMenu1 = db.DataTable("ClassName,FileName,ParentId,ProductClassId,DeleteClass", "productClass", string.Format("MenuId={0} AND DeleteClass={1} ", (string)DrProductClass["MenuId"], 0), "OrderId ASC");

                    TreeNode treeNodeMenu = new TreeNode();
                    // PopulateTreeNode builds the class hierarchy under an empty root, starting
                    // from parent id 0. The root's first child titles the side menu, and that
                    // child's children fill TreeView2.
                    Function.PopulateTreeNode(treeMenu, treeNodeMenu, "ClassName", "ProductClassId", "ParentId", 0, "FileName", "4");

                    this.SideMenuTitle.Text = treeNodeMenu.ChildNodes[0].Text;

                    // When there are no sub-classes the ClassList block is hidden and the loop
                    // below adds nothing.
                    int childNodesCount = treeNodeMenu.ChildNodes[0].ChildNodes.Count;
                    if (childNodesCount < 1)
                    {
                        //当没有子节点时，隐藏子菜单块
                        ClassList.Visible = false;
                    }
                    for (int i = 0; i < childNodesCount; i++)
                    {
                        TreeView2.Nodes.Add(treeNodeMenu.ChildNodes[0].ChildNodes[i]);
                    }


                    //首页路径
                    string url;

                    // A rewritten site links to the application root + "index" + language +
                    // postfix; for example, root "/" and language 2 give "/index2" followed by the
                    // postfix. Other sites link to Index.aspx?Language=n.
                    if (Website.IsURLRewriter())
                    {
                        string applicationPath = VirtualPathUtility.ToAbsolute("~/");
                        url = String.Format(applicationPath + "index{0}" + Function.GetPostfixName(), Website.GetLanguage());
                    }
                    else
                    {
                        url = String.Format("Index.aspx?Language={0}", Website.GetLanguage());
                    }



                    // The Literal receives raw HTML: a home link, then "> ", then the AllProduct
                    // resource text.
                    SiteMapPath.Text = String.Format("<a href=\"{0}\" >{1}</a>{2}", url, this.GetGlobalResourceObject("WebResourcesGlobal", "TopPageName") + " ", "> " + this.GetGlobalResourceObject("WebResourcesGlobal", "AllProduct"));


                    //产品列表
                    string menuClassId = (string)DrProductClass["ProductClassId"];
                    // The id list returned here for the class and treeMenu fills the IN clause of
                    // the product filter.
                    string productClassIdList = Function.ChildIdList(treeMenu, "ProductClassId", "ParentId", menuClassId, true);
                    string productListfilter = string.Format("MenuId={0} AND ProductClassId IN({1}) AND Delete={2}", (string)DrProductClass["MenuId"], productClassIdList, 0);

                    /*分页数据载入*/
                    ProductListPager.RecordCount = db.Scalar("count(ProductId)", "ProductList", productListfilter);

                    // The count from the same filter replaces the earlier RecordCount so the pager
                    // computes its real page count. Only the current page is fetched, ordered by
                    // class, then OrderId, then newest first, with ProductId as the key.
                    DataTable productList = db.DataTablePageSplit(
                   "ClassName,ProductId,ProductName,ProductNumber,Price,PicPathSmall,ProductShortContent,FileName,Delete",
                   "ProductList",
                   productListfilter, "ProductClassId ASC,OrderId ASC,AddTime DESC",
                   ProductListPager.CurrentPageIndex.ToString(),
                   ProductListPager.PageSize.ToString(),
                    "ProductId");
                    //当记录为0时，隐藏掉PageControl
                    if (productList.Rows.Count == 0)
                    {
                        // A page with no rows hides the pager.
                        ProductListPager.Visible = false;
                    }
                    ProductList.DataSource = productList;
                    ProductList.DataBind();
                    PlealseLogin.Text = this.GetGlobalResourceObject("WebResourcesGlobal", "PlealseLoginText").ToString();

                    //每一个页面都进行判断访问权限
                    if (HttpContext.Current.Session["LimitGroup"].ToString() != "")
                    {
                        // Only a restricted menu checks membership. A visitor who is not logged in
                        // sees NoLoginPanel instead of the list and the tree.
                        if (!MemberLogin.Validate())
                        {
                            NoLoginPanel.Visible = true;
                            LoginPanel.Visible = false;
                            TreeView2.Visible = false;
                        }
                        else
                        {
                            //*********************做权限判断********************//
                            string memberGroupId = "_" + HttpContext.Current.Session["GroupId"].ToString(); //用户分组
                            string LimitGroup = String.Empty;


                            if (HttpContext.Current.Session["LimitGroup"].ToString() == "")  //会员组和受访问组都为空说明这个不需要权限访问
                            {

                                LimitGroup = "";

                            }
                            else
                            {
                                LimitGroup = HttpContext.Current.Session["LimitGroup"].ToString();  //库中受访问组名

                            }


                            // Group lists are joined by underscores, and appending "_" to both
                            // sides makes the match whole-token. For a list stored as "_1_12",
                            // GroupId 1 searches "_1_" in "_1_12_" and is allowed, while GroupId 2
                            // searches "_2_" and is redirected.
                            if ((LimitGroup + "_").IndexOf(memberGroupId + "_") < 0)
                            {
                                //权限判断到对应模块跳转
                                string rootPath = VirtualPathUtility.ToAbsolute("~/");
                                // A rewritten site goes to "Limit" plus the postfix, and any other
                                // site goes to Limit.aspx, both under the application root.
                                string limitUrl = String.Format("Limit" + Function.GetPostfixName());
                                if (!Website.IsURLRewriter())
                                {
                                    limitUrl = "Limit.aspx";
                                }
                                // The connection is closed here because Response.Redirect(url)
                                // ends the request, so the db.Close after the if block is never
                                // reached on this path.
                                db.Close();
                                Response.Redirect(rootPath + limitUrl);

                            }

                        }
                    }
                }
                else
                {
                    // When no class row matches, the pager is hidden and no list is bound.
                    ProductListPager.Visible = false;
                }

                db.Close();

                // The cart summary is filled whenever the file name passed the regex, even if no
                // class row matched.
                GoodsCount.Text = CartObj.GetGoodsCount().ToString();
                Gross.Text = _moneyUnit + CartObj.GetGross();
                // The button returns the result of CartOpen(0, language) on the client, so a false
                // result cancels the postback.
                ShowCartBt.Attributes.Add("OnClick", string.Format("return CartOpen(0,{0});", Website.GetLanguage()));

            }

        }

        /// <summary>
        /// The pager raises PageChanging before PageChanged, so by this point CurrentPageIndex
        /// already holds the new page that Bind fetches.
        /// </summary>
        protected void ProductListPager_PageChanged(object src, EventArgs e)
        {
            Bind();
        }

        protected void ProductListPager_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // Storing the new index here lets the pager and Bind's DataTablePageSplit both use it.
            ProductListPager.CurrentPageIndex = e.NewPageIndex;

        }
    }


}

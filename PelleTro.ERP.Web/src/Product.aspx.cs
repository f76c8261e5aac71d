/*
 * Renders one product category's page. During PreInit it picks a master page for the current UI
 * culture. On load it checks the query string, stores the menu's LimitGruop value in Session, sets
 * up the pager and reads layout settings into the fields below. Bind runs only on postback. It
 * finds the category by FileName, builds the side tree and breadcrumb, loads one page of products
 * from the category and its subcategories, enforces group access against Session, and fills the
 * cart summary. The pager's PageChanging handler sets the new index, and PageChanged then calls
 * Bind again.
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

namespace PelleTro.ERP.Web
{
    public class Product : BasePage
    {
        protected string productListTitle;
        protected DataTable productListDataTable;
        protected string ColSpanCount;
        protected HtmlGenericControl ClassList;
        protected Label SideMenuTitle;
        protected System.Web.UI.WebControls.Menu SideMenu;
        protected TreeView TreeView2;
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
        protected Label ProductNumberLabel;
        protected Wuqi.Webdiyer.AspNetPager ProductListPager;

        /// <summary>
        /// These are defaults. The settings read in Page_Load are assigned in order inside a try
        /// block, so if one read fails, the values before it keep their new settings and the ones
        /// after it keep these defaults.
        /// </summary>
        protected int _rowNum = 5;//每页行数
        protected int _columnsNum = 3;//每页列数
        protected int _width = 100;//图片宽度
        protected int _height = 100;//图片长度
        protected int _titleLength = 10;//标题长度
        protected int _shortContentLength = 30;//简短介绍长度
        protected string _moneyUnit = "￥";//商品价格区域显示的货币单位
        protected bool _isshowbuybutton = true;//是否显示购买按钮
        protected bool _isshowprice = true;//是否显示价格

        /// <summary>
        /// 页面Culture
        /// </summary>
        protected override void InitializeCulture()
        {
            UICulture = Website.GetUICulture();
        }

        private void Page_PreInit(object sender, System.EventArgs e)
        {
            string _language = Website.GetLanguage();
            string _DirName = string.Format("~/Master/{0}", Website.GetUICulture());
            string _masterPath = string.Format("{0}/Product.master", _DirName);
            // Tries three master pages in turn: Product.master in the folder for the current UI
            // culture, then Page.master in that folder, then ~/Master/Default/Page.master.
            if (FSO.FileValid(Server.MapPath(_masterPath)))
            {
                MasterPageFile = _masterPath;
            }
            else
            {
                _masterPath = string.Format("{0}/Page.master", _DirName);
                if (FSO.FileValid(Server.MapPath(_masterPath)))
                {
                    MasterPageFile = _masterPath;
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
            Validate validiate = new Validate();//实例化验证字符串类

            //验证Get字符串
            if (validiate.validateC() && validiate.validateD())
            {
                MaintainScrollPositionOnPostBack = true;
                DbFactory dbFactory = new DbFactory();
                IDb mydb = dbFactory.DriverDb();
                mydb.Open();
                // Single quotes in FileName are doubled before the value goes into the filter. If
                // FileName is absent from the query string, Replace is called on null and throws.
                DataRow myrow = mydb.TopRow("LimitGruop", "menu", string.Format("FileName='{0}'", Request.QueryString["FileName"].Replace("'", "''")), "");
                mydb.Close();
                if (myrow != null)
                {
                    // An empty LimitGroup means the menu has no group restriction. Bind reads this
                    // value later in the same request to decide whether to check the member's
                    // group.
                    Session["LimitGroup"] = myrow["LimitGruop"].ToString();
                }
                else
                {
                    Session["LimitGroup"] = "";
                }

                ProductListPager.EnableUrlRewriting = Website.IsURLRewriter();     //设置是否开启URL地址格式
                // {0} is filled with the page number. The rest of the pattern is kept as written.
                ProductListPager.UrlRewritePattern = "./%FileName%4-%Language%-{0}" + PelleTro.ERP.WebsiteData.Function.GetPostfixName();     //设置Pager里面LinkButton的属性值
                // This is the starting value only. Bind replaces it with the count of matching
                // products.
                ProductListPager.RecordCount = 583640;
                ProductListPager.PageIndexOutOfRangeErrorMessage = (string)GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage");
                ProductListPager.InvalidPageIndexErrorMessage = (string)GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage");
                ProductListPager.SubmitButtonText = (string)GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText");

                // An empty catch means a missing or malformed setting never stops the page. It
                // only leaves the remaining fields at their defaults.
                try
                {
                    //读取栏目配置参数
                    _rowNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductRowNum"));
                    _columnsNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductColumnsNum"));
                    _width = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListWidth"));
                    _height = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListHeight"));
                    _titleLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListTitleLength"));
                    _shortContentLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListShortContentLength"));
                    _moneyUnit = Website.GetMenuConfigHtmlValue("MoneyUnit");
                    _isshowbuybutton = Convert.ToBoolean(Website.GetMenuConfigHtmlValue("IsShowBuyButton"));
                    _isshowprice = Convert.ToBoolean(Website.GetMenuConfigHtmlValue("IsShowPrice"));
                    // Integer percent width per column. For example, 3 columns gives 100 / 3 = 33,
                    // so "33". A column count of 0 throws here, the catch swallows it, and
                    // ColSpanCount stays null.
                    ColSpanCount = Convert.ToString(100 / _columnsNum);
                }
                catch
                {
                }

                // Products per page. With the defaults, 5 rows × 3 columns = 15.
                ProductListPager.PageSize = _rowNum * _columnsNum;

                // Binding runs here only on postback. A paging postback also reaches Bind again
                // through ProductListPager_PageChanged.
                if (IsPostBack)
                {
                    //通过GET字符串获取绑定内容
                    Bind();
                }
            }
            else
            {
                // Failing either query string check sends the visitor to a static message page,
                // and nothing is bound.
                Response.Redirect("message.htm");
            }
        }

        /// <summary>
        /// 绑定
        /// </summary>
        protected void Bind()
        {
            // Trim throws if FileName is missing. Everything below depends on this value,
            // including the cart summary.
            string fileName = Request.QueryString["FileName"].Trim();//当前栏目文件名

            //验证$fileName是否由a-z0-9_组成并且长度小于等于30
            bool fileNameIsValid = Strings.RegexValid(fileName, "^[a-z0-9_]{0,30}$");
            if (fileNameIsValid)
            {
                DbFactory dbFactory = new DbFactory();
                IDb mydb = dbFactory.DriverDb();
                mydb.Open();
                DataRow productClassRow;
                // Takes the first category with this FileName in the current language whose
                // DeleteClass is 0. If none matches, the pager is hidden further down.
                productClassRow = mydb.TopRow("MenuId,ClassName,ProductClassId", "productClass", string.Format("FileName='{0}' AND SiteLanguage={1} AND DeleteClass={2}", fileName, Website.GetLanguage(), 0), "");
                if (productClassRow != null)
                {
                    // The title takes the form "category name - site title", for example "Chairs -
                    // Example Site".
                    this.Page.Title = string.Format("{0} - {1}", (string)productClassRow["ClassName"], Website.GetHtmlValue("WebsiteTitle"));
                    productListTitle = (string)productClassRow["ClassName"];
                    Session["ProductID"] = productClassRow["ProductClassId"];
                    this.PageMainContentTitle.Text = productListTitle;

                    // All non-deleted categories under the same MenuId, in OrderId order. This one
                    // table feeds the side tree, the breadcrumb and the list of subcategory ids.
                    DataTable productClassDataTabel = mydb.DataTable("ClassName,FileName,ParentId,ProductClassId,DeleteClass", "productClass", string.Format("MenuId={0} AND DeleteClass={1} ", (string)productClassRow["MenuId"], 0), "OrderId ASC");

                    //绑定产品分类侧面菜单
                    TreeNode SideMenuTreeNode = new TreeNode();
                    // Builds the tree under an empty root, starting from parent id 0. The next
                    // lines require that this produced at least one top-level node, because
                    // ChildNodes[0] throws otherwise.
                    Function.PopulateTreeNode(productClassDataTabel, SideMenuTreeNode, "ClassName", "ProductClassId", "ParentId", 0, "FileName", "4");

                    SideMenuTitle.Text = SideMenuTreeNode.ChildNodes[0].Text;
                    int childNodeCount = SideMenuTreeNode.ChildNodes[0].ChildNodes.Count;

                    // If the first top-level category has no children, the category list is hidden
                    // and the loop below adds nothing.
                    if (childNodeCount < 1)
                    {
                        this.ClassList.Visible = false;
                    }
                    for (int i = 0; i < childNodeCount; i++)
                    {
                        this.TreeView2.Nodes.Add(SideMenuTreeNode.ChildNodes[0].ChildNodes[i]);
                    }

                    //绑定路径导航
                    string indexPageFileUrl;
                    // The home link follows the rewriting setting: either "index" plus the
                    // language and suffix under the application root, or Index.aspx?Language=.
                    if (Website.IsURLRewriter())
                    {
                        string virtualbasepath = VirtualPathUtility.ToAbsolute("~/");
                        indexPageFileUrl = string.Format(virtualbasepath + "index{0}" + PelleTro.ERP.WebsiteData.Function.GetPostfixName(), Website.GetLanguage());
                    }
                    else
                    {
                        indexPageFileUrl = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
                    }

                    // The breadcrumb is the home link followed by the path that
                    // PopulateSiteMapPath builds from the current category up through its parents.
                    this.SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>{2}", indexPageFileUrl, (string)this.GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), Function.PopulateSiteMapPath(productClassDataTabel, "ClassName", "ProductClassId", "ParentId", (string)productClassRow["ProductClassId"], "FileName", "4"));

                    //绑定商品列表
                    string classId = (string)productClassRow["ProductClassId"];
                    // This id list goes inside IN(...). That makes the listing cover this category
                    // and the categories beneath it, as ChildIdList returns them.
                    string childIdList = Function.ChildIdList(productClassDataTabel, "ProductClassId", "ParentId", classId, true);
                    string sqlwhere = string.Format("MenuId={0} AND ProductClassId IN({1}) AND Delete={2}", (string)productClassRow["MenuId"], childIdList, 0);
                    // The count uses the same filter as the page query, so the pager's page total
                    // agrees with the rows shown.
                    ProductListPager.RecordCount = mydb.Scalar("count(ProductId)", "ProductList", sqlwhere);
                    // Loads only the current page: CurrentPageIndex at PageSize rows, newest
                    // AddTime first, keyed on ProductId.
                    productListDataTable = mydb.DataTablePageSplit("ClassName,ProductId,ProductName,ProductNumber,Price,PicPathSmall,ProductShortContent,FileName,Delete", "ProductList", sqlwhere, "AddTime DESC,ProductClassId ASC,OrderId ASC", ProductListPager.CurrentPageIndex.ToString(), ProductListPager.PageSize.ToString(), "ProductId");
                    if (productListDataTable.Rows.Count == 0)
                    {
                        this.ProductListPager.Visible = false;
                    }
                    this.PlealseLogin.Text = GetGlobalResourceObject("WebResourcesGlobal", "PlealseLoginText").ToString();
                    // A non-empty LimitGroup means the list is restricted. Visitors who are not
                    // logged in get the login panel in place of the list and side tree.
                    if (Session["LimitGroup"].ToString() != "")
                    {
                        if (!MemberLogin.Validate())
                        {
                            this.NoLoginPanel.Visible = true;
                            this.LoginPanel.Visible = false;
                            this.TreeView2.Visible = false;
                        }
                        else
                        {
                            // Group ids are stored with a leading underscore, so group 5 becomes
                            // "_5".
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
                            // Appending "_" to both strings makes the match whole-token. For
                            // LimitGroup "_2_5" and group 5, "_5_" is found in "_2_5_", so access
                            // is allowed. For group 1 and LimitGroup "_12", "_1_" is not found in
                            // "_12_", so the member is redirected.
                            if ((limitGroup + "_").IndexOf(userGroup + "_") < 0)
                            {
                                string virtualbasepath = VirtualPathUtility.ToAbsolute("~/");
                                string limitPage = string.Format("Limit" + PelleTro.ERP.WebsiteData.Function.GetPostfixName() + "");
                                if (!Website.IsURLRewriter())
                                {
                                    limitPage = "Limit.aspx";
                                }
                                // The connection is closed before redirecting, because
                                // Response.Redirect with one argument ends the response and the
                                // later Close is never reached.
                                mydb.Close();
                                Response.Redirect(virtualbasepath + limitPage);
                            }
                        }
                    }
                }
                else
                {
                    // No category matched, so there is nothing to page.
                    this.ProductListPager.Visible = false;
                }
                mydb.Close();

                //绑定购物车
                GoodsCount.Text = CartObj.GetGoodsCount().ToString();

                // The gross is prefixed with the configured currency symbol, for example "￥"
                // followed by the total.
                Gross.Text = _moneyUnit + CartObj.GetGross();

                // The client click calls CartOpen with 0 and the language. Its return value
                // decides whether the button posts back.
                ShowCartBt.Attributes.Add("OnClick", string.Format("return CartOpen(0,{0});", Website.GetLanguage()));
            }
        }

        /// <summary>
        /// Pager改变触发的事件
        /// </summary>
        protected void ProductListPager_PageChanged(object src, EventArgs e)
        {
            // On this postback Page_Load has already called Bind with the old index. This call
            // loads the rows for the index set in PageChanging.
            Bind();
        }

        /// <summary>
        /// Pager变化之前触发的事件
        /// </summary>
        protected void ProductListPager_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // The pager does not move to the requested page by itself. PageChanged reads this
            // index when it calls Bind.
            ProductListPager.CurrentPageIndex = e.NewPageIndex;
        }
    }//public class Product
}//namespace

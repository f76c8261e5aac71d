/*
 * Product search results page. PreInit picks ProductResult.master for the culture, then that
 * culture's Page.master, then the default Page.master. After both Validate checks pass, Page_Load
 * stores the menu's LimitGruop value in Session["LimitGroup"] and configures the pager and grid
 * from menu config. It binds only on postback. Page changes arrive through PageChanging, which
 * sets the index, and then PageChanged, which rebinds. Bind resolves the FileName query value to a
 * product class, collects its subclass ids, and counts and pages ProductList rows whose name,
 * number or contents contain the Content query value.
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
    public class ProductResult : BasePage
    {
        protected System.Web.UI.WebControls.Panel NoLoginPanel;
        protected System.Web.UI.WebControls.Label PlealseLogin;
        protected PelleTro.ERP.Web.Controls.MemberLogin MemberLogin1;

        protected System.Web.UI.WebControls.HiddenField hidden;
        protected System.Web.UI.WebControls.Panel LoginPanel;

        protected System.Web.UI.WebControls.Literal PageMainContentTitle;
        protected System.Web.UI.WebControls.DataList ProductList;
        protected Wuqi.Webdiyer.AspNetPager ProductListPager;

        protected System.Web.UI.WebControls.Label lbMessage;

        /// <summary>
        /// Layout defaults, kept for any setting whose menu config value fails to convert.
        /// </summary>
        protected int _rowNum = 5;
        protected int _columnsNum = 3;
        protected int _width = 100;
        protected int _height = 100;
        protected int _titleLength = 10;
        protected int _shortContentLength = 30;
        protected string _moneyUnit = "￥";
        protected bool _isshowbuybutton = true;
        protected bool _isshowprice = true;
        /// <summary>
        /// Class name shown as the list heading; set only when Bind finds the class.
        /// </summary>
        protected string productListTitle;
      
        protected override void InitializeCulture()
        {
            //设置页面文化
            UICulture = Website.GetUICulture();
        }
        private void Page_PreInit(object sender, EventArgs e)
        {
            string language = Website.GetLanguage();
            //获得相应语言的母板存储的路径
            string folderPath = string.Format("~/Master/{0}",Website.GetUICulture());
            //具体的母板路径
            string masterPageFile = string.Format("{0}/ProductResult.master", folderPath);
            //验证路径是否存在
            if (FSO.FileValid(Server.MapPath(masterPageFile)))
            {
                //存在设置为母板为
                MasterPageFile = masterPageFile;
            }
            else
            {
                //不存在设置为默认的母板
                masterPageFile = string.Format("{0}/Page.master", folderPath);

                //验证路径是否存在
                if (FSO.FileValid(Server.MapPath(masterPageFile)))
                {
                    //存在设置为母板为
                    MasterPageFile = masterPageFile;
                }
                else
                {
                    //不存在设置为默认的母板
                    MasterPageFile = "~/Master/Default/Page.master";
                }
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            Validate validate = new Validate();
            if (validate.validateC() && validate.validateD())
            {
                MaintainScrollPositionOnPostBack = true;//是否让页面的滚动条停留在刷新前的位置
                DbFactory _dbFactory = new DbFactory();
                IDb _db = _dbFactory.DriverDb();
                _db.Open();
                // The FileName query value must be present, since Replace is called on it
                // directly; single quotes are doubled before it is embedded.
                DataRow menuRow = _db.TopRow("LimitGruop", "menu", "FileName='" + Request.QueryString["FileName"].Replace("'", "''") + "'", "");
                _db.Close();
                // A missing menu row stores an empty string, so the session key is set on every
                // validated load.
                if (menuRow != null)
                {
                    System.Web.HttpContext.Current.Session["LimitGroup"] = menuRow["LimitGruop"].ToString();
                }
                else
                {
                    System.Web.HttpContext.Current.Session["LimitGroup"] = "";
                }

                ProductListPager.EnableUrlRewriting = Website.IsURLRewriter();
                // Used only when rewriting is enabled; {0} takes the page number.
                ProductListPager.UrlRewritePattern = "./4-%Language%-{0}/%FileName%" + Function.GetPostfixName() + "?Content=%Content%";
                // Bind overwrites this with the matching row count before any rows are shown.
                ProductListPager.RecordCount = 583640;
                ProductListPager.PageIndexOutOfRangeErrorMessage = this.GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
                ProductListPager.InvalidPageIndexErrorMessage = this.GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
                ProductListPager.SubmitButtonText = this.GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();
                // The conversions run in order inside one try, so the first value that fails
                // leaves it and all later settings at their defaults, while earlier ones keep
                // their config values.
                try
                {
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
                catch { }
                // Page size is the whole grid, e.g. 5 rows × 3 columns gives 15 products per page.
                ProductListPager.PageSize = _rowNum * _columnsNum;
                //控制一行中显示的列数 
                ProductList.RepeatColumns = _columnsNum;
                // The first load shows no rows; binding happens on postbacks and through the
                // pager's PageChanged event.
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
            //获取从地址栏中传入的菜单文件名
            string _FileName = Server.HtmlDecode(Request.QueryString["FileName"].Trim());

            //主要是对从地址栏中传进来的菜单文件名做验证，必须为英文或数字
            bool _isValid = Strings.RegexValid(_FileName, @"^[a-z0-9_]{0,30}$");
            // An invalid name skips the database entirely and leaves the list unbound.
            if (_isValid)
            {
                DbFactory _dbFactory = new DbFactory();
                IDb _db = _dbFactory.DriverDb();
                _db.Open();
                //根据传入的菜单文件名获取菜单基本信息
                DataRow _productClass = _db.TopRow("MenuId,ClassName,ProductClassId", "productClass", "FileName='" + _FileName + "'" +
                                                       " AND SiteLanguage=" + Website.GetLanguage() +
                                                       " AND DeleteClass=" + 0, "");


                if (_productClass != null)
                {
                    this.Page.Title = ((string)_productClass["ClassName"]) + " - " + Website.GetHtmlValue("WebsiteTitle");
                    productListTitle = (string)_productClass["ClassName"];
                    PageMainContentTitle.Text = productListTitle;

                    //获得商品菜单总表
                    DataTable _productClassTable = _db.DataTable("ClassName,FileName,ParentId,ProductClassId,DeleteClass", "productClass", "MenuId=" + (string)_productClass["MenuId"] +
                                                       " AND DeleteClass=" + 0 + " ", "OrderId ASC");
                    //根据菜单父ID获得商品菜单总表中的所有子记录的ID列表

                    string _childIdList = Function.ChildIdList(_productClassTable, "ProductClassId", "ParentId", (string)_productClass["ProductClassId"], true);

                    //获取商品详细信息表中符合条件的商品记录总数

                    string _recordSearchCriteria = "MenuId={0} AND ProductClassId IN({1}) AND Delete={2} " +
                                                              @"AND (ProductName LIKE '%{3}%' OR " +
                                                              @" ProductName LIKE '%{3}%' OR " +
                                                              @" ProductNumber LIKE '%{3}%' OR " +
                                                              @" ProductShortContent LIKE '%{3}%' OR " +
                                                              @" ProductContent LIKE '%{3}%')";

                    // Slots: {0} MenuId, {1} child id list, {2} 0 for Delete, {3} the decoded
                    // Content text with quotes doubled, e.g. ab'c becomes ab''c.
                    string _recordChildIdSearchCriteria = string.Format(_recordSearchCriteria, (string)_productClass["MenuId"], _childIdList, 0, Server.HtmlDecode(Request.QueryString["Content"].ToString()).Replace("'", "''"));

                    // The real count is set before paging so the pager's page count matches this
                    // search.
                    ProductListPager.RecordCount = _db.Scalar("count(ProductId)", "ProductList", _recordChildIdSearchCriteria);


                    // Fetches the page chosen by CurrentPageIndex with PageSize rows, using the
                    // same criteria as the count.
                    DataTable _productList = _db.DataTablePageSplit("ClassName,ProductId,ProductName,ProductNumber,Price,PicPathSmall,ProductShortContent,FileName,Delete", "ProductList", _recordChildIdSearchCriteria,
                    "ProductClassId ASC,OrderId ASC,AddTime DESC", ProductListPager.CurrentPageIndex.ToString(), ProductListPager.PageSize.ToString(), "ProductId");

                    // With no matches, the pager is hidden and lbMessage shown; the empty table is
                    // still bound, so the list renders empty.
                    if (_productList.Rows.Count == 0)
                    {
                        ProductListPager.Visible = false;
                        lbMessage.Visible = true;
                    }

                    //绑定数据
                    ProductList.DataSource = _productList;
                    ProductList.DataBind();
                }
                else
                {
                    // An unknown class hides the pager but leaves both the list and lbMessage as
                    // they were.
                    ProductListPager.Visible = false;
                }
                // The connection is closed inside the validated branch, because that is the only
                // place it is opened.
                _db.Close();
            }
        }
        /// <summary>
        /// 翻页方法
        /// </summary>
        protected void ProductListPager_PageChanged(object src, EventArgs e)
        {
            // Rebinds with the index that PageChanging has just set.
            Bind();
        }
        protected void ProductListPager_PageChanging(Object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // Stores the requested page before PageChanged runs Bind, so Bind reads the target
            // page.
            ProductListPager.CurrentPageIndex = e.NewPageIndex;
        }
    }
}

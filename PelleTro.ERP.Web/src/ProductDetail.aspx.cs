/*
 * Shows one product page. InitializeCulture sets the UI culture, and Page_PreInit picks the first
 * master page found: ProductDetail.master in the culture folder, then that folder's Page.master,
 * then the default one. Page_Load checks Validate, reads display settings and calls Bind. Bind
 * checks FileName and Id, then loads the product, its attributes, the class tree, the breadcrumb
 * and the cart summary. It also enforces the class's group restriction by comparing the session's
 * LimitGroup with the GroupId set at member login.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;

using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web
{
    public class ProductDetail : BasePage
    {
        /// <summary>
        /// These defaults stay in force for any setting the configuration read in Page_Load fails
        /// to convert.
        /// </summary>
        protected int _width=100;
        protected int _height=100;
        protected string _moneyUnit = "￥";
        protected bool _isshowbuybutton = true;
        protected bool _isshowprice = true;

        protected HtmlGenericControl ClassList;
        protected Label SideMenuTitle;
        protected Menu SideMenu;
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
        protected HiddenField hidden;
        protected PelleTro.ERP.Web.Controls.MemberLogin MemberLogin1;
        protected Panel LoginPanel;
        protected Label ProductTitle;
        protected System.Web.UI.WebControls.Image BigImage;
        protected Label ClassNameLabel;
        protected Label ClassName;
        protected Label ProductNumberLabel;
        protected Label ProductNumber;
        protected Literal Attribute1Literal;
        protected Label PriceLabel;
        protected Label Price;
        protected Label ProductShortContentLabel;
        protected Label ProductShortContent;
        protected Button CartButton;
        protected Literal ProductContent;

        protected override void InitializeCulture()
        {
            UICulture = Website.GetUICulture();
        }

        private void Page_PreInit(object sender, EventArgs e)
        {
            string _lang = Website.GetLanguage();
            String _productId = Request.QueryString["Id"].Trim();

            string _mPath = "~/Master/" + Website.GetUICulture();
            string _fullPath= _mPath+"/ProductDetail.master";
            // Each check returns as soon as a file is found, so a culture-specific
            // ProductDetail.master beats that culture's Page.master, and the default master is the
            // last resort.
            if (FSO.FileValid(Server.MapPath(_fullPath)))
            {
                MasterPageFile = _fullPath;
                return;
            }

            _fullPath = _mPath+"/Page.master";
            if (FSO.FileValid(Server.MapPath(_fullPath)))
            {
                MasterPageFile = _fullPath;
                return;
            }

            MasterPageFile = "~/Master/Default/Page.master";
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Data.Validate v = new PelleTro.ERP.Data.Validate();
            // When either check fails, the page redirects to message.htm instead of binding.
            if (v.validateC() && v.validateD())
            {
                MaintainScrollPositionOnPostBack = true;
                // Conversion stops at the first failure, so if the height is bad the width is
                // already set while the money unit and both flags keep their defaults.
                try
                {
                    //初始化参数
                    _width = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductDetailWidth"));
                    _height = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductDetailHeight"));
                    _moneyUnit = Website.GetMenuConfigHtmlValue("MoneyUnit");
                    _isshowbuybutton = Convert.ToBoolean(Website.GetMenuConfigHtmlValue("IsShowBuyButton"));
                    _isshowprice = Convert.ToBoolean(Website.GetMenuConfigHtmlValue("IsShowPrice"));
                }
                catch
                { }
                Bind();
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }

        protected void Bind()
        {

            string _fileName = Request.QueryString["FileName"].Trim();
            string _productId = Request.QueryString["Id"].Trim();

            //过滤Id,FileName信息
            bool _fileNameValid = Strings.RegexValid(_fileName, "^[a-z0-9_]{0,30}$");
            bool _idValid = Strings.RegexValid(_productId, "^[0-9]{0,10}$");
            //合格后进入。
            if (_fileNameValid && _idValid)
            {
                DbFactory dbFactory = new DbFactory();
                IDb driverdb = dbFactory.DriverDb();
                driverdb.Open();
                //权限
                DataRow aLimitRow = driverdb.TopRow("LimitGruop", "productClass", "FileName='" + _fileName + "'", "");
                if(aLimitRow != null)
                {
                    HttpContext.Current.Session["LimitGroup"] = aLimitRow["LimitGruop"].ToString();
                }
                else
                {
                    HttpContext.Current.Session["LimitGroup"]="";
                }
                //基本Row
                DataRow basicRow = driverdb.TopRow("ClassName,MenuId,ProductName,Price,ProductNumber,ProductClassId,ProductId,ProductContent,ProductShortContent,PicPathSmall,PicPathBig,AddTime,Attribute0,Attribute1,Attribute2,Attribute3,Attribute4,Attribute5,Attribute6,Attribute7,Attribute8,Attribute9,Attribute10,Attribute11,Attribute12,Attribute13,Attribute14",
                    "productList", "FileName='" + _fileName + "' AND ProductId=" + _productId + "  AND SiteLanguage=" + Website.GetLanguage() + " AND Delete=0", "");

                //产品是否存在
                if (basicRow != null)
                {
                    //显示时间格式
                    string _dateTimeFormat = Website.GetMenuConfigHtmlValue("ProductDateTimeFormat");
                    //标题
                    Page.Title = (string)basicRow["ProductName"] + " - " + (string)basicRow["ClassName"] + " - " + Website.GetHtmlValue("WebsiteTitle");
                    ProductTitle.Text = "<h1>"+(string)basicRow["ProductName"]+"</h1>";
                    ClassName.Text = (string)basicRow["ClassName"];
                    ProductNumber.Text = (string)basicRow["ProductNumber"];
                    // Price is parsed as a float and formatted with ".00", so "12.5" shows as
                    // "12.50" and "0.5" as ".50", prefixed by the money unit.
                    Price.Text = _moneyUnit + Convert.ToSingle((string)basicRow["Price"]).ToString(".00");

                    ProductShortContent.Text = (string)basicRow["ProductShortContent"];
                    ProductContent.Text = (string)basicRow["ProductContent"];

                    //图片
                    if (System.IO.File.Exists(HttpContext.Current.Server.MapPath((string)basicRow["PicPathBig"])))
                    {
                        BigImage.Visible = true;
                        BigImage.ImageUrl = (string)basicRow["PicPathBig"];
                        BigImage.Width = _width;
                        BigImage.Height = _height;
                    }
                    else
                    {
                        BigImage.Visible = false;
                    }


                    //加入我的购物车
                    CartButton.Attributes.Add("OnClick", "return CartOpen(" + _productId + "," + Website.GetLanguage() + ");");
                    
                    //详细产品属性
                    DataRow _attributeTypeRow = driverdb.TopRow("ProductConfigId,AttributeNum,Attribute0,Attribute1,Attribute2,Attribute3,Attribute4,Attribute5,Attribute6,Attribute7,Attribute8,Attribute9,Attribute10,Attribute11,Attribute12,Attribute13,Attribute14",
                    "ProductConfig", "MenuId=" + (string)basicRow["MenuId"], "");

                    StringBuilder _sb = new StringBuilder();
                    // AttributeNum sets how many label/value pairs are written. Labels come from
                    // ProductConfig's AttributeN and values from the product's AttributeN; for
                    // example, 3 gives Attribute0 to Attribute2. Both queries select Attribute0 to
                    // Attribute14.
                    for (int i = 0; i < Convert.ToInt32(_attributeTypeRow["AttributeNum"]); i++)
                    {
                        _sb.AppendFormat("<div>\n<span>{0}{1}</span class=\"attributeLabel{3}\">\n<span class=\"attribute{3}\">{2}</span>\n</div>\n", (string)_attributeTypeRow["Attribute" + i.ToString()], this.GetLocalResourceObject("Colon.Text").ToString(), (string)basicRow["Attribute" + i.ToString()],i.ToString());
                    }
                    Attribute1Literal.Text = _sb.ToString();


                    //产品分类Tree
                    DataTable _dt = driverdb.DataTable("ClassName,FileName,ParentId,ProductClassId", "productClass", "MenuId=" + (string)basicRow["MenuId"] + " AND DeleteClass=" + 0 + " ", "OrderId ASC");
                    DataTable _dtEdit=driverdb.DataTable("ClassName,FileName,ParentId,ProductClassId", "productClass", "MenuId=" + (string)basicRow["MenuId"] + " AND DeleteClass=" + 0 + " ", "OrderId ASC");
                    TreeNode _node = new TreeNode();
                    //产品导航类
                    Function.PopulateTreeNode(_dt, _node, "ClassName", "ProductClassId", "ParentId",0, "FileName", "4");
                    SideMenuTitle.Text = _node.ChildNodes[0].Text;
                    int _count = _node.ChildNodes[0].ChildNodes.Count;

                    //为产品导航赋值
                    if (_count < 1)
                    {
                        // With no subclasses, the class list is hidden, but the loop below still
                        // runs zero times.
                        ClassList.Visible = false;
                    }

                    for (int i = 0; i < _count; i++)
                    {
                        TreeView2.Nodes.Add(_node.ChildNodes[0].ChildNodes[i]);
                    }


                    //SitePath


                    string _sitePath;
                    string _path = VirtualPathUtility.ToAbsolute("~/");
                    if (Website.IsURLRewriter())
                    {
                        // The home link uses the rewritten index form when rewriting is on,
                        // otherwise Index.aspx with the language in the query string.
                        _sitePath = _path+"index" + Website.GetLanguage() + Function.GetPostfixName();
                    }
                    else
                    {
                        _sitePath = "Index.aspx?Language=" + Website.GetLanguage();
                    }

                    // The breadcrumb is the home link, then the separator, then the class path
                    // that PopulateSiteMapPath builds up to this product's class.
                    SiteMapPath.Text = String.Format("<a href=\"{0}\" >{1}</a>{2}&gt;{3}", _sitePath,this.GetGlobalResourceObject("WebResourcesGlobal","TopPageName"),Function.PopulateSiteMapPath(_dt, "ClassName", "ProductClassId", "ParentId", (string)basicRow["ProductClassId"], "FileName", "4")," "+this.GetGlobalResourceObject("WebResourcesGlobal","SiteMapPathContentText").ToString()+" ");

                    //登陆处理
                    PlealseLogin.Text=this.GetGlobalResourceObject("WebResourcesGlobal","PlealseLoginText").ToString();
                    // The restriction applies only when the class has a non-empty LimitGroup.
                    // Visitors who are not logged in get the login panel instead of the content
                    // panel and the tree.
                    if (HttpContext.Current.Session["LimitGroup"].ToString() != "")
                    {
                        //没有登陆情况1。
                        if (!MemberLogin.Validate())
                        {
                            NoLoginPanel.Visible = true;
                            LoginPanel.Visible = false;
                            TreeView2.Visible=false;
                        }
                        else
                        {
                            string _userGroup = "_" + HttpContext.Current.Session["GroupId"].ToString();
                            string _limitGroup = String.Empty;
                            if (HttpContext.Current.Session["LimitGroup"].ToString() == "")
                            {
                                _limitGroup = "";
                            }
                            else
                            {
                                _limitGroup = HttpContext.Current.Session["LimitGroup"].ToString();
                            }
                            // Group membership is tested by substring. For example, a LimitGroup
                            // of "_2_5" becomes "_2_5_", which contains "_5_" for GroupId 5 but
                            // not "_3_" for GroupId 3. Ids must therefore be listed with a leading
                            // underscore and separated by underscores.
                            if ((_limitGroup + "_").IndexOf(_userGroup + "_") < 0)
                            {
                                _sitePath = VirtualPathUtility.ToAbsolute("~/");
                                string _limitPage = String.Format("Limit{0}", Function.GetPostfixName());
                                if (!Website.IsURLRewriter())
                                {
                                    _limitPage = "Limit.aspx";
                                }
                                // The connection is closed before redirecting because
                                // Response.Redirect ends the response, so the Close further down
                                // would not run.
                                driverdb.Close();
                                Response.Redirect(_sitePath + _limitPage);
                            }
                        }
                    }

                }
                else
                {
                    ProductContent.Visible = false;
                }
                driverdb.Close();

                //购物车显示车信息
                GoodsCount.Text=CartObj.GetGoodsCount().ToString();
                Gross.Text = _moneyUnit + CartObj.GetGross();
                //打开购物车
                ShowCartBt.Attributes.Add("OnClick", "return CartOpen(0," + Website.GetLanguage() + ");");
            }
        }
    }
}

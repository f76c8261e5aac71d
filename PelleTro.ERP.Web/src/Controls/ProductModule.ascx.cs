/*
 * Shows product categories, each with a grid of its newest products. Page_Load reads the layout
 * settings and then calls BindData on every request, postbacks included. BindData binds the menu
 * rows with Attributer 4 and a nonzero ShowMiddle to the outer DataList, and lays it out by
 * Direction. For each outer item, ddlAllCategory_ItemDataBound opens its own connection and
 * queries that MenuId's products. It binds them to the item's inner ddlCategory list.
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
using System.Resources;

namespace PelleTro.ERP.Web.Controls
{
    public partial class ProductModule : System.Web.UI.UserControl
    {
        /// <summary>
        /// These defaults stay in force when a menu config value is missing or cannot be converted.
        /// </summary>
        protected int _rowNum = 5;
        protected int _columnsNum = 3;
        protected int _titleLength = 15;
        protected int _shortContentLength = 15;
        protected int _width = 100;
        protected int _height = 100;

        protected bool _showClassName = false;
        protected bool _showShortContent = true;
        protected bool _showProductNumber = true;
        protected bool _isshowprice = true;
        protected bool _isshowbuybutton = true;
        protected string _moneyUnit = "￥";
        
        protected int _repeaternum = 5;

        #region 产品分类模块属性
        /// <summary>
        /// BindData checks this by name: 垂直 gives RepeatDirection.Vertical, and any other value,
        /// including the default 水平, gives Horizontal.
        /// </summary>
        public enum dlHotSportDir   //垂直水平排序属性，通过变量访问它
        {
            水平=0,
            垂直=1,
        }

        private dlHotSportDir dir = dlHotSportDir.水平;

        public string ShowClassName
        {
            get { return _showClassName.ToString(); }
            // A value that does not convert, such as "yes", is ignored and the previous setting is
            // kept. Both "true" and "True" are accepted.
            set { try { _showClassName = Convert.ToBoolean(value); } catch { } }
        }

        public string ShowShortContent
        {
            get { return _showShortContent.ToString(); }
            set { try { _showShortContent = Convert.ToBoolean(value); } catch { } }
        }

        public string ShowProductNumber
        {
            get { return _showProductNumber.ToString(); }
            set { try { _showProductNumber = Convert.ToBoolean(value); } catch { } }
        }

        /// <summary>
        /// Used as the outer list's RepeatColumns, but only when the direction is horizontal.
        /// </summary>
        public int RepeaterNum
        {
            get { return _repeaternum; }
            set { _repeaternum = value; }
        }

        //设置属性---此项使用非常重要
        public dlHotSportDir Direction
        {
            get { return dir; }
            set { dir = value; }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            //获取属性
            try
            {
                // All settings are read inside one try block, so the first failure skips the rest.
                // For example, a bad ProductListWidth keeps the row and column counts just read,
                // but leaves width, height, lengths, money unit and both flags at their defaults.
                this._rowNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductRowNum"));
                this._columnsNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductColumnsNum"));
                this._width = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListWidth"));
                this._height = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListHeight"));
                this._titleLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListTitleLength"));
                this._shortContentLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListShortContentLength"));
                this._moneyUnit = Website.GetMenuConfigHtmlValue("MoneyUnit");
                this._isshowbuybutton = Convert.ToBoolean(Website.GetMenuConfigHtmlValue("IsShowBuyButton"));
                this._isshowprice = Convert.ToBoolean(Website.GetMenuConfigHtmlValue("IsShowPrice"));
            }
            catch
            {
            }
            //绑定数据
            BindData();

        }

        #region 数据绑定
        protected void BindData()
        {

            DbFactory dBFactory = new DbFactory();
            IDb dB = dBFactory.DriverDb();
            dB.Open();

            // The filter selects rows for the current language with a nonzero ShowMiddle and an
            // Attributer of 4.
            DataTable dataTable = dB.DataTable("*", "menu", string.Format("SiteLanguage={0} AND ShowMiddle<> 0  AND Attributer=4", Website.GetLanguage(), 1), "");
            ddlAllCategory.DataSource = dataTable;
            ddlAllCategory.DataBind();

            // RepeatDirection only affects rendering, so setting it after DataBind still takes
            // effect.
            if (dir.ToString()=="垂直") 
            {
                ddlAllCategory.RepeatDirection = RepeatDirection.Vertical;
            }
            else
            {
                ddlAllCategory.RepeatDirection =  RepeatDirection.Horizontal;
                // In vertical mode RepeatColumns is not set, so the list keeps whatever it already
                // had.
                ddlAllCategory.RepeatColumns = _repeaternum;
            }
            dB.Close();
        }
        #endregion

        protected void ddlAllCategory_ItemDataBound(Object sender, DataListItemEventArgs e)
        {
            // The hidden field carries the category's MenuId. Each outer item therefore opens and
            // closes a connection of its own.
            HiddenField _hfMenuId = (HiddenField)e.Item.FindControl("hfMenuId");
            DataList ddlCategory = new DataList();
            int MenuId = Convert.ToInt32(_hfMenuId.Value);
            string keyWords = string.Empty;

            DbFactory dBFactory = new DbFactory();
            IDb dB = dBFactory.DriverDb();
            dB.Open();
            // The TOP count is rows times columns; with the defaults, 5 × 3 = 15 of the newest
            // products by AddTime. Only rows with Delete=0 for this MenuId and language are
            // selected.
            DataTable dataTable = dB.DataTable(string.Format("TOP {0} ClassName,ProductId,ProductName,ProductNumber,Price,PicPathSmall,ProductShortContent,FileName", _rowNum * _columnsNum), "ProductList", string.Format("SiteLanguage={0}  AND MenuId={1} AND Delete=0", Website.GetLanguage(),MenuId) , "AddTime DESC");
            
            dB.Close();
            ddlCategory = (DataList)e.Item.FindControl("ddlCategory");
            // With this many columns, the TOP count fills at most _rowNum rows.
            ddlCategory.RepeatColumns = _columnsNum;
            //绑定填充每个栏目下的介绍
            ddlCategory.DataSource = dataTable;
            ddlCategory.DataBind();
        }
    }
}

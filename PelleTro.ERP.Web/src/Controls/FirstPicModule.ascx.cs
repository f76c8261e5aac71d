/*
 * Shows picture lists grouped by menu. BindData loads menu rows for the current language that have
 * a non-zero ShowMiddle and an Attributer of 3, then binds them to the outer DataList
 * ddlAllCategory. For each bound item, ddlAllCategory_ItemDataBound reads the menu id from the
 * item's hfMenuId hidden field. It then fetches the top RowNum × ColumnsNum PicList rows for that
 * menu and binds them to the nested ddlCategory list, laid out in ColumnsNum columns. The outer
 * list opens one connection, and each item opens another of its own.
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

namespace PelleTro.ERP.Web.Controls
{
    public class FirstPicModule : System.Web.UI.UserControl
    {
        protected DataList ddlAllCategory;

        /// <summary>
        /// Rows times columns gives the per-menu fetch limit, so the defaults 5 and 3 give 15
        /// pictures.
        /// </summary>
        protected int _rowNum = 5;
        protected int _columnsNum = 3;
        protected int _titleLength = 15;
        protected int _shortContentLength = 15;
        protected int _width = 100;
        protected int _height = 100;
        protected bool _showClassName = false;
        protected bool _showShortContent = false;

        #region 属性
        /// <summary>
        /// 显示几行
        /// </summary>
        public int RowNum
        {
            set
            {
                _rowNum = value;
            }
            get
            {
                return _rowNum;
            }
        }
        /// <summary>
        /// 显示几列
        /// </summary>
        public int ColumnsNum
        {
            set
            {
                _columnsNum = value;
            }
            get
            {
                return _columnsNum;
            }
        }
         /// <summary>
        /// 标题的截取长度
        /// </summary>
        public int TitleLength
        {
            get
            {
                return _titleLength;
            }
            set
            {
                _titleLength = value;
            }
        }
         /// <summary>
        /// 短文介绍的截取长度
        /// </summary>
        public int ShortContentLength
        {
            set
            {
                _shortContentLength = value;
            }
            get
            {
                return _shortContentLength;
            }
        }
        /// <summary>
        /// 图片的宽度
        /// </summary>
        public int PicWidth
        {
            set
            {
                _width = value;
            }
            get
            {
                return _width;
            }
        }
        /// <summary>
        /// 图片的高度
        /// </summary>
        public int PicHeight
        {
            set
            {
                _height = value;
            }
            get
            {
                return _height;
            }
        }
        /// <summary>
        /// 是否显示类名
        /// </summary>
        public string ShowClassName
        {
            set
            {
                try
                {
                    // Convert.ToBoolean accepts "true" or "false" in any case and turns null into
                    // false; any other text throws and is ignored, leaving the previous value.
                    _showClassName = Convert.ToBoolean(value);
                }
                catch { }
            }
            get
            {
                return _showClassName.ToString();
            }
        }

        /// <summary>
        /// 是否显示短文介绍
        /// </summary>
        public string ShowShortContent
        {
            set
            {
                try
                {
                    // Same parsing as ShowClassName: unrecognised text keeps the previous value,
                    // which is false by default.
                    _showShortContent = Convert.ToBoolean(value);
                }
                catch { }
            }
            get
            {
                return _showShortContent.ToString();
            }
        }
        #endregion
        /// <summary>
        /// Binds on every request, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            BindData();
        }
        /// <summary>
        /// DataList传入绑定的数据
        /// </summary>
        protected void BindData()
        {
            DbFactory _dbFactory = new DbFactory();
            IDb _db = _dbFactory.DriverDb();
            _db.Open();
            DataTable _menuTable = _db.DataTable("*", "menu", "SiteLanguage=" + Website.GetLanguage() + " AND ShowMiddle<> 0 AND Attributer=3", "");
            ddlAllCategory.DataSource = _menuTable;
            // DataBind raises ItemDataBound once per menu row, so the nested picture queries run
            // during this call, while the outer connection is still open.
            ddlAllCategory.DataBind();
            _db.Close();
        }


        /// <summary>
        /// 绑定的方法
        /// </summary>
        protected void ddlAllCategory_ItemDataBound(object sender, DataListItemEventArgs e)
        {

            // The item markup must contain hfMenuId holding a numeric menu id; an empty value
            // makes Convert.ToInt32 throw.
            HiddenField _hfMenuId = (HiddenField)e.Item.FindControl("hfMenuId");
            DataList ddlCategory = new DataList();
            int _menuId = Convert.ToInt32(_hfMenuId.Value);
            string _showType = string.Empty;

            DbFactory _dbFactory = new DbFactory();
            IDb _db = _dbFactory.DriverDb();
            _db.Open();

            // The limit is the product of the two settings, e.g. RowNum 2 and ColumnsNum 4 give
            // TOP 8.
            DataTable _itemDataList = _db.DataTable("TOP " + _rowNum * _columnsNum + " ClassName,PicId,Title,PicPathSmall,PicShortContent,FileName",
                "PicList", "MenuId=" + _menuId + " AND SiteLanguage=" + Website.GetLanguage(), "OrderId ASC ,AddTime DESC");
            ddlCategory = (DataList)e.Item.FindControl("ddlCategory");
            _db.Close();
            ddlCategory.DataSource = _itemDataList;
            ddlCategory.DataBind();
            //设置列数  ddlCategory为内部图片列表

            ddlCategory.RepeatColumns = _columnsNum;
            
        }


    }

}

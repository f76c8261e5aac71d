/*
 * A user control that loads up to TotalCount products from the product classes linked to ClassID
 * for its markup to render. The host sets the properties before Page_Load, and Bind runs on every
 * load. Bind first reads the classes whose ParentId equals ClassID and turns them into an id list.
 * It then queries productList for the current site language. Both queries share one connection,
 * which is opened and closed inside Bind, and the rows end up in myDataTable.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.Controls
{
    public class ProductModule_Id : System.Web.UI.UserControl
    {
        /// <summary>
        /// Protected so the .ascx markup can read it; it stays an empty table until Bind replaces
        /// it with the product query result.
        /// </summary>
        protected DataTable myDataTable = new DataTable();
        #region 需繑定义有属性
        private int _totalCount;
        private int _classId;
        private int _titleLength;
        private int _contentLength;
        private bool _isShowCate;
        private bool _isShowDate;
        private string _dateFormat;
        private string _defaultImg;
        private string _colSpanCount;
        private string _type;
        // 默认为根目录
        protected string filepath = VirtualPathUtility.ToAbsolute("~/");

        /// <summary>
        /// 显示文章信总数
        /// </summary>
        public int TotalCount
        {
            set
            {
                _totalCount = value;
            }
            get
            {
                return _totalCount;
            }
        }

        /// <summary>
        /// 文章大类ID
        /// </summary>
        public int ClassID
        {
            set
            {
                _classId = value;
            }
            get
            {
                return _classId;
            }
        }

        /// <summary>
        /// 显示列表中文章标题字符长度
        /// </summary>
        public int TitleLength
        {
            set
            {
                _titleLength = value;
            }
            get
            {
                return _titleLength;
            }
        }

        /// <summary>
        /// 新闻摘要长度
        /// </summary>
        public int ContentLength
        {
            set
            {
                _contentLength = value;
            }
            get
            {
                return _contentLength;
            }
        }

        /// <summary>
        /// 列表中是否显示新闻栏目
        /// </summary>
        public bool IsShowCate
        {
            set
            {
                _isShowCate = value;
            }
            get
            {
                return _isShowCate;
            }
        }

        /// <summary>
        /// 列表中是否显示新闻发布时间
        /// </summary>
        public bool IsShowDate
        {
            set
            {
                _isShowDate = value;
            }
            get
            {
                return _isShowDate;
            }
        }

        /// <summary>
        /// 新闻时间显示格式
        /// </summary>
        public string DateFormat
        {
            set
            {
                _dateFormat = value;
            }
            get
            {
                return _dateFormat;
            }
        }

        /// <summary>
        /// 无图片地址时则显示
        /// </summary>
        public string DefaultImg
        {
            set
            {
                _defaultImg = value;
            }
            get
            {
                return _defaultImg;
            }
        }


        /// <summary>
        /// 每行显示文章数
        /// </summary>
        public string ColSpanCount
        {
            set
            {
                _colSpanCount = value;
            }
            get
            {
                // Returns a percentage width rather than the stored count, using integer division:
                // a stored "4" gives "25" and "3" gives "33".
                return Convert.ToString(100 / Convert.ToInt32(_colSpanCount));
            }
        }


        public string Type
        {
            set
            {
                _type = value;
            }
            get
            {
                return _type;
            }
        }
        #endregion
        // 页面默认值设置
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks too, so the product list is re-queried on every request.
            Bind();
        }
        protected void Bind()
        {
            DbFactory myDbFactory = new DbFactory();
            IDb myIDb = myDbFactory.DriverDb();
            myIDb.Open();
            // Only the direct children of _classId are fetched, ordered by OrderId.
            DataTable classTable = myIDb.DataTable("OrderId,ClassName,FileName,ParentId,ProductClassId", "productClass", "ParentId=" + _classId.ToString(), "OrderId ASC");
            // The resulting list is placed inside an IN clause below, so a product in any listed
            // class matches.
            string childIdList = Function.ChildIdList(classTable, "ProductClassId", "ParentId", _classId.ToString(), true);
            // TOP uses _totalCount as given, so an unset count of 0 returns no rows; rows are
            // ordered by OrderId, then newest AddTime first.
            myDataTable = myIDb.DataTable(string.Format("TOP {0} ClassName,ProductId,ProductName,FileName,AddTime,PicPathSmall,ProductShortContent,Price,ProductNumber", _totalCount), "productList", "SiteLanguage=" + Website.GetLanguage() + " AND ProductClassId IN (" + childIdList + ") ", "OrderId ASC,AddTime DESC");

            myIDb.Close();
        }
    }
}

/*
 * Loads pictures for a picture class and its subclasses into the protected myDataTable for the
 * markup to render. The class itself mostly exposes display settings. On every load, Bind reads
 * the direct children of ClassID from picClass, builds an id list with Function.ChildIdList, and
 * fetches the top TotalCount picList rows for the current language. These are sorted by OrderId,
 * then newest first. Unlike the other properties, ColSpanCount's getter returns 100 divided by the
 * stored value rather than the value itself.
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
    public class PicToPicModule : System.Web.UI.UserControl
    {
        /// <summary>
        /// Starts as an empty table so markup reading it before Bind sees no rows; Bind replaces it
        /// with the query result.
        /// </summary>
        protected DataTable myDataTable = new DataTable();
        /// <summary>
        /// Inserted into the TOP clause; left at 0 it yields TOP 0 and no pictures.
        /// </summary>
        private int _totalCount;
        /// <summary>
        /// Root class for the lookup; when unset it is 0, so the tree starts from rows with
        /// ParentId 0.
        /// </summary>
        private int _classId;
        private int _titleLength;
        private int _contentLength;
        private bool _isShowCate;
        private bool _isShowDate;
        private string _dateFormat;
        private string _defaultImg;
        private string _colSpanCount;
        private string _type;
        /// <summary>
        /// Application root resolved when the control is constructed, exposed to the markup for
        /// building paths.
        /// </summary>
        protected string filepath = System.Web.VirtualPathUtility.ToAbsolute("~/");
        #region 属性
        public int TotalCount
        {
            get
            {
                return _totalCount;
            }
            set
            {
                _totalCount = value;
            }
        }
        public int ClassID
        {
            get
            {
                return _classId;
            }
            set
            {
                _classId = value;
            }
        }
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
        public int ContentLength
        {
            get
            {
                return _contentLength;
            }
            set
            {
                _contentLength = value;
            }
        }
        public bool IsShowCate
        {
            get
            {
                return _isShowCate;
            }
            set
            {
                _isShowCate = value;
            }
        }
        public bool IsShowDate
        {
            get
            {
                return _isShowDate;
            }
            set
            {
                _isShowDate = value;
            }
        }
        public string DateFormat
        {
            get
            {
                return _dateFormat;
            }
            set
            {
                _dateFormat = value;
            }
        }
        public string DefaultImg
        {
            get
            {
                return _defaultImg;
            }
            set
            {
                _defaultImg = value;
            }
        }
        public string ColSpanCount
        {
            get
            {
                // Integer percentage per column, e.g. "4" gives "25" and "3" gives "33"; an unset
                // or "0" value makes the division throw.
                return Convert.ToString(100 / Convert.ToInt32(_colSpanCount));
            }
            set
            {
                _colSpanCount = value;
            }
        }
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        #endregion
        #region init
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, so myDataTable is refilled on postbacks too.
            Bind();
        }
        protected void Bind()
        {
            DbFactory _dbFactory = new DbFactory();
            IDb _db = _dbFactory.DriverDb();
            _db.Open();

            // Only direct children of _classId are read before the id list is built.
            DataTable classTable = _db.DataTable("OrderId,ClassName,FileName,ParentId,PicClassId", "picClass", "ParentId=" + _classId.ToString(), "OrderId ASC");
            string childIdList = Function.ChildIdList(classTable, "PicClassId", "ParentId", _classId.ToString(), true);

            // Only classes in the id list and rows in the current site language are returned, at
            // most _totalCount of them.
            myDataTable = _db.DataTable("TOP " + _totalCount + " ClassName,PicId,Title,FileName,AddTime,PicPathSmall,PicShortContent"
                                                        , "picList", "SiteLanguage=" + Website.GetLanguage() +
                                                         " AND PicClassId IN (" + childIdList + ") "
                                                         , "OrderId ASC,AddTime DESC");


            // The connection is closed after both queries, and myDataTable stays filled for
            // rendering.
            _db.Close();
        }
        #endregion
    }
}

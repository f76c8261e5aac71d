/*
 * Builds a two-level news block. The outer DataList holds menus for the current language that have
 * ShowMiddle set and Attributer 2. As each menu item is bound, an inner DataList receives that
 * menu's newest articles. Direction chooses vertical layout or horizontal with RepeatNum columns,
 * and RowNum caps the articles per menu. Data is read on every load, postbacks included, and each
 * menu item opens its own database connection.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.Controls
{
    public class NewsModule : System.Web.UI.UserControl
    {
        protected DataList ddlAllCategory;

        DataTable mydatatable = new DataTable();
        protected string _dateTimeFormat = "yyyy/MM/dd";
        /// <summary>
        /// Maximum number of articles fetched per menu category.
        /// </summary>
        protected int _rowNum = 5;
        protected int _Length = 5;
        /// <summary>
        /// Columns per row, used only in horizontal layout.
        /// </summary>
        protected int _repeaternum = 5;
        /// <summary>
        /// Defaults to 水平, which gives the horizontal layout.
        /// </summary>
        private dlHotSportDir dir = dlHotSportDir.水平;


        public NewsModule()
        { }

        public int RepeaterNum
        {
            get
            {
                return _repeaternum;
            }
            set
            {
                _repeaternum = value;
            }
        }

        public dlHotSportDir Direction
        {
            get
            {
                return dir;
            }
            set
            {
                dir = value;
            }
        }

        public int RowNum
        {
            get
            {
                return _rowNum;
            }
            set
            {
                _rowNum = value;
            }
        }

        public int TitleLength
        {
            get
            {
                return _Length;
            }
            set
            {
                _Length = value;
            }
        }

        public string DateTimeFormat
        {
            get
            {
                return _dateTimeFormat;
            }
            set
            {
                _dateTimeFormat = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            BindData();
        }

        protected void BindData()
        {
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();

            DataTable table = db.DataTable("*", "menu",
                                           String.Format("SiteLanguage={0} AND ShowMiddle<> 0 AND Attributer=2",
                                                         WebsiteData.Website.GetLanguage(), 1), "");
            ddlAllCategory.DataSource = table;
            ddlAllCategory.DataBind();
            // Compares the enum name: only 垂直 gives vertical layout, and anything else is
            // horizontal with _repeaternum columns.
            if (dir.ToString() == "垂直")
            {
                ddlAllCategory.RepeatDirection = RepeatDirection.Vertical;
            }
            else
            {
                ddlAllCategory.RepeatDirection = RepeatDirection.Horizontal;
                ddlAllCategory.RepeatColumns = _repeaternum;
            }
            db.Close();
        }

        /// <summary>
        /// Runs once per outer item during DataBind; it reads the menu id from the item's hidden
        /// field and binds that item's nested list.
        /// </summary>
        protected void ddlAllCategory_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            HiddenField hfMenuId = (HiddenField) e.Item.FindControl("hfMenuId");
            DataList ddlCategory = new DataList();
            // Throws if hfMenuId is empty or not an integer.
            int MenuId = Convert.ToInt32(hfMenuId.Value);
            string Columns = string.Empty;
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            // Fetches at most _rowNum articles for this menu and language where PreviousPage is 0,
            // newest first; RowNum 5 yields "TOP 5 ...".
            DataTable table = db.DataTable(String.Format("TOP {0} ClassName,ArticleId,Title,AddTime,FileName", _rowNum),
                                           "articleList",
                                           String.Format("MenuId={0} AND SiteLanguage={1} AND PreviousPage=0",
                                                         MenuId, Website.GetLanguage()), "AddTime DESC");
            ddlCategory = (DataList) e.Item.FindControl("ddlCategory");
            db.Close();
            ddlCategory.DataSource = table;
            ddlCategory.DataBind();
        }

        /// <summary>
        /// Layout choices read by BindData through the Direction property.
        /// </summary>
        public enum dlHotSportDir
        {
            水平,
            垂直
        } ;
    }
}

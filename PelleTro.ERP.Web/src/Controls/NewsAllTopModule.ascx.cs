/*
 * Renders a two-level list. The outer DataList holds menu rows for the current language with
 * ShowMiddle non-zero and Attributer 2. Inside each item is a nested DataList of that menu's
 * articles. BindData fills the outer list on every load, and its DataBind raises
 * ddlAllCategory_ItemDataBound once per item, which queries the articles through its own
 * connection. Direction and RepeaterNum set the outer layout, and RowNum sets how many articles
 * each category shows.
 */
using System;
using System.Data;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.Controls
{
    public partial class NewsAllTopModule : System.Web.UI.UserControl
    {
        DataTable mydatatable = new DataTable();
        protected string _dateTimeFormat = "yyyy/MM/dd";
        /// <summary>
        /// This value is placed into the TOP clause of each category's article query; the default
        /// is 5.
        /// </summary>
        protected int _rowNum = 5;
        protected int _Length = 5;
        protected int _repeaternum = 5;
        private NewsAllTopModule.dlHotSportDir dir = NewsAllTopModule.dlHotSportDir.水平;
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
        public NewsAllTopModule.dlHotSportDir Direction
        {
            get
            {
                return this.dir;
            }
            set
            {
                this.dir = value;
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
        public int Length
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
        private bool _isShowCate = true;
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
        private bool _isShowDate = true;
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
        protected void Page_Load(object sender, System.EventArgs e)
        {
            BindData();

        }
        protected void BindData()
        {
            DbFactory dbfactory = new DbFactory();
            IDb db = dbfactory.DriverDb();
            db.Open();
            // The arguments are column list, table, filter and sort order, and the language is
            // formatted straight into the filter.
            DataTable mytable = db.DataTable("*", "menu", string.Format("SiteLanguage={0} AND ShowMiddle<> 0 AND Attributer=2", Website.GetLanguage()), "");
            ddlAllCategory.DataSource = mytable;
            // DataBind raises ddlAllCategory_ItemDataBound for each item, so every nested article
            // query runs inside this call while this connection is still open.
            ddlAllCategory.DataBind();
            // The enum is compared by member name. 垂直 gives a vertical list; any other value,
            // including the default 水平, gives a horizontal list wrapped after RepeaterNum columns
            // (default 5). These settings take effect at render, so setting them after DataBind
            // still works.
            if (this.dir.ToString() == "垂直")
            {
                ddlAllCategory.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Vertical;
            }
            else
            {
                ddlAllCategory.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
                ddlAllCategory.RepeatColumns = this._repeaternum;
            }
            db.Close();
        }
        protected void ddlAllCategory_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
        {
            System.Web.UI.WebControls.HiddenField hfMenuId = (System.Web.UI.WebControls.HiddenField)e.Item.FindControl("hfMenuId");
            System.Web.UI.WebControls.DataList dlCategory = new System.Web.UI.WebControls.DataList();
            // The menu id is read from the item's hfMenuId hidden field, and Convert.ToInt32
            // throws if that value is not numeric.
            int menuid = Convert.ToInt32(hfMenuId.Value);
            string SQlStr = string.Empty;
            DbFactory dbfactory = new DbFactory();
            IDb db = dbfactory.DriverDb();
            db.Open();
            // Takes the first _rowNum articles for this menu and language that have PreviousPage
            // 0, sorted with IsTop rows first and newest first within each group. For example,
            // RowNum 5 gives "TOP 5 ClassName,ArticleId,...". The result is bound to the item's
            // own ddlCategory control.
            DataTable mytable = db.DataTable(string.Format("TOP {0} ClassName,ArticleId,Title,AddTime,FileName,IsTop,IsNew", _rowNum), "articleList", string.Format("MenuId={0} AND SiteLanguage={1} AND PreviousPage=0", menuid, Website.GetLanguage()), "IsTop desc,AddTime DESC");
            dlCategory = (System.Web.UI.WebControls.DataList)e.Item.FindControl("ddlCategory");
            db.Close();
            dlCategory.DataSource = mytable;
            dlCategory.DataBind();

        }

        public enum dlHotSportDir
        {
            水平,
            垂直,


        }
    }
}

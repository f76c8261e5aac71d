/*
 * Shows picture entries grouped by menu. The outer DataList lists menus for the current language
 * that have Attributer 3 and ShowMiddle set, and each item's inner DataList shows that menu's
 * pictures. Page_Load first reads the grid sizes from the menu config; BindData then binds the
 * outer list, and that binding raises ddlAllCategory_ItemDataBound for each item, which queries
 * and binds the inner list using those sizes. Direction and RepeaterNum only control how the outer
 * list lays out its menus.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using System.Drawing.Imaging;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;
namespace PelleTro.ERP.Web.Controls
{
	/// <summary>
	/// 图文模块
	/// </summary>
    public partial class PicModule : System.Web.UI.UserControl
    {
        #region 模块属性
        /// <summary>
        /// These defaults apply when Page_Load cannot read the menu config; the inner grid defaults
        /// to 5 rows by 3 columns.
        /// </summary>
        protected int _rowNum = 5;
        protected int _columnsNum = 3;
        protected int _titleLength = 15;
        protected int _shortContentLength = 15;
        protected int _width = 100;
        protected int _height = 100;
        protected bool _showClassName = false;
        protected bool _showShortContent = false;
        protected int _repeaternum = 5;
        

        public string ShowClassName
        {
            get { return _showClassName.ToString(); }
            set
            {
                try
                {
                    // Convert.ToBoolean accepts "true" or "false" in any letter case; any other
                    // text is ignored and the current value is kept.
                    _showClassName = System.Convert.ToBoolean(value);
                }
                catch
                {
                }
            }
        }
        public string ShowShortContent
        {
            get { return _showShortContent.ToString(); }
            set
            {
                try
                {
                    // Any text other than "true" or "false" in any letter case is ignored, leaving
                    // the current value in place.
                    _showShortContent = System.Convert.ToBoolean(value);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// This is used only as the outer list's column count, and only when Direction is
        /// horizontal.
        /// </summary>
        public int RepeaterNum
        {
            get { return _repeaternum;   }
            set { _repeaternum = value; }
        }
        /// <summary>
        /// BindData compares the value's name as text, so renaming 垂直 would change which layout is
        /// chosen.
        /// </summary>
        public enum dlHotSportDir
        {
            水平 = 0, 垂直 = 1
        }
        private dlHotSportDir dir = dlHotSportDir.水平;
        public dlHotSportDir Direction
        {
            get { return dir; }
            set { dir = value; }
        }
        #endregion
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //获取模块属性值
            try
            {
                // If any conversion throws, the lines after it are skipped. For example, a missing
                // PicColumnsNum leaves columns, width, height and both lengths at their defaults,
                // even though _rowNum has already been updated.
                _rowNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicRowNum"));
                _columnsNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicColumnsNum"));
                _width = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListWidth"));
                _height = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListHeight"));
                _titleLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListTitleLength"));
                _shortContentLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListShortContentLength"));
            }
            catch
            {
                //异常，说明没有将模块添加到菜单配置中                
            }

            // The config has to be read before BindData, because ItemDataBound uses these sizes
            // during DataBind.
            BindData();
        }
        /// <summary>
        /// 获取数据绑定
        /// </summary>
        protected void BindData()
        {   
            //栏目数据
            DbFactory df = new DbFactory();
            IDb db = df.DriverDb();
            db.Open();
            // Attributer 3 is the value that the More control maps to the Picture page.
            DataTable dt= db.DataTable("*","menu", string.Format("SiteLanguage={0} AND ShowMiddle<> 0 AND Attributer=3", 
                            Website.GetLanguage(),1), "");
            ddlAllCategory.DataSource = dt;
            // DataBind raises ItemDataBound for each menu row, and each of those calls opens its
            // own connection while this one is still open.
            ddlAllCategory.DataBind();
            if (dir.ToString()=="垂直")
            {
                ddlAllCategory.RepeatDirection = RepeatDirection.Vertical;
            }
            else
            {
                // Only the horizontal layout sets RepeatColumns; the vertical layout keeps the
                // DataList default.
                ddlAllCategory.RepeatDirection =RepeatDirection.Horizontal;
                ddlAllCategory.RepeatColumns = _repeaternum;
            }           
            db.Close();
        }
        /// <summary>
        /// 绑定图文模块每一项的数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlAllCategory_ItemDataBound(object sender, DataListItemEventArgs e)
        {   
            //获取菜单Id值
            HiddenField hfMenuId = (HiddenField)e.Item.FindControl("hfMenuId");          
            DataList dl = new DataList();
           // The menu id comes from the hidden field in the item template; Convert.ToInt32 throws
           // if its value is not numeric.
           int menuId = Convert.ToInt32(hfMenuId.Value);
            string strRelationMenuId = string.Empty;

            DbFactory df = new DbFactory();
            IDb db = df.DriverDb();
            db.Open();
            //关联栏目为当前栏目下的图片类信息
            DataTable dt = db.DataTable(string.Format("TOP {0} ClassName,PicId,Title,PicPathSmall,PicShortContent,FileName",(_rowNum*_columnsNum)),
                                                "PicList", 
                                                string.Format("MenuId={0} AND SiteLanguage={1}",
                                                    menuId,Website.GetLanguage()),
                                                "OrderId ASC ,AddTime DESC");
            //绘制界面 
            dl =(DataList)e.Item.FindControl("ddlCategory");
            db.Close();
            dl.DataSource =dt;
            dl.DataBind();
            //水平布局
            dl.RepeatColumns = _columnsNum;
        }      
    }
}

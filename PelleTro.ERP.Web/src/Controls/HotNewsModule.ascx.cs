/*
 * Renders a list of recent articles as an HTML unordered list in the HotNewsList literal. On every
 * page load, Bind reads the child categories of _classId and builds an ID list from them with
 * Function.ChildIdList. It then queries up to _rowNum articles for the current site language in
 * those categories, limited to a time window from ReturnStrWhere. The public string properties
 * parse their input into the protected fields, and Bind reads those fields, so the properties must
 * be set before Load.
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

namespace PelleTro.ERP.Web.Controls
{
    public partial class HotNewsModule : System.Web.UI.UserControl
    {
        /// <summary>
        /// Defaults: 5 rows, titles cut to 15 characters, category 0.
        /// </summary>
        protected int _rowNum = 5, _Length = 15, _classId=0;
        protected string _dateTimeFormat="yyyy/MM/dd";
        protected string _showType = "day";
        protected bool _NewsClassVisible = true, _NewsTimevisible = true;
        protected string _cssClass;
        /// <summary>
        /// Used as the DateTime.ToString format for AddTime, so an invalid pattern makes rendering
        /// throw.
        /// </summary>
        public string DateTimeFormat
        {
            get { return _dateTimeFormat; }
            set { _dateTimeFormat = value; }
        }

        public string TitleLength
        {
            get
            {
                return _Length.ToString();
            }
            set
            {
                // Text that fails to parse is swallowed and keeps the previous value, but a null
                // string sets 0, because Convert.ToInt32 returns 0 for null.
                try { _Length = Convert.ToInt32(value); }
                catch { }
            }
        }

        public string RowNum
        {
            get
            {
                return _rowNum.ToString();
            }
            set
            {
                try { _rowNum = Convert.ToInt32(value); }
                catch { }
            }
        }

        public string ClassId
        {
            get
            {
                return _classId.ToString();
            }
            set
            {
                // Each value that parses is also written to Session["NewsID"], so the last value
                // set in a session stays there.
                try
                {
                    _classId = Convert.ToInt32(value);
                    Session["NewsID"] = _classId;
                }
                catch { }
            }
        }

        /// <summary>
        /// Matched case-sensitively against "day", "week" and "month"; any other value gives no
        /// time filter.
        /// </summary>
        public string ShowType
        {
            get { return _showType; }
            set { _showType = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks too, so the list is rebuilt on every request.
            Bind();
        }

        protected void Bind()
        {
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            // Loads only the categories whose ParentId equals _classId, ordered by OrderId.
            DataTable dtNews, tableClass = db.DataTable("OrderId,ClassName,FileName,ParentId,ArticleClassId", "ArticleClass", string.Format("ParentId={0}", _classId.ToString()), "OrderId ASC");
            // The returned string is placed inside IN (...) in the next query, so it has to be a
            // valid SQL value list.
            string classList = Function.ChildIdList(tableClass, "ArticleClassId", "ParentId", _classId.ToString(), true);
            // ReturnStrWhere returns either an empty string or a clause that starts with "and", so
            // it can follow PreviousPage=0 directly.
            dtNews = db.DataTable(string.Format("TOP {0} ClassName,ArticleId,Title,FileName,AddTime", _rowNum), "ArticleList",
              string.Format("SiteLanguage={0} AND ArticleClassId IN ({1}) AND PreviousPage=0 {2}", Website.GetLanguage(), classList, ReturnStrWhere()), "OrderId ASC,AddTime DESC");
            // The connection is closed before rendering; the rows stay in dtNews.
            db.Close();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < dtNews.Rows.Count; i++)
            {
                DataRow dr = dtNews.Rows[i];
                // Application root such as "/" or "/app/", so links resolve from any page depth.
                string appPath = VirtualPathUtility.ToAbsolute("~/");
                // Chooses between rewritten-style links and plain NewsDetail.aspx query-string
                // links.
                if (Website.IsURLRewriter())
                {
                    sb.Append("<li>");
                    if (_NewsClassVisible)
                    {
                        sb.AppendFormat("<span  class=\"className\">[{0}]</span>", HttpUtility.HtmlEncode(Convert.ToString(dr["ClassName"])));
                    }
                    // Builds the link as FileName-D1-ArticleId-Language plus
                    // Function.GetPostfixName(); for example FileName "news" and ArticleId 42 give
                    // "news-D1-42-" followed by the language and postfix. The visible text is the
                    // title cut to _Length, and the title attribute keeps the full title.
                    sb.AppendFormat("<a href=\"" + appPath + "{4}-D1-{0}-{3}" + Function.GetPostfixName() + "\"" + "target=\"_blank\" title=\"{2}\">{1}</a>", HttpUtility.HtmlEncode(Convert.ToString(dr["ArticleId"])), HttpUtility.HtmlEncode(Strings.CutLenStr((string)dr["Title"], _Length)), HttpUtility.HtmlEncode(Convert.ToString(dr["Title"])), Website.GetLanguage(), HttpUtility.HtmlEncode(Convert.ToString(dr["FileName"])));
                    if (_NewsTimevisible)
                    {
                        sb.AppendFormat("<span class=\"addTime\">{0}</span>", Convert.ToDateTime(dr["AddTime"]).ToString(_dateTimeFormat));
                    }
                    sb.Append("</li>\n");
                }
                else
                {
                    sb.Append("<li>");
                    if (_NewsClassVisible)
                    {
                        sb.AppendFormat("<span  class=\"className\">[{0}]</span>", HttpUtility.HtmlEncode(Convert.ToString(dr["ClassName"])));
                    }
                    // FileName is URL-encoded for the query string and then HTML-encoded for the
                    // attribute.
                    sb.AppendFormat("<a href=\"" + appPath + "NewsDetail.aspx?Id={0}&FileName={4}&Language={3}\"" + " target=\"_blank\" title=\"{2}\">{1}</a>", HttpUtility.HtmlEncode(Convert.ToString(dr["ArticleId"])), HttpUtility.HtmlEncode(Strings.CutLenStr((string)dr["Title"], _Length)), HttpUtility.HtmlEncode(Convert.ToString(dr["Title"])), Website.GetLanguage(), HttpUtility.HtmlEncode(HttpUtility.UrlEncode(Convert.ToString(dr["FileName"]))));
                    if (_NewsTimevisible)
                    {
                        sb.AppendFormat("<span class=\"addTime\">{0}</span>", Convert.ToDateTime(dr["AddTime"]).ToString(_dateTimeFormat));
                    }
                    sb.Append("</li>\n");
                }
            }
            // With no rows this still emits an empty ul element.
            HotNewsList.Text = string.Format("<ul class=\"nl\">\n{0}</ul>\n", sb.ToString());
        }

        /// <summary>
        /// 返回查询条件
        /// </summary>
        /// <returns></returns>
        protected string ReturnStrWhere()
        {
            // Now is read once, so every bound in the window uses the same instant.
            DateTime now = DateTime.Now;
            int daysToMonday = 0;
            // daysToMonday is the day offset back to the most recent Monday, so weeks run Monday to
            // Sunday. For example, Thursday gives -3.
            switch (now.DayOfWeek.ToString())
            {
                case "Monday": daysToMonday = 0; break;
                case "Tuesday": daysToMonday = -1; break;
                case "Wednesday": daysToMonday = -2; break;
                case "Thursday": daysToMonday = -3; break;
                case "Friday": daysToMonday = -4; break;
                case "Saturday": daysToMonday = -5; break;
                case "Sunday": daysToMonday = -6; break;
            }
            // daysToMonthStart is the offset back to the first day of the month. For example, on the 17th
            // it is -16.
            int daysToMonthStart = -now.Day + 1;
            string StrWhere = string.Empty;
            switch (_showType)
            {
                case "day":
                    // Subtracting only the hours keeps the minutes and seconds: at 14:25:10 the
                    // window starts at 00:25:10.
                    int hour = -now.Hour;
                    DateTime oldDay = now.AddHours(hour);
                    // Each DateTime is formatted with the current culture's default ToString and
                    // wrapped in # as a date literal.
                    StrWhere = "and AddTime between #" + oldDay.ToString() + "# and #" + now.ToString() + "#";
                    break;
                case "week":
                    // On a Monday the week window is the same as the day window.
                    if (daysToMonday == 0)
                    {
                        int whour = -now.Hour;
                        DateTime woldDay = now.AddHours(whour);
                        StrWhere = "and AddTime between #" + woldDay.ToString() + "# and #" + now.ToString() + "#";
                    }
                    else
                    {
                        // Unlike the Monday case, now.Date starts from midnight, so the window
                        // opens at 00:00 on Monday.
                        DateTime oldDate = now.Date.AddDays(daysToMonday);
                        StrWhere = "and AddTime between #" + oldDate.ToString() + "# and #" + now.ToString() + "#";
                    }
                    break;
                case "month":
                    // now.Date removes the time of day, so the window starts at 00:00 on the first
                    // of the month.
                    DateTime oldMonth = now.Date.AddDays(daysToMonthStart);
                    StrWhere = "and AddTime between #" + oldMonth.ToString() + "# and #" + now.ToString() + "#";
                    break;
                // An unknown show type leaves StrWhere empty, so no time filter is applied.
                default:
                    break;
            }
            return StrWhere;
        }
        /// <summary>
        /// 是否启用分类
        /// </summary>
        public bool NewsClassVisible
        {
            get { return _NewsClassVisible; }
            set { _NewsClassVisible = value; }
        }

        /// <summary>
        /// Controls whether the AddTime span is rendered for each item.
        /// </summary>
        public bool NewTimeVisible
        {
            get { return _NewsTimevisible; }
            set { _NewsTimevisible = value; }
        }
    }
}

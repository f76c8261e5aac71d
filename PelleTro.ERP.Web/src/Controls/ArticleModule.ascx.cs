/*
 * Renders an HTML list of article links for one article class and its child classes into the
 * ArticleList literal on every load. Bind reads the direct children of _classId from ArticleClass
 * and turns them into an id list with Function.ChildIdList. It then queries the top _rowNum
 * ArticleList rows for the current site language, keeping only rows whose PreviousPage is 0. Each
 * row becomes an li holding optional date and class-name spans, a link whose form depends on
 * whether URL rewriting is on, and an optional pinned marker image. The string properties parse
 * their input into the fields that Bind reads, so values only take effect if assigned before
 * Page_Load runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.Controls
{
    public class ArticleModule : System.Web.UI.UserControl
    {
        /// <summary>
        /// Maximum number of articles, inserted into the TOP clause, so the default of 5 gives at
        /// most five list items.
        /// </summary>
        protected int _rowNum = 5;
        /// <summary>
        /// Length passed to Strings.CutLenStr for the visible link text, while the full title still
        /// goes into the title attribute.
        /// </summary>
        protected int _Length = 15;
        /// <summary>
        /// Parent class id that both the class tree query and ChildIdList start from; 0 unless
        /// ClassId is set.
        /// </summary>
        protected int _classId = 0;

        protected string _dateTimeFormat = "yyyy/MM/dd";
        protected bool _NewsClassVisible = true;
        protected bool _NewsTimevisible = true;
        /// <summary>
        /// When true, pinned articles sort first and rows with IsTop equal to "1" get the marker
        /// image.
        /// </summary>
        protected bool _IsTop = true;
        protected string _cssClass;
        protected System.Web.UI.WebControls.Literal ArticleList;



        /// <summary>
        /// Rebinds on every request, postbacks included, so the list is rebuilt from current data
        /// each time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Bind();
        }

        protected void Bind()
        {
            DbFactory _dbFactory = new DbFactory();
            IDb _db = _dbFactory.DriverDb();
            _db.Open();
            DataTable articleTable, articleClassTree;

            // Default order is OrderId ascending, with the newest first among rows that share an
            // OrderId.
            string orderBy = "OrderId ASC,AddTime DESC";
            //显示文章置顶
            if (IsTop)
            {
                // Pinned rows come first (IsTop descending), then newest first; OrderId is not
                // used in this mode.
                orderBy = "IsTop desc,AddTime DESC";
            }


            // Only rows whose ParentId equals _classId are read, so the table handed to
            // ChildIdList holds direct children only.
            articleClassTree = _db.DataTable("OrderId,ClassName,FileName,ParentId,ArticleClassId", "ArticleClass", "ParentId=" + _classId.ToString(), "OrderId ASC");
            // The result is pasted into an IN (...) clause below, so it has to be a
            // comma-separated list of ids.
            string childIdList = Function.ChildIdList(articleClassTree, "ArticleClassId", "ParentId", _classId.ToString(), true);

            //根据栏目表获得对应的文章记录
            articleTable = _db.DataTable("TOP " + _rowNum + " ClassName,ArticleId,Title,FileName,AddTime,IsTop,IsNew", "ArticleList", "SiteLanguage=" + Website.GetLanguage() +
                                                         " AND ArticleClassId IN (" + childIdList + ") AND PreviousPage=0 "
                                                         , orderBy);


            // The connection is closed once the table is loaded, and the loop below works only on
            // the in-memory rows.
            _db.Close();
            StringBuilder titleHtml = new StringBuilder();
            for (int i = 0; i < articleTable.Rows.Count; i++)
            {
                DataRow r = articleTable.Rows[i];

                //根据主系统的配置中的不同类型对地址栏进行不同的显示
                string root;
                // Application root, e.g. "/" at the site root or "/shop/" under a virtual
                // directory, prefixed to every link.
                root = System.Web.VirtualPathUtility.ToAbsolute("~/");
                // The rewritten link is root + FileName-D1-ArticleId-Language + postfix, e.g.
                // FileName "news", id 12, language 1 and postfix ".html" give
                // "/news-D1-12-1.html".
                if (Website.IsURLRewriter())
                {
                    titleHtml.Append("<li>");
                    if (_NewsTimevisible)
                    {
                        titleHtml.Append(String.Format("<span class=\"addTime\">{0}</span>", Convert.ToDateTime(r["AddTime"]).ToString(_dateTimeFormat)));
                    }
                    if (_NewsClassVisible)
                    {
                        titleHtml.Append(String.Format("<span  class=\"className\">[{0}]</span>", r["ClassName"]));
                    }
                    // IsNew is compared as text, so only "1" gets the highlight class; any other
                    // value, DBNull included, gives a plain link.
                    if (r["IsNew"].ToString() == "1")
                    {
                        // Format slots: {0} ArticleId, {1} truncated title, {2} full title, {3}
                        // language, {4} FileName.
                        titleHtml.AppendFormat("<a href=\"" + root + "{4}-D1-{0}-{3}" + Function.GetPostfixName() + "\"target=\"_blank\" title=\"{2}\" class='highlight'>{1}</a>", r["ArticleId"], Strings.CutLenStr((string)r["Title"], _Length), r["Title"], Website.GetLanguage(),r["FileName"]);
                    }
                    else
                    {
                        titleHtml.AppendFormat("<a href=\"" + root + "{4}-D1-{0}-{3}"+Function.GetPostfixName()+"\"target=\"_blank\" title=\"{2}\">{1}</a>", r["ArticleId"], Strings.CutLenStr((string)r["Title"], _Length), r["Title"], Website.GetLanguage(), r["FileName"]);

                    }
                    //文章的显示置顶
                    if (_IsTop)
                    {
                        // The image needs both the IsTop property and the row's IsTop value of
                        // "1".
                        if (r["IsTop"].ToString() == "1")
                        {
                            titleHtml.Append("<img src='images/up.gif' class='articletop' alt='top' align='absmiddle'/>");
                        }
                    }
                    titleHtml.Append("</li>\n");
                }
                else
                {
                    // The query-string branch links to NewsDetail.aspx under root, with the same
                    // date, class and pinned handling as the rewritten branch.
                    titleHtml.Append("<li>");
                    if (_NewsTimevisible)
                    {
                        titleHtml.Append(String.Format("<span class=\"addTime\">{0}</span>", Convert.ToDateTime(r["AddTime"]).ToString(_dateTimeFormat)));
                    }
                    if (_NewsClassVisible)
                    {
                        titleHtml.Append(String.Format("<span  class=\"className\">[{0}]</span>", r["ClassName"]));
                    }
                    if (r["IsNew"].ToString() == "1")
                    {
                        titleHtml.AppendFormat("<a href=\"" + root + "NewsDetail.aspx?Id={0}&FileName={4}&Language={3}"+"\" target=\"_blank\" title=\"{2}\" class='highlight'>{1}</a>", r["ArticleId"], Strings.CutLenStr((string)r["Title"], _Length), r["Title"], Website.GetLanguage(), r["FileName"]);

                    }
                    else
                    {
                        titleHtml.AppendFormat("<a href=\"" + root + "NewsDetail.aspx?Id={0}&FileName={4}&Language={3}"+"\" target=\"_blank\" title=\"{2}\">{1}</a>", r["ArticleId"], Strings.CutLenStr((string)r["Title"], _Length), r["Title"], Website.GetLanguage(), r["FileName"]);

                    }
                    //文章的显示置顶
                    if (_IsTop)
                    {
                        if (r["IsTop"].ToString() == "1")
                        {
                            titleHtml.Append("<img src='images/up.gif' class='articletop' alt='top' align='absmiddle'/>");
                        }
                    }
                    titleHtml.Append("</li>\n");
                }

            }
            // Wraps the items in ul class nl; with no rows the output is an empty list.
            ArticleList.Text = string.Format("<ul class='nl'>\n{0}</ul>\n", titleHtml.ToString());
        }

        #region 属性
        /// <summary>
        /// 日期的显示文式
        /// </summary>
        public string DateTimeFormat
        {
            set
            {
                _dateTimeFormat = value;
            }
            get
            {
                return _dateTimeFormat;
            }
        }

        /// <summary>
        /// 标题的截取长度
        /// </summary>
        public string TitleLength
        {
            get
            {
                return _Length.ToString();
            }
            set
            {
                // A value that does not convert to an int throws, and the catch leaves the
                // previous length (default 15) unchanged.
                try
                {
                    _Length = Convert.ToInt32(value);
                }
                catch { }
            }
        }

        /// <summary>
        /// 设置行数
        /// </summary>
        public string RowNum
        {

            get
            {
                return _rowNum.ToString();
            }
            set
            {
                try
                {
                    // A non-numeric row count leaves the previous value (default 5) in place.
                    _rowNum = Convert.ToInt32(value);
                }
                catch { }
            }
        }

        /// <summary>
        /// 设置栏目ID
        /// </summary>
        public string ClassId
        {

            get
            {
                return _classId.ToString();
            }
            set
            {
                try
                {
                    _classId = Convert.ToInt32(value);
                    // The parsed id is also kept in Session["NewsID"]; if parsing throws, neither
                    // the field nor the session value changes.
                    Session["NewsID"] = _classId;
                }
                catch { }
            }
        }


        /// <summary>
        /// 是否显示类型
        /// </summary>
        public bool NewsClassVisible
        {

            get
            {
                return _NewsClassVisible;
            }
            set
            {
                _NewsClassVisible = value;
            }
        }

        /// <summary>
        /// 是否显示类型时间
        /// </summary>
        public bool NewTimeVisible
        {

            get
            {
                return _NewsTimevisible;
            }
            set
            {
                _NewsTimevisible = value;
            }
        }
        /// <summary>
        /// 是否显示新闻置顶功能
        /// </summary>
        public bool IsTop
        {
            get
            {
                return _IsTop;
            }
            set
            {
                _IsTop = value;
            }
        }


        #endregion
    }
}

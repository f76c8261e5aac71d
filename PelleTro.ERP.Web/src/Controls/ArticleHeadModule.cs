/*
 * Renders a headline list of articles as HTML into the ArticleList literal on every page load.
 * Bind reads the categories whose parent is _classId, turns them into an id list, then queries up
 * to _rowNum articles in those categories for the current site language, pinned ones first and
 * newest next. Each row becomes a headline div holding a title link, a clipped intro and an
 * optional date, and the link form depends on whether URL rewriting is on. The public string
 * properties let page markup set the fields before Page_Load runs; numeric text that does not
 * parse is ignored and the current value stays.
 */
using System;
using System.Text;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;
using System.Data.SqlClient;


namespace PelleTro.ERP.Web.Controls
{
    public class ArticleHeadModule : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Literal ArticleList;
        protected string _cssClass;
        /// <summary>
        /// Defaults: 5 rows, titles clipped to 15 characters and intros to 50 by Strings.CutLenStr,
        /// and 0 as the parent category id.
        /// </summary>
        protected int _rowNum=5;
		protected int _Length = 15;
		protected int _classId = 0;
		protected string _dateTimeFormat = "yyyy/MM/dd";
		protected bool _NewsClassVisible = true;
		protected bool _NewsTimevisible = true;
        protected bool _NewsIntro = true;
        protected int _ContentLength = 50;

       

        protected void Page_Load(object sender, EventArgs e)
		{
            // Bind runs on every request, postbacks included, so the list is rebuilt from the
            // database each time.
            Bind();
        }
        protected void Bind()
        {
            DbFactory Fact = new DbFactory();
            IDb Db = Fact.DriverDb();
            Db.Open();

            DataTable dt;
			// Rows with IsTop set come first, and within each group the newest AddTime comes
			// first.
			string orderstr = "IsTop desc,AddTime DESC";
            // Only categories with ParentId equal to _classId are read here; ChildIdList turns
            // that table into the id list that goes straight into the IN clause below.
            DataTable dtClass = Db.DataTable("OrderId,ClassName,FileName,ParentId,ArticleClassId", "ArticleClass", "ParentId=" + _classId.ToString(), "OrderId ASC");
            string classIdList = Function.ChildIdList(dtClass, "ArticleClassId", "ParentId", _classId.ToString(), true);

            string sqlstr;
            // _rowNum is written into a TOP clause, so the query returns at most that many rows.
            sqlstr = "TOP " + _rowNum + " ClassName,ArticleId,Title,FileName,AddTime,IsTop,IsNew,Intro";
            // Filters on the language Website.GetLanguage returns for this request and on rows
            // whose PreviousPage is 0.
            dt = Db.DataTable(sqlstr, "ArticleList", "SiteLanguage=" + Website.GetLanguage() + " AND ArticleClassId IN (" + classIdList + ") AND PreviousPage=0 ", orderstr);

            // The connection is closed before rendering, because the DataTable already holds every
            // row in memory.
            Db.Close();
            StringBuilder ArticleListHtml = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];

                // Application root, such as "/" at the site root or "/app/" in a virtual
                // directory, put in front of every link.
                string root = VirtualPathUtility.ToAbsolute("~/");
               
                string newsclass ="";
                // Both branches write the same markup and differ only in the link URL: a rewritten
                // path or a NewsDetail.aspx query string.
                if (Website.IsURLRewriter())
                {
                    ArticleListHtml.Append("<div class=\"headline\">");
                    
                    if (_NewsClassVisible)
                    {
                        newsclass = string.Format("[{0}]", dr["ClassName"]);
                    }

                    // Rewritten link is root + FileName + "-D1-" + ArticleId + "-" + language +
                    // postfix, e.g. FileName news, id 42, language 1 gives "news-D1-42-1" plus the
                    // postfix; the full title goes in the tooltip and the clipped title, after the
                    // optional [ClassName] prefix, is the link text.
                    ArticleListHtml.AppendFormat("<div class=\"headtitle\"><a href=\"" + root + "{4}-D1-{0}-{3}" + Function.GetPostfixName() + "\"target=\"_blank\" title=\"{2}\">{5}{1}</a></div>", dr["ArticleId"], Strings.CutLenStr((string)dr["Title"], _Length), dr["Title"], Website.GetLanguage(), dr["FileName"], newsclass);
                    // The clipped intro is followed by six dots in every case, even when it was
                    // already shorter than _ContentLength.
                    ArticleListHtml.AppendFormat("<div class=\"headcontent\">{0}......</div>", Strings.CutLenStr((string)dr["Intro"], _ContentLength));
                    if (_NewsTimevisible)
                    {
                        // Formatted with _dateTimeFormat, which defaults to year/month/day with
                        // slashes.
                        ArticleListHtml.AppendFormat("<div class=\"headdate\">{0}</div>", Convert.ToDateTime(dr["AddTime"]).ToString(_dateTimeFormat));
                    }
                    ArticleListHtml.Append("</div>\n");
                }
                else
                {
                    ArticleListHtml.Append("<div class=\"headline\">");

                    if (_NewsClassVisible)
                    {
                        newsclass = string.Format("[{0}]", dr["ClassName"]);
                    }

                    // Same link target passed as Id, FileName and Language query parameters.
                    ArticleListHtml.AppendFormat("<div class=\"headtitle\"><a href=\"" + root + "NewsDetail.aspx?Id={0}&FileName={4}&Language={3}\" target=\"_blank\" title=\"{2}\">{5}{1}</a></div>", dr["ArticleId"], Strings.CutLenStr((string)dr["Title"], _Length), dr["Title"], Website.GetLanguage(), dr["FileName"], newsclass);
                    ArticleListHtml.AppendFormat("<div class=\"headcontent\">{0}......</div>", Strings.CutLenStr((string)dr["Intro"], _ContentLength));
                    if (_NewsTimevisible)
                    {
                        ArticleListHtml.AppendFormat("<div class=\"headdate\">{0}</div>", Convert.ToDateTime(dr["AddTime"]).ToString(_dateTimeFormat));
                    }
                    ArticleListHtml.Append("</div>\n");
                }
			}
            // Replaces the literal's whole content; an empty result leaves it empty.
            ArticleList.Text = ArticleListHtml.ToString();
		}


		#region 用户可调用参数
		public string DateTimeFormat
		{
			set{_dateTimeFormat = value;}
			get{return _dateTimeFormat;}
		}
		/// <summary>
		/// Setter parses the text as an int; text that is not a number is swallowed by the empty
		/// catch and the previous length is kept.
		/// </summary>
		public string TitleLength 
		{
			set
			{
				try
				{
					_Length= Convert.ToInt32(value);
				}
				catch{}
			}
			get{return _Length.ToString();}
		}
        public string ContentLength
        {
            set
            {
                try
                {
                    _ContentLength = Convert.ToInt32(value);
                }
                catch { }
            }
            get { return _ContentLength.ToString(); }
        }
        public string RowNum
        {
            set
            {
                try
                {
                    _rowNum = Convert.ToInt32(value);
                }
                catch { }
            }
            get { return _rowNum.ToString(); }
        }
		/// <summary>
		/// A value that parses also goes into Session["NewsID"], so other pages in the same session
		/// can read it; a value that does not parse changes neither.
		/// </summary>
		public string ClassId 
		{
			set
			{
				try
				{
					_classId= Convert.ToInt32(value);
					Session["NewsID"]=_classId;
				}
				catch{}
			}
			get{return _classId.ToString();}
		}
		public bool NewsClassVisible
		{
			set{_NewsClassVisible=value;}
			get{return _NewsClassVisible;}
		}
		public bool NewTimeVisible
		{
			set{_NewsTimevisible=value;}
			get{return _NewsTimevisible;}
		}
		#endregion

	

	}
}

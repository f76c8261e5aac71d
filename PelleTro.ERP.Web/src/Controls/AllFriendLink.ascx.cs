/*
 * Renders up to Count approved friend links for the current site language as an HTML list, rebuilt
 * on every load. Each link opens in a new window and shows the logo at Width by Height when the
 * logo file exists; otherwise it shows the HTML-encoded title.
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
using System.IO;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;

namespace PelleTro.ERP.Web.Controls
{
    /// <summary>
    /// 友情链接
    /// 所有链接并没有规定宽度和高度
    /// 所有链接图片不能用Wrap
    /// </summary>
    public partial class AllFriendLink : System.Web.UI.UserControl
    {
        protected string _css;
        /// <summary>
        /// Width and Height are written unchanged into the img attributes, so "25" produces
        /// width="25".
        /// </summary>
        protected string _width = "25";
        protected string _height = "15";
        protected int _count =4;
        protected void Page_Load(object sender, EventArgs e)
        {
            Bind();
        }
        public string Width
        {
            get { return _width; }
            set { _width = value; }
        }
        public string Height
        {
            get { return _height; }
            set { _height = value; }
        }
        public string Count
        {
            get { return _count.ToString(); }
            set
            {
                // A value that is not an integer is ignored and the previous count is kept; for
                // example, "abc" leaves the count at 4.
                try
                {
                    _count = Convert.ToInt32(value);
                }
                catch
                { }
            }
        }
        protected void Bind()
        {
            DataTable dt;
            DbFactory df = new DbFactory();
            IDb db = df.DriverDb();
            db.Open();
            // With the default count this selects "TOP 4 *", and only rows whose Auditing is not 0
            // are included.
            dt = db.DataTable(string.Format("TOP {0} *", _count.ToString()), "friendLink",
                                  string.Format("SiteLanguage={0} AND Auditing<>0",
                                                    Website.GetLanguage()),"");
            db.Close();
            StringBuilder sb=new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {   
                DataRow dr=dt.Rows[i];
                // The cast requires LogoPath to hold a string; a database null would throw here.
                string logoPath = (string)dr["LogoPath"];                
                bool logoExists=File.Exists(Server.MapPath(logoPath));
                //图片是否存在
                string codeImage;                
                // logoPath + " " equals " " only when logoPath is empty, so an empty path and a
                // missing file both fall back to the title text.
                if ((logoPath + " " == " ") || !logoExists)
                {
                    //不存在
                    codeImage = HttpUtility.HtmlEncode((string)dr["Title"]);
                }
                else
                {
                    //存在
                    codeImage = string.Format("<img src=\"{0}\" width=\"{1}\" height=\"{2}\" alt=\"{3}\"  border=\"0\" />",
                        VirtualPathUtility.ToAbsolute((string)dr["LogoPath"]), _width, _height, HttpUtility.HtmlEncode((string)dr["FriendLinkDescribe"]));
                }
                // The URL and the description are HTML-encoded before they are placed in the href
                // and title attributes.
                sb.AppendFormat("<li><a href=\"{0}\" target=\"_blank\" title=\"{1}\">{2}</a></li>\n",
                    HttpUtility.HtmlEncode(dr["Url"].ToString()), HttpUtility.HtmlEncode(dr["FriendLinkDescribe"].ToString()), codeImage);
            }
           FriendLinkList.Text = string.Format("<ul>\n{0}</ul>\n",sb.ToString());
        }
    }
}

/*
 * Renders audited friend links for the current site language as an HTML ul in the FriendLinkList
 * literal, either as logo images or as text titles. The Type, Width, Height and Count properties
 * set from markup decide the link kind, the query's TOP count and the image size. Bind runs on
 * every load, postbacks included.
 */
using System;
using System.Data;
using System.Collections;using System.Web;using System.Web.Security;using System.Web.UI;using System.Web.UI.WebControls;using System.Web.UI.WebControls.WebParts;using System.Web.UI.HtmlControls;
using System.Text;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;


namespace PelleTro.ERP.Web.Controls
{
    public class FriendLink : System.Web.UI.UserControl
    {
        protected Literal FriendLinkList;

        protected void Page_Load(object sender, EventArgs e)
        {
            Bind();
        }

        protected string _css;

        /// <summary>
        /// True means image links and false means text links; the value is also written into the
        /// query as 1 or 0.
        /// </summary>
        protected bool _type = true;

        public string Type
        {
            set
            {
                // Case-insensitive, so "PIC" also selects images; any other value selects text.
                if (value.ToLower() == "pic")
                {
                    _type = true;
                }
                else
                {
                    _type = false;
                }
            }
            get
            {
                if (_type)
                {
                    return "pic";
                }
                else
                {
                    return "text";
                }
            }
        }

        protected string _width = "25";
        public string Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }

        protected string _height = "15";
        public string Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        /// <summary>
        /// Number of links fetched; defaults to 4.
        /// </summary>
        protected int _count = 4;
        public string Count
        {
            get
            {
                return _count.ToString();
            }
            set
            {
                // A value that is not an integer keeps the previous count, so "abc" leaves it at
                // 4.
                try
                {
                    _count = Convert.ToInt32(value);
                }
                catch { }
            }
        }


        protected void Bind()
        {
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            // Convert.ToInt32(_type) turns the mode into '1' for images or '0' for text, so each
            // mode reads only its own kind of link.
            DataTable table = db.DataTable(String.Format("TOP {0} *", _count.ToString()), "friendLink", String.Format("Type='{0}' AND SiteLanguage={1} AND Auditing<>0", Convert.ToInt32(_type).ToString(), Website.GetLanguage()), "");
            db.Close();
            StringBuilder strLink = new StringBuilder();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                string linkContent;
                if (_type)
                {
                    // LogoPath is turned from an app-relative path into an absolute one; Width and
                    // Height go in as given.
                    linkContent = String.Format("<img src=\"{0}\" width=\"{1}\" height=\"{2}\" alt=\"{3}\"  border=\"0\" />", VirtualPathUtility.ToAbsolute((string)row["LogoPath"]), _width, _height, HttpUtility.HtmlEncode((string)row["FriendLinkDescribe"]));
                }
                else
                {
                    linkContent = HttpUtility.HtmlEncode((string)row["Title"]);
                }
                // Url and description are HTML-encoded here; linkContent was already encoded or
                // built above, so it goes in unchanged.
                strLink.AppendFormat("<li><a href=\"{0}\" target=\"_blank\" title=\"{1}\">{2}</a></li>\n", HttpUtility.HtmlEncode(row["Url"].ToString()), HttpUtility.HtmlEncode(row["FriendLinkDescribe"].ToString()), linkContent);
            }
            FriendLinkList.Text = String.Format("<ul>\n{0}</ul>\n", strLink.ToString());
        }
    }
}

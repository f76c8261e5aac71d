/*
 * Renders the site menu for one position as an HTML list into the MenuList literal on every load,
 * postbacks included. Bind turns the Location value into a numeric position code, reads the shown
 * menu rows for the current language in OrderId then MenuId order, and builds one list item per
 * row. Rows with attributer 901 link straight to their stored Href. The rest get either a
 * rewritten URL or a query-string URL, depending on the site setting. Only the "main" position
 * gets a leading home-page item.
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
using System.Text;
using System.Web.Configuration;

namespace PelleTro.ERP.Web.Controls
{
    public partial class Menu : System.Web.UI.UserControl
    {
        /// <summary>
        /// Kept in lower case by the Location setter. The default "main" gives the main menu with
        /// its home item when Location is never set.
        /// </summary>
        protected string _location = "main";

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Bind();
        }
        /// <summary>
        /// 菜单选择位置
        /// </summary>
        public string Location
        {
            set
            {
                // Lower-casing makes "Top" and "top" pick the same position; a null value throws
                // here.
                _location = value.ToLower();
            }
            get
            {
                return _location;
            }
        }
        /// <summary>
        /// 菜单做URLRewriter
        /// </summary>
        protected void Bind()
        {
            bool isURLRewriter = WebsiteData.Website.IsURLRewriter();
            DbFactory dbFactory = new DbFactory();
            IDb dbclient = dbFactory.DriverDb();
            dbclient.Open();
            string location = "0";
            // Unknown names fall back to code "0". For example, "side" queries the main menu rows,
            // but because _location is not "main" it gets no home item, and its list id is
            // "sideMenuUl".
            switch (_location)
            {
                case "main":
                    location = "0";
                    break;
                case "top":
                    location = "1";
                    break;
                case "bottom":
                    location = "2";
                    break;
                default:
                    location = "0";
                    break;
            }

            DataTable dt = dbclient.DataTable("MenuName,FileName,Attributer,Href,Target", "menu", string.Format("SiteLanguage={0} AND Location={1} AND Show='1' ", WebsiteData.Website.GetLanguage(), location), "OrderId ASC,MenuId ASC");
            dbclient.Close();

            StringBuilder sb = new StringBuilder();
            DataRow dr;
            for (int iRow = 0; iRow < dt.Rows.Count; iRow++)
            {
                dr = dt.Rows[iRow];
                // The cast unboxes an int column and the result is then compared as text, so an
                // Attributer of 901 takes the external-link branch, with Href and Target used as
                // stored.
                string attributer = ((int)dr["Attributer"]).ToString();
                if (attributer == "901")
                {
                    sb.AppendFormat("<li><a href=\"{0}\" Target=\"{1}\">{2}</a></li>\n", (string)dr["Href"], (string)dr["Target"], (string)dr["MenuName"]);
                }
                else
                {
                    string pageName = WebsiteData.MenuProvider.FormatMenuUrl(attributer);
                    string rootPath = VirtualPathUtility.ToAbsolute("~/");
                    string thisURL = Request.Url.ToString();
                    string thisClass = "";
                    // This is a plain substring test against the full request URL, made only for
                    // position code "0". For example, FileName "news" marks the item whenever the
                    // URL contains "news" anywhere.
                    if (thisURL.IndexOf((string)dr["FileName"]) > -1 && location == "0")
                    {
                        thisClass = " class='thisclass'";
                    }

                    if (isURLRewriter)
                    {
                        // Format slot {5} is the attributer and {4} the language. So root "/",
                        // FileName "about", attributer "3" and language "1" give "/about3-1"
                        // followed by the postfix.
                        sb.AppendFormat("<li><a href=\"{0}{1}{5}-{4}" + WebsiteData.Function.GetPostfixName() + "\" Target=\"{2}\"{6}>{3}</a></li>\n", rootPath, (string)dr["FileName"], (string)dr["Target"], (string)dr["MenuName"], WebsiteData.Website.GetLanguage(), attributer, thisClass);
                    }
                    else
                    {
                        sb.AppendFormat("<li><a href=\"{5}{0}.aspx?FileName={1}&Language={4}\" Target=\"{2}\"{6}>{3}</a></li>\n", pageName, (string)dr["FileName"], (string)dr["Target"], (string)dr["MenuName"], WebsiteData.Website.GetLanguage(), rootPath, thisClass);
                    }
                }
            }

            if (_location == "main")
            {
                string thisURL = (Request.Url.ToString()).ToLower();
                string firstItemClass = "";
                firstItemClass = " class='first'";
                if (isURLRewriter)
                {
                    string rootPath = VirtualPathUtility.ToAbsolute("~/");
                    MenuList.Text = string.Format("<ul id=\"{1}MenuUl\">\n<li><a href=\"" + rootPath + "index{3}" + WebsiteData.Function.GetPostfixName() + "\"{4}>{2}</a></li>\n{0}</ul>\n", sb.ToString(), _location, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), WebsiteData.Website.GetLanguage(), firstItemClass);
                }
                else
                {
                    // Unlike the rewritten home link, this one has no root path, so it resolves
                    // relative to the current page's folder.
                    MenuList.Text = string.Format("<ul id=\"{1}MenuUl\">\n<li><a href=\"Index.aspx?Language={3}\"{4}>{2}</a></li>\n{0}</ul>\n", sb.ToString(), _location, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), WebsiteData.Website.GetLanguage(), firstItemClass);
                }
            }
            else
            {
                MenuList.Text = string.Format("<ul id=\"{1}MenuUl\">\n{0}</ul>\n", sb.ToString(), _location);
            }
        }
    }
}

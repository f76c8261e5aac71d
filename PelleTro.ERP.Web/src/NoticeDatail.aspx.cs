/*
 * Shows one notice on the public site in the current language. InitializeCulture sets the UI
 * culture first, and Page_PreInit then uses that culture to choose a master page. Page_Load calls
 * Bind only when both Validate checks pass; otherwise it redirects to message.htm. Bind reads the
 * notice id from the query string, loads the matching row, and fills the page title, notice title,
 * content and a breadcrumb back to the index page.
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
namespace PelleTro.ERP.Web
{
    /// <summary>
    /// 首页查看公告的功能
    /// </summary>
    public class NoticeDatail:BasePage         
    {   
        protected Label SideMenuTitle;
        protected Literal SiteMapPath;
        protected Label NoticeTitle;
        protected Label NoticeContent;

        protected override void InitializeCulture()
        {
            // This runs before Page_PreInit, so both methods see the same culture value, and that
            // value names the master folder.
            this.UICulture = Website.GetUICulture();
        }
        /// <summary>
        /// 选择模板名字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_PreInit(Object sender, EventArgs e)
        {
            string noticeid = Request.QueryString["Id"].Trim();
            string lan = Website.GetLanguage() ;//当前语言
            string master = string.Format("~/Master/{0}", Website.GetUICulture());
            string noticeMaster = string.Format("{0}/NoticeDatail.master", master);//主模板
            // The master is chosen in three steps: a notice-specific master in the culture folder,
            // then that folder's Page.master, then the default folder's Page.master, which is used
            // without checking that it exists. For culture "en-US", the first try is
            // ~/Master/en-US/NoticeDatail.master.
            if (FSO.FileValid(Server.MapPath(noticeMaster)))
            {
                this.MasterPageFile = noticeMaster;
            }
            else
            {
                noticeMaster = string.Format("{0}/Page.master", master);//主模板
                if (FSO.FileValid(Server.MapPath(noticeMaster)))
                {
                    this.MasterPageFile = noticeMaster;
                }
                else
                {
                    this.MasterPageFile = "~/Master/Default/Page.master";
                }
            }
        }
        /// <summary>
        /// 查看某条公告信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Validate va = new Validate();
            // Both checks must pass. If either fails, the page redirects before any data is read.
            if (va.validateC() && va.validateD())
            {
                Bind();
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }
        /// <summary>
        /// 绑定公告数据
        /// </summary>
        protected void Bind()
        {
            // Trim throws if the Id parameter is absent, because QueryString returns null for a
            // missing key.
            string noticeid = Request.QueryString["Id"].Trim();
            // The pattern accepts zero to ten digits only. A value such as "12a" fails, and
            // nothing is bound.
            bool idIsValid = Strings.RegexValid(noticeid, "^[0-9]{0,10}$");
            if (idIsValid)
            {
                DbFactory factory = new DbFactory();
                IDb dbo = factory.DriverDb();
                dbo.Open();
                // The filter uses both the id and the current site language. A notice stored for
                // another language returns no row, and the labels stay empty.
                DataRow dr = dbo.TopRow("NoticeContent,Title,AddTime", "notice", string.Format("NoticeId={0}  AND SiteLanguage={1}", noticeid, Website.GetLanguage()), "");
                if (dr != null)
                {
                    // The title has the form "<notice title> - <site title>", for example "Holiday
                    // hours - My Site".
                    this.Page.Title = string.Format("{0} - {1}", (string)dr["Title"], Website.GetHtmlValue("WebsiteTitle"));
                    SideMenuTitle.Text = this.GetGlobalResourceObject("WebResourcesGlobal", "NoticeText").ToString();
                    NoticeTitle.Text = (string)dr["Title"];
                    NoticeContent.Text = (string)dr["NoticeContent"];
                    string indexUrl;
                    // The index link depends on URL rewriting. With rewriting on, it is the app
                    // root + "index" + language + Function.GetPostfixName(); for example,
                    // "/index1.html" for language 1 if the postfix is ".html". With rewriting off,
                    // it is Index.aspx?Language=1.
                    if (Website.IsURLRewriter())
                    {
                        string appRoot = System.Web.VirtualPathUtility.ToAbsolute("~/");
                        indexUrl = string.Format(appRoot + "index{0}" + Function.GetPostfixName(), Website.GetLanguage());
                    }
                    else
                    {
                        indexUrl = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
                    }
                    // The breadcrumb is the index link, then "&gt;", then the notice label padded
                    // with spaces. Both label texts come from the WebResourcesGlobal resources.
                    SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>&gt;{2}", indexUrl, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), " " + GetGlobalResourceObject("WebResourcesGlobal", "NoticeText").ToString() + " ");
                }
                // The connection is closed only inside the valid-id branch, which is the only
                // branch that opens it.
                dbo.Close();              
            }
        }
    }
}

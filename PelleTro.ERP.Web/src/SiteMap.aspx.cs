/*
 * Serves the site map page. It sets the UI culture, then picks a master page from the culture's
 * folder. On load it either keeps the scroll position and sets the page title, or redirects to
 * message.htm when the Validate checks fail.
 */
using System;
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
    /// 网站地图类
    /// </summary>
    public class SiteMap : BasePage
    {
        protected PelleTro.ERP.Web.Controls.MenuMap MenuMap1;

        protected override void InitializeCulture()
        {
            this.UICulture = Website.GetUICulture();
        }
        /// <summary>
        /// 主模板选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_PreInit(Object sender, EventArgs e)
        {
            string lan = Website.GetLanguage();//当前语言
            string master = string.Format("~/Master/{0}", Website.GetUICulture());
            // Uses AllNews.master from the culture folder if it exists. Otherwise it tries that
            // folder's Page.master, and finally ~/Master/Default/Page.master, which is used
            // without checking.
            string sitemapMaster = string.Format("{0}/AllNews.master", master);//主模板
            if (FSO.FileValid(Server.MapPath(sitemapMaster)))
            {
                this.MasterPageFile = sitemapMaster;
            }
            else
            {
                sitemapMaster = string.Format("{0}/Page.master", master);//主模板
                if (FSO.FileValid(Server.MapPath(sitemapMaster)))
                {
                    this.MasterPageFile = sitemapMaster;
                }
                else
                {
                    this.MasterPageFile = "~/Master/Default/Page.master";
                }
            }
        }
        /// <summary>
        /// 网站地图加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Validate va = new Validate();
            if (va.validateC() && va.validateD())
            {
                // Keeps the browser's scroll position across postbacks on this page.
                this.MaintainScrollPositionOnPostBack = true;
                // The first part of the title is a fixed string, not a resource lookup, so it
                // stays the same whatever the UI culture is.
                this.Page.Title = string.Format("{0} - {1}", "网站地图", Website.GetHtmlValue("WebsiteTitle"));
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }
    }
}

/*
 * Home page code-behind. It sets the UI culture and picks a master page for that culture, falling
 * back to the Default master. On load, when both Validate checks pass, it sets the page title and
 * builds the notice, news and product listing URLs in rewritten or query-string form; otherwise it
 * redirects to message.htm.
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
    public class Index : BasePage
    {
        /// <summary>
        /// Filled in Page_Load and read by the page markup; left null when validation fails.
        /// </summary>
        protected string noticeUrl;
        protected string newsUrl;
        protected string productUrl;

        protected override void InitializeCulture()
        {
            //设置页面文化
            UICulture = Website.GetUICulture();
        }
        /// <summary>
        /// The master page can only be assigned at PreInit or earlier, which is why the
        /// culture-specific choice happens here.
        /// </summary>
        private void Page_PreInit(object sender, EventArgs e)
        {
            //获得相应语言的母板存储的路径
            string masterPageFile = string.Format("~/Master/{0}/Index.master", Website.GetUICulture());

            //验证路径是否存在
            if (FSO.FileValid(Server.MapPath(masterPageFile)))
            {
                //存在设置为母板为
                MasterPageFile = masterPageFile;
            }
            else
            {
                //不存在设置为默认的母板
                MasterPageFile = "~/Master/Default/Index.master";
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            Validate validate = new Validate();
            // Both checks must pass; && skips validateD when validateC fails.
            if (validate.validateC() && validate.validateD())
            {
                MaintainScrollPositionOnPostBack = true;//是否让页面的滚动条停留在刷新前的位置
                Page.Title = Website.GetHtmlValue("WebsiteTitle");
                if (Website.IsURLRewriter())
                {
                    // ToAbsolute roots rewritten links at the application path, e.g.
                    // "/AllNews.html", while the query-string links below stay relative to the
                    // current page.
                    noticeUrl = VirtualPathUtility.ToAbsolute("~/AllNotice" + Function.GetPostfixName());
                    newsUrl = VirtualPathUtility.ToAbsolute("~/AllNews" + Function.GetPostfixName());
                    productUrl = VirtualPathUtility.ToAbsolute("~/AllProduct" + Function.GetPostfixName());
                }
                else
                {
                    noticeUrl = "allNotice.aspx?Language=" + Website.GetLanguage();
                    newsUrl = "AllNews.aspx?Language=" + Website.GetLanguage();
                    productUrl = "AllProduct.aspx?Language=" + Website.GetLanguage();
                }
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }
    }
}

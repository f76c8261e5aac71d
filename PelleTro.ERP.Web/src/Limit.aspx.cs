/*
 * Renders a page whose master template is chosen by UI culture before the page is built. Once
 * loaded, it either sets the site title from Website.GetHtmlValue or redirects to message.htm when
 * either of two checks fails.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PelleTro.ERP.WebsiteData;

using PelleTro.ERP.Data;

namespace PelleTro.ERP.Web
{
    public partial class Limit : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Validate vd = new Validate();
            // Both checks on the Validate instance must pass for the page to render; if either
            // fails, the visitor is sent to message.htm instead.
            if (vd.validateC() && vd.validateD())
            {
                if (!IsPostBack)
                {
                    Page.Title = Website.GetHtmlValue("WebsiteTitle");
                }
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }

        /// <summary>
        /// Picks the master page before the page is built, so it must run in PreInit. Order of
        /// preference: Limit.master for the current UI culture, then that culture's Page.master,
        /// then ~/Master/Default/Page.master.
        /// </summary>
        private void Page_PreInit(object sender, EventArgs e)
        {
            //绑定第三级样板,如果不存在,绑定第二级
            string pagelanguage = Website.GetLanguage();
            // With a UI culture of, say, en-US, the candidates are ~/Master/en-US/Limit.master and
            // then ~/Master/en-US/Page.master.
            string templateFolder = string.Format("~/Master/{0}", Website.GetUICulture());            
            string templatePath;
            templatePath = string.Format("{0}/Limit.master", templateFolder);
            // FSO.FileValid receives the physical path from Server.MapPath, while MasterPageFile
            // is given the virtual path.
            if (FSO.FileValid(Server.MapPath(templatePath)))
            {
                MasterPageFile = templatePath;
            }
            else
            {
                templatePath = string.Format("{0}/Page.master", templateFolder);
                if (FSO.FileValid(Server.MapPath(templatePath)))
                {
                    MasterPageFile = templatePath;
                }
                else
                {
                    MasterPageFile = "~/Master/Default/Page.master";
                }
            }
        }
    }
}

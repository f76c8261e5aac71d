/*
 * An empty page derived from BasePage that declares a form, two date text inputs and five module
 * user controls; Page_Load does nothing, so the output comes from the markup, the controls and
 * BasePage.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.WebsiteData;
namespace PelleTro.ERP.Web
{
    /// <summary>
    /// myTest 的摘要说明。
    /// </summary>
    public class myTest : BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlInputText dateFrom;
        protected System.Web.UI.HtmlControls.HtmlInputText dateTo;


        /// <summary>
        /// These fields match controls declared in the markup by ID, so renaming one needs the same
        /// change there.
        /// </summary>
        protected PelleTro.ERP.Web.Controls.PicToPicModule PicToPicModule1;
        protected PelleTro.ERP.Web.Controls.NewsModule NewsModule1;
        protected PelleTro.ERP.Web.Controls.NewsAllTopModule NewsAllTopModule1;
        protected PelleTro.ERP.Web.Controls.HotNewsModule HotNewsModule1;
        protected PelleTro.ERP.Web.Controls.ArticleHeadModule ArticleHeadModule1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
    }
}

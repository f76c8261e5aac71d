using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web
{
    public partial class Test : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #region 设计代码体
        /// <summary>
        /// The form1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// The MenuMap1 control.
        /// </summary>
        protected global::PelleTro.ERP.Web.Controls.MenuMap MenuMap1;

        /// <summary>
        /// The ArticleModule1 control.
        /// </summary>
        protected global::PelleTro.ERP.Web.Controls.ArticleModule ArticleModule1;

        /// <summary>
        /// The PicToPicModule1 control.
        /// </summary>
        protected global::PelleTro.ERP.Web.Controls.PicToPicModule PicToPicModule1;

        /// <summary>
        /// The PicToPicModule2 control.
        /// </summary>
        protected global::PelleTro.ERP.Web.Controls.PicToPicModule PicToPicModule2;

        /// <summary>
        /// The PicToPicModule3 control.
        /// </summary>
        protected global::PelleTro.ERP.Web.Controls.PicToPicModule PicToPicModule3;

        /// <summary>
        /// The ProductModule_Id1 control.
        /// </summary>
        protected global::PelleTro.ERP.Web.Controls.ProductModule_Id ProductModule_Id1;

        /// <summary>
        /// The MoreByID1 control.
        /// </summary>
        protected global::PelleTro.ERP.Web.Controls.MoreByID MoreByID1;

        /// <summary>
        /// The WebSiteSearch1 control.
        /// </summary>
        protected global::PelleTro.ERP.Web.Controls.WebSiteSearch WebSiteSearch1;

        /// <summary>
        /// The WebSiteSearch2 control.
        /// </summary>
        protected global::PelleTro.ERP.Web.Controls.WebSiteSearch WebSiteSearch2;

        /// <summary>
        /// The MemberLogin1 control.
        /// </summary>
        protected global::PelleTro.ERP.Web.Controls.MemberLogin MemberLogin1;
        #endregion
    }
}

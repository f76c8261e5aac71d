/*
 * Login page that builds `index_str`, a link to the home page in the current site language, for
 * the page's markup. With URL rewriting it is an absolute path from the app root plus the postfix
 * from `Function.GetPostfixName`; otherwise it is a relative Index.aspx link with a `Language`
 * query string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using PelleTro.ERP.Web.Controls;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web
{
    public class login : BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PelleTro.ERP.Web.Controls.MemberLogin MemberLogin1;
        protected string index_str;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Website.IsURLRewriter())
            {
                // The app root is / at the site root or /shop/ under a virtual directory, so with
                // language en and postfix .aspx the link becomes /shop/indexen.aspx.
                string appPath = System.Web.VirtualPathUtility.ToAbsolute("~/");
                index_str = string.Format(appPath + "index{0}" + Function.GetPostfixName(), Website.GetLanguage());
            }
            else
            {
                index_str = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
            }
        }
    }
}

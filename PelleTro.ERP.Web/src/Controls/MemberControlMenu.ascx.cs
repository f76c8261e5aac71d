/*
 * Side menu for a logged-in member that runs a login check on every load. When
 * `MemberLogin.Validate` fails, it logs the member out and redirects to the home page for the
 * current language. Otherwise it points the edit, order and message links at pages for that
 * language. Every URL comes in two shapes chosen by `Website.IsURLRewriter`: either a rewritten
 * path with the language inside it plus the postfix from `Function.GetPostfixName`, or an .aspx
 * page with a `Language` query string. The link button logs out and redirects home the same way.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.Controls
{
    public class MemberControlMenu : System.Web.UI.UserControl
    {
        protected Label SideMemberControlTitle;
        protected HyperLink EditLink;
        protected HyperLink OrderLink;
        protected HyperLink MessageLink;
        protected LinkButton EditLinkButton;

        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on every request, postbacks included, so a lapsed login is caught before
            // the link button's click handler can run; `Response.Redirect` ends the response
            // there.
            if (!PelleTro.ERP.WebsiteData.MemberLogin.Validate())
            {
                PelleTro.ERP.WebsiteData.MemberLogin.Out();
                if (Website.IsURLRewriter())
                {
                    // This path is relative to the current request, not the app root. With
                    // language en and a postfix of .aspx it becomes ../en/index.aspx.
                    HttpContext.Current.Response.Redirect(String.Format("../{0}/index" + Function.GetPostfixName(), Website.GetLanguage()));
                }
                else
                {
                    HttpContext.Current.Response.Redirect(String.Format("~/Index.aspx?Language={0}", Website.GetLanguage()));
                }
            }
            else
            {
                if (Website.IsURLRewriter())
                {
                    // The language is glued straight onto the page name: language en with postfix
                    // .aspx gives ~/AssociatorEditen.aspx.
                    EditLink.NavigateUrl = String.Format("~/AssociatorEdit{0}" + Function.GetPostfixName(), Website.GetLanguage());
                    OrderLink.NavigateUrl = String.Format("~/AssociatorOrder{0}" + Function.GetPostfixName(), Website.GetLanguage());
                    MessageLink.NavigateUrl = String.Format("~/AssociatorWord{0}" + Function.GetPostfixName(), Website.GetLanguage());
                }
                else
                {
                    EditLink.NavigateUrl = "~/AssociatorEdit.aspx?Language=" + Website.GetLanguage();
                    OrderLink.NavigateUrl = "~/AssociatorOrder.aspx?Language=" + Website.GetLanguage();
                    MessageLink.NavigateUrl = "~/AssociatorWord.aspx?Language=" + Website.GetLanguage();
                }

            }
        }

        /// <summary>
        /// Whatever its name says, this handler only logs the member out and sends them to the home
        /// page of the current language.
        /// </summary>
        protected void EditLinkButton_Click(object sender, EventArgs e)
        {
            PelleTro.ERP.WebsiteData.MemberLogin.Out();
            if (Website.IsURLRewriter())
            {
                HttpContext.Current.Response.Redirect(String.Format("~/{0}/index" + Function.GetPostfixName(), Website.GetLanguage()));
            }
            else
            {
                HttpContext.Current.Response.Redirect(String.Format("~/Index.aspx?Language={0}", Website.GetLanguage()));
            }
        }
    }
}

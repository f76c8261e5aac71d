/*
 * Points two hyperlinks at the page for applying for a friend link and the page listing all friend
 * links, both in the current site language. It uses rewritten URLs or .aspx query-string URLs
 * depending on `Website.IsURLRewriter`. The URLs are computed only on the first load, never on
 * postbacks.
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
    public class OperatFriendLink : System.Web.UI.UserControl
    {
        protected HyperLink hlApplate;
        protected HyperLink htMore;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                string applyUrl, allLinksUrl;
                string language = Website.GetLanguage();
                if (Website.IsURLRewriter())
                {
                    // Language en with postfix .aspx gives ~/ApplatFriendLinken.aspx;
                    // `Function.GetPostfixName` is appended after formatting.
                    applyUrl = String.Format("~/ApplatFriendLink{0}", language) + Function.GetPostfixName();
                    allLinksUrl = String.Format("~/ALLFriendLink{0}", language) + Function.GetPostfixName();
                }
                else
                {
                    applyUrl = "~/ApplatFriendLink.aspx?Language=" + language;
                    allLinksUrl = "~/ALLFriendLink.aspx?Language=" + language;
                }

                hlApplate.NavigateUrl = applyUrl;

                htMore.NavigateUrl = allLinksUrl;
            }
        }
    }
}

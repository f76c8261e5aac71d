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
                string url1, url2;
                string language = Website.GetLanguage();
                if (Website.IsURLRewriter())
                {
                    url1 = String.Format("~/ApplatFriendLink{0}", language) + Function.GetPostfixName();
                    url2 = String.Format("~/ALLFriendLink{0}", language) + Function.GetPostfixName();
                }
                else
                {
                    url1 = "~/ApplatFriendLink.aspx?Language=" + language;
                    url2 = "~/ALLFriendLink.aspx?Language=" + language;
                }

                hlApplate.NavigateUrl = url1;

                htMore.NavigateUrl = url2;
            }
        }
    }
}

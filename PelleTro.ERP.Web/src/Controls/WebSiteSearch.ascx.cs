/*
 * Search form with a choice of three search types; it redirects to SuperSearch.aspx with the
 * keyword and the chosen type in the query string.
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

namespace PelleTro.ERP.Web.Controls
{
    public partial class WebSiteSearch : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The items are built only on the first request, and view state keeps them and the
                // selection on postbacks. Clear empties the list first so only these three items
                // exist.
                rbtnSearchType.Items.Clear();
                rbtnSearchType.Items.Add(new ListItem(GetLocalResourceObject("WebTitle").ToString(), "title"));
                rbtnSearchType.Items.Add(new ListItem(GetLocalResourceObject("WebContent").ToString(), "content"));
                rbtnSearchType.Items.Add(new ListItem(GetLocalResourceObject("WebOther").ToString(), "other"));
                // The title search is preselected, so SelectedValue is never empty on submit.
                rbtnSearchType.SelectedIndex = 0;
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            string searchType = rbtnSearchType.SelectedValue;
            // Trimming happens before the quotes are removed, so "' ab'" becomes " ab" with its
            // leading space kept.
            string keyWord = txtKeyWord.Text.Trim().Replace("'", "");
            if (Website.IsURLRewriter())
            {
                // With URL rewriting on, the root-relative path resolves from the site root; both
                // values are URL-encoded for the query string.
                Response.Redirect("/SuperSearch.aspx?keyWord="+Server.UrlEncode(keyWord)+"&searchType="+Server.UrlEncode(searchType));
            }
            else
            {
                Response.Redirect("SuperSearch.aspx?keyWord=" + Server.UrlEncode(keyWord) + "&searchType=" + Server.UrlEncode(searchType));
            }
        }
    }
}

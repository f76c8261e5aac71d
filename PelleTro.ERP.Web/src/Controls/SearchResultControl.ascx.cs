/*
 * Search box that shows a preset keyword on the first load and sends the entered keyword to
 * SearchResults.aspx.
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

namespace PelleTro.ERP.Web.Controls
{
    public partial class SearchResultControl : System.Web.UI.UserControl
    {
        private string _keyword;
        /// <summary>
        /// The host sets this before Load; it prefills the text box on the first request only.
        /// </summary>
        public string keyWord
       {
            get {return _keyword; }
            set { _keyword = value; }
       }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                TB_KeyWord.Text = _keyword;
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Quotes are removed before trimming, so "' ab'" becomes " ab" and then "ab".
            string keyWord = TB_KeyWord.Text.Replace("'", "").Trim();
            if (Website.IsURLRewriter())
            {
                // With URL rewriting on, the root-relative path resolves from the site root
                // whatever the current rewritten path is.
                Response.Redirect("/SearchResults.aspx?KeyWord=" + Server.UrlEncode(keyWord));
            }
            else
            {
                Response.Redirect("SearchResults.aspx?KeyWord=" + Server.UrlEncode(keyWord));
            }
        }
    }
}

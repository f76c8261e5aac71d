/*
 * Shows the signed-in member's orders for the current language in a paged grid. Culture and master
 * page are chosen the same way as on the other pages, here trying AssociatorOrder.master first.
 * Page_Load checks the two Validate calls. It then signs out and redirects anyone who fails
 * MemberLogin.Validate. On the first request it reads the currency symbol and calls Bind. Bind
 * writes the breadcrumb and loads the orderTable rows for the session's MemberId, with the newest
 * OrderId first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;
using System.Resources;

namespace PelleTro.ERP.Web
{
	public partial class AssociatorOrder : BasePage
	{
        /// <summary>
        /// This is an instance field that is set only on the first request, so on postbacks it
        /// holds this default again.
        /// </summary>
        protected string _moneyUnit = "￥";

        protected override void InitializeCulture()
        {
            //根据系统语言，设置UICulture
            this.UICulture = Website.GetUICulture();
        }

        /// <summary>
        /// Fallback order with culture folder C: ~/Master/C/AssociatorOrder.master, then
        /// ~/Master/C/Page.master, then ~/Master/Default/Page.master.
        /// </summary>
        private void Page_PreInit(object sender, EventArgs e)
        {
            string masterFolder = string.Format("~/Master/{0}", Website.GetUICulture());
            string MasterPageFilePath = string.Format("{0}/AssociatorOrder.master", masterFolder);
            if (FSO.FileValid(Server.MapPath(MasterPageFilePath)))
            {
                MasterPageFile = MasterPageFilePath;
            }
            else
            {
                MasterPageFilePath = string.Format("{0}/Page.master", masterFolder);
                if (FSO.FileValid(Server.MapPath(MasterPageFilePath)))
                {
                    MasterPageFile = MasterPageFilePath;
                }
                else
                {
                    MasterPageFile = "~/Master/Default/Page.master";
                }
            }
        }

		protected void Page_Load(object sender, EventArgs e)
		{
            Validate validate = new Validate();
            if (validate.validateC() && validate.validateD())
            {
                // A visitor who is not signed in is signed out and redirected.
                // Response.Redirect(string) ends the request, so nothing below runs for that
                // visitor.
                if (!MemberLogin.Validate())
                {
                    MemberLogin.Out();
                    string url;
                    if (Website.IsURLRewriter())
                    {
                        string applicationPath = System.Web.VirtualPathUtility.ToAbsolute("~/");
                        url = string.Format(applicationPath + "index{0}" + Function.GetPostfixName(), Website.GetLanguage());
                    }
                    else
                    {
                        // Response.Redirect resolves the "~/" prefix against the application root.
                        // This is unlike the relative link that Bind writes into the breadcrumb.
                        url = string.Format("~/Index.aspx?Language={0}", Website.GetLanguage());
                    }
                    HttpContext.Current.Response.Redirect(url);
                }
                if (!IsPostBack)
                {
                    // If the settings file cannot be read, the default symbol is kept; a missing setting
                    // leaves the symbol empty.
                    try
                    {
                        this._moneyUnit = Website.GetMenuConfigHtmlValue("MoneyUnit");
                    }
                    catch
                    {
                    }
                    Bind();
                }
                // Keeps the member's scroll position when a postback, such as a page change,
                // reloads the list.
                this.MaintainScrollPositionOnPostBack = true;
                // The title is the page's local resource title, followed by the site title from
                // Website.GetHtmlValue.
                this.Page.Title = string.Format("{0} - {1}", GetLocalResourceObject("MemberOrderPage.Title").ToString(), Website.GetHtmlValue("WebsiteTitle"));
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }
		#region Bind
		protected void Bind()
		{
            string url;
            if (Website.IsURLRewriter())
            {
                string applicationPath = System.Web.VirtualPathUtility.ToAbsolute("~/");
                url = string.Format(applicationPath + "index{0}" + Function.GetPostfixName(), Website.GetLanguage());
            }
            else
            {
                url = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
            }
            // The breadcrumb is the home link, then "&gt;" and the page title padded with a space
            // on each side.
            this.SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>&gt;{2}", url, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName").ToString(), " " + GetLocalResourceObject("MemberOrderPage.Title").ToString() + " ");

			DbFactory dBFactory=new DbFactory();
			IDb dB=dBFactory.DriverDb();
			dB.Open();
			// Only the columns the grid shows are read. Session["MemberId"] is formatted straight
			// into the filter, so the query is limited to that member and language, with the
			// highest OrderId listed first.
			DataTable dataTable=dB.DataTable("OrderNum,OrderId,TotalPrices,PurchaserState,BargainorState,AddTime","orderTable",string.Format("SiteLanguage={0} AND MemberId={1}",Website.GetLanguage(),Session["MemberId"]),"OrderId DESC");
			OrderList.DataSource=dataTable;
			OrderList.DataBind();
			// The connection is closed after DataBind. The grid reads from the DataTable, which is
			// already in memory.
			dB.Close();
		}
		#endregion

		protected void OrderList_PageIndexChanging(object sender, GridViewPageEventArgs e)
		{
			// The index is stored before Bind so that the rebinding shows the requested page.
			OrderList.PageIndex=e.NewPageIndex;
			Bind();
		}
    }
}

/*
 * Shows the friend links stored for the current site language in a paged grid. InitializeCulture
 * sets the UI culture, and Page_PreInit picks a master page from that culture's folder, falling
 * back to the folder's Page.master and then to the default one. Page_Load sends the visitor to
 * message.htm unless both Validate checks pass. On the first request BindData builds the
 * breadcrumb and binds the friendLink rows whose Auditing is nonzero. Each grid page change runs
 * the same query again.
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
	public partial class ALLFriendLink : BasePage
	{
        /// <summary>
        /// Width and Height read and write these static fields, so a value set through either
        /// property is shared by every instance of this page in the application domain, not only by
        /// the current request.
        /// </summary>
        protected static string _width = "88";
        protected static string _height = "31";

        public string Width
        {
            get { return _width; }
            set { _width = value; }
        }
        public string Height
        {
            get { return _height; }
            set { _height = value; }
        }

        protected override void InitializeCulture()
        {
            //根据系统语言，设置UICulture
            this.UICulture = Website.GetUICulture();
        }
        /// <summary>
        /// The master page has to be chosen in PreInit, because ASP.NET accepts MasterPageFile only
        /// up to that stage. With culture folder C and language L, the order tried is
        /// ~/Master/C/ApplatFriendLink_L.master, then ~/Master/C/Page.master, then
        /// ~/Master/Default/Page.master.
        /// </summary>
        private void Page_PreInit(object sender, EventArgs e)
        {
            string language = Website.GetLanguage();
            string masterFolder = string.Format("~/Master/{0}", Website.GetUICulture());
            string MasterPageFilePath = string.Format("{0}/ApplatFriendLink_{1}.master", masterFolder, language);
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
                // The grid is bound only on the first request, because on a postback it is rebuilt
                // from view state. The page-change handler rebinds it itself.
                if (!IsPostBack)
                {
                    BindData();
                }
                this.Page.Title = Website.GetHtmlValue("WebsiteTitle");
            }
            else
            {
                Response.Redirect("message.htm");
            }
		}

		protected void BindData()
		{
			DbFactory dBFactory=new DbFactory();
			IDb dB=dBFactory.DriverDb();
			dB.Open();
            string url;
            if (Website.IsURLRewriter())
            {
                string applicationPath = System.Web.VirtualPathUtility.ToAbsolute("~/");
                // With URL rewriting the home link is the application root, then "index", the
                // language and the suffix from Function.GetPostfixName. Without it, the link is
                // Index.aspx with the language in the query string.
                url = string.Format(applicationPath + "index{0}" + Function.GetPostfixName(), Website.GetLanguage());
            }
            else
            {
                url = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
            }
            this.SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>{2}", url, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), " > " + GetGlobalResourceObject("WebResourcesGlobal", "AllFriendLinkName"));
            this.PageMainContentTitle.Text = GetGlobalResourceObject("WebResourcesGlobal", "AllFriendLinkName").ToString();
			DataTable friendLinkTable;
			string lang=Website.GetLanguage();
			// The language is formatted straight into the filter text. Rows whose Auditing is 0
			// are left out, and the empty last argument leaves the order to the data layer.
			friendLinkTable =dB.DataTable("*","friendLink",string.Format(" SiteLanguage={0} AND Auditing<>0",Website.GetLanguage()),"");

			// The DataTable is already loaded into memory, so closing the connection before
			// binding does not affect the grid.
			dB.Close();
			gvfriendlink.DataSource=friendLinkTable;
			gvfriendlink.DataBind();
		}

		protected void gvfriendlink_PageIndexChanging(object sender, GridViewPageEventArgs e)
		{
			// The new index has to be set before BindData runs, because the data source is not
			// kept across postbacks and must be bound again for that page.
			gvfriendlink.PageIndex=e.NewPageIndex;
			BindData();
		}
	}
}

/*
 * A public page that lists notices for the current site language, one page at a time.
 * InitializeCulture sets the UI culture, and Page_PreInit picks a master page from that culture's
 * folder, falling back twice. Page_Load checks both Validate conditions, then sets up the pager's
 * URLs, messages and page size. On a postback it calls Bind, which loads one page of notices, sets
 * the real record count and builds the breadcrumb. PageChanging stores the new index before
 * PageChanged rebinds.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;
using Wuqi.Webdiyer;

namespace PelleTro.ERP.Web
{
    public class AllNotice : BasePage
    {

        #region 重写

        /// <summary>
        /// 修改web页面语言
        /// </summary>
   
        protected override void InitializeCulture()  
        {
            // Runs before the controls are created, so the global resources below are read in this
            // culture.
            UICulture = Website.GetUICulture();
        }

        /// <summary>
        /// 加载前执行母板
        /// </summary>
        private void Page_PreInit(Object sender, EventArgs e)
        {
            string language = Website.GetLanguage();
            // If the culture were "en-US", the page looks for "~/Master/en-US/AllNotice.master",
            // then for Page.master in the same folder, and finally uses the default folder's
            // Page.master.
            string masterFolder = string.Format("~/Master/{0}",Website.GetUICulture());
            string myPage = string.Format("{0}/AllNotice.master", masterFolder);
            if (FSO.FileValid(Server.MapPath(myPage)))
            {
                this.MasterPageFile = myPage;
            }
            else
            {
                myPage = string.Format("{0}/Page.master", masterFolder);
                if (FSO.FileValid(Server.MapPath(myPage)))
                {
                    this.MasterPageFile = myPage;
                }
                else
                {
                    this.MasterPageFile = "~/Master/Default/Page.master";
                }
            }
        }
        #endregion
        protected string NoticeTitle;
        protected Literal SiteMapPath;
        protected Panel NoLoginPanel;
        protected Label PlealseLogin;
        protected PelleTro.ERP.Web.Controls.MemberLogin MemberLogin1;
        protected HiddenField hidden;
        protected Panel LoginPanel;
        protected Repeater NoticeList;
        protected AspNetPager NoticeListPager;

        protected void Page_Load(object sender, EventArgs e)
        {
            Validate myValidate = new Validate();
            // Both checks must pass; otherwise the user is redirected to message.htm.
            if (myValidate.validateC() && myValidate.validateD())
            {
                MaintainScrollPositionOnPostBack = true;
                NoticeTitle = GetGlobalResourceObject("WebResourcesGlobal", "NoticeText").ToString();
                DbFactory myDbFactory = new DbFactory();
                IDb myIDb = myDbFactory.DriverDb();
                myIDb.Open();
                NoticeListPager.EnableUrlRewriting = Website.IsURLRewriter();
                // The pager puts the page index into {0}, so language 1, page 3 and a postfix of
                // ".aspx" would give "./A1/1-3.aspx".
                NoticeListPager.UrlRewritePattern = "./A1/" + Website.GetLanguage() + "-{0}" + Function.GetPostfixName();
                NoticeListPager.RecordCount = 583640;
                NoticeListPager.PageIndexOutOfRangeErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
                NoticeListPager.InvalidPageIndexErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
                NoticeListPager.SubmitButtonText = GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();

                try
                {
                    // A missing or non-numeric setting is swallowed, and the pager keeps its
                    // existing page size.
                    NoticeListPager.PageSize = System.Convert.ToInt32(Website.GetMenuConfigHtmlValue("ArticlePageSize"));
                }
                catch
                { }
                // Bind is called from here only on postbacks, not on the first request.
                if (IsPostBack)
                {
                    Bind();
                }
                myIDb.Close();
            }
            else
            {
                Response.Redirect("message.htm");
            }

        }

        protected void Bind()
        {
            // 设置网站抬头
            this.Page.Title = Website.GetHtmlValue("WebsiteTitle");
            DbFactory myDbFactory = new DbFactory();
            IDb myIDb = myDbFactory.DriverDb();
            myIDb.Open();
            // Fetches only the pager's current page, at its current size, of the current
            // language's notices, newest first, with NoticeId as the key.
            DataTable myNoticeList = myIDb.DataTablePageSplit("*", "Notice", "SiteLanguage=" + Website.GetLanguage(), "AddTime DESC", NoticeListPager.CurrentPageIndex.ToString(), NoticeListPager.PageSize.ToString(), "NoticeId");

            
            string jumppath;
            // With rewriting on, the home link is the app root plus "index", the language and the
            // postfix; otherwise it is, for example, "Index.aspx?Language=2".
            if (Website.IsURLRewriter())
            {
                string applicationPath = VirtualPathUtility.ToAbsolute("~/");
                jumppath = string.Format(applicationPath + "index{0}"+Function.GetPostfixName(), Website.GetLanguage());
            }
            else
            {
                jumppath = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
            }
           
            SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>&gt;{2}", jumppath, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), " " + GetGlobalResourceObject("WebResourcesGlobal", "NoticeText").ToString() + " ");
            // Overwrites the count set in Page_Load with the real number of notices for this
            // language.
            NoticeListPager.RecordCount = myIDb.Scalar("count(NoticeId)", "Notice", "SiteLanguage=" + Website.GetLanguage());

            // The pager is hidden when the current page has no rows.
            if (myNoticeList.Rows.Count == 0)
            {
                NoticeListPager.Visible = false;
            }

            NoticeList.DataSource = myNoticeList;
            NoticeList.DataBind();
            myIDb.Close();
        }
        /// <summary>
        /// Runs after PageChanging has stored the new index, so Bind fetches the requested page.
        /// </summary>
        protected void ArticleListPager_PageChanged(Object src, EventArgs e)
        {
            Bind();
        }

        protected void ArticleListPager_PageChanging(Object src, PageChangingEventArgs e)
        {
            // Bind reads CurrentPageIndex, so it must be updated here first.
            NoticeListPager.CurrentPageIndex = e.NewPageIndex;
        }
       
    }
}

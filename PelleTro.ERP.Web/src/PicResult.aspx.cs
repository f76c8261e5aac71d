/*
 * Shows a paged grid of pictures for the picture class named by FileName, filtered by the search
 * text in the Content query value. Page_PreInit chooses Picture.master or a fallback, Page_Load
 * stores the menu's limit group and sizes the grid from settings, and Bind counts and fetches the
 * matching page of pictures. Bind runs on postback or from PageChanged, after PageChanging has set
 * the page index.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web
{
    public partial class PicResult : BasePage
    {
        /// <summary>
        /// These defaults stay in effect for any settings that Page_Load cannot read.
        /// </summary>
        protected int _rowNum = 5;
        protected int _columnsNum = 3;
        protected int _width = 100;
        protected int _height = 100;
        protected int _titleLength = 10;
         protected int _shortContentLength = 30;
        protected string picListTitle;
       
        protected override void InitializeCulture()
        {
            this.UICulture = Website.GetUICulture();
        }
        private void Page_PreInit(object sender, EventArgs e)
        {
            // FileName must be present, or Trim throws on null before Page_Load runs.
            string fileName = Request.QueryString["FileName"].Trim();
            string language = Website.GetLanguage();
            string masterPath = string.Format("~/Master/{0}", Website.GetUICulture());

            // Same lookup order as the news page, except it tries Picture.master first.
            string pageMasterPath = string.Format("{0}/Picture.master", masterPath);
            if (FSO.FileValid(Server.MapPath(pageMasterPath)))
            {
                MasterPageFile = pageMasterPath;
            }
            else
            {
                pageMasterPath = string.Format("{0}/Page.master", masterPath);
                if (FSO.FileValid(Server.MapPath(pageMasterPath)))
                {
                    MasterPageFile = pageMasterPath;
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
                MaintainScrollPositionOnPostBack = true;
                DbFactory dbFactory = new DbFactory();
                IDb db =dbFactory.DriverDb();
                db.Open();
               // Quote doubling keeps the FileName value inside one SQL literal.
               DataRow drmenu= db.TopRow("LimitGruop", "menu", String.Format("FileName='{0}'",Request.QueryString["FileName"].Replace("'", "''")), "");
                db.Close();
                if (drmenu!=null)
                {
                    System.Web.HttpContext.Current.Session["LimitGroup"] = drmenu["LimitGruop"].ToString();
                }
                else
                {
                    System.Web.HttpContext.Current.Session["LimitGroup"] = "";
                }
                PicListPager.EnableUrlRewriting = Website.IsURLRewriter();
                // Carries the search text as the Content query value, so it survives paging
                // through rewritten URLs.
                PicListPager.UrlRewritePattern = "./3-%Language%-{0}/%FileName%" + Function.GetPostfixName() + "?Content=%Content%";
                PicListPager.RecordCount = 583640;
                PicListPager.PageIndexOutOfRangeErrorMessage = this.GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
                PicListPager.InvalidPageIndexErrorMessage = this.GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
                PicListPager.SubmitButtonText = this.GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();
                
                // The settings are read in order. If one fails to convert, the settings before it
                // keep their new values and the settings after it keep their defaults.
                try
                {
                    _rowNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicRowNum"));
                    _columnsNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicColumnsNum"));
                    _width = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListWidth"));
                    _height = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListHeight"));
                    _titleLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListTitleLength"));
                    _shortContentLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListShortContentLength"));
                }
                catch 
                {
                }
                // With the defaults this gives 5 × 3 = 15 pictures per page, laid out 3 per row.
                PicListPager.PageSize = _rowNum * _columnsNum;
                PicList.RepeatColumns = _columnsNum;
                if (IsPostBack)
                {
                    Bind();
                }
               
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }
        protected void Bind()
        {
            // HTML-decoded before the pattern check, so an encoded value is tested in decoded
            // form.
            string fileName = Server.HtmlDecode(Request.QueryString["FileName"].Trim());

            bool fileNameIsByteDigit = Strings.RegexValid(fileName, "^[a-z0-9_]{0,30}$");

            DbFactory dbFactory =new DbFactory();
            IDb db=dbFactory.DriverDb();
            db.Open();
            if (fileNameIsByteDigit)
            {
                // Only names that passed the pattern reach this unescaped literal.
                DataRow drPicClass = db.TopRow("MenuId,ClassName,PicClassId", "picClass", string.Format("FileName='{0}' AND SiteLanguage={1} ", fileName, Website.GetLanguage()), "");
                if (drPicClass!=null)
                {
                    //设置页标题
                    this.Page.Title = string.Format("{0} - {1}",(string)drPicClass["ClassName"],Website.GetHtmlValue("WebsiteTitle"));

                    picListTitle = (string)drPicClass["ClassName"];
                    PageMainContentTitle.Text = picListTitle;
                    DataTable dtPicClass = db.DataTable("ClassName,FileName,ParentId,PicClassId", "picClass", string.Format("MenuId={0}", (string)drPicClass["MenuId"]), "OrderId ASC");

                    string parentIdStr = (string)drPicClass["PicClassId"];
                    string idString = Function.ChildIdList(dtPicClass, "PicClassId", "ParentId", parentIdStr, true);
                    // Content must be present in the query string, or ToString throws on null. The
                    // decoded text has its quotes doubled and fills both LIKE clauses. An empty
                    // search becomes '%%', which matches any non-null title. A % or _ in the text
                    // acts as a LIKE wildcard.
                    string picListCondition = string.Format("MenuId={0} AND PicClassId IN({1}) AND (Title LIKE '%{2}%' OR PicContent LIKE '%{2}%')", (string)drPicClass["MenuId"],idString,Server.HtmlDecode(Request.QueryString["Content"].ToString()).Replace("'", "''") );
                    // Uses the same condition as the page query, so the page count matches what
                    // DataTablePageSplit can return.
                    PicListPager.RecordCount = db.Scalar("count(PicId)", "PicList", picListCondition);

                    DataTable dtPicList = db.DataTablePageSplit("ClassName,PicId,Title,PicPathSmall,PicShortContent,FileName", "PicList", picListCondition, "PicClassId ASC,OrderId ASC,AddTime DESC", PicListPager.CurrentPageIndex.ToString(), PicListPager.PageSize.ToString(), "PicId");
                    // Shows lbMessage when the current page has no results.
                    if (dtPicList.Rows.Count == 0)
                    {
                        PicListPager.Visible = false;
                        lbMessage.Visible = true;
                    }
                    //绑定该栏目下的记录
                    PicList.DataSource = dtPicList;
                    PicList.DataBind();

                }
                else
                {
                    // No matching class hides the pager and binds nothing.
                    PicListPager.Visible = false;
                }
            }
            db.Close();
        }

        protected void PicListPager_PageChanged(object src, EventArgs e)
        {
            Bind();
        }
        /// <summary>
        /// Stores the new index so that the Bind call from PageChanged fetches that page.
        /// </summary>
        protected void PicListPager_PageChanging(Object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            PicListPager.CurrentPageIndex = e.NewPageIndex;
        }
    }
}

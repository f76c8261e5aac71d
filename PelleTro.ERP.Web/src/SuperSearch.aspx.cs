/*
 * Searches articles, pictures and products using the keyword, search type, channel and date range
 * taken from the request. It merges the three result sets into one table and binds one page of it
 * to a DataList. The request properties strip single quotes before their values are placed into
 * the WHERE clauses that SuperSearchBind builds. Paging happens in memory: every matching row is
 * loaded, then the current page's slice is copied out. GetHref is called from the list markup to
 * turn each merged row's Category tag into a detail link.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PelleTro.ERP.WebsiteData;
using System.Text;
using System.Web.Configuration;
using Wuqi.Webdiyer;
using PelleTro.ERP.Data;

namespace PelleTro.ERP.Web
{
    /// <summary>
    /// 搜索
    /// </summary>
    public partial class SuperSearch : BasePage
    {
        public string KeyWord
        {
            get
            {
                // Request[...] looks in the query string, form, cookies and server variables. The
                // value is trimmed and single quotes are removed, e.g. "O'Neil " becomes "ONeil";
                // an absent value gives "".
                if (Request["KeyWord"] != null)
                    return Request["KeyWord"].Trim().Replace("'", "");
                else return "";
            }
        }
        /// <summary>
        /// 搜索类型,content(全文搜索) or title(按标题搜索) or other(按作者或产品编号搜索)
        /// </summary>
        string SearchType
        {
            get
            {
                // Only "content", "title" and "other" add a keyword condition in SuperSearchBind.
                if (Request["searchType"] != null)
                    return Request["searchType"].Trim().Replace("'", "");
                else return "";
            }
        }
        /// <summary>
        /// 搜索频道
        /// </summary>
        string Category
        {
            get
            {
                // When non-empty, this is matched against the FileName column of all three tables.
                if (Request["category"] == null)
                    return "";
                else return Request["category"].Trim().Replace("'", "");
            }
        }
        /// <summary>
        /// 开始时间
        /// </summary>
        string DateS
        {
            get
            {
                // The date filter applies only when both DateS and DateT are non-empty.
                if (Request["dates"] == null)
                    return "";
                else return Request["dates"].Trim().Replace("'", "");
            }
        }
        /// <summary>
        /// 结束时间
        /// </summary>
        string DateT
        {
            get
            {
                if (Request["datet"] == null)
                    return "";
                else return Request["datet"].Trim().Replace("'", "");
            }
        }
        #region using master page
        protected override void InitializeCulture()
        {
            this.UICulture = Website.GetUICulture();
        }

        private void Page_PreInit(object sender, System.EventArgs e)
        {
            string _sLanguage = Website.GetLanguage();

            string masterFileNameFolder = string.Format("~/Master/{0}", Website.GetUICulture());

            // Uses the same fallback chain as the other pages, but starts with the culture's
            // SinglePage.master.
            string masterFileName = string.Format("{0}/SinglePage.master", masterFileNameFolder);
            if (FSO.FileValid(Server.MapPath(masterFileName)))
            {
                this.MasterPageFile = masterFileName;
            }
            else
            {
                masterFileName = string.Format("{0}/Page.master", masterFileNameFolder);

                if (FSO.FileValid(Server.MapPath(masterFileName)))
                {
                    this.MasterPageFile = masterFileName;
                }
                else
                {
                    //如果不存在，则使用默认
                    this.MasterPageFile = "~/Master/Default/Page.master";
                }
            }

        }
        #endregion
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Later pages are bound through SearchListPager_PageChanged rather than here.
            if (!IsPostBack)
            {
                SuperSearchBind();
                this.Page.Title = "搜索结果 - " + Website.GetHtmlValue("WebsiteTitle");
            }
        }
        void SuperSearchBind()
        {
            // These are the merged columns. Category holds "articl", "pic" or "product", the
            // values GetHref switches on.
            DataTable dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("Title");
            dt.Columns.Add("AddTime");
            dt.Columns.Add("Content");
            dt.Columns.Add("ClassName");
            dt.Columns.Add("Author");
            dt.Columns.Add("FileName");
            dt.Columns.Add("Category");//新闻或者图片和产品
            DbFactory dbF = new DbFactory();
            IDb db = dbF.DriverDb();
            db.Open();
            StringBuilder sbnews = new StringBuilder();
            string picSel = "";
            string productSel = "";
            keyWord.Text = KeyWord;

            // The search type picks the columns for each table. "content" searches the article
            // body and picture/product short and full content, "title" searches titles and product
            // names, and "other" searches article author and product number.
            switch (SearchType)
            {
                case "content":
                    sbnews.Append("  ArticleContent like '%" + KeyWord + "%'");
                    picSel += string.Format("  (PicShortContent like '%{0}%' or PicContent like '%{1}%')", KeyWord, KeyWord);
                    productSel += string.Format("  (ProductShortContent like '%{0}%' or ProductContent like '%{1}%')", KeyWord, KeyWord);
                    break;
                case "title":
                    sbnews.Append("  Title like '%" + KeyWord + "%'");
                    picSel += string.Format("  Title like '%{0}%'", KeyWord);
                    productSel += string.Format("  ProductName like '%{0}%'", KeyWord);
                    break;
                case "other":
                    sbnews.Append("  Author like '%" + KeyWord + "%'");
                    // Pictures have no author or number column, so they are filtered by PicId<0
                    // instead of by the keyword.
                    picSel += " PicId<0";
                    productSel += string.Format(" ProductNumber like '%{0}%'", KeyWord);
                    break;
                default:
                    break;
            }
            //被搜索字符存在的日期
            string db_name = WebConfigurationManager.AppSettings["databaseName"].ToLower();
            if (DateS != "" && DateT != "")
            {
                if (db_name == "access")
                {
                    // datediff(d, AddTime, DateS) <= 0 keeps rows added on or after the start day,
                    // and datediff(d, DateT, AddTime) <= 0 keeps rows on or before the end day, so
                    // both ends are inclusive by day.
                    sbnews.Append(" and datediff('d',AddTime, '" + DateS + "')<=0  and datediff('d', '" + DateT + "',AddTime)<=0");
                    picSel += string.Format(" and datediff('d',AddTime, '" + DateS + "')<=0  and datediff('d', '" + DateT + "',AddTime)<=0");
                    productSel += string.Format(" and datediff('d',AddTime, '" + DateS + "')<=0  and datediff('d', '" + DateT + "',AddTime)<=0");
                }
                else  //SQL数据库
                {
                    sbnews.Append(" and datediff(d,AddTime, '" + DateS + "')<=0  and datediff(d, '" + DateT + "',AddTime)<=0");
                    picSel += string.Format(" and datediff(d,AddTime, '" + DateS + "')<=0  and datediff(d, '" + DateT + "',AddTime)<=0");
                    productSel += string.Format(" and datediff(d,AddTime, '" + DateS + "')<=0  and datediff(d, '" + DateT + "',AddTime)<=0");
                }

            }
            if (Category.Trim() != "")//搜索频道
            {
                sbnews.Append(" and FileName='" + Category + "'");
                picSel += string.Format(" and FileName='{0}'", Category);
                productSel += string.Format(" and FileName='{0}'", Category);
            }
            // Articles also need PreviousPage=0, and all three filters are limited to the current
            // site language.
            sbnews.Append(" and SiteLanguage=" + Website.GetLanguage() + " AND PreviousPage=0 ");
            picSel += string.Format(" and SiteLanguage={0} ", Website.GetLanguage());
            productSel += string.Format(" and SiteLanguage={0} ", Website.GetLanguage());
            DataTable dtNews = new DataTable();
            // Each table is sorted by OrderId then newest first, but the merged list puts all
            // articles before pictures before products.
            dtNews = db.SearchDataTable("[ArticleId],[Title],[AddTime],[FileName],[ClassName],[ArticleContent],[Author]", "ArticleList", sbnews.ToString(), "OrderId ASC,AddTime DESC");
            DataTable dtPic = new DataTable();
            dtPic = db.SearchDataTable("[PicId],[Title],[AddTime],[FileName],[ClassName],[PicShortContent]", "picList", picSel, "OrderId ASC,AddTime DESC");
            DataTable dtProduct = new DataTable();
            dtProduct = db.SearchDataTable("[ProductId],[ProductName],[AddTime],[FileName],[ClassName],[ProductShortContent]", "productList", productSel, "OrderId ASC,AddTime DESC");
            db.Close();
            for (int i = 0; i < dtNews.Rows.Count; i++)
            {
                DataRow dr = dt.NewRow();
                dr["ID"] = dtNews.Rows[i]["ArticleId"].ToString();
                dr["Title"] = dtNews.Rows[i]["Title"].ToString();
                dr["AddTime"] = dtNews.Rows[i]["AddTime"].ToString();
                dr["Content"] = dtNews.Rows[i]["ArticleContent"].ToString();
                dr["ClassName"] = dtNews.Rows[i]["ClassName"].ToString();
                dr["Author"] = dtNews.Rows[i]["Author"].ToString();
                dr["FileName"] = dtNews.Rows[i]["FileName"].ToString();
                dr["Category"] = "articl";
                dt.Rows.Add(dr);
            }
            for (int i = 0; i < dtPic.Rows.Count; i++)
            {
                DataRow dr = dt.NewRow();
                dr["ID"] = dtPic.Rows[i]["PicId"].ToString();
                dr["Title"] = dtPic.Rows[i]["Title"].ToString();
                dr["AddTime"] = dtPic.Rows[i]["AddTime"].ToString();
                dr["Content"] = dtPic.Rows[i]["PicShortContent"].ToString();
                dr["ClassName"] = dtPic.Rows[i]["ClassName"].ToString();
                dr["Author"] = "";
                dr["FileName"] = dtPic.Rows[i]["FileName"].ToString();
                dr["Category"] = "pic";
                dt.Rows.Add(dr);

            }
            for (int i = 0; i < dtProduct.Rows.Count; i++)
            {
                DataRow dr = dt.NewRow();
                dr["ID"] = dtProduct.Rows[i]["ProductId"].ToString();
                dr["Title"] = dtProduct.Rows[i]["ProductName"].ToString();
                dr["AddTime"] = dtProduct.Rows[i]["AddTime"].ToString();
                dr["Content"] = dtProduct.Rows[i]["ProductShortContent"].ToString();
                dr["ClassName"] = dtProduct.Rows[i]["ClassName"].ToString();
                dr["Author"] = "";
                dr["FileName"] = dtProduct.Rows[i]["FileName"].ToString();
                dr["Category"] = "product";
                dt.Rows.Add(dr);
            }
            DataTable dtsource = new DataTable();
            dtsource = dt.Clone();
            // CurrentPageIndex is 1-based. With PageSize 10 and 25 rows, page 2 gives 10 to 20 and
            // copies rows 10 to 19. Page 3 gives 20 to 30, which exceeds 25, so the first loop
            // copies rows 20 to 24.
            int firstrownum = (SearchListPager.CurrentPageIndex - 1) * SearchListPager.PageSize;
            int lastrownum = (SearchListPager.CurrentPageIndex - 1) * SearchListPager.PageSize + SearchListPager.PageSize;
            if (lastrownum > dt.Rows.Count)
            {
                for (int i = firstrownum; i < dt.Rows.Count; i++)
                {
                    dtsource.ImportRow(dt.Rows[i]);
                }
            }
            else
            {
                for (int i = firstrownum; i < lastrownum; i++)
                {
                    dtsource.ImportRow(dt.Rows[i]);
                }
            }
            // RecordCount is the full merged count, so the pager shows the total number of pages.
            SearchListPager.RecordCount = dt.Rows.Count;
            dlSearchList.DataSource = dtsource;
            dlSearchList.DataBind();
        }
        /// <summary>
        /// 返回链接
        /// </summary>
        /// <param name="id"></param>
        /// <param name="category"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        protected string GetHref(int id, string category, string fileName)
        {
            // href stays empty for an unknown category.
            string root = VirtualPathUtility.ToAbsolute("~/");
            string href = "";
            switch (category)
            {
                case "articl"://新闻
                    //文章详细
                    if (Website.IsURLRewriter())
                    {
                        // Rewritten article links are rooted at the application path, in the form
                        // fileName-D1-id-language plus the postfix.
                        href = string.Format(root + "{2}-D1-{0}-{1}" + Function.GetPostfixName(), id, Website.GetLanguage(), fileName);
                    }
                    else
                    {
                        href = string.Format(root + "NewsDetail.aspx?Id={0}&FileName={2}&Language={1}", id, Website.GetLanguage(), fileName);
                    }
                    break;
                case "pic":
                    //图片详细
                    if (Website.IsURLRewriter())
                    {
                        // Picture links, rewritten or not, are relative to the current page.
                        href = string.Format("{2}-D2-{0}-{1}" + Function.GetPostfixName(), id, Website.GetLanguage(), fileName);
                    }
                    else
                    {
                        href = string.Format("PicDetail.aspx?id={0}&fileName={1}&Language={2}", id, fileName, Website.GetLanguage());
                    }
                    break;
                case "product":
                    //产品详细
                    if (Website.IsURLRewriter())
                    {
                        // The rewritten product form is fileName-D3-id-language; the non-rewritten
                        // form starts with "/", the site root rather than the application root.
                        href = string.Format("{1}-D3-{0}-{2}" + Function.GetPostfixName(), id, fileName, Website.GetLanguage());
                    }
                    else
                    {
                        href = string.Format("/ProductDetail.aspx?id={0}&fileName={1}&Language={2}", id, fileName, Website.GetLanguage());
                    }
                    break;
                default:
                    break;
            }
            return href;
        }

        protected void SearchListPager_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // Stores the new index before PageChanged rebinds, since SuperSearchBind reads
            // CurrentPageIndex to slice the rows.
            SearchListPager.CurrentPageIndex = e.NewPageIndex;
        }

        protected void SearchListPager_PageChanged(object sender, EventArgs e)
        {
            SuperSearchBind();
        }

        #region 设计代码体
        /// <summary>
        /// The WebSiteSearch2 control.
        /// </summary>
        protected global::PelleTro.ERP.Web.Controls.WebSiteSearch WebSiteSearch2;

        /// <summary>
        /// The keyWord control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal keyWord;

        /// <summary>
        /// The dlSearchList control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DataList dlSearchList;

        /// <summary>
        /// The SearchListPager control.
        /// </summary>
        protected global::Wuqi.Webdiyer.AspNetPager SearchListPager;
        #endregion
    }
}

/*
 * Searches articles, pictures and products for the KeyWord request value and shows the matches in
 * one list. BindGrid merges the three result sets into a single string table and copies one page
 * of it for the DataList, using the AspNetPager's page index and size. GetHref builds each row's
 * link from its category tag. With no keyword, the page shows an advanced search form instead,
 * with a category list built by ClassBind. Its button redirects to SuperSearch.aspx with the form
 * values in the query string. A page change stores the new index before calling BindGrid again, so
 * the page is recomputed from a fresh search.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;
using Wuqi.Webdiyer;
using System.Web.Security;

namespace PelleTro.ERP.Web
{
    public partial class SearchResults : BasePage
    {
    	


        protected override void InitializeCulture()
        {
            this.UICulture = Website.GetUICulture();
        }

        /// <summary>
        /// 关健字
        /// </summary>
        public string KeyWord
        {
            // Reads the request value on each access; trims it and removes single quotes, and
            // returns "" when the value is absent.
            get
            {
                //判断关健字是否为空
                if (Request["KeyWord"] != null)
                    return Request["KeyWord"].Trim().Replace("'", "");
                else
                    return "";

            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //档数据列表
                BindGrid();
            }

        }

        #region 列表控制
        private void BindGrid()
        {
            //判断关健字是否为空
            if (KeyWord.Trim() != "")
            {
                //基础属性
                searchResult.Visible = true;
                superSearch.Visible = false;
                // The raw keyword goes to the result control, while the literal shown on the page
                // gets the HTML-encoded form.
                SearchResultControl1.keyWord = KeyWord;
                keyWord.Text = HttpUtility.HtmlEncode(KeyWord);

                //表构建
                DataTable dt = new DataTable();
                dt.Columns.Add("ID");
                dt.Columns.Add("Title");
                dt.Columns.Add("AddTime");
                dt.Columns.Add("Content");
                dt.Columns.Add("ClassName");
                dt.Columns.Add("Author");
                dt.Columns.Add("FileName");
                dt.Columns.Add("Category");

                //初始化数据库
                DbFactory d = new DbFactory();
                IDb db = d.DriverDb();
                db.Open();
                //数据源
                DataTable pagedDT = new DataTable();

                //列表赋值
                DataTable articleDT = new DataTable();
                // Articles also require PreviousPage=0; each source matches the keyword in three
                // of its text fields and is ordered by OrderId, then newest AddTime.
                articleDT = db.DataTable("[ArticleId],[Title],[AddTime],[FileName],[ClassName],[ArticleContent],[Author]", "ArticleList", string.Format("SiteLanguage={0} AND PreviousPage=0 and( Author like '%{1}%' or Title like '%{2}%' or ArticleContent like '%{3}%')", Website.GetLanguage(), KeyWord, KeyWord, KeyWord), "OrderId ASC,AddTime DESC");

                DataTable imageDT = new DataTable();
                imageDT = db.DataTable("[PicId],[Title],[AddTime],[FileName],[ClassName],[PicShortContent]", "picList", string.Format("SiteLanguage={0}  and( PicShortContent like '%{1}%' or Title like '%{2}%' or PicContent like '%{3}%')", Website.GetLanguage(), KeyWord, KeyWord, KeyWord), "OrderId ASC,AddTime DESC");

                DataTable productDT = new DataTable();
                productDT = db.DataTable("[ProductId],[ProductName],[AddTime],[FileName],[ClassName],[ProductShortContent]", "productList", string.Format("SiteLanguage={0}  and( ProductShortContent like '%{1}%' or ProductName like '%{2}%' or ProductContent like '%{3}%')", Website.GetLanguage(), KeyWord, KeyWord, KeyWord), "OrderId ASC,AddTime DESC");

                // The connection is closed before merging, since the rest of the work uses
                // in-memory tables only.
                db.Close();

                //赋值
                //文章
                for (int i = 0; i < articleDT.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["ID"] = articleDT.Rows[i]["ArticleId"].ToString();
                    dr["Title"] = articleDT.Rows[i]["Title"].ToString();
                    dr["AddTime"] = articleDT.Rows[i]["AddTime"].ToString();
                    dr["Content"] = articleDT.Rows[i]["ArticleContent"].ToString();
                    dr["ClassName"] = articleDT.Rows[i]["ClassName"].ToString();
                    dr["Author"] = articleDT.Rows[i]["Author"].ToString();
                    dr["FileName"] = articleDT.Rows[i]["FileName"].ToString();
                    // The tag "articl" must match the case label in GetHref exactly, or the row
                    // gets an empty link.
                    dr["Category"] = "articl";
                    dt.Rows.Add(dr);
                }
                //picList
                for (int i = 0; i < imageDT.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["ID"] = imageDT.Rows[i]["PicId"].ToString();
                    dr["Title"] = imageDT.Rows[i]["Title"].ToString();
                    dr["AddTime"] = imageDT.Rows[i]["AddTime"].ToString();
                    dr["Content"] = imageDT.Rows[i]["PicShortContent"].ToString();
                    dr["ClassName"] = imageDT.Rows[i]["ClassName"].ToString();
                    // Pictures and products have no author column, so Author is left empty.
                    dr["Author"] = "";
                    dr["FileName"] = imageDT.Rows[i]["FileName"].ToString();
                    dr["Category"] = "pic";
                    dt.Rows.Add(dr);
                }
                //产品
                for (int i = 0; i < productDT.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["ID"] = productDT.Rows[i]["ProductId"].ToString();
                    dr["Title"] = productDT.Rows[i]["ProductName"].ToString();
                    dr["AddTime"] = productDT.Rows[i]["AddTime"].ToString();
                    dr["Content"] = productDT.Rows[i]["ProductShortContent"].ToString();
                    dr["ClassName"] = productDT.Rows[i]["ClassName"].ToString();
                    dr["Author"] = "";
                    dr["FileName"] = productDT.Rows[i]["FileName"].ToString();
                    dr["Category"] = "product";
                    dt.Rows.Add(dr);
                }

                //分页
                pagedDT = dt.Clone();

                //分页开始条数
                int beginPost = (SearchListPager.CurrentPageIndex - 1) * SearchListPager.PageSize;
                //分页结束条数
                int endPost = (SearchListPager.CurrentPageIndex - 1) * SearchListPager.PageSize + SearchListPager.PageSize;

                // When the last page is short, for example 25 rows with end 30, the copy stops at
                // row 24; a begin past the row count copies nothing.
                if (endPost > dt.Rows.Count)
                {
                    for (int i = beginPost; i < dt.Rows.Count; i++)
                    {
                        pagedDT.ImportRow(dt.Rows[i]);
                    }
                }
                else
                {
                    for (int i = beginPost; i < endPost; i++)
                    {
                        pagedDT.ImportRow(dt.Rows[i]);
                    }
                }

                //总记录数
                SearchListPager.RecordCount = dt.Rows.Count;

                //绑定数据源
                dlSearchList.DataSource = pagedDT;
                dlSearchList.DataBind();
            }
            else
            {
                //基础属性
                searchResult.Visible = false;
                superSearch.Visible = true;
                //绑定下拉列表
                ClassBind();
            }
        }

        //超链接
        protected string GetHref(int id, string category, string fileName)
        {
            string href = "";
            string root = VirtualPathUtility.ToAbsolute("~/");
            switch (category)
            {
                case "articl":
                    if (Website.IsURLRewriter())
                    {
                        // Article links are prefixed with the application root; id 5, language 2
                        // and file "a" give root + "D1-5-2/a" + postfix.
                        href = string.Format(root + "D1-{0}-{1}/{2}" + Function.GetPostfixName(), id, Website.GetLanguage(), fileName);
                    }
                    else
                    {
                        href = string.Format(root + "NewsDetail.aspx?Id={0}&FileName={2}&Language={1}", id, Website.GetLanguage(), fileName);
                    }
                    break;
                case "pic":
                    if (Website.IsURLRewriter())
                    {
                        // Picture links have no leading slash, so they resolve relative to the
                        // current page's path.
                        href = string.Format("D2-{0}-{1}/{2}" + Function.GetPostfixName(), id, Website.GetLanguage(), fileName);
                    }
                    else
                    {
                        href = string.Format("PicDetail.aspx?id={0}&fileName={1}&Language={2}", id, fileName, Website.GetLanguage());
                    }
                    break;
                case "product":
                    if (Website.IsURLRewriter())
                    {
                        // Format slot 1 holds fileName and slot 2 holds language, so the language
                        // still lands after the id, for example "/D3-5-2/a" plus the postfix.
                        href = string.Format("/D3-{0}-{2}/{1}" + Function.GetPostfixName(), id, fileName, Website.GetLanguage());
                    }
                    else
                    {
                        href = string.Format("/ProductDetail.aspx?id={0}&fileName={1}&Language={2}", id, fileName, Website.GetLanguage());
                    }
                    break;
            }
            return href;
        }

        #endregion 列表控制

        #region 分页控制
        /// <summary>
        /// Stores the requested page before PageChanged fires, because BindGrid reads
        /// CurrentPageIndex to choose its rows.
        /// </summary>
        protected void SearchListPager_PageChanging(object src, PageChangingEventArgs e)
        {
            this.SearchListPager.CurrentPageIndex = e.NewPageIndex;
        }
        protected void SearchListPager_PageChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion



        #region 分类绑定
        /// <summary>
        /// Builds one dropdown list from the product, article and picture category tables, showing
        /// ClassNameText and using FileName as the value.
        /// </summary>
        private void ClassBind()
        {
            //数据初始化
            DbFactory d = new DbFactory();
            IDb db = d.DriverDb();
            db.Open();

            DataTable ClassNameTable = new DataTable();
            ClassNameTable.Columns.Add("ClassNameText");
            ClassNameTable.Columns.Add("FileName");
            //产品
            string sql = "DeleteClass=0";
            DataTable dtProductClass = db.DataTable("OrderId,ClassName,FileName,ParentId,ProductClassId", "ProductClass", sql, "OrderId ASC");
            // Function.PopulateTable is given the name, id and parent-id columns and the arguments
            // 0, 0, and writes into a clone that includes ClassNameText, which is the column read
            // back below.
            dtProductClass.Columns.Add("ClassNameText");
            DataTable dtProductClassList = dtProductClass.Clone();
            Function.PopulateTable(dtProductClass, dtProductClassList, "ClassName", "ProductClassId", "ParentId", 0, 0);
            for (int i = 0; i < dtProductClassList.Rows.Count; i++)
            {
                DataRow dr = ClassNameTable.NewRow();
                dr["ClassNameText"] = dtProductClassList.Rows[i]["ClassNameText"].ToString();
                dr["FileName"] = dtProductClassList.Rows[i]["FileName"].ToString();
                ClassNameTable.Rows.Add(dr);
            }
            //文章
            DataTable dtArticleClass = db.DataTable("OrderId,ClassName,FileName,ParentId,ArticleClassId", "ArticleClass", "", "OrderId ASC");
            dtArticleClass.Columns.Add("ClassNameText");
            DataTable dtArticleClassList = dtArticleClass.Clone();
            Function.PopulateTable(dtArticleClass, dtArticleClassList, "ClassName", "ArticleClassId", "ParentId", 0, 0);
            for (int i = 0; i < dtArticleClassList.Rows.Count; i++)
            {
                DataRow dr = ClassNameTable.NewRow();
                dr["ClassNameText"] = dtArticleClassList.Rows[i]["ClassNameText"].ToString();
                dr["FileName"] = dtArticleClassList.Rows[i]["FileName"].ToString();
                ClassNameTable.Rows.Add(dr);
            }
            //图片
            DataTable dtPicClass = db.DataTable("OrderId,ClassName,FileName,ParentId,PicClassId", "PicClass", "", "OrderId ASC");
            // The last query has run, so the connection can close; the picture categories are
            // processed in memory after this.
            db.Close();
            dtPicClass.Columns.Add("ClassNameText");
            DataTable dtPicClassList = dtPicClass.Clone();
            Function.PopulateTable(dtPicClass, dtPicClassList, "ClassName", "PicClassId", "ParentId", 0, 0);
            for (int i = 0; i < dtPicClassList.Rows.Count; i++)
            {
                DataRow dr = ClassNameTable.NewRow();
                dr["ClassNameText"] = dtPicClassList.Rows[i]["ClassNameText"].ToString();
                dr["FileName"] = dtPicClassList.Rows[i]["FileName"].ToString();
                ClassNameTable.Rows.Add(dr);
            }

            //数据绑定
            ddlCategory.DataSource = ClassNameTable;
            ddlCategory.DataTextField = "ClassNameText";
            ddlCategory.DataValueField = "FileName";
            ddlCategory.DataBind();
            // An empty entry is appended after all categories; its "" value is what is sent when
            // no category is chosen.
            ListItem emptyItem = new ListItem();
            emptyItem.Value = "";
            emptyItem.Text = "";
            ddlCategory.Items.Add(emptyItem);
        }
        #endregion 分类绑定

        #region 搜索
        protected void Button1_Click(object sender, EventArgs e)
        {
            string searchType = rbtnSearchType.SelectedValue;

            // Quotes are stripped from the keyword and both dates but not from the category, and
            // every value is URL-encoded into the query string.
            string searchKey = txtKeyWord.Text.Trim().Replace("'", "");
            string category = ddlCategory.SelectedValue;
            string dates = dateFrom.Value.Trim().Replace("'", "");
            string datet = dateTo.Value.Trim().Replace("'", "");

            // In rewriter mode the target starts at the site root; otherwise it is relative to the
            // current page.
            if (Website.IsURLRewriter())
            {
                Response.Redirect("/SuperSearch.aspx?keyWord=" + Server.UrlEncode(searchKey) + "&searchType=" + Server.UrlEncode(searchType) + "&category=" + Server.UrlEncode(category) + "&dates=" + Server.UrlEncode(dates) + "&datet=" + Server.UrlEncode(datet));
            }
            else
            {
                Response.Redirect("SuperSearch.aspx?keyWord=" + Server.UrlEncode(searchKey) + "&searchType=" + Server.UrlEncode(searchType) + "&category=" + Server.UrlEncode(category) + "&dates=" + Server.UrlEncode(dates) + "&datet=" + Server.UrlEncode(datet));
            }
        }
        #endregion
    }
}

/*
 * Renders a site search form and forwards the entered search to SuperSearch.aspx as query-string
 * parameters. Before the page is built, the master page is chosen from the current UI culture's
 * folder. SinglePage.master is preferred, then that folder's Page.master, then the Default
 * folder's Page.master. On first load, ClassBind fills the category list from the product, article
 * and picture class tables, and the labels and search-type options are set. On click, the keyword,
 * type, category and the posted dateFrom/dateTo values are URL-encoded into the redirect.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PelleTro.ERP.Web
{
    public partial class WebSearch : System.Web.UI.Page
    {
        /// <summary>
        /// ASP.NET calls InitializeCulture early in the page lifecycle, so the UI culture is set
        /// before resources are resolved.
        /// </summary>
        protected override void InitializeCulture()
        {
            UICulture = PelleTro.ERP.WebsiteData.Website.GetUICulture();
        }

        /// <summary>
        /// MasterPageFile can only be assigned during PreInit; ASP.NET rejects a later assignment.
        /// </summary>
        private void Page_PreInit(object sender, EventArgs e)
        {
            string language = PelleTro.ERP.WebsiteData.Website.GetLanguage();
            // For a culture such as "zh-CN", the first candidate is
            // "~/Master/zh-CN/SinglePage.master".
            string dir = string.Format("~/Master/{0}", PelleTro.ERP.WebsiteData.Website.GetUICulture());
            string masterpath = string.Format("{0}/SinglePage.master", dir);

            if (PelleTro.ERP.WebsiteData.FSO.FileValid(Server.MapPath(masterpath)))
            {
                MasterPageFile = masterpath;
            }
            else
            {
                masterpath = string.Format("{0}/Page.master", dir);
                if (PelleTro.ERP.WebsiteData.FSO.FileValid(Server.MapPath(masterpath)))
                {
                    MasterPageFile = masterpath;
                }
                else
                {
                    // This fallback is assigned without a file check.
                    MasterPageFile = "~/Master/Default/Page.master";
                }
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The category dropdown is bound only on first load. On postbacks its items come
                // back from view state.
                ClassBind();
                Literal1.Text = "关键字：";
                Literal2.Text = "网站搜索";
                Literal3.Text = "类别：";
                // Clearing first removes any items declared in markup, so the list holds exactly
                // these three options.
                rbtnSearchType.Items.Clear();
                rbtnSearchType.Items.Add(new ListItem("标题", "title"));
                rbtnSearchType.Items.Add(new ListItem("内容", "content"));
                rbtnSearchType.Items.Add(new ListItem("其它", "other"));
                // Index 0 makes "title" the default search type.
                rbtnSearchType.SelectedIndex = 0;
                Button1.Text = "搜索";
                this.Page.Title = "网站搜索 - " + PelleTro.ERP.WebsiteData.Website.GetHtmlValue("WebsiteTitle");

            }
        }
        private void ClassBind()
        {
            PelleTro.ERP.Data.DbFactory dBFactory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb iDb = dBFactory.DriverDb();

            iDb.Open();
            // Only these two columns are bound to the dropdown, so rows from all three class
            // tables are copied into this shared shape.
            DataTable dtMainTable = new DataTable();
            dtMainTable.Columns.Add("ClassNameText");
            dtMainTable.Columns.Add("FileName");

            //所有产品类别
            string condition = "DeleteClass=0";
            DataTable dtProductClass = iDb.DataTable("OrderId,ClassName,FileName,ParentId,ProductClassId", "ProductClass", condition, "OrderId ASC");
            // This column is added before Clone, so dtProductClassList gets the ClassNameText
            // column too. Clone copies the schema only, not the rows, and PopulateTable fills
            // dtProductClassList from dtProductClass.
            dtProductClass.Columns.Add("ClassNameText");
            DataTable dtProductClassList = dtProductClass.Clone();

            // The source table, the target table and the name, id and parent column names are
            // passed in. The target rows are copied below in the order they come out.
            PelleTro.ERP.WebsiteData.Function.PopulateTable(dtProductClass, dtProductClassList, "ClassName", "ProductClassId", "ParentId", 0, 0);

            DataRow dr;

            // Product categories come first in the dropdown, followed by articles and then
            // pictures, because the rows are appended in that order.
            for (int i = 0; i < dtProductClassList.Rows.Count; i++)
            {
                dr = dtMainTable.NewRow();
                dr["ClassNameText"] = dtProductClassList.Rows[i]["ClassNameText"].ToString();
                dr["FileName"] = dtProductClassList.Rows[i]["FileName"].ToString();
                dtMainTable.Rows.Add(dr);
            }

            //所有新闻类别
            DataTable dtArticleClass = iDb.DataTable("OrderId,ClassName,FileName,ParentId,ArticleClassId", "ArticleClass", "", "OrderId ASC");
            dtArticleClass.Columns.Add("ClassNameText");
            // The ClassNameText column is added before the Clone call, as for products, so the
            // cloned list has it too.
            DataTable dtArticleClassList = dtArticleClass.Clone();
            PelleTro.ERP.WebsiteData.Function.PopulateTable(dtArticleClass, dtArticleClassList, "ClassName", "ArticleClassId", "ParentId", 0, 0);

            for (int i = 0; i < dtArticleClassList.Rows.Count; i++)
            {
                dr = dtMainTable.NewRow();
                dr["ClassNameText"] = dtArticleClassList.Rows[i]["ClassNameText"].ToString();
                dr["FileName"] = dtArticleClassList.Rows[i]["FileName"].ToString();
                dtMainTable.Rows.Add(dr);
            }

            //所有图片类别
            DataTable dtPicClass = iDb.DataTable("OrderId,ClassName,FileName,ParentId,PicClassId", "PicClass", "", "OrderId ASC");
            dtPicClass.Columns.Add("ClassNameText");
            DataTable dtPicClassList = dtPicClass.Clone();
            PelleTro.ERP.WebsiteData.Function.PopulateTable(dtPicClass, dtPicClassList, "ClassName", "PicClassId", "ParentId", 0, 0);

            for (int i = 0; i < dtPicClassList.Rows.Count; i++)
            {
                dr = dtMainTable.NewRow();
                dr["ClassNameText"] = dtPicClassList.Rows[i]["ClassNameText"].ToString();
                dr["FileName"] = dtPicClassList.Rows[i]["FileName"].ToString();
                dtMainTable.Rows.Add(dr);
            }


            // The visible text is the ClassNameText value, and the posted value is the FileName.
            ddlCategory.DataSource = dtMainTable;
            ddlCategory.DataTextField = "ClassNameText";
            ddlCategory.DataValueField = "FileName";
            ddlCategory.DataBind();

            // This blank item is added after DataBind, so it sits at the end of the list and the
            // binding does not replace it.
            ListItem li = new ListItem();
            li.Value = "";
            li.Text = "";
            ddlCategory.Items.Add(li);
            // One connection serves all three class queries and is closed only after binding.
            iDb.Close();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            //搜索
            string searchType = rbtnSearchType.SelectedValue;
            // Apostrophes are removed from the keyword before it is passed on.
            string keyWord = txtKeyWord.Text.Trim().Replace("'", "");
            string category = ddlCategory.SelectedValue;
            // These dates are read from the raw request rather than from a server control. If a
            // date is absent, Params returns null and Replace throws.
            string dateFrom = Request.Params["dateFrom"].Replace("'", "");
            string dateTo = Request.Params["dateTo"].Replace("'", "");

            // With URL rewriting on, the path is root-relative. Otherwise it resolves against the
            // current page's folder.
            if (PelleTro.ERP.WebsiteData.Website.IsURLRewriter())
            {
                Response.Redirect("/SuperSearch.aspx?keyWord=" + Server.UrlEncode(keyWord) + "&searchType=" + Server.UrlEncode(searchType) + "&category=" + Server.UrlEncode(category) + "&dates=" + Server.UrlEncode(dateFrom) + "&datet=" + Server.UrlEncode(dateTo));
            }
            else
            {
                Response.Redirect("SuperSearch.aspx?keyWord=" + Server.UrlEncode(keyWord) + "&searchType=" + Server.UrlEncode(searchType) + "&category=" + Server.UrlEncode(category) + "&dates=" + Server.UrlEncode(dateFrom) + "&datet=" + Server.UrlEncode(dateTo));
            }
        }
    }
}

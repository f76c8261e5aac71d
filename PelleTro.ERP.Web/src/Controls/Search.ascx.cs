/*
 * A search box control offering product, news and picture searches, each with a class dropdown, a
 * text box and a button. Page_Load opens one connection, passes it to the four binders in turn and
 * closes it. It then makes the category dropdown call the client-side load function with the
 * selected value. Each search button writes a script that opens the matching result page in a new
 * window. The URL-encoded class FileName and search text travel in the query string.
 */
namespace PelleTro.ERP.Web.Controls
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using PelleTro.ERP.WebsiteData;
    using PelleTro.ERP.Data;

    public class Search : System.Web.UI.UserControl
    {
        /// <summary>
        /// These protected fields are filled by ASP.NET from the markup controls with the same IDs.
        /// </summary>
        protected Label message;
        protected Label lbpagemessage;
        protected DropDownList ddlCategory;
        protected Panel Product;
        protected Label lbPClass;
        protected DropDownList ProductClass;
        protected HiddenField PSearch;
        protected Label lbPContent;
        protected TextBox ProductContent;
        protected RequiredFieldValidator rf1;
        protected Button btnPsearch;
        protected Panel News;
        protected Label lbNClass;
        protected DropDownList NewsClass;
        protected HiddenField NSearch;
        protected Label lbNContent;
        protected TextBox NewsContent;
        protected RequiredFieldValidator rf2;
        protected Button btnNSearch;
        protected Panel Pic;
        protected Label lbPicClass;
        protected DropDownList PicClass;
        protected HiddenField PicSearch;
        protected Label lbPicContent;
        protected TextBox PicContent;
        protected RequiredFieldValidator rf3;
        protected Button btnPicSearch;

        protected void Page_Load(object sender, EventArgs e)
        {
            DbFactory myDbFactory = new DbFactory();
            IDb myIDb = myDbFactory.DriverDb();
            myIDb.Open();
            // The same open connection is shared by all four binders, so they must run before
            // Close below.
            ddlBind(myIDb);
            ProductBind(myIDb);
            NewsBind(myIDb);
            PicBind(myIDb);
            myIDb.Close();

            ddlCategory.Attributes.Add("onchange", "load(this.options[this.selectedIndex].value)");
        }


        protected void ddlBind(IDb myIDb)
        {
            // Only categories with a nonzero IsShow and the current site language are listed, in
            // whatever order the database returns.
            DataTable categoryList = myIDb.DataTable("*", "searchcategory", "IsShow<>0 AND SiteLanguage=" + Website.GetLanguage(), "");
            for (int i = 0; i < categoryList.Rows.Count; i++)
            {
                ListItem NewItem = new ListItem();
                // The text is CategoryName up to its first "(", so "Products(12)" becomes
                // "Products"; every name must contain "(", because IndexOf returns -1 otherwise
                // and Substring then throws.
                NewItem.Text = ( categoryList.Rows[i]["CategoryName"].ToString() ).Substring(0 , (categoryList.Rows[i]["CategoryName"].ToString()).IndexOf("(") );
                // CategoryValue is the value that the onchange handler passes to load.
                NewItem.Value = categoryList.Rows[i]["CategoryValue"].ToString();
                ddlCategory.Items.Add(NewItem);
            }
        }


        protected void ProductBind(IDb myIDb)
        {
            // Product classes are limited to rows with DeleteClass=0, unlike the news and picture
            // class queries.
            string whereStr = "DeleteClass=0";
            DataTable myProductClassList = myIDb.DataTable("OrderId,ClassName,FileName,ParentId,ProductClassId", "ProductClass", whereStr, "OrderId ASC");

            // The column is added before Clone so the copy gets it as well; PopulateTable fills it
            // from ClassName.
            myProductClassList.Columns.Add("ClassNameText");
            // Clone copies only the schema, so the new table starts without rows.
            DataTable myNewProductClassList = myProductClassList.Clone();
            Function.PopulateTable(myProductClassList, myNewProductClassList, "ClassName", "ProductClassId", "ParentId", 0, 0);
            // The query runs on every load, but the dropdown is bound only on the first, so the
            // items and selection from view state survive a postback.
            if (!IsPostBack)
            {
                ProductClass.DataSource = myNewProductClassList;
                ProductClass.DataTextField = "ClassNameText";
                // The value is the class FileName rather than its id, and that is what the result
                // page receives.
                ProductClass.DataValueField = "FileName";
                ProductClass.DataBind();
            }
          
        }



        /// <summary>
        /// The script string is written straight into the response, and the browser runs it to open
        /// ProductResult.aspx.
        /// </summary>
        protected void btnPsearch_Click(object sender, EventArgs e)
        {
            string classFileName = ProductClass.SelectedValue;
            string searchText = ProductContent.Text;
            // The values are URL-encoded before they go into the query string.
            Response.Write("<script>window.open('ProductResult.aspx?FileName=" + HttpUtility.UrlEncode(classFileName) + "&Content=" + HttpUtility.UrlEncode(searchText) + "')</script>");
            
        }

        //===================================新闻搜索============================================

        protected void NewsBind(IDb myIDb)
        {
            // No filter is applied, so every article class is listed.
            DataTable myNewsList = myIDb.DataTable("OrderId,ClassName,FileName,ParentId,ArticleClassId", "ArticleClass", "", "OrderId ASC");

            // 产生类别名称的缩进效果
            myNewsList.Columns.Add("ClassNameText");
            DataTable myNewNewsList = myNewsList.Clone();
            Function.PopulateTable(myNewsList, myNewNewsList, "ClassName", "ArticleClassId", "ParentId", 0, 0);
            if (!IsPostBack)
            {
                NewsClass.DataSource = myNewNewsList;
                NewsClass.DataTextField = "ClassNameText";
                NewsClass.DataValueField = "FileName";
                NewsClass.DataBind();
            }
        }

        /// <summary>
        /// Works like the product search but targets NewsResult.aspx.
        /// </summary>
        protected void btnNSearch_Click(object sender, EventArgs e)
        {
            string classFileName = NewsClass.SelectedValue;
            string searchText = NewsContent.Text;
            Response.Write("<script>window.open('NewsResult.aspx?FileName=" + HttpUtility.UrlEncode(classFileName) + "&Content=" + HttpUtility.UrlEncode(searchText) + "')</script>");
        }
//==================================图文搜索==============================================================
        protected void PicBind(IDb myIDb)
        {
            // No filter is applied, so every picture class is listed.
            DataTable myPicList = myIDb.DataTable("OrderId,ClassName,FileName,ParentId,PicClassId", "PicClass", "", "OrderId ASC");

            // 产生类别名称的缩进效果
            myPicList.Columns.Add("ClassNameText");
            DataTable myNewPicList = myPicList.Clone();
            Function.PopulateTable(myPicList, myNewPicList, "ClassName", "PicClassId", "ParentId", 0, 0);
            if (!IsPostBack)
            {
                PicClass.DataSource = myNewPicList;
                PicClass.DataTextField = "ClassNameText";
                PicClass.DataValueField = "FileName";
                PicClass.DataBind();
            }
        }

        /// <summary>
        /// Works like the product search but targets PicResult.aspx.
        /// </summary>
        protected void btnPicSearch_Click(object sender, EventArgs e)
        {
            string classFileName = PicClass.SelectedValue;
            string searchText = PicContent.Text;
            Response.Write("<script>window.open('PicResult.aspx?FileName=" + HttpUtility.UrlEncode(classFileName) + "&Content=" + HttpUtility.UrlEncode(searchText) + "')</script>");
        }
    }
}

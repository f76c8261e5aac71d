/*
 * Builds the admin grid listing the current language's site menus with their class trees.
 * Page_Load calls Bind on the first request only. Bind reads the menu rows and, for each menu
 * type, finds the linked top-level class or page, then calls one of four recursive helpers that
 * append every descendant to the same shared DataTable with an indented name. Row order in that
 * table is the order shown in the grid. Each helper call opens its own connection, so nested
 * connections stay open while Bind's own connection is still open.
 */
using System;
using System.Data;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;
using System.Text;

namespace PelleTro.ERP.Web.admin
{
    public partial class SiteMenuList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The title is set on every load, postbacks included, because it sits outside the
            // IsPostBack check.
            this.Page.Title = "星河CWMS后台管理";
            if (!IsPostBack)
            {
                // The grid is filled only on the first load, so after a postback it shows whatever
                // it kept from its own state.
                Bind();
            }
        }
        /// <summary>
        /// Builds one flat grid list grouped by type: news (Attributer 2), then pictures (3), then
        /// products (4), then single pages (1). Within each group the menu order is OrderId, then
        /// MenuId.
        /// </summary>
        private void Bind()
        {

            // All four columns are strings, so ID holds the text of whichever key its row came
            // from, and FileType tells which table that key belongs to.
            DataTable dtMenu = new DataTable();
            dtMenu.Columns.Add(new DataColumn("ID", typeof(string)));
            dtMenu.Columns.Add(new DataColumn("MenuName", typeof(string)));
            dtMenu.Columns.Add(new DataColumn("FileName", typeof(string)));
            dtMenu.Columns.Add(new DataColumn("FileType", typeof(string)));


            DbFactory dBFactory = new DbFactory();
            IDb iDb = dBFactory.DriverDb();

            // This connection stays open for all of Bind, while every helper call below opens and
            // closes its own.
            iDb.Open();

            //菜单模块
            DataTable dtMainMenu = iDb.DataTable("MenuName,FileName,Attributer,Href,Target,MenuId", "menu", string.Format("SiteLanguage={0} AND Attributer in (1,2,3,4) ", Website.GetLanguage()), "OrderId ASC,MenuId ASC");

            // Select filters the in-memory menu table, so no extra query runs here.
            DataRow[] menuRows = dtMainMenu.Select("Attributer=2");
            if (menuRows.Length > 0)
            {
                foreach (DataRow row in menuRows)
                {
                    // Only the top-level class (ParentId=0) linked to this menu is listed. Its
                    // children start at depth 2.
                    DataRow dr = iDb.TopRow("ArticleClassId,ClassName,FileName ", "articleClass", string.Format("MenuId={0} and SiteLanguage={1} and ParentId=0", row["MenuId"].ToString(), Website.GetLanguage()), "");
                    // When the lookup returns null, no top-level class is linked to this menu, and
                    // the menu adds no rows at all.
                    if (dr != null)
                    {
                        DataRow newRow = dtMenu.NewRow();
                        newRow["ID"] = dr["ArticleClassId"].ToString();
                        newRow["MenuName"] = dr["ClassName"].ToString();
                        newRow["FileName"] = dr["FileName"].ToString();
                        // Child rows written by NewsDataTable carry the same FileType text, so a
                        // whole subtree shares its parent's label.
                        newRow["FileType"] = "新闻信息";
                        dtMenu.Rows.Add(newRow);

                        NewsDataTable(dtMenu, dr["ArticleClassId"].ToString(), 2);

                    }
                }
            }


            // The order of these Select blocks fixes the group order in the grid, so moving a
            // block moves its whole group.
            menuRows = dtMainMenu.Select("Attributer=3");
            if (menuRows.Length > 0)
            {
                foreach (DataRow row in menuRows)
                {
                    DataRow dr = iDb.TopRow("PicClassId,ClassName,FileName ", "picClass", string.Format("MenuId={0} and SiteLanguage={1} and ParentId=0", row["MenuId"].ToString(), Website.GetLanguage()), "");
                    if (dr != null)
                    {
                        DataRow newRow = dtMenu.NewRow();
                        newRow["ID"] = dr["PicClassId"].ToString();
                        newRow["MenuName"] = dr["ClassName"].ToString();
                        newRow["FileName"] = dr["FileName"].ToString();
                        newRow["FileType"] = "图文展示";
                        dtMenu.Rows.Add(newRow);
                        // Same depth-2 start as the news group, so picture children indent the
                        // same way.
                        PictureDataTable(dtMenu, dr["PicClassId"].ToString(), 2);

                    }

                }
            }


            menuRows = dtMainMenu.Select("Attributer=4");
            if (menuRows.Length > 0)
            {
                foreach (DataRow row in menuRows)
                {
                    DataRow dr = iDb.TopRow("ProductClassId,ClassName,FileName ", "productClass", string.Format("MenuId={0} and SiteLanguage={1} and ParentId=0", row["MenuId"].ToString(), Website.GetLanguage()), "");
                    if (dr != null)
                    {

                        DataRow newRow = dtMenu.NewRow();
                        newRow["ID"] = dr["ProductClassId"].ToString();
                        newRow["MenuName"] = dr["ClassName"].ToString();
                        newRow["FileName"] = dr["FileName"].ToString();
                        newRow["FileType"] = "在线购物";
                        dtMenu.Rows.Add(newRow);
                        // Same depth-2 start, so product children indent like the other groups.
                        ProductDataTable(dtMenu, dr["ProductClassId"].ToString(), 2);

                    }
                }
            }


            // Single-page menus list the menu row itself rather than a class row. Below it come
            // the children of the matching top-level single page, not that page itself.
            menuRows = dtMainMenu.Select("Attributer=1");
            if (menuRows.Length > 0)
            {
                foreach (DataRow row in menuRows)
                {
                    // Unlike the class groups, this row's ID is the MenuId and its name is the
                    // menu's own name.
                    DataRow newRow = dtMenu.NewRow();
                    newRow["ID"] = row["MenuId"].ToString();
                    newRow["MenuName"] = row["MenuName"].ToString();
                    newRow["FileName"] = row["FileName"].ToString();
                    newRow["FileType"] = "单页图文";
                    dtMenu.Rows.Add(newRow);

                    // The top-level page row is only used to find children. When none matches, the
                    // menu row stands alone.
                    DataRow dr = iDb.TopRow("SinglePageId ", "singlePage", string.Format("MenuId={0} and SiteLanguage={1} and ParentId=0", row["MenuId"].ToString(), Website.GetLanguage()), "");
                    if (dr != null)
                    {

                        // Children are looked up under the top-level page's SinglePageId, but that
                        // page itself gets no row.
                        SinglePageDataTable(dtMenu, dr["SinglePageId"].ToString(), 2);

                    }
                }
            }
            // DefaultView has no Sort set here, so the grid keeps the insertion order built above.
            GridView1.DataSource = dtMenu.DefaultView;
            GridView1.DataBind();
            iDb.Close();

        }

        /// <summary>
        /// Adds every child class under ParentID depth-first, so each class is followed directly by
        /// its own subtree. ParentId links must form a tree for the recursion to end.
        /// </summary>
        private void NewsDataTable(DataTable table, string ParentID, int depth)
        {
            StringBuilder sbBlank = new StringBuilder();
            for (int i = 0; i < depth; i++)
            {
                if (i == depth - 1)
                {
                    sbBlank.Append("┠");
                }
                else
                {
                    sbBlank.Append("　");
                }
            }
            // Depth is raised after the prefix is built, so children indent one step deeper than
            // this level.
            depth += 1;
           
            
            DbFactory dBFactory = new DbFactory();
            IDb iDb = dBFactory.DriverDb();
            // A new connection is opened at each recursion level and held open while deeper levels
            // run.
            iDb.Open();
            // ParentID goes into the filter unquoted, so it must be numeric text such as a class
            // id read from the database.
            DataTable dt = iDb.DataTable("*", "articleClass", string.Format(" ParentId={0} and SiteLanguage={1}", ParentID, Website.GetLanguage()), "");
            // No children ends the recursion on this branch. The connection is still closed on
            // this path.
            if (dt.Rows.Count == 0)
            {
                iDb.Close();
            }
            else
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow newRow = table.NewRow();
                    newRow["ID"] = dt.Rows[i]["ArticleClassId"].ToString();
                    newRow["MenuName"] = sbBlank.ToString() + dt.Rows[i]["ClassName"].ToString();
                    newRow["FileName"] = dt.Rows[i]["FileName"].ToString();
                    newRow["FileType"] = "新闻信息";
                    table.Rows.Add(newRow);

                    // Recursing before moving to the next sibling gives depth-first order. With
                    // siblings A and B, the rows come out as A, then A's whole subtree, then B.
                    NewsDataTable(table, dt.Rows[i]["ArticleClassId"].ToString(), depth);
                }
                // This runs only after every child's subtree has been added.
                iDb.Close();
            }

            
        }
        /// <summary>
        /// Picture classes use the same depth-first walk and indent rule as NewsDataTable.
        /// </summary>
        private void PictureDataTable(DataTable table, string ParentID, int depth)
        {
            StringBuilder sbBlank = new StringBuilder();
            for (int i = 0; i < depth; i++)
            {
                if (i == depth - 1)
                {
                    sbBlank.Append("┠");
                }
                else
                {
                    sbBlank.Append("　");
                }
            }
            depth += 1;
            
            DbFactory dBFactory = new DbFactory();
            IDb iDb = dBFactory.DriverDb();

            iDb.Open();
            // The filter has the same shape as the news query, so ParentID again must be numeric
            // text.
            DataTable dt = iDb.DataTable("*", "picClass", string.Format(" ParentId={0} and SiteLanguage={1}", ParentID, Website.GetLanguage()), "");
            if (dt.Rows.Count == 0)
            {
                iDb.Close();
            }
            else
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow newRow = table.NewRow();
                    newRow["ID"] = dt.Rows[i]["PicClassId"].ToString();
                    newRow["MenuName"] = sbBlank.ToString() + dt.Rows[i]["ClassName"].ToString();
                    newRow["FileName"] = dt.Rows[i]["FileName"].ToString();
                    newRow["FileType"] = "图文展示";
                    table.Rows.Add(newRow);

                    // Recursing inside the loop keeps each picture class followed directly by its
                    // own subtree.
                    PictureDataTable(table, dt.Rows[i]["PicClassId"].ToString(), depth);
                }

                iDb.Close();
            }
        }
        /// <summary>
        /// Product classes use the same depth-first walk and indent rule as NewsDataTable.
        /// </summary>
        private void ProductDataTable(DataTable table, string ParentID, int depth)
        {
            StringBuilder sbBlank = new StringBuilder();
            for (int i = 0; i < depth; i++)
            {
                if (i == depth - 1)
                {
                    sbBlank.Append("┠");
                }
                else
                {
                    sbBlank.Append("　");
                }
            }
            depth += 1;
            DbFactory dBFactory = new DbFactory();
            IDb iDb = dBFactory.DriverDb();

            iDb.Open();
            // The filter has the same shape as the news query, so ParentID must be numeric text
            // here as well.
            DataTable dt = iDb.DataTable("*", "productClass", string.Format(" ParentId={0} and SiteLanguage={1}", ParentID, Website.GetLanguage()), "");
            if (dt.Rows.Count == 0)
            {
                iDb.Close();
            }
            else
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow newRow = table.NewRow();
                    newRow["ID"] = dt.Rows[i]["ProductClassId"].ToString();
                    newRow["MenuName"] = sbBlank.ToString() + dt.Rows[i]["ClassName"].ToString();
                    newRow["FileName"] = dt.Rows[i]["FileName"].ToString();
                    newRow["FileType"] = "在线购物";
                    table.Rows.Add(newRow);

                    // Recursing inside the loop keeps each product class followed directly by its
                    // own subtree.
                    ProductDataTable(table, dt.Rows[i]["ProductClassId"].ToString(), depth);
                }
                iDb.Close();
            }
        }
        /// <summary>
        /// Single pages use the same depth-first walk and indent rule, but show Title instead of
        /// ClassName.
        /// </summary>
        private void SinglePageDataTable(DataTable table, string ParentID, int depth)
        {
            StringBuilder sbBlank = new StringBuilder();
            for (int i = 0; i < depth; i++)
            {
                if (i == depth - 1)
                {
                    sbBlank.Append("┠");
                }
                else
                {
                    sbBlank.Append("　");
                }
            }
            depth += 1;
            DbFactory dBFactory = new DbFactory();
            IDb iDb = dBFactory.DriverDb();

            iDb.Open();
            // Title is bracketed as a quoted identifier in the column list, and the result column
            // is still read back as Title.
            DataTable dt = iDb.DataTable("SinglePageId,[Title],FileName ", "singlePage", string.Format(" ParentId={0} and SiteLanguage={1}", ParentID, Website.GetLanguage()), "");
            if (dt.Rows.Count == 0)
            {
                iDb.Close();
            }
            else
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow newRow = table.NewRow();
                    newRow["ID"] = dt.Rows[i]["SinglePageId"].ToString();
                    // Single pages have no ClassName, so the indented text is built from Title.
                    newRow["MenuName"] = sbBlank.ToString() + dt.Rows[i]["Title"].ToString();
                    newRow["FileName"] = dt.Rows[i]["FileName"].ToString();
                    newRow["FileType"] = "单页图文";
                    table.Rows.Add(newRow);

                    // Recursing on SinglePageId walks the page tree depth-first, just as the class
                    // helpers do.
                    SinglePageDataTable(table, dt.Rows[i]["SinglePageId"].ToString(), depth);
                }

                // This closes only after all child pages below this level have been added.
                iDb.Close();
            }
        }
    }
}

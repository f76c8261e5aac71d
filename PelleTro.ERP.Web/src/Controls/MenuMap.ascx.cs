/*
 * Builds the sitemap shown in Li_MenuMap as one HTML list. Page_Load calls BindMenu on every
 * request. BindMenu reads the current language's shown menus in OrderId, MenuId order and writes a
 * top-level link for each one. For article, picture and product menus it then adds that menu's
 * category tree, which ChildMenu, ChildMenuPic and ChildMenuPro build by recursing on ParentId.
 * Child entries are flat list items marked by their indentation, not nested lists.
 * Website.IsURLRewriter decides, on each call, which of two link forms every method writes.
 */
using System;
using System.Data;
using System.Text;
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
    public partial class MenuMap : System.Web.UI.UserControl
    {
        /// <summary>
        /// There is no IsPostBack check, so the list is rebuilt from the database on postbacks as
        /// well as on the first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            BindMenu();
        }


        /// <summary>
        /// Methods 绑定菜单栏
        /// </summary>
        protected void BindMenu()
        {
            // Read once per call: true gives rewritten links of the form
            // {path}{FileName}{attribute}-{language}{postfix}, false gives
            // {path}{page}.aspx?FileName=..&Language=.. links.
            bool isURLRewriter = Website.IsURLRewriter();
            // This connection stays open for the whole loop because the TopRow lookups inside the
            // switch run on it. It is closed only after the loop.
            DbFactory dbf = new DbFactory();
            IDb db = dbf.DriverDb();
            db.Open();
            // IsMapShow=0 selects the rows the sitemap lists; Show='1' limits it to menus that are
            // shown.
            DataTable dt = db.DataTable("MenuName,FileName,Attributer,Href,Target,MenuId",
                                        "menu",
                                        string.Format("SiteLanguage={0} AND Show='1' AND IsMapShow=0 ", Website.GetLanguage()),
                                        "OrderId ASC,MenuId ASC"
                                        );         
            // Collects every li, both top-level entries and their child trees, in the order they
            // are emitted.
            StringBuilder stbmenu = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                //处理大类菜单
                string attribute = ((int)dr["Attributer"]).ToString();
                string pageName;
                string applicationPath;
                // A row whose Attributer is 901 gets no top-level link, but it still goes through
                // the child-menu switch below.
                if (attribute != "901")
                {
                    // pageName is used only in the non-rewritten branch. The rewritten form builds
                    // its link from FileName and attribute instead.
                    pageName = MenuProvider.FormatMenuUrl(attribute);
                    // Gives the application root with a trailing slash, such as "/" or "/site/".
                    // That prefix makes top-level links absolute.
                    applicationPath = System.Web.VirtualPathUtility.ToAbsolute("~/");

                    if (isURLRewriter)
                    {
                        // Format slots are reordered. With path "/", FileName "news", attribute 2,
                        // language 1 and postfix ".html", the link is "/news2-1.html".
                        stbmenu.AppendFormat("<li class='sitemap1'><a href=\"{0}{1}{5}-{4}{6}\" Target=\"{2}\"><h2>{3}</h2></a></li>\n", applicationPath,
                            (string)dr["FileName"],
                            (string)dr["Target"],
                            (string)dr["MenuName"],
                            Website.GetLanguage(),
                            attribute,
                            Function.GetPostfixName());
                    }
                    else
                    {
                        // Example: path "/", pageName "Article", FileName "news" and language 1
                        // give "/Article.aspx?FileName=news&Language=1".
                        stbmenu.AppendFormat("<li class='sitemap1'><a href=\"{5}{0}.aspx?FileName={1}&Language={4}\" Target=\"{2}\"><h2>{3}</h2></a></li>\n", pageName,
                            (string)dr["FileName"],
                            (string)dr["Target"],
                            (string)dr["MenuName"],
                            Website.GetLanguage(),
                            applicationPath);
                    }
                }
                //绑定子菜单
                string att = dr["Attributer"].ToString();
                // Types 1 and 5 have no category tree. Types 2, 3 and 4 look up the root class,
                // the one with ParentId=0, for this menu and language, and expand it recursively.
                switch (att)
                {
                    //原创文章
                    case "1":
                        break;
                    //资讯文章(有子菜单)
                    case "2":
                        // TopRow is indexed at once on the next line, so a type-2 menu is expected
                        // to have a root article class.
                        DataRow dr1 = db.TopRow("ArticleClassId ",
                                                "articleClass",
                                                string.Format("MenuId={0} and SiteLanguage={1} and ParentId=0", dr["MenuId"].ToString(),
                                                Website.GetLanguage()),
                                                ""
                                                );
                        // The empty indent starts the first child level at two &nbsp;. The
                        // parent's Attributer is passed down, so every descendant links to the
                        // same page type.
                        stbmenu.Append(ChildMenu(dr1["ArticleClassId"].ToString(), dr["Attributer"].ToString(), ""));
                        break;
                    //图文信息
                    case "3":
                        DataRow dr2 = db.TopRow("PicClassId ",
                                                "picClass",
                                                string.Format("MenuId={0} and SiteLanguage={1} and ParentId=0", dr["MenuId"].ToString(),
                                                Website.GetLanguage()),
                                                ""
                                                );
                        // Same pattern as the article case, but the root is looked up in picClass
                        // and expanded through ChildMenuPic.
                        stbmenu.Append(ChildMenuPic(dr2["PicClassId"].ToString(), dr["Attributer"].ToString(), ""));
                        break;
                    //产品展示
                    case "4":
                        DataRow dr3 = db.TopRow("ProductClassId ",
                                                "productClass",
                                                string.Format("MenuId={0} and SiteLanguage={1} and ParentId=0", dr["MenuId"].ToString(),
                                                Website.GetLanguage()),
                                                ""
                                                );
                        // Same pattern again, using productClass and ChildMenuPro.
                        stbmenu.Append(ChildMenuPro(dr3["ProductClassId"].ToString(), dr["Attributer"].ToString(), ""));
                        break;
                    //表单递交
                    case "5":
                        break;
                }

            }
            db.Close();
            // The child items sit as siblings of their top-level item inside this single ul.
            Li_MenuMap.Text = "<ul class='sitemap'>" + stbmenu.ToString() + "</ul>";
        }

        /// <summary>
        /// 绑定文章栏目子菜单
        /// </summary>
        protected string ChildMenu(string ParentID, string attribute, string parentIndent)
        {
            // Each sibling is appended with its whole subtree straight after it, so the output is
            // depth-first. Children follow their parent before the parent's next sibling.
            string str = "";
            string indent = "";
            // Indentation grows by two &nbsp; per level: level 1 gets 2, level 2 gets 4, and so
            // on.
            indent = indent + parentIndent + "&nbsp;&nbsp;";

            bool isURLRewriter = Website.IsURLRewriter();
            DbFactory dbf = new DbFactory();
            IDb db = dbf.DriverDb();
            db.Open();
            // No order is given, so siblings come out in whatever order the database returns them.
            // The tree must have no cycles, because recursion stops only at a class with no
            // children.
            DataTable dt = db.DataTable("*",
                                        "articleClass",
                                        string.Format(" ParentId={0} and SiteLanguage={1}", ParentID,
                                        Website.GetLanguage()),
                                        ""
                                        );
            // The connection is closed before recursing, so each level opens and closes its own
            // connection rather than holding nested ones open.
            db.Close();
            // A class with no children adds nothing, which ends this branch of the recursion.
            if(dt.Rows.Count==0)
            {
                return "";
            }
            else
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {            
                    if (isURLRewriter)
                    {
                        // Unlike the top-level links, these have no application-path prefix, so
                        // they resolve relative to the current page. Example: FileName "tech",
                        // attribute 2, language 1 and postfix ".html" give "tech2-1.html".
                        str = str + "<li>" + indent +
                        "┠&nbsp;" + "<a href='" + string.Format("{1}{0}-{2}{3}",attribute,dt.Rows[i]["FileName"].ToString(),Website.GetLanguage(),Function.GetPostfixName()) + "'><h2>" + dt.Rows[i]["ClassName"].ToString() +
                        "</h2></a></li>" + ChildMenu(dt.Rows[i]["ArticleClassId"].ToString(), attribute, indent);
                    }
                    else
                    {
                        // Example: if FormatMenuUrl returns "Article", FileName "tech" and
                        // language 1 give "Article.aspx?FileName=tech&Language=1", also relative.
                        str = str + "<li>" + indent +
                        "┠&nbsp;" + "<a href='" + string.Format("{0}.aspx?FileName={1}&Language={2}", MenuProvider.FormatMenuUrl(attribute),dt.Rows[i]["FileName"].ToString(),Website.GetLanguage()) + "'><h2>" + dt.Rows[i]["ClassName"].ToString() +
                        "</h2></a></li>" + ChildMenu(dt.Rows[i]["ArticleClassId"].ToString(), attribute, indent);
                    }
                }
                return str;
            } 
        }
        

        /// <summary>
        /// 绑定图文栏目子菜单
        /// </summary>
        protected string ChildMenuPic(string ParentID, string attribute, string parentIndent)
        {
            string str = "";
            string indent = "";
            indent = indent + parentIndent + "&nbsp;&nbsp;";

            bool isURLRewriter = Website.IsURLRewriter();
            DbFactory dbf = new DbFactory();
            IDb db = dbf.DriverDb();
            db.Open();
            // Works like ChildMenu, but reads picClass and recurses on PicClassId.
            DataTable dt = db.DataTable("*",
                                        "picClass",
                                        string.Format(" ParentId={0} and SiteLanguage={1}", ParentID,
                                        Website.GetLanguage()),
                                        ""
                                        );
            db.Close();
            if (dt.Rows.Count == 0)
            {
                return "";
            }
            else
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {                
                    if (isURLRewriter)
                    {
                        str = str + "<li>" + indent +
                        "┠&nbsp;" + "<a href='" + string.Format("{1}{0}-{2}{3}", attribute, dt.Rows[i]["FileName"].ToString(), Website.GetLanguage(), Function.GetPostfixName()) + "'><h2>" + dt.Rows[i]["ClassName"].ToString() +
                        "</h2></a></li>" + ChildMenuPic(dt.Rows[i]["PicClassId"].ToString(), attribute, indent);
                    }
                    else
                    {
                        str = str + "<li>" + indent +
                        "┠&nbsp;" + "<a href='" + string.Format("{0}.aspx?FileName={1}&Language={2}", MenuProvider.FormatMenuUrl(attribute), dt.Rows[i]["FileName"].ToString(), Website.GetLanguage()) + "'><h2>" + dt.Rows[i]["ClassName"].ToString() +
                        "</h2></a></li>" + ChildMenuPic(dt.Rows[i]["PicClassId"].ToString(), attribute, indent);
                    }
                }
                return str;
            } 
        }

        /// <summary>
        /// 绑定产品栏目子菜单
        /// </summary>
        protected string ChildMenuPro(string ParentID, string attribute, string parentIndent)
        {
            string str = "";
            string indent = "";
            indent = indent + parentIndent + "&nbsp;&nbsp;";

            bool isURLRewriter = Website.IsURLRewriter();
            DbFactory dbf = new DbFactory();
            IDb db = dbf.DriverDb();
            db.Open();
            // Works like ChildMenu, but reads productClass and recurses on ProductClassId.
            DataTable dt = db.DataTable("*",
                                        "productClass",
                                        string.Format(" ParentId={0} and SiteLanguage={1}", ParentID,
                                        Website.GetLanguage()),
                                        ""
                                        );
            db.Close();
            if (dt.Rows.Count == 0)
            {
                return "";
            }
            else
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {        
                    if (isURLRewriter)
                    {
                        str = str + "<li>" + indent +
                        "┠&nbsp;" + "<a href='" + string.Format("{1}{0}-{2}{3}",attribute, dt.Rows[i]["FileName"].ToString(), Website.GetLanguage(), Function.GetPostfixName()) + "'><h2>" + dt.Rows[i]["ClassName"].ToString() +
                        "</h2></a></li>" + ChildMenuPro(dt.Rows[i]["ProductClassId"].ToString(), attribute, indent);
                    }
                    else
                    {
                        str = str + "<li>" + indent +
                        "┠&nbsp;" + "<a href='" + string.Format("{0}.aspx?FileName={1}&Language={2}",MenuProvider.FormatMenuUrl(attribute),dt.Rows[i]["FileName"].ToString(),Website.GetLanguage()) + "'><h2>" + dt.Rows[i]["ClassName"].ToString() +
                        "</h2></a></li>" + ChildMenuPro(dt.Rows[i]["ProductClassId"].ToString(), attribute, indent);
                    }
                }
                return str;
            } 
        }
       
    }
}

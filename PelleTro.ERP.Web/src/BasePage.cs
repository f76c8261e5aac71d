/*
 * Static helpers for ASP.NET pages that read the site database and an XML settings file and return
 * URLs, plain text or HTML fragments for the current site language. Each database helper builds
 * its own connection from DbFactory, opens it, runs one or more TopRow or DataTable queries whose
 * WHERE text is assembled from strings, closes it, and then formats the rows. Numeric ids from
 * callers go through ToSafeId first, so any text that is not an integer becomes 0. Most link
 * builders ask Website.IsURLRewriter() and emit either a rewritten file name with a postfix or an
 * .aspx page with a query string. Request, session, application state and the language all come
 * from the current HttpContext.
 */
using System;
using System.Data;
using System.Web;
using System.Text.RegularExpressions;

namespace PelleTro.ERP.Web
{
    /// <summary>
    /// BasePage 的摘要说明
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        /// <summary>
        /// 首页 更多 按钮对应的页面 (所有页面通用)
        /// </summary>
        /// <param name="MoreType"></param>分别为产品，新闻，图片等
        /// <param name="ClassID"></param>对应的获取的栏目ID
        /// <returns></returns>
        public static string GetMoreUrl(string MoreType, string ClassID)
        {
            // These three values start empty. If MoreType matches no case, or a lookup finds no
            // row, they stay empty and the URL is built from empty parts.
            string url = "";
            string attributer = "";
            string fileName = "";
            // Each helper in this class makes and opens its own IDb. The Close call after the
            // switch is the only release, so any new early return here must close the connection
            // first.
            PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = factory.DriverDb();
            db.Open();

            // A null MoreType throws NullReferenceException at this call, before any query runs.
            // Case labels are exact and case-sensitive, so "product" matches nothing.
            switch (MoreType.ToString())
            {

                // Two-step lookup. The product class row gives FileName and MenuId, and that
                // MenuId then selects the menu row whose Attributer picks the page type. For
                // example, ClassID "12" queries ProductClassId=12 for the current language.
                case "Product":
                    DataRow DR_Product = db.TopRow("MenuId,FileName", "productClass"
                                , "ProductClassId=" + ToSafeId(ClassID) + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage(), "");
                    // With no class row, neither fileName nor attributer is set, and the method
                    // still builds a URL from empty strings.
                    if (DR_Product != null)
                    {
                        fileName = DR_Product["FileName"].ToString();
                        // MenuId comes from the row just read, not from the caller, so it is
                        // inserted without ToSafeId. The language filter is repeated so the menu
                        // row matches the class row's language.
                        DataRow Dr = db.TopRow("Attributer", "menu"
                            , "MenuId=" + DR_Product["MenuId"].ToString() + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage(), "");
                        if (Dr != null)
                        {
                            // When the menu row is missing, attributer stays empty. In rewritten
                            // mode that leaves only "-language"; otherwise no page name is chosen.
                            attributer = Dr["Attributer"].ToString();
                        }
                    }
                    break;

                // Same two-step lookup as Product, using the article class table and
                // ArticleClassId.
                case "News":
                    DataRow DR_News = db.TopRow("MenuId,FileName", "articleClass"
                                , "ArticleClassId=" + ToSafeId(ClassID) + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage(), "");
                    if (DR_News != null)
                    {
                        fileName = DR_News["FileName"].ToString();
                        DataRow Dr = db.TopRow("Attributer", "menu"
                            , "MenuId=" + DR_News["MenuId"].ToString() + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage(), "");
                        if (Dr != null)
                        {
                            attributer = Dr["Attributer"].ToString();
                        }
                    }
                    break;

                // Same two-step lookup as Product, using the picture class table and PicClassId.
                case "Picture":
                    DataRow DR_Picture = db.TopRow("MenuId,FileName", "picClass"
                                , "PicClassId=" + ToSafeId(ClassID) + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage(), "");
                    if (DR_Picture != null)
                    {
                        fileName = DR_Picture["FileName"].ToString();
                        DataRow Dr = db.TopRow("Attributer", "menu"
                            , "MenuId=" + DR_Picture["MenuId"].ToString() + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage(), "");
                        if (Dr != null)
                        {
                            attributer = Dr["Attributer"].ToString();
                        }
                    }
                    break;
                // Here ClassID is itself a menu id, so a single menu row supplies both FileName
                // and Attributer.
                case "Default":
                    DataRow drDefault = db.TopRow("FileName,Attributer", "menu"
                                , "MenuId=" + ToSafeId(ClassID) + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage(), "");
                    if (drDefault != null)
                    {
                        fileName = drDefault["FileName"].ToString();
                        attributer = drDefault["Attributer"].ToString();
                    }
                    break;
                // ClassID is a single page id. That page's FileName is used, and its MenuId is
                // followed to get the Attributer.
                case "DefaultSmall":
                    DataRow drDefaultSmall = db.TopRow("FileName,MenuId", "singlePage"
                                , "SinglePageId=" + ToSafeId(ClassID) + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage(), "");
                    if (drDefaultSmall != null)
                    {
                        // The menu query runs before fileName is assigned, but the order does not
                        // matter. fileName is set whether or not the menu row exists.
                        DataRow drMenu = db.TopRow("Attributer", "menu"
                                    , "MenuId=" + drDefaultSmall["MenuId"].ToString() + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage(), "");

                        fileName = drDefaultSmall["FileName"].ToString();
                        if (drMenu != null)
                        {
                            attributer = drMenu["Attributer"].ToString();
                        }
                    }
                    break;
            }
            // The connection is closed as soon as the lookups end. The URL assembly below needs no
            // database access.
            db.Close();
            string url_temp = string.Empty;
            // Rewritten form: FileName, then Attributer, a dash and the language, then the
            // postfix. With fileName "about", attributer "1" and language "2", the result is
            // "about1-2" followed by GetPostfixName().
            if (PelleTro.ERP.WebsiteData.Website.IsURLRewriter())
            {
                url = fileName + string.Format("{1}-{0}", PelleTro.ERP.WebsiteData.Website.GetLanguage()
                    , attributer) + PelleTro.ERP.WebsiteData.Function.GetPostfixName();
            }
            else
            {
                // Maps the menu Attributer code to a page name: 1 single page, 2 news, 3 picture,
                // 4 product. Any other code leaves url_temp empty, and the link starts with
                // ".aspx".
                switch (attributer)
                {
                    case "1":
                        url_temp = "SinglePage";
                        break;
                    case "2":
                        url_temp = "News";
                        break;
                    case "3":
                        url_temp = "Picture";
                        break;
                    case "4":
                        url_temp = "Product";
                        break;
                }
                // Example: attributer "2" and fileName "news" give
                // "News.aspx?FileName=news&Language=" plus the current language. fileName is not
                // URL-encoded.
                url = url_temp + ".aspx?FileName=" + fileName + "&Language=" + PelleTro.ERP.WebsiteData.Website.GetLanguage();
            }
            return url;
        }
        /// <summary>
        /// 获取所有子类网登陆
        /// </summary>
        /// <param name="ClssID"></param>
        /// <param name="SmallType"></param>
        /// <returns></returns>
        public static string GetSingPageSmallClssUrl(string ClssID, string SmallType)
        {
            // Returns a link for a sub page of a single-page menu. SmallType is the page FileName
            // and ClssID is the menu id.
            string url = "";

            string attributer = "";
            PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = factory.DriverDb();
            // The connection stays open across both branches because the rewritten branch still
            // has to read the menu row.
            db.Open();

            // Single quotes in SmallType are doubled so the value stays inside the SQL string
            // literal. ClssID is reduced to an integer by ToSafeId.
            DataRow drSmall = db.TopRow("Title,PageContent", "singlePage"
                    , "FileName='" + SmallType.Replace("'", "''") + "' and MenuId=" + ToSafeId(ClssID) + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage(), "");
            // Only rewritten links need the menu Attributer. Query-string links always point to
            // SinglePage.aspx, whatever the menu type is.
            if (PelleTro.ERP.WebsiteData.Website.IsURLRewriter())
            {

                DataRow Dr = db.TopRow("Attributer", "menu"
                            , "MenuId=" + ToSafeId(ClssID) + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage(), "");
                if (Dr != null)
                {
                    attributer = Dr["Attributer"].ToString();
                }
                // Same pattern as GetMoreUrl: SmallType, then Attributer, "-", language and the
                // postfix. With SmallType "contact", attributer "1" and language "2", the result
                // is "contact1-2" followed by the postfix.
                url = SmallType + string.Format("{1}-{0}", PelleTro.ERP.WebsiteData.Website.GetLanguage()
                    , attributer) + PelleTro.ERP.WebsiteData.Function.GetPostfixName();

            }
            else
            {
                url = "SinglePage.aspx?FileName=" + SmallType + "&Language=" + PelleTro.ERP.WebsiteData.Website.GetLanguage();
            }
            // Close runs after both branches. An exception from either query would skip it.
            db.Close();
            return url;
        }
        /// <summary>
        /// 获取友情链接 html
        /// </summary>
        /// <param name="LinksCount"></param>
        /// <param name="LinksType"></param>
        /// <param name="ImgWidth"></param>
        /// <param name="ImgHeight"></param>
        /// <returns></returns>
        public static string GetLinks(string LinksCount, string LinksType, string ImgWidth, string ImgHeight)
        {
            // Dispatches on LinksType: "Img" gives image links only and "Text" gives text links
            // only. Any other value, including null, forces the count to 100 and returns image
            // links followed by text links.
            string strLinks = "";

            switch (LinksType)
            {
                case "Img":
                    strLinks = GetFriendLinksImg(LinksCount, ImgWidth, ImgHeight);
                    break;
                case "Text":
                    strLinks = GetFriendLinksText(LinksCount);
                    break;
                default:
                    // The fallback ignores the caller's count and uses 100 for both queries.
                    LinksCount = "100";
                    strLinks = GetFriendLinksImg(LinksCount, ImgWidth, ImgHeight) + GetFriendLinksText(LinksCount);
                    break;
            }

            // Whatever branch ran, the items are wrapped in one list with class FrindLinks. If
            // nothing matches, an empty list is returned.
            return string.Format("<ul class='FrindLinks'>\n{0}</ul>\n", strLinks);
        }

        /// <summary>
        /// Builds list items for image-type friend links of the current language that have a
        /// non-zero Auditing value. The row count comes from LinksCount.
        /// </summary>
        private static string GetFriendLinksImg(string LinksCount, string ImgWidth, string ImgHeight)
        {
            PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = factory.DriverDb();

            db.Open();

            // ToSafeId turns a non-numeric count into "0", giving "TOP 0 *". For example, "abc"
            // returns no rows, while "8" returns at most eight.
            DataTable dt = db.DataTable(string.Format("TOP {0} *", ToSafeId(LinksCount)), "friendLink"
                    , string.Format("Type={0} AND SiteLanguage={1} AND Auditing<>0", "true", PelleTro.ERP.WebsiteData.Website.GetLanguage()), "");
            // The rows are held in the DataTable, so the connection is closed before any HTML is
            // built.
            db.Close();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                // The image source is LogoPath resolved from an application-relative path by
                // VirtualPathUtility. The alt text is the encoded description. The direct string
                // casts throw if either column holds DBNull.
                string strTitle = string.Format("<img src=\"{0}\" width=\"{1}\" height=\"{2}\" alt=\"{3}\"  border=\"0\" />"
                    , VirtualPathUtility.ToAbsolute((string)dr["LogoPath"]), ImgWidth, ImgHeight, HttpUtility.HtmlEncode((string)dr["FriendLinkDescribe"]));

                // Url and description are HTML-encoded for the attributes. strTitle is inserted as
                // is because its own text parts were encoded when it was built.
                sb.AppendFormat("<li><a href=\"{0}\" target=\"_blank\" title=\"{1}\">{2}</a></li>\n"
                        , HttpUtility.HtmlEncode(dr["Url"].ToString()), HttpUtility.HtmlEncode(dr["FriendLinkDescribe"].ToString()), strTitle);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Text-type counterpart of GetFriendLinksImg. It filters on Type '0' instead of true and
        /// shows the encoded Title instead of an image.
        /// </summary>
        private static string GetFriendLinksText(string LinksCount)
        {
            PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = factory.DriverDb();

            db.Open();
            DataTable dt = db.DataTable(string.Format("TOP {0} *", ToSafeId(LinksCount)), "friendLink"
                    , string.Format("Type='{0}' AND SiteLanguage={1} AND Auditing<>0", "0", PelleTro.ERP.WebsiteData.Website.GetLanguage()), "");
            db.Close();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                // A DBNull Title makes this cast throw instead of producing empty text.
                string strTitle = HttpUtility.HtmlEncode((string)dr["Title"]);

                sb.AppendFormat("<li><a href=\"{0}\" target=\"_blank\" title=\"{1}\">{2}</a></li>\n"
                        , HttpUtility.HtmlEncode(dr["Url"].ToString()), HttpUtility.HtmlEncode(dr["FriendLinkDescribe"].ToString()), strTitle);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 获取广告文本
        /// </summary>
        /// <param name="AdID"></param>
        /// <returns></returns>
        public static string GetAdContent(string AdID)
        {
            // Returns the stored advertisement text for AdID in the current language, or an empty
            // string when no row matches.
            string strhtml = "";
            PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = factory.DriverDb();

            db.Open();
            DataRow dr = db.TopRow("Ad_Text", "SiteAd"
                    , "ID=" + ToSafeId(AdID) + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage() + "", "");
            if (dr != null)
            {
                // Only the exact lowercase "<p>" and "</p>" tags are removed, so the ad text can
                // sit inline. Other tags and attributed paragraph tags remain.
                strhtml = dr["Ad_Text"].ToString().Replace("<p>", "").Replace("</p>", "").Trim();
            }
            db.Close();

            return strhtml;
        }

        /// <summary>
        /// 获取网站Logo(from 网站基本信息) 
        /// </summary>
        /// <returns></returns>
        public static string GetWebSiteLogo()
        {

            // Reads the logo HTML from the site settings and strips bare paragraph tags, the same
            // way GetAdContent does.
            return PelleTro.ERP.WebsiteData.Website.GetHtmlValue("WebsiteLogo").Replace("<p>", "")
                .Replace("</p>", "").Trim();
        }

        /// <summary>
        /// 获取首页 更多显示的 迷你导航的栏目名称 (所有页面通用)
        /// </summary>
        /// <param name="MenuType"></param>下层栏目类型
        /// <param name="ClassID"></param>下层栏目类型ID
        /// <returns></returns>
        public static string GetWebMenuName(string MenuType, string ClassID)
        {

            // The MenuType cases mirror GetMoreUrl, so a caller can pass the same pair to get a
            // link's text and its URL. An unmatched type or a missing row returns an empty string.
            PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = factory.DriverDb();
            db.Open();
            string strMenuName = "";

            switch (MenuType)
            {

                // Only ClassName is read, although FileName is selected as well.
                case "Product":
                    DataRow Product = db.TopRow("ClassName,FileName", "productClass", "ProductClassId=" + ToSafeId(ClassID) + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage()
                            , "");
                    if (Product != null)
                    {
                        strMenuName = Product["ClassName"].ToString();
                    }
                    break;
                case "News":
                    DataRow News = db.TopRow("ClassName,FileName", "articleClass", "ArticleClassId=" + ToSafeId(ClassID) + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage()
                            , "");
                    if (News != null)
                    {
                        strMenuName = News["ClassName"].ToString();
                    }
                    break;
                case "Picture":
                    DataRow Picture = db.TopRow("ClassName,FileName", "picClass", "PicClassId=" + ToSafeId(ClassID) + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage()
                            , "");
                    if (Picture != null)
                    {
                        strMenuName = Picture["ClassName"].ToString();
                    }
                    break;
                // For "Default", ClassID is a menu id and the menu's own name is returned.
                case "Default":
                    DataRow Defaultt = db.TopRow("MenuName", "menu", "MenuId=" + ToSafeId(ClassID) + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage()
                            , "");
                    if (Defaultt != null)
                    {
                        strMenuName = Defaultt["MenuName"].ToString();
                    }
                    break;
                // For "DefaultSmall", ClassID is a single page id and the page Title is returned.
                // The brackets around Title quote the column name in SQL.
                case "DefaultSmall":
                    DataRow DefaultSmall = db.TopRow("[Title]", "singlePage", "SinglePageId=" + ToSafeId(ClassID) + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage()
                            , "");

                    if (DefaultSmall != null)
                    {
                        strMenuName = DefaultSmall["Title"].ToString();
                    }
                    break;

            }
            // Close runs once after the switch, so all five branches share the one connection.
            db.Close();




            return strMenuName;
        }

        /// <summary>
        /// 获取关键字标签(HTML 只是标签 并非内容与源码修改无关但是必须获取,)
        /// </summary>
        /// <returns></returns>
        public static string GetWebKeyWords()
        {
            string url = System.Web.HttpContext.Current.Request.Url.ToString();
            url = url.Substring(url.LastIndexOf('/') + 1);
            // The part after '?' is cut off, and the name is trimmed and lower-cased, only when a
            // query string is present.
            if (url.IndexOf('?') > -1)
            {
                url = url.Substring(0, url.IndexOf('?')).Trim().ToLower();
            }

            // The three detail pages are checked in order. A name containing "newsdetail" never
            // reaches the picture or product checks.
            if (url.IndexOf("newsdetail") > -1)
            {
                // A request without an Id parameter makes ToString throw NullReferenceException. A
                // non-numeric Id becomes 0 through ToSafeId, so no article row matches.
                string id = HttpContext.Current.Request.QueryString["Id"].ToString();
                string keywords = "";

                PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
                PelleTro.ERP.Data.IDb db = factory.DriverDb();
                db.Open();
                DataRow dr = db.TopRow("KeyWords", "articleList",
                        string.Format("ArticleId={0}  AND SiteLanguage={1}",
                        ToSafeId(id), PelleTro.ERP.WebsiteData.Website.GetLanguage()), "");
                if (dr != null)
                {
                    keywords = dr["KeyWords"].ToString();
                }
                db.Close();
                // An empty or whitespace-only keyword field, or a missing row, falls back to the
                // site-wide KeyWords setting.
                if (!(keywords.Trim().Length > 0))
                {
                    keywords = PelleTro.ERP.WebsiteData.Website.GetHtmlValue("KeyWords");
                }

                return keywords;
            }
            else if (url.IndexOf("picdetail") > -1)
            {
                // Same as the news branch, reading KeyWords from the picture list by PicId.
                string id = HttpContext.Current.Request.QueryString["Id"].ToString();
                string keywords = "";

                PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
                PelleTro.ERP.Data.IDb db = factory.DriverDb();
                db.Open();
                DataRow dr = db.TopRow("KeyWords", "picList",
                        string.Format("PicId={0}  AND SiteLanguage={1}",
                        ToSafeId(id), PelleTro.ERP.WebsiteData.Website.GetLanguage()), "");
                if (dr != null)
                {
                    keywords = dr["KeyWords"].ToString();
                }
                db.Close();

                // An empty result falls back to the site-wide value here as well.
                if (!(keywords.Trim().Length > 0))
                {
                    keywords = PelleTro.ERP.WebsiteData.Website.GetHtmlValue("KeyWords");
                }


                return keywords;
            }
            else if (url.IndexOf("productdetail") > -1)
            {
                // Same as the news branch, reading KeyWords from the product list by ProductId.
                string id = HttpContext.Current.Request.QueryString["Id"].ToString();
                string keywords = "";

                PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
                PelleTro.ERP.Data.IDb db = factory.DriverDb();
                db.Open();
                DataRow dr = db.TopRow("KeyWords", "productList",
                        string.Format("ProductId={0}  AND SiteLanguage={1}", ToSafeId(id)
                        , PelleTro.ERP.WebsiteData.Website.GetLanguage()), "");
                if (dr != null)
                {
                    keywords = dr["KeyWords"].ToString();
                }
                db.Close();

                if (!(keywords.Trim().Length > 0))
                {
                    keywords = PelleTro.ERP.WebsiteData.Website.GetHtmlValue("KeyWords");
                }

                return keywords;
            }
            else
            {
                // Pages that are not detail pages always use the site-wide keywords.
                return PelleTro.ERP.WebsiteData.Website.GetHtmlValue("KeyWords");
            }
        }

        /// <summary>
        ///  获取网站描述(HTML 只是标签 并非内容与源码修改无关但是必须获取,)
        /// </summary>
        /// <returns></returns>
        public static string GetWebDescription()
        {
            // Same page-name detection as GetWebKeyWords, but the description comes from the
            // item's body text.
            string url = System.Web.HttpContext.Current.Request.Url.ToString();
            url = url.Substring(url.LastIndexOf('/') + 1);
            if (url.IndexOf('?') > -1)
            {
                url = url.Substring(0, url.IndexOf('?')).Trim().ToLower();
            }

            if (url.IndexOf("newsdetail") > -1)
            {
                // A missing Id query parameter throws here, as it does in GetWebKeyWords.
                string id = HttpContext.Current.Request.QueryString["Id"].ToString();
                string description = "";

                PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
                PelleTro.ERP.Data.IDb db = factory.DriverDb();
                db.Open();
                DataRow dr = db.TopRow("ArticleContent", "articleList",
                        string.Format("ArticleId={0}  AND SiteLanguage={1}", ToSafeId(id),
                        PelleTro.ERP.WebsiteData.Website.GetLanguage()), "");
                if (dr != null)
                {
                    description = dr["ArticleContent"].ToString();
                    // Tags are removed first and whitespace runs collapsed to one space. The text
                    // is then cut to 90 characters before the quote and space entities are
                    // removed. For example, "<p>Hi&nbsp; there</p>" becomes "Hi&nbsp; there" and
                    // then "Hi there".
                    description = Regex.Replace(description, "<[^>]*>", "");
                    description = Regex.Replace(description, @"\s+", " ");
                    // The cut happens before entity removal, so the final text can be shorter than
                    // 90 characters. An entity split at character 90 survives only in part.
                    description = description.Substring(0, description.Length < 90 ? description.Length : 90)
                        .Replace("&ldquo;", "").Replace("&rdquo;", "").Replace("&nbsp;", "");
                }
                db.Close();

                // An empty cleaned result, or no row at all, falls back to the site-wide
                // Description setting.
                if (!(description.Trim().Length > 0))
                {
                    description = PelleTro.ERP.WebsiteData.Website.GetHtmlValue("Description");
                }

                return description;
            }
            else if (url.IndexOf("picdetail") > -1)
            {
                string id = HttpContext.Current.Request.QueryString["Id"].ToString();
                string description = "";

                PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
                PelleTro.ERP.Data.IDb db = factory.DriverDb();
                db.Open();
                DataRow dr = db.TopRow("PicContent", "picList",
                        string.Format("PicId={0}  AND SiteLanguage={1}", ToSafeId(id),
                        PelleTro.ERP.WebsiteData.Website.GetLanguage()), "");
                if (dr != null)
                {
                    // Same cleanup as the news branch, applied to the picture body. Here the
                    // collapsed text is also trimmed before the 90-character cut.
                    description = dr["PicContent"].ToString();
                    description = Regex.Replace(description, "<[^>]*>", "");
                    description = Regex.Replace(description, @"\s+", " ").Trim();
                    description = description.Substring(0, description.Length < 90 ? description.Length : 90)
                        .Replace("&ldquo;", "").Replace("&rdquo;", "").Replace("&nbsp;", "");
                }

                db.Close();

                if (!(description.Trim().Length > 0))
                {
                    description = PelleTro.ERP.WebsiteData.Website.GetHtmlValue("Description");
                }



                return description;
            }
            else if (url.IndexOf("productdetail") > -1)
            {
                string id = HttpContext.Current.Request.QueryString["Id"].ToString();
                string description = "";

                PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
                PelleTro.ERP.Data.IDb db = factory.DriverDb();
                db.Open();

                DataRow dr = db.TopRow("ProductContent", "productList",
                        string.Format("ProductId={0}  AND SiteLanguage={1}", ToSafeId(id),
                        PelleTro.ERP.WebsiteData.Website.GetLanguage()), "");
                if (dr != null)
                {
                    // Same cleanup as the picture branch, applied to the product body.
                    description = dr["ProductContent"].ToString();
                    description = Regex.Replace(description, "<[^>]*>", "");
                    description = Regex.Replace(description, @"\s+", " ").Trim();
                    description = description.Substring(0, description.Length < 90 ? description.Length : 90)
                        .Replace("&ldquo;", "").Replace("&rdquo;", "").Replace("&nbsp;", "");
                }
                db.Close();

                if (!(description.Trim().Length > 0))
                {
                    description = PelleTro.ERP.WebsiteData.Website.GetHtmlValue("Description");
                }

                return description;
            }
            else
            {
                // Pages that are not detail pages always use the site-wide description.
                return PelleTro.ERP.WebsiteData.Website.GetHtmlValue("Description");
            }
        }

        /// <summary>
        /// 将查询字符串中的ID限定为整数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private static string ToSafeId(string id)
        {
            // Every id that is put into query text passes through here. int.TryParse accepts
            // surrounding whitespace and a sign, so " 7 " gives "7" and "-3" gives "-3". Null,
            // empty, "1 or 1=1" and values beyond Int32 all give "0".
            int value;
            return int.TryParse(id, out value) ? value.ToString() : "0";
        }

        /// <summary>
        /// 获取大栏目中的子栏目信息(如新闻) 
        /// </summary>
        /// <param name="ClassID"></param>大栏目的ID
        /// <param name="SinglePageType"></param>点击跳转处哦市 标题或者简介
        /// <param name="ClassType"></param>大栏目类型(如 新闻) Big 大 ，--非大栏目 
        /// <returns></returns>
        public static string GetSinglePage(string ClassID, string SinglePageType, string ClassType)
        {
            // Both values start empty and are returned unchanged when no page row matches.
            string strContent = "";
            string PageTitle = "";

            PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = factory.DriverDb();
            db.Open();
            // "Big" treats ClassID as a menu id and takes that menu's top-level page, where
            // ParentId is 0. Any other ClassType treats ClassID as a single page id.
            switch (ClassType)
            {
                case "Big":
                    DataRow SinglePage = db.TopRow("Title,PageContent ", "singlePage"
                              , "MenuId=" + ToSafeId(ClassID) + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage() + " and ParentId=0 ", "");
                    if (SinglePage != null)
                    {
                        PageTitle = SinglePage["Title"].ToString();
                        strContent = SinglePage["PageContent"].ToString();
                    }
                    break;
                default:
                    DataRow Drsp = db.TopRow("Title,PageContent ", "singlePage"
                             , "SinglePageId=" + ToSafeId(ClassID) + " and SiteLanguage=" + PelleTro.ERP.WebsiteData.Website.GetLanguage() + " ", "");
                    if (Drsp != null)
                    {
                        PageTitle = Drsp["Title"].ToString();
                        strContent = Drsp["PageContent"].ToString();
                    }
                    break;
            }
            db.Close();
            // SinglePageType "Title" returns the title. Every other value, including null, returns
            // the page content.
            switch (SinglePageType)
            {
                case "Title":
                    return PageTitle;
                default:
                    return strContent;
            }
        }

        /// <summary>
        /// 获取所有友情链接(图片与文字)section page 使用 
        /// </summary>
        /// <param name="_count"></param>
        /// <param name="_width"></param>
        /// <param name="_height"></param>
        /// <param name="_css"></param>
        /// <returns></returns>
        public static string GetAllFriendLink(int _count, string _width, string _height, string _css)
        {
            // Lists friend links of every type for the current language with a non-zero Auditing
            // value, up to _count rows.
            PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = factory.DriverDb();

            db.Open();
            DataTable dt = db.DataTable(string.Format("TOP {0} *", _count.ToString()), "friendLink"
                    , string.Format("SiteLanguage={0} AND Auditing<>0", PelleTro.ERP.WebsiteData.Website.GetLanguage()), "");
            db.Close();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];

                string strTitle = "";
                string strImgPath = (string)dr["LogoPath"];
                // Appending a space and comparing to " " is false only for an empty or null path.
                // A path that is present but whose file is missing on disk also falls back to the
                // encoded Title.
                if ((strImgPath + " " != " ") && System.IO.File.Exists(HttpContext.Current.Server.MapPath(strImgPath)))
                {
                    // The file check above uses the mapped physical path, while the src attribute
                    // uses the application-absolute virtual path of the same LogoPath.
                    strTitle = string.Format("<img src=\"{0}\" width=\"{1}\" height=\"{2}\" alt=\"{3}\"  border=\"0\" />"
                        , VirtualPathUtility.ToAbsolute((string)dr["LogoPath"]), _width, _height, HttpUtility.HtmlEncode((string)dr["FriendLinkDescribe"]));
                }
                else
                {
                    strTitle = HttpUtility.HtmlEncode((string)dr["Title"]);
                }

                sb.AppendFormat("<li><a href=\"{0}\" target=\"_blank\" title=\"{1}\">{2}</a></li>\n"
                        , HttpUtility.HtmlEncode(dr["Url"].ToString()), HttpUtility.HtmlEncode(dr["FriendLinkDescribe"].ToString()), strTitle);
            }

            // Unlike GetLinks, the list carries no class attribute. _css and the width and height
            // strings go into the markup unencoded.
            return string.Format("<ul>\n{0}</ul>\n", sb.ToString());
        }
        /// <summary>
        /// 获得文章头条模块的HTML代码 (section page 使用 ,头窄有 标题 简介(有长度和不换行设置) 时间。自带超链接)
        /// </summary>
        /// <param name="_cssClass">模块的CSS名称</param>
        /// <param name="_classId">栏目ID</param>
        /// <param name="_rowNum">行数</param>
        /// <param name="_Length">标题长度</param>
        /// <param name="_ContentLength">简介长度</param>
        /// <param name="_dateTimeFormat">日期格式(10),日期格式(g)，如2003-12-12</param>
        /// <param name="_NewsClassVisible">栏目名是否可见</param>
        /// <param name="_NewsTimevisible">时间是否可见</param>
        /// <param name="_NewsIntro">新闻简介是否可见</param>
        /// <returns></returns>
        public static string GetArticleHeadModule(string _cssClass, int _classId, int _rowNum, int _Length, int _ContentLength, string _dateTimeFormat, Boolean _NewsClassVisible, Boolean _NewsTimevisible, Boolean _NewsIntro)
        {
            // Builds headline blocks for the newest articles in a class and its sub-classes. The
            // IsTop flag sorts first, then AddTime newest first.
            PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = factory.DriverDb();

            db.Open();
            //初始化排序
            string Order = "IsTop desc,AddTime DESC"; ;
            //查出点击的大类
            DataTable ScClass = db.DataTable("OrderId,ClassName,FileName,ParentId,ArticleClassId", "ArticleClass"
                    , "ParentId=" + _classId.ToString(), "OrderId ASC");

            //传递 DataTable 以及该栏目ID列出该父栏目下的所有子栏目
            string strWhere = PelleTro.ERP.WebsiteData.Function.ChildIdList(ScClass, "ArticleClassId"
                    , "ParentId", _classId.ToString(), true);

            // Only articles with PreviousPage 0 in the current language are taken, at most _rowNum
            // rows. The Intro column is selected here because the head block shows it.
            DataTable dt = db.DataTable(string.Format("TOP {0} ClassName,ArticleId,Title,FileName,AddTime,IsTop,IsNew,Intro", _rowNum), "ArticleList"
                    , string.Format("SiteLanguage={0} AND ArticleClassId IN ({1}) AND PreviousPage=0 ", PelleTro.ERP.WebsiteData.Website.GetLanguage(), strWhere), Order);
            db.Close();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                // The application root is resolved once per row. It prefixes both link forms so
                // they work from any page depth.
                string strVirPath = VirtualPathUtility.ToAbsolute("~/");
                string strClass = "";

                if (PelleTro.ERP.WebsiteData.Website.IsURLRewriter())  
                {
                    sb.Append("<div class=\"headline\">");
                    if (_NewsClassVisible)
                    {
                        strClass = string.Format("[{0}]", dr["ClassName"]);
                    }
                    // Rewritten link: root, FileName, "-D1-", ArticleId, "-", language and the
                    // postfix. With root "/", FileName "news", id 5 and language 1, this gives
                    // "/news-D1-5-1" followed by the postfix.
                    sb.AppendFormat("<div class=\"headtitle\"><a href=\"" + strVirPath + "{4}-D1-{0}-{3}" + PelleTro.ERP.WebsiteData.Function.GetPostfixName() + "\""
                            + "target=\"_blank\" title=\"{2}\">{5}{1}</a></div>"
                            , dr["ArticleId"], PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)dr["Title"], _Length), dr["Title"], PelleTro.ERP.WebsiteData.Website.GetLanguage(), dr["FileName"], strClass);
                    // The intro is cut to _ContentLength by CutLenStr and always followed by six
                    // dots, even when it was not shortened.
                    sb.AppendFormat("<div class=\"headcontent\">{0}......</div>", PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)dr["Intro"], _ContentLength));
                    if (_NewsTimevisible)
                    {
                        // AddTime is formatted with the caller's pattern, for example
                        // "yyyy-MM-dd".
                        sb.AppendFormat("<div class=\"headdate\">{0}</div>", (Convert.ToDateTime(dr["AddTime"])).ToString(_dateTimeFormat));
                    }
                    sb.Append("</div>\n");
                }
                else
                {
                    sb.Append("<div class=\"headline\">");
                    if (_NewsClassVisible)
                    {
                        strClass = string.Format("[{0}]", dr["ClassName"]);
                    }
                    // Query-string form of the same link, pointing at NewsDetail.aspx with Id,
                    // FileName and Language.
                    sb.AppendFormat("<div class=\"headtitle\"><a href=\"" + strVirPath + "NewsDetail.aspx?Id={0}&FileName={4}&Language={3}\""
                            + " target=\"_blank\" title=\"{2}\">{5}{1}</a></div>"
                            , dr["ArticleId"], PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)dr["Title"], _Length), dr["Title"], PelleTro.ERP.WebsiteData.Website.GetLanguage(), dr["FileName"], strClass);
                    sb.AppendFormat("<div class=\"headcontent\">{0}......</div>", PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)dr["Intro"], _ContentLength));
                    if (_NewsTimevisible)
                    {
                        sb.AppendFormat("<div class=\"headdate\">{0}</div>", (Convert.ToDateTime(dr["AddTime"])).ToString(_dateTimeFormat));
                    }
                    sb.Append("</div>\n");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 获取文章模块的HTML代码  (关键字前面为蓝色 带超链接 在菜单页面显示 头条新闻)
        /// </summary>
        /// <param name="_cssClass">模块的CSS名称</param>
        /// <param name="_classId">栏目ClassID</param>
        /// <param name="_rowNum">行数</param>
        /// <param name="_Length">标题长度</param>
        /// <param name="_dateTimeFormat">日期格式(g)</param>
        /// <param name="_NewsClassVisible">栏目名是否可见</param>
        /// <param name="_NewsTimevisible">时间是否可见</param>
        /// <param name="_IsTop">是否置顶</param>
        /// <returns></returns>
        public static string GetArticleModule(string _cssClass, int _classId, int _rowNum, int _Length, string _dateTimeFormat, Boolean _NewsClassVisible, Boolean _NewsTimevisible, bool _IsTop)
        {
            // Builds a list of article links for a class and its sub-classes. Optional date and
            // class-name spans come before each link.
            PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = factory.DriverDb();

            db.Open();

            // The default order follows the article OrderId and then newest first. When _IsTop is
            // set, pinned articles come first and the pinned icon is shown.
            string Order = "OrderId ASC,AddTime DESC";
            if (_IsTop)
            {
                Order = "IsTop desc,AddTime DESC";
            }
            //查出点击的大类
            DataTable ScClass = db.DataTable("OrderId,ClassName,FileName,ParentId,ArticleClassId", "ArticleClass"
                    , "ParentId=" + _classId.ToString(), "OrderId ASC");

            //传递 DataTable 以及该栏目ID列出该父栏目下的所有子栏目
            string strWhere = PelleTro.ERP.WebsiteData.Function.ChildIdList(ScClass, "ArticleClassId"
                    , "ParentId", _classId.ToString(), true);

            // Same class expansion and filters as GetArticleHeadModule, without the Intro column.
            DataTable dt = db.DataTable(string.Format("TOP {0} ClassName,ArticleId,Title,FileName,AddTime,IsTop,IsNew", _rowNum), "ArticleList"
                    , string.Format("SiteLanguage={0} AND ArticleClassId IN ({1}) AND PreviousPage=0 ", PelleTro.ERP.WebsiteData.Website.GetLanguage(), strWhere), Order);
            db.Close();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                string strVirPath = VirtualPathUtility.ToAbsolute("~/");
                if (PelleTro.ERP.WebsiteData.Website.IsURLRewriter())//URL重写静态化
                {
                    sb.Append("<li>");

                    if (_NewsTimevisible)
                    {
                        sb.AppendFormat("<span class=\"addTime\">{0}</span>", (Convert.ToDateTime(dr["AddTime"])).ToString(_dateTimeFormat));
                    }
                    if (_NewsClassVisible)
                    {
                        sb.AppendFormat("<span  class=\"className\">[{0}]</span>", dr["ClassName"]);
                    }

                    // Articles whose IsNew column reads "1" get the highlight class. Otherwise the
                    // markup is the same.
                    if (dr["IsNew"].ToString() == "1")
                    {
                        sb.AppendFormat("<a href=\"" + strVirPath + "{4}-D1-{0}-{3}" + PelleTro.ERP.WebsiteData.Function.GetPostfixName() + "\""
                            + "target=\"_blank\" title=\"{2}\" class='highlight'>{1}</a>"
                            , dr["ArticleId"], PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)dr["Title"], _Length), dr["Title"], PelleTro.ERP.WebsiteData.Website.GetLanguage()
                            , dr["FileName"]);
                    }
                    else
                    {
                        sb.AppendFormat("<a href=\"" + strVirPath + "{4}-D1-{0}-{3}" + PelleTro.ERP.WebsiteData.Function.GetPostfixName() + "\""
                            + "target=\"_blank\" title=\"{2}\">{1}</a>"
                            , dr["ArticleId"], PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)dr["Title"], _Length), dr["Title"], PelleTro.ERP.WebsiteData.Website.GetLanguage()
                            , dr["FileName"]);
                    }
                    // The up-arrow image is added only when _IsTop is requested and the row's
                    // IsTop reads "1". Its src is relative to the current page.
                    if (_IsTop)
                    {
                        if (dr["IsTop"].ToString() == "1")
                        {
                            sb.Append("<img src='images/up.gif' class='articletop' alt='top' align='absmiddle'/>");
                        }
                    }
                    sb.Append("</li>\n");
                }
                else//非URL重写静态化
                {
                    sb.Append("<li>");

                    if (_NewsTimevisible)
                    {
                        sb.AppendFormat("<span class=\"addTime\">{0}</span>", (Convert.ToDateTime(dr["AddTime"])).ToString(_dateTimeFormat));
                    }
                    if (_NewsClassVisible)
                    {
                        sb.AppendFormat("<span  class=\"className\">[{0}]</span>", dr["ClassName"]);
                    }

                    if (dr["IsNew"].ToString() == "1")
                    {
                        sb.AppendFormat("<a href=\"" + strVirPath + "NewsDetail.aspx?Id={0}&FileName={4}&Language={3}\""
                            + " target=\"_blank\" title=\"{2}\" class='highlight'>{1}</a>"
                            , dr["ArticleId"], PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)dr["Title"], _Length), dr["Title"], PelleTro.ERP.WebsiteData.Website.GetLanguage()
                            , dr["FileName"]);
                    }
                    else
                    {
                        sb.AppendFormat("<a href=\"" + strVirPath + "NewsDetail.aspx?Id={0}&FileName={4}&Language={3}\""
                            + " target=\"_blank\" title=\"{2}\">{1}</a>"
                            , dr["ArticleId"], PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)dr["Title"], _Length), dr["Title"], PelleTro.ERP.WebsiteData.Website.GetLanguage()
                            , dr["FileName"]);
                    }
                    if (_IsTop)
                    {
                        if (dr["IsTop"].ToString() == "1")
                        {
                            sb.Append("<img src='images/up.gif' class='articletop' alt='top' align='absmiddle'/>");
                        }
                    }
                    sb.Append("</li>\n");
                }


            }

            // All items are wrapped in a list with class nl. Only the rewrite check, not the row
            // data, decides which link form each item gets.
            return string.Format("<ul class='nl'>\n{0}</ul>\n", sb.ToString());
        }
        /// <summary>
        /// 语言菜单 22kb  section page 使用 分类新闻
        /// </summary>
        /// <returns></returns>
        public static string GetLanguageMenu()
        {
            // Builds a link to the home page for each language listed in WebsiteInfo.xml.
            System.Collections.SortedList slcms_Language
                        = new System.Collections.SortedList();

            PelleTro.ERP.Data.XmlProvider provider = new PelleTro.ERP.Data.XmlProvider();
            provider.FilePath = HttpContext.Current.Server.MapPath("~/App_Data/WebsiteInfo.xml");
            // ReadNode returns the LanguageList entries keyed by Value with Text as the value.
            // SortedList keeps them sorted by key, so the menu follows key order, not file order.
            slcms_Language = provider.ReadNode("descendant::LanguageList", "Value", "Text");

            // The key list and value list of a SortedList share indexes, so entry i pairs a
            // language code with its display name.
            System.Collections.IList langCodeList
                        = slcms_Language.GetKeyList();
            System.Collections.IList langNameList
                        = slcms_Language.GetValueList();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < slcms_Language.Count; i++)
            {
                string strVirPath = VirtualPathUtility.ToAbsolute("~/");
                if (PelleTro.ERP.WebsiteData.Website.IsURLRewriter())
                {
                    // Rewritten link: root, "index", the language code and the postfix. For
                    // example, code 2 gives "/index2" followed by the postfix.
                    sb.AppendFormat("<li><a href=\"{0}index{1}" + PelleTro.ERP.WebsiteData.Function.GetPostfixName() + "\">{2}</a></li>\n"
                            , strVirPath, langCodeList[i], langNameList[i]);
                }
                else
                {
                    // Query-string form of the home link, passing the code as language.
                    sb.AppendFormat("<li><a href=\"{0}Index.aspx?language={1}\">{2}</a></li>\n"
                            , strVirPath, langCodeList[i], langNameList[i]);
                }
            }

            return string.Format("<ul id=\"languageMenuUl\">\n{0}</ul>\n", sb.ToString());
        }
        /// <summary>
        /// 获得公告模块的HTML代码 (section page 使用 在首页显示公告 有时间、统一的长度,公告长度、)
        /// </summary>
        /// <param name="_cssClass">模块的CSS名称</param>
        /// <param name="_rowNum">行数</param>
        /// <param name="_Length">标题长度</param>
        /// <param name="_dateTimeFormat">日期格式</param>
        /// <returns></returns>
        public static string GetNoticeModule(string _cssClass,
            int _rowNum, int _Length, string _dateTimeFormat)
        {
            // Lists the newest notices of the current language, at most _rowNum of them, each with
            // a cut title, the full title as tooltip and a formatted date.
            PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = factory.DriverDb();

            db.Open();
            DataTable dt = db.DataTable(string.Format("TOP {0} NoticeId,Title,AddTime", _rowNum), "Notice"
                    , string.Format("SiteLanguage={0}", PelleTro.ERP.WebsiteData.Website.GetLanguage()), "AddTime DESC");
            db.Close();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                if (PelleTro.ERP.WebsiteData.Website.IsURLRewriter())   //静态
                {
                    string strVirtPath = VirtualPathUtility.ToAbsolute("~/");
                    // Rewritten link: root, "NoticeDatail", NoticeId, "-", language and the
                    // postfix. For example, notice 7 in language 1 gives "/NoticeDatail7-1"
                    // followed by the postfix.
                    sb.AppendFormat("<li><a href=\"" + strVirtPath + "NoticeDatail{0}-{4}" + PelleTro.ERP.WebsiteData.Function.GetPostfixName()
                                + "\" target=\"_blank\"  title=\"{3}\">{1}</a><span class=\"addTime\">{2}</span></li>\n"
                            , dr["NoticeId"], PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)dr["Title"], _Length)
                            , (Convert.ToDateTime(dr["AddTime"])).ToString(_dateTimeFormat), dr["Title"], PelleTro.ERP.WebsiteData.Website.GetLanguage());
                }
                else
                {
                    // The query-string link has no root prefix, so it resolves relative to the
                    // current page's folder.
                    sb.AppendFormat("<li><a href=\"NoticeDatail.aspx?Id={0}&Language={4}\" target=\"_blank\"  title=\"{3}\">{1}</a><span class=\"addTime\">{2}</span></li>\n"
                            , dr["NoticeId"], PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)dr["Title"], _Length)
                            , (Convert.ToDateTime(dr["AddTime"])).ToString(_dateTimeFormat), dr["Title"], PelleTro.ERP.WebsiteData.Website.GetLanguage());
                }
            }

            return string.Format("<ul>\n{0}</ul>\n", sb.ToString());
        }
        /// <summary>
        ///  获得导航菜单 (获取顶部顶部底部三个部分的导航)
        /// </summary>
        /// <param name="_location">菜单类型：main顶部,top上面边部,bottom底部</param>
        /// <returns></returns>
        public static string GetMenu(string _location)
        {
            // The rewrite setting is read once and reused for every menu item and for the home
            // link.
            bool isURLStatic = PelleTro.ERP.WebsiteData.Website.IsURLRewriter();

            PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = factory.DriverDb();

            db.Open();

            string strLocation = "0";
            // Maps the location name to the stored Location code: main 0, top 1, bottom 2. Unknown
            // names fall back to main's code 0.
            switch (_location)
            {
                case "main": strLocation = "0"; break;
                case "top": strLocation = "1"; break;
                case "bottom": strLocation = "2"; break;
                default: strLocation = "0"; break;
            }

            // Only menu rows marked Show '1' for this language and location are read, ordered by
            // OrderId and then MenuId.
            DataTable dtMenu = db.DataTable("MenuName,FileName,Attributer,Href,Target", "menu"
                    , string.Format("SiteLanguage={0} AND Location={1} AND Show='1' ", PelleTro.ERP.WebsiteData.Website.GetLanguage(), strLocation)
                    , "OrderId ASC,MenuId ASC");
            db.Close();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < dtMenu.Rows.Count; i++)
            {
                DataRow dr = dtMenu.Rows[i];
                // Attributer is cast straight to int, so the column must come back as a 32-bit
                // integer. Any other type or DBNull throws InvalidCastException.
                string strAttributer = ((int)dr["Attributer"]).ToString();
                // Code 901 marks a menu item that links to its stored Href and Target as is,
                // without FileName or language.
                if (strAttributer == "901")
                {
                    string strHref = (string)dr["Href"];
                    sb.AppendFormat("<li><a href=\"{0}\" Target=\"{1}\">{2}</a></li>\n",
                        strHref, (string)dr["Target"], (string)dr["MenuName"]);
                }
                else
                {
                    // FormatMenuUrl maps the Attributer code to the page name used by the
                    // query-string link.
                    string pageName = PelleTro.ERP.WebsiteData.MenuProvider.FormatMenuUrl(strAttributer);
                    string strHref = VirtualPathUtility.ToAbsolute("~/");

                    string strLink = HttpContext.Current.Request.Url.ToString();
                    string strClass = "";
                    // An item is marked thisclass when the full request URL contains its FileName,
                    // and only in the main menu. An empty FileName matches every URL.
                    if (strLink.IndexOf((string)dr["FileName"]) > -1 && strLocation == "0")
                    {
                        strClass = " class='thisclass'";
                    }

                    if (isURLStatic)
                    {
                        // Rewritten link: root, FileName, Attributer, "-", language and the
                        // postfix. For example, FileName "about", attributer 1 and language 2 give
                        // "/about1-2" followed by the postfix.
                        sb.AppendFormat("<li><a href=\"{0}{1}{5}-{4}" + PelleTro.ERP.WebsiteData.Function.GetPostfixName() + "\" Target=\"{2}\"{6}>{3}</a></li>\n",
                            strHref, (string)dr["FileName"], (string)dr["Target"], (string)dr["MenuName"], PelleTro.ERP.WebsiteData.Website.GetLanguage()
                            , strAttributer, strClass);
                    }
                    else
                    {
                        // Query-string form: root, page name, ".aspx", then FileName and Language.
                        sb.AppendFormat("<li><a href=\"{5}{0}.aspx?FileName={1}&Language={4}\" Target=\"{2}\"{6}>{3}</a></li>\n",
                        pageName, (string)dr["FileName"], (string)dr["Target"], (string)dr["MenuName"], PelleTro.ERP.WebsiteData.Website.GetLanguage()
                        , strHref, strClass);
                    }
                }
            }

            // Only the main menu gets a leading home item. Its label comes from the global
            // resource TopPageName, and it always has class first.
            if (_location == "main")
            {
                string strClass = "";
                strClass = " class='first'";

                if (isURLStatic)
                {
                    string strHref = VirtualPathUtility.ToAbsolute("~/");
                    // The list id joins the location with "MenuUl", for example "mainMenuUl". The
                    // home link is "index" plus the language and the postfix, under the root.
                    return string.Format("<ul id=\"{1}MenuUl\">\n<li><a href=\"" + strHref + "index{3}" + PelleTro.ERP.WebsiteData.Function.GetPostfixName()
                        + "\"{4}>{2}</a></li>\n{0}</ul>\n",
                        sb.ToString(), _location, HttpContext.GetGlobalResourceObject("WebResourcesGlobal", "TopPageName")
                        , PelleTro.ERP.WebsiteData.Website.GetLanguage(), strClass);
                }
                else
                {
                    // The non-rewritten home link has no root prefix, so it is relative to the
                    // current page.
                    return string.Format("<ul id=\"{1}MenuUl\">\n<li><a href=\"Index.aspx?Language={3}\"{4}>{2}</a></li>\n{0}</ul>\n",
                        sb.ToString(), _location, HttpContext.GetGlobalResourceObject("WebResourcesGlobal", "TopPageName")
                        , PelleTro.ERP.WebsiteData.Website.GetLanguage(), strClass);
                }
            }
            else
            {
                // Top and bottom menus return only their items. Any other location name is used as
                // is in the list id.
                return string.Format("<ul id=\"{1}MenuUl\">\n{0}</ul>\n",
                        sb.ToString(), _location);
            }
        }
        /// <summary>
        /// 显示网站底部所有信息()
        /// </summary>
        /// <param name="_cssClass"></param>
        /// <param name="_showName"></param>
        /// <returns></returns>
        public static string GetWebsiteInfo(string _cssClass, string _showName)
        {
            PelleTro.ERP.Data.Validate validate = new PelleTro.ERP.Data.Validate();
            string strCopyRight = "<div class='foot'>Powered by <a href='http://www.cwms.example/' class='thisclass' target='_blank'>wqCWMS</a> 1.0&nbsp;&nbsp;Copyright &copy;  2008-2010&nbsp;&nbsp; <a href='http://www.pelletro.example' target='_blank'>Pelletro</a> <span>Inc.</span></div>";
            if (_showName == "CopyRight")
            {
                string strLanguage = PelleTro.ERP.WebsiteData.Website.GetLanguage();
                string strPath = HttpContext.Current.Server.MapPath("~/App_Data/WebsiteInfo.xml");

                PelleTro.ERP.Data.XmlProvider xml = new PelleTro.ERP.Data.XmlProvider(strPath);
                // Selects the Info node whose Language equals the current language. The language
                // is inserted unquoted into the XPath predicate.
                DataRow dr = xml.ReadNode(string.Format("descendant::Info[Language={0}]", strLanguage));
                // When IsValidateCopyRight returns true, only the stored footer is returned.
                // Otherwise the fixed footer markup above is appended to it.
                if (validate.IsValidateCopyRight())
                {
                    return (string)dr["WebsiteBottm"];
                }
                else
                {
                    return ((string)dr["WebsiteBottm"] + strCopyRight);
                }

            }
            else
            {
                return PelleTro.ERP.WebsiteData.Website.GetHtmlValue(_showName);
            }
        }
        /// <summary>
        /// 获取热点文章模块的HTML代码
        /// </summary>
        /// <param name="_cssClass">模块的CSS名称</param>
        /// <param name="_classId">栏目ID</param>
        /// <param name="_rowNum">行数</param>
        /// <param name="_Length">标题长度</param>
        /// <param name="_dateTimeFormat">日期格式(g)</param>
        /// <param name="_showType">排序类型</param>
        /// <param name="_NewsClassVisible">栏目名是否可见</param>
        /// <param name="_NewsTimevisible">时间是否可见</param>
        /// <returns></returns>
        public static string GetHotNewsModule(string _cssClass, int _classId, int _rowNum, int _Length, string _dateTimeFormat, string _showType, Boolean _NewsClassVisible, Boolean _NewsTimevisible)
        {
            // Like GetArticleModule, but restricts articles by a date window chosen through
            // _showType and orders by OrderId and then newest first.
            PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = factory.DriverDb();

            db.Open();

            //查出点击的大类
            DataTable ScClass = db.DataTable("OrderId,ClassName,FileName,ParentId,ArticleClassId", "ArticleClass"
                    , "ParentId=" + _classId.ToString(), "OrderId ASC");

            //传递 DataTable 以及该栏目ID列出该父栏目下的所有子栏目
            string strWhere = PelleTro.ERP.WebsiteData.Function.ChildIdList(ScClass, "ArticleClassId"
                    , "ParentId", _classId.ToString(), true);


            // ReturnStrWhere yields either an empty string or a clause starting with "and". The
            // space before {2} keeps it apart from "PreviousPage=0".
            DataTable dt = db.DataTable(string.Format("TOP {0} ClassName,ArticleId,Title,FileName,AddTime", _rowNum), "ArticleList"
                    , string.Format("SiteLanguage={0} AND ArticleClassId IN ({1}) AND PreviousPage=0 {2}", PelleTro.ERP.WebsiteData.Website.GetLanguage()
                    , strWhere, ReturnStrWhere(_showType)), "OrderId ASC,AddTime DESC");
            db.Close();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                string strVirPath = VirtualPathUtility.ToAbsolute("~/");
                if (PelleTro.ERP.WebsiteData.Website.IsURLRewriter())   //静态
                {
                    sb.Append("<li>");
                    if (_NewsClassVisible)
                    {
                        sb.AppendFormat("<span  class=\"className\">[{0}]</span>", dr["ClassName"]);
                    }
                    // Same rewritten link form as the other article modules, with the date span
                    // placed after the link.
                    sb.AppendFormat("<a href=\"" + strVirPath + "{4}-D1-{0}-{3}" + PelleTro.ERP.WebsiteData.Function.GetPostfixName() + "\""
                        + "target=\"_blank\" title=\"{2}\">{1}</a>"
                            , dr["ArticleId"], PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)dr["Title"], _Length), dr["Title"], PelleTro.ERP.WebsiteData.Website.GetLanguage()
                            , dr["FileName"]);
                    if (_NewsTimevisible)
                    {
                        sb.AppendFormat("<span class=\"addTime\">{0}</span>", (Convert.ToDateTime(dr["AddTime"])).ToString(_dateTimeFormat));
                    }
                    sb.Append("</li>\n");
                }
                else
                {
                    sb.Append("<li>");
                    if (_NewsClassVisible)
                    {
                        sb.AppendFormat("<span  class=\"className\">[{0}]</span>", dr["ClassName"]);
                    }
                    // Query-string form pointing at NewsDetail.aspx, with the date span after the
                    // link.
                    sb.AppendFormat("<a href=\"" + strVirPath + "NewsDetail.aspx?Id={0}&FileName={4}&Language={3}\"" 
                        + " target=\"_blank\" title=\"{2}\">{1}</a>"
                            , dr["ArticleId"], PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)dr["Title"], _Length), dr["Title"], PelleTro.ERP.WebsiteData.Website.GetLanguage()
                            , dr["FileName"]);
                    if (_NewsTimevisible)
                    {
                        sb.AppendFormat("<span class=\"addTime\">{0}</span>", (Convert.ToDateTime(dr["AddTime"])).ToString(_dateTimeFormat));
                    }
                    sb.Append("</li>\n");
                }


            }

            return string.Format("<ul class=\"nl\">\n{0}</ul>\n", sb.ToString());
        }

        /// <summary>
        /// Builds an extra AddTime filter for "day", "week" or "month" that ends at the current
        /// time. Any other value returns an empty string, so no date filter applies.
        /// </summary>
        private static string ReturnStrWhere(string _showType)
        {

            DateTime thisDateTime = DateTime.Now;

            int setDay = 0;
            // setDay is the offset back to this week's Monday. For example, Thursday gives -3, and
            // Sunday gives -6 because the week is taken to start on Monday.
            switch (thisDateTime.DayOfWeek.ToString())
            {
                case "Monday": setDay = 0; break;
                case "Tuesday": setDay = -1; break;
                case "Wednesday": setDay = -2; break;
                case "Thursday": setDay = -3; break;
                case "Friday": setDay = -4; break;
                case "Saturday": setDay = -5; break;
                case "Sunday": setDay = -6; break;
            }

            // setMonth is the offset back to the first of the month. For example, on the 17th it
            // is -16.
            int setMonth = -thisDateTime.Day + 1;


            string strWhere = "";
            switch (_showType)
            {
                case "day":
                    // Subtracting the current hour keeps minutes and seconds. For example,
                    // 14:35:20 becomes 00:35:20 of the same day, not midnight.
                    int hour = -thisDateTime.Hour;
                    DateTime minDayDateTime = thisDateTime.AddHours(hour);
                    // Dates are wrapped in # marks, the Access/Jet date-literal form, and written
                    // with DateTime.ToString() in the current culture's format.
                    strWhere = "and AddTime between #" + minDayDateTime.ToString() + "# and #" + thisDateTime.ToString() + "#";
                    break;
                case "week":
                    // On Monday, the week window is the same as the day window.
                    if (setDay == 0)
                    {
                        int weekHour = -thisDateTime.Hour;
                        DateTime weekDateTime = thisDateTime.AddHours(weekHour);
                        strWhere = "and AddTime between #" + weekDateTime.ToString() + "# and #" + thisDateTime.ToString() + "#";
                    }
                    else
                    {
                        // On other days, the window starts at midnight of Monday. For example, on
                        // Thursday at 10:00 it starts at Monday 00:00.
                        DateTime minWeekDateTime = thisDateTime.Date.AddDays(setDay);
                        strWhere = "and AddTime between #" + minWeekDateTime.ToString() + "# and #" + thisDateTime.ToString() + "#";
                    }
                    break;
                case "month":
                    // The month window starts at midnight of the first day of the current month.
                    DateTime minMonthDateTime = thisDateTime.Date.AddDays(setMonth);
                    strWhere = "and AddTime between #" + minMonthDateTime.ToString() + "# and #" + thisDateTime.ToString() + "#";
                    break;
            }
            return strWhere;
        }


        /// <summary>
        /// 获得友情链接 (section page 使用 友情链接模块)
        /// </summary>
        /// <param name="_css">模块的CSS名称</param>
        /// <param name="_count">多少行</param>
        /// <param name="_width"> 宽度</param>
        /// <param name="_height">高度</param>
        /// <param name="_type">友情链接的类型（true图片或false文字）</param>
        /// <returns></returns>
        public static string GetFriendLink(string _css, int _count, string _width, string _height, bool _type)
        {
            // Returns friend links of a single kind. _type true selects image links and false
            // selects text links.
            PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = factory.DriverDb();

            db.Open();
            // Convert.ToInt32 turns the bool into 1 or 0, compared as the quoted text '1' or '0'
            // against Type.
            DataTable dt = db.DataTable(string.Format("TOP {0} *", _count.ToString()), "friendLink"
                    , string.Format("Type='{0}' AND SiteLanguage={1} AND Auditing<>0", Convert.ToInt32(_type).ToString()
                    , PelleTro.ERP.WebsiteData.Website.GetLanguage()), "");
            db.Close();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];

                string strTitle = "";
                // The image markup is built without checking that the logo file exists, unlike
                // GetAllFriendLink.
                if (_type)
                {
                    strTitle = string.Format("<img src=\"{0}\" width=\"{1}\" height=\"{2}\" alt=\"{3}\"  border=\"0\" />"
                        , VirtualPathUtility.ToAbsolute((string)dr["LogoPath"]), _width, _height, HttpUtility.HtmlEncode((string)dr["FriendLinkDescribe"]));
                }
                else
                {
                    strTitle = HttpUtility.HtmlEncode((string)dr["Title"]);
                }

                sb.AppendFormat("<li><a href=\"{0}\" target=\"_blank\" title=\"{1}\">{2}</a></li>\n"
                        , HttpUtility.HtmlEncode(dr["Url"].ToString()), HttpUtility.HtmlEncode(dr["FriendLinkDescribe"].ToString()), strTitle);
            }

            return string.Format("<ul>\n{0}</ul>\n", sb.ToString());
        }

        /// <summary>
        /// 获取所有的友情链接,不做语言分析.
        /// </summary>
        /// <param name="_css">css定义名称</param>
        /// <param name="_count">需要显示的总数</param>
        /// <param name="_width"></param>
        /// <param name="_height"></param>
        /// <returns></returns>
        public static string GetAllFriendLink(string _css, int _count, string _width, string _height)
        {
            // Same as the other GetAllFriendLink overload with the parameters in a different
            // order. It still filters by the current SiteLanguage and a non-zero Auditing value.
            PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = factory.DriverDb();

            db.Open();
            DataTable dt = db.DataTable(string.Format("TOP {0} *", _count.ToString()), "friendLink"
                    , string.Format("SiteLanguage={0} AND Auditing<>0", PelleTro.ERP.WebsiteData.Website.GetLanguage()), "");
            db.Close();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];

                string strTitle = "";
                string strImgPath = (string)dr["LogoPath"];
                // As in the other overload, an empty path or a missing file falls back to the
                // encoded Title text.
                if ((strImgPath + " " != " ") && System.IO.File.Exists(HttpContext.Current.Server.MapPath(strImgPath)))
                {
                    strTitle = string.Format("<img src=\"{0}\" width=\"{1}\" height=\"{2}\" alt=\"{3}\"  border=\"0\" />"
                        , VirtualPathUtility.ToAbsolute((string)dr["LogoPath"]), _width, _height, HttpUtility.HtmlEncode((string)dr["FriendLinkDescribe"]));
                }
                else
                {
                    strTitle = HttpUtility.HtmlEncode((string)dr["Title"]);
                }

                sb.AppendFormat("<li><a href=\"{0}\" target=\"_blank\" title=\"{1}\">{2}</a></li>\n"
                        , HttpUtility.HtmlEncode(dr["Url"].ToString()), HttpUtility.HtmlEncode(dr["FriendLinkDescribe"].ToString()), strTitle);
            }

            return string.Format("<ul>\n{0}</ul>\n", sb.ToString());
        }

        /// <summary>
        /// 获取时间(首页中 section page)分页 length
        /// </summary>
        /// <returns></returns>
        public static string GetTimer()
        {
            // Takes the text before the first space of the current culture's date-time string,
            // which is the date part when the format puts a space between date and time.
            string strDateTime = System.DateTime.Now.ToString();
            // If the culture's string has no space, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            int intLength = strDateTime.IndexOf(" ");
            return strDateTime.Substring(0, intLength);
        }

        /// <summary>
        /// 访问量显示 
        /// </summary>
        /// <returns></returns>
        public static string GetVisitQuantity()
        {
            // A session that already holds a Count returns that value. A new session reads the
            // stored total instead.
            if (HttpContext.Current.Session["Count"] == null)
            {
                // The application lock is held around the read so that sessions on other requests
                // wait while the count is read. An exception before UnLock would keep it held.
                HttpContext.Current.Application.Lock();

                PelleTro.ERP.Data.DbFactory factory = new PelleTro.ERP.Data.DbFactory();
                PelleTro.ERP.Data.IDb db = factory.DriverDb();

                db.Open();
                // Reads the first row of the visit table with no filter or order. An empty table
                // gives count 0.
                DataRow dr = db.TopRow("*", "visitquantity", "", "");
                int count = 0;
                if (dr != null)
                {
                    count = Convert.ToInt32(dr["Count"]);
                }
                db.Close();
                HttpContext.Current.Application.UnLock();

                // Returns the stored total plus one for this visit. For example, a stored 41 shows
                // "42".
                return (count + 1).ToString();
            }
            else
            {
                return HttpContext.Current.Session["Count"].ToString();
            }
        }

        /// <summary>
        /// 获取更多友情链接的HTML
        /// </summary>
        /// <returns></returns>
        public static string GetOperatFriendLink()
        {
            // Returns two links, one to apply for a friend link and one to the full list, labelled
            // from the OperatFriendLink.ascx local resources.
            string strApplyUrl;
            string strAllLinksUrl;
            string strLanguage = PelleTro.ERP.WebsiteData.Website.GetLanguage();
            if (PelleTro.ERP.WebsiteData.Website.IsURLRewriter())
            {
                // Rewritten targets: an application-relative name, the language and the postfix.
                // For example, language 2 gives "~/ApplatFriendLink2" followed by the postfix.
                strApplyUrl = string.Format("~/ApplatFriendLink{0}", strLanguage) + PelleTro.ERP.WebsiteData.Function.GetPostfixName();
                strAllLinksUrl = string.Format("~/ALLFriendLink{0}", strLanguage) + PelleTro.ERP.WebsiteData.Function.GetPostfixName();
            }
            else 
            {
                strApplyUrl = "~/ApplatFriendLink.aspx?Language=" + strLanguage;
                strAllLinksUrl = "~/ALLFriendLink.aspx?Language=" + strLanguage;
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // ToAbsolute resolves the "~/" path against the application root. The label uses the
            // hlApplate.Text resource, and ToString throws if that resource is missing.
            sb.Append("<a href='" + VirtualPathUtility.ToAbsolute(strApplyUrl) + "'>" + System.Web.HttpContext.GetLocalResourceObject("OperatFriendLink.ascx", "hlApplate.Text").ToString() + "</a>");
            // The second link uses the htMore.Text resource. The two anchors are joined with no
            // separator between them.
            sb.Append("<a href='" + VirtualPathUtility.ToAbsolute(strAllLinksUrl) + "'>" + System.Web.HttpContext.GetLocalResourceObject("OperatFriendLink.ascx", "htMore.Text").ToString() + "</a>");
            return sb.ToString();
        }

    }
}

using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Channels and their classes put straight into the site's database, and links read off a page.</summary>
    internal static class Channels
    {
        /// <summary>A channel (menu row) of the given type: 1 pages, 2 news, 3 pictures, 4 products.</summary>
        public static int Menu(Site site, int type, string fileName, string name, int language = 1, string limitGroup = "")
        {
            return site.Execute("INSERT INTO menu (MenuName, FileName, Attributer, SiteLanguage, LimitGruop) VALUES (?, ?, ?, ?, ?)",
                name, fileName, type, language, limitGroup);
        }

        /// <summary>A class in articleClass, picClass or productClass; parent 0 is the channel's root class.</summary>
        public static int Class(Site site, string table, int menu, int parent, string fileName, string name, int language = 1, string limitGroup = "")
        {
            return site.Execute("INSERT INTO " + table + " (ClassName, FileName, MenuId, ParentId, SiteLanguage, LimitGruop) VALUES (?, ?, ?, ?, ?, ?)",
                name, fileName, menu, parent, language, limitGroup);
        }

        /// <summary>A channel with its root class of the same file name; gives the menu id and the root class id.</summary>
        public static int[] WithRoot(Site site, int type, string table, string fileName, string name, int language = 1)
        {
            int menu = Menu(site, type, fileName, name, language);
            return new[] { menu, Class(site, table, menu, 0, fileName, name, language) };
        }

        /// <summary>The first link target on the page that matches the pattern, HTML-decoded.</summary>
        public static string Link(Page page, string pattern)
        {
            Match link = Regex.Match(page.Html, "href=[\"'](" + pattern + ")[\"']");
            Assert.True(link.Success, "no link " + pattern + " on " + page.Url);
            return System.Web.HttpUtility.HtmlDecode(link.Groups[1].Value);
        }

        /// <summary>The texts of the links to the given page, in page order.</summary>
        public static string[] Titles(Page page, string target)
        {
            return Regex.Matches(page.Html, "href=[\"'][^\"']*" + Regex.Escape(target) + "[^\"']*[\"'][^>]*>\\s*(?:<img[^>]*>\\s*(?:<br />)?\\s*)?([^<]+)")
                .Cast<Match>().Select(m => m.Groups[1].Value.Trim()).ToArray();
        }

        /// <summary>The page the side search box opens: posts one panel (News, Pic or Product) and reads the window.open address.</summary>
        public static string SearchBox(Browser browser, Page page, string panel, string button, string className, string text)
        {
            Page posted = browser.Post(page, button, panel + "Class", className, panel + "Content", text);
            Match open = Regex.Match(posted.Html, "window.open\\('([^']*)'\\)");
            return open.Success ? open.Groups[1].Value : null;
        }
    }
}

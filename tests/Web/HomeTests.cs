/*
 * Drives the public home page and its side search through the Browser helper. Tests seed menus,
 * articles, notices and links in SQL, then check the rendered HTML. They cover the default and
 * chosen language, how long a chosen language lasts, that the visit counter rises once per new
 * browser, the footer, and that search text survives intact into the result address. Count and
 * Content extract the counter value and the Content query parameter from pages and addresses.
 */
using System;
using System.Linq;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 1, 2, 26 and 27: the home page, its language, the visit counter and the site information; the side search box.</summary>
    [Collection("Site")]
    public class HomeTests
    {
        private readonly Site site;

        public HomeTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void HomePageShowsTheSeededContentOfItsLanguage()
        {
            // Seeds a language-1 menu with Attributer 2 and ShowMiddle 1, a root article class
            // under it and one article, so that the menu link and the article both reach the home
            // page.
            int menu = site.Execute("INSERT INTO menu (MenuName, FileName, Attributer, Show, Target, SiteLanguage, ShowMiddle) VALUES ('公司新闻', 'homenews', 2, 1, '_self', 1, 1)");
            int root = site.Execute("INSERT INTO articleClass (ClassName, FileName, MenuId, SiteLanguage) VALUES ('公司新闻', 'homenews', ?, 1)", menu);
            site.Execute("INSERT INTO article (ArticleClassId, Title, MenuId, SiteLanguage, AddTime) VALUES (?, '新品发布会', ?, 1, '2026-12-01 10:00:00')", root, menu);
            site.Execute("INSERT INTO notice (Title, NoticeContent, SiteLanguage) VALUES ('春节放假通知', '放假七天', 1)");
            site.Execute("INSERT INTO notice (Title, NoticeContent, SiteLanguage) VALUES ('Holiday notice', 'seven days', 2)");
            site.Execute("INSERT INTO friendLink (Title, Type, Url, SiteLanguage, Auditing) VALUES ('合作伙伴', 0, 'http://partner.example/', 1, 1)");

            Page home = new Browser(site).Get("Index.aspx");

            Assert.Equal(200, home.Status);
            Assert.Equal("text/html; charset=utf-8", home.ContentType);
            // Removes carriage returns so the title match does not depend on the server's line
            // endings.
            Assert.Contains("<title>\n\tPelleTro 企业网站\n</title>", home.Html.Replace("\r", ""));
            Assert.Contains("News.aspx?FileName=homenews&Language=1\" Target=\"_self\">公司新闻</a>", home.Html);
            Assert.Contains("新品发布会", home.Html);
            Assert.Contains("春节放假通知", home.Html);
            // Without a language parameter the page uses language 1, so the language-2 notice must
            // not show.
            Assert.DoesNotContain("Holiday notice", home.Html);
            Assert.Contains("合作伙伴", home.Html);
        }

        [Fact]
        public void TheChosenLanguageStaysForTheVisit()
        {
            Browser visitor = new Browser(site);
            // The lower-case "language" parameter is accepted. The next request carries no
            // parameter yet stays in English, and it offers a link back to Chinese.
            Page english = visitor.Get("Index.aspx?language=2");
            Assert.Contains("PelleTro Enterprise Site", english.Html);
            Assert.Contains(">Home</a>", english.Html);

            Page next = visitor.Get("Index.aspx");
            Assert.Contains(">Home</a>", next.Html);
            Assert.Contains("Index.aspx?language=1\">中文</a>", next.Html);

            Assert.Contains(">首页</a>", visitor.Get("Index.aspx?Language=1").Html);
            // An unknown language value in a fresh browser falls back to the Chinese page.
            Assert.Contains(">首页</a>", new Browser(site).Get("Index.aspx?language=99").Html);
        }

        [Fact]
        public void TheCounterCountsEachVisitOnce()
        {
            Browser first = new Browser(site);
            // A repeat request from the same browser does not raise the counter, a new browser
            // raises it by one, and the stored Count equals the displayed value.
            int count = Count(first.Get("Index.aspx"));
            Assert.Equal(count, Count(first.Get("Index.aspx")));
            Assert.Equal(count + 1, Count(new Browser(site).Get("Index.aspx")));
            Assert.Equal(count + 1, Convert.ToInt32(site.Scalar("SELECT Count FROM visitquantity")));
        }

        [Fact]
        public void SiteInformationAndTheUnlicensedFooter()
        {
            Page home = new Browser(site).Get("Index.aspx?language=2");
            Assert.Contains("<strong>PelleTro Enterprise Site</strong>", home.Html);
            Assert.Contains("<p>Copyright &copy; PelleTro. All rights reserved.</p><div class='foot'>Powered by", home.Html);
        }

        [Fact]
        public void TheSearchBoxHandsTheWholeTextToTheResultPage()
        {
            // WithRoot gives the menu id at [0] and the root class id at [1], as the article
            // inserts use them; Attributer 2, 3 and 4 create news, picture and product channels.
            int[] news = Channels.WithRoot(site, 2, "articleClass", "h11news", "搜索新闻");
            site.Execute("INSERT INTO article (ArticleClassId, Title, MenuId, SiteLanguage) VALUES (?, 'Tom & Jerry', ?, 1)", news[1], news[0]);
            site.Execute("INSERT INTO article (ArticleClassId, Title, MenuId, SiteLanguage) VALUES (?, 'Tom Sawyer', ?, 1)", news[1], news[0]);
            Channels.WithRoot(site, 3, "picClass", "h11pics", "搜索图片");
            Channels.WithRoot(site, 4, "productClass", "h11goods", "搜索产品");
            Browser visitor = new Browser(site);
            Page page = visitor.Get("News.aspx?FileName=h11news&Language=1");

            // SearchBox returns the result address. "Tom & Jerry" must reach the result page
            // whole, so only that article matches and "Tom Sawyer" does not.
            string found = Channels.SearchBox(visitor, page, "News", "btnNSearch", "h11news", "Tom & Jerry");
            // Link texts are HTML-decoded before comparing because the page renders & as &amp;.
            Assert.Equal(new[] { "Tom & Jerry" }, Channels.Titles(visitor.Get(found), "NewsDetail.aspx").Select(System.Web.HttpUtility.HtmlDecode));
            // A double quote, an apostrophe and a percent sign must all survive the trip through
            // the Content parameter.
            Assert.Equal("Say \"hi\"", Content(Channels.SearchBox(visitor, page, "Pic", "btnPicSearch", "h11pics", "Say \"hi\"")));
            Assert.Equal("it's 5% off", Content(Channels.SearchBox(visitor, page, "Product", "btnPsearch", "h11goods", "it's 5% off")));
        }

        private static string Content(string address)
        {
            // Keeps the query from '?' onward, which ParseQueryString accepts; it URL-decodes the
            // values, so Content=it%27s+5%25+off comes back as "it's 5% off".
            return System.Web.HttpUtility.ParseQueryString(address.Substring(address.IndexOf('?')))["Content"];
        }

        private static int Count(Page page)
        {
            // Captures the digits inside the counter label rendered by the VisitQuantity1 control.
            var match = System.Text.RegularExpressions.Regex.Match(page.Html, "VisitQuantity1_lbCount\">(\\d+)<");
            Assert.True(match.Success, "no visit counter on " + page.Url);
            return int.Parse(match.Groups[1].Value);
        }
    }
}

/*
 * Checks that the two developer pages render the module controls they host. The data comes from
 * one news, one picture and one product channel, each given a class whose id is fixed at 8001. The
 * rows are written straight to the database. INSERT OR REPLACE means an existing class row with
 * that id is overwritten instead of raising a key conflict on the shared database. Two further
 * tests check that friend-link text is HTML-encoded and that the timer prints today's date.
 */
using System;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>The developers' pages Test.aspx and myTest.aspx render the module controls they host (classes 8001).</summary>
    [Collection("Site")]
    public class ModulePageTests
    {
        private readonly Site site;

        public ModulePageTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void TheModulePagesShowTheirClassesContent()
        {
            int news = site.Execute("INSERT INTO menu (MenuName, FileName, Attributer, Show, SiteLanguage, ShowMiddle) VALUES ('模块新闻8', 'mod8news', 2, 1, 1, 1)");
            int pics = site.Execute("INSERT INTO menu (MenuName, FileName, Attributer, Show, SiteLanguage, ShowMiddle) VALUES ('模块图片8', 'mod8pics', 3, 1, 1, 1)");
            int products = site.Execute("INSERT INTO menu (MenuName, FileName, Attributer, Show, SiteLanguage) VALUES ('模块产品8', 'mod8prods', 4, 1, 1)");
            // The fixed class id 8001 is paired with each channel's returned menu id, so every
            // class belongs to the channel just inserted.
            site.Execute("INSERT OR REPLACE INTO articleClass (ArticleClassId, ClassName, FileName, MenuId, SiteLanguage) VALUES (8001, '新闻类8', 'mod8news', ?, 1)", news);
            site.Execute("INSERT OR REPLACE INTO picClass (PicClassId, ClassName, FileName, MenuId, SiteLanguage) VALUES (8001, '图片类8', 'mod8pics', ?, 1)", pics);
            site.Execute("INSERT OR REPLACE INTO productClass (ProductClassId, ClassName, FileName, MenuId, SiteLanguage) VALUES (8001, '产品类8', 'mod8prods', ?, 1)", products);
            int article = site.Execute("INSERT INTO article (ArticleClassId, Title, MenuId, SiteLanguage, Intro, IsTop) VALUES (8001, '模块文章八', ?, 1, '文章导读八', 1)", news);
            site.Execute("INSERT INTO pic (PicClassId, Title, PicPathSmall, PicShortContent, MenuId, SiteLanguage) VALUES (8001, '模块图片八', '~/upload/pic8.jpg', '图片简介八', ?, 1)", pics);
            site.Execute("INSERT INTO product (ProductClassId, ProductName, ProductNumber, Price, MenuId, SiteLanguage) VALUES (8001, '模块产品八', 'P-8', 12.5, ?, 1)", products);
            // The detail link is built from the article id that Execute returns, so the expected
            // HTML on both pages matches this run's row.
            string detail = "/NewsDetail.aspx?Id=" + article + "&FileName=mod8news&Language=1";

            Page test = new Browser(site).Get("Test.aspx");
            // Test.aspx opens the article in a new window, with the title repeated in the title
            // attribute.
            Assert.Contains(detail + "\" target=\"_blank\" title=\"模块文章八\"", test.Html);
            Assert.Contains("href=\"../News.aspx?FileName=mod8news&Language=1\"", test.Html);
            // The stored "~/upload/..." path must be rendered as a site-rooted "/upload/..." URL.
            Assert.Contains("<img src=\"/upload/pic8.jpg\" alt=\"模块图片八\" />", test.Html);
            Assert.Contains("[图片类8]", test.Html);
            // Carriage returns are stripped so the multi-line fragment matches whatever line
            // endings the page uses. The stored price 12.5 must print with two decimals as 12.50.
            Assert.Contains("模块产品八</a>\n    <span class=\"productNumber\">P-8</span>\n    <span class=\"price\">12.50</span>", test.Html.Replace("\r", ""));
            Assert.Contains("<h3>模块图片8</h3>", test.Html);
            Assert.Contains("href=\"ALLFriendLink.aspx?Language=1\"", test.Html);
            Assert.Contains("MemberLogin1_LoginBt", test.Html);

            Page myTest = new Browser(site).Get("myTest.aspx");
            // The headline combines the class name in brackets with the title, and the intro is
            // followed by "......".
            Assert.Contains("<div class=\"headtitle\"><a href=\"" + detail + "\" target=\"_blank\" title=\"模块文章八\">[新闻类8]模块文章八</a></div><div class=\"headcontent\">文章导读八......</div>", myTest.Html);
            Assert.Contains("<a href=\"" + detail + "\" target=\"_blank\" title=\"模块文章八\">模块文章八</a>", myTest.Html);
            // The article's IsTop flag of 1 produces the "top" span after its link.
            Assert.Contains("<a href='" + detail + "'>模块文章八</a> <span class=\"top\">top</span>", myTest.Html);
            Assert.Contains("<img src=\"/upload/pic8.jpg\" alt=\"模块图片八\" />", myTest.Html);
        }

        [Fact]
        public void AllLinksShowTheirTitlesAndDescriptionsAsText()
        {
            site.Execute("INSERT INTO friendLink (Title, Type, Url, FriendLinkDescribe, SiteLanguage, Auditing) VALUES ('Salt & Pepper <Co>', 0, 'http://sp8.example/?a=1&b=2', 'Say \"hello\"', 1, 1)");
            // Every piece must be encoded for HTML: the & in the URL becomes &amp;, the quotes in
            // the description become &quot;, and the title's &, < and > are encoded too.
            Assert.Contains("<a href=\"http://sp8.example/?a=1&amp;b=2\" target=\"_blank\" title=\"Say &quot;hello&quot;\">Salt &amp; Pepper &lt;Co&gt;</a>",
                new Browser(site).Get("Test.aspx").Html);
        }

        [Fact]
        public void TheTimerShowsTodaysDate()
        {
            // The expected date is computed in the test with the zh-CN short date pattern "d", so
            // it has to equal the label the server renders on the same day.
            Assert.Contains("<span id=\"Timer1_lbTime\">" + DateTime.Now.ToString("d", new System.Globalization.CultureInfo("zh-CN")) + "</span>",
                new Browser(site).Get("Test.aspx").Html);
        }
    }
}

/*
 * Walks a visitor through a site started with the URL rewrite rules file, following only links
 * that the pages themselves print. The test inserts a news channel with eleven articles and a
 * second part for the first one, a picture channel, a product channel and a single page. It then
 * moves from the home page through the list pages, an article's parts, the all-news list, the
 * detail pages and back home. Follow does each hop: it resolves the link against the current
 * page's address and checks that the server answered with status 200 at that same rewritten path.
 */
using System;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Issue 15: with URL rewriting on, the rewritten links the pages print lead to their pages.</summary>
    [Collection("Site")]
    public class RewriteTests
    {
        [Fact]
        public void AVisitorFollowsTheRewrittenLinksThroughTheSite()
        {
            using (Site site = new Site("~/App_Data/URLRewriter.config"))
            {
                // The returned pair is used as the menu id at index 0 and the class id at index 1;
                // the picture and product channels below follow the same pattern.
                int[] news = Channels.WithRoot(site, 2, "articleClass", "i15news", "十五新闻");
                int first = 0;
                // Eleven articles, each added an hour-stamped day after the one before, so their
                // add times rise with i.
                for (int i = 1; i <= 11; i++)
                {
                    int id = site.Execute("INSERT INTO article (ArticleClassId, Title, ArticleContent, MenuId, SiteLanguage, AddTime) VALUES (?, ?, '第一页', ?, 1, ?)",
                        news[1], "十五文章" + i, news[0], "2026-01-" + i.ToString("00") + " 10:00:00");
                    // The ternary keeps the id of the first inserted article, because it only
                    // assigns while first is still zero.
                    first = first == 0 ? id : first;
                }
                // A second row with the first article's title whose PreviousPage points at it;
                // this is the second part that the Next button must reach.
                int second = site.Execute("INSERT INTO article (ArticleClassId, Title, ArticleContent, MenuId, SiteLanguage, PreviousPage) VALUES (?, '十五文章1', '第二页', ?, 1, ?)", news[1], news[0], first);
                int[] pics = Channels.WithRoot(site, 3, "picClass", "i15pics", "十五图片");
                site.Execute("INSERT INTO pic (PicClassId, Title, MenuId, SiteLanguage) VALUES (?, '十五图', ?, 1)", pics[1], pics[0]);
                int[] goods = Channels.WithRoot(site, 4, "productClass", "i15goods", "十五产品");
                site.Execute("INSERT INTO ProductConfig (MenuId, AttributeNum) VALUES (?, 0)", goods[0]);
                site.Execute("INSERT INTO product (ProductClassId, ProductName, MenuId, SiteLanguage) VALUES (?, '十五台灯', ?, 1)", goods[1], goods[0]);
                int about = Channels.Menu(site, 1, "i15about", "十五简介");
                site.Execute("INSERT INTO singlePage (Title, FileName, PageContent, MenuId, SiteLanguage) VALUES ('十五简介', 'i15about', '<p>十五年老店</p>', ?, 1)", about);
                Browser visitor = new Browser(site);

                Page home = visitor.Get("index1.html");
                Page channel = Follow(visitor, home, "/i15news2-1\\.html");
                // The "<" after each title pins the whole title, so "十五文章1<" cannot match inside
                // "十五文章10" or "十五文章11".
                Assert.Contains("十五文章11<", channel.Html);
                Page next = Follow(visitor, channel, "/i15news2-1-2\\.html");
                Assert.Contains("十五文章1<", next.Html);
                Assert.DoesNotContain("十五文章11<", next.Html);
                // The detail link is matched in its unrewritten query form, with the first
                // article's id followed by more parameters.
                Page article = Follow(visitor, next, "[^\"']*NewsDetail\\.aspx\\?Id=" + first + "&[^\"']*");
                Page secondPart = visitor.Post(article, "Next");
                // The Next postback lands on the rewritten detail address of the second part,
                // built from its row id.
                Assert.Equal("/i15news-D1-" + second + "-1.html", secondPart.Url.AbsolutePath);
                Assert.Contains("第二页", secondPart.Html);
                Assert.Equal("/i15news-D1-" + first + "-1.html", visitor.Post(secondPart, "Previous").Url.AbsolutePath);

                Page allNews = Follow(visitor, Follow(visitor, home, "/AllNews\\.html"), "/A2/1-2\\.html");
                Assert.Contains("十五文章1<", allNews.Html);
                // A failed login posted back from a rewritten list page must still answer 200 and
                // show the same list.
                Page postedBack = visitor.Post(allNews, "LoginBt", "MemberName", "nobody15", "Password", "wrong");
                Assert.Equal(200, postedBack.Status);
                Assert.Contains("十五文章1<", postedBack.Html);

                Assert.Contains("十五图", Follow(visitor, Follow(visitor, home, "/i15pics3-1\\.html"), "[^\"']*PicDetail\\.aspx[^\"']*").Html);
                Assert.Contains("十五台灯", Follow(visitor, Follow(visitor, home, "/i15goods4-1\\.html"), "[^\"']*ProductDetail\\.aspx[^\"']*").Html);
                Page single = Follow(visitor, home, "/i15about1-1\\.html");
                Assert.Contains("十五年老店", single.Html);
                Assert.Contains("PelleTro 企业网站</strong>", Follow(visitor, single, "/index1\\.html").Html);
            }
        }

        /// <summary>Follows the first link on the page that matches the pattern and checks that its address was served.</summary>
        private static Page Follow(Browser visitor, Page from, string pattern)
        {
            string href = Channels.Link(from, pattern);
            // Resolving against from.Url handles relative hrefs such as "../x.html"; only the path
            // and query are sent, because Get takes a site-relative address.
            Page page = visitor.Get(new Uri(from.Url, href).PathAndQuery);
            Assert.Equal(200, page.Status);
            // The check drops the query and leading dots and slashes, so an href of
            // "../i15news2-1.html?x=1" must be served at a path ending in "i15news2-1.html". This
            // shows the server did not move to another address.
            Assert.EndsWith(href.Split('?')[0].TrimStart('.', '/'), page.Url.AbsolutePath);
            return page;
        }
    }
}

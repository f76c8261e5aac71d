/*
 * Covers single pages, the notice list and detail pages, the site search, the advanced search and
 * the site map. Data is seeded through direct inserts and the Channels helpers and checked in the
 * returned HTML. Paging is tested two ways. Notices are paged by following a page=2 link, and site
 * search results by a postback on SearchListPager. Tests using SiteLanguage 2 expect the English
 * labels Home and Notice, and the rest use language 1.
 */
using System.Linq;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 15 to 20: single pages, notices, the site-wide and advanced searches and the site map.</summary>
    [Collection("Site")]
    public class PageNoticeSearchTests
    {
        private readonly Site site;

        public PageNoticeSearchTests(Site site)
        {
            this.site = site;
        }

        private int Article(int articleClass, int menu, string title, string author, string date)
        {
            // Every article gets the same body and a 10:00 time on the given date.
            return site.Execute("INSERT INTO article (ArticleClassId, Title, Author, ArticleContent, MenuId, SiteLanguage, AddTime) VALUES (?, ?, ?, '<p>正文</p>', ?, 1, ?)",
                articleClass, title, author, menu, date + " 10:00:00");
        }

        [Fact]
        public void SinglePageShowsItsContentAndItsSubPages()
        {
            int menu = Channels.Menu(site, 1, "i7about", "关于我们");
            int root = site.Execute("INSERT INTO singlePage (Title, FileName, PageContent, MenuId, SiteLanguage) VALUES ('公司简介', 'i7about', '<p>成立于2001年</p>', ?, 1)", menu);
            // ParentId ties the contact page to the root page. The root page must link to it with
            // "&amp;" in the HTML, and its breadcrumb then shows the parent before the child.
            site.Execute("INSERT INTO singlePage (Title, FileName, PageContent, MenuId, SiteLanguage, ParentId) VALUES ('联系方式', 'i7contact', '<p>电话 123</p>', ?, 1, ?)", menu, root);
            Browser visitor = new Browser(site);

            Page page = visitor.Get("SinglePage.aspx?FileName=i7about&Language=1");

            Assert.Contains("<h2>公司简介</h2>", page.Html);
            Assert.Contains("<p>成立于2001年</p>", page.Html);
            Page sub = visitor.Get(Channels.Link(page, "/SinglePage\\.aspx\\?FileName=i7contact&amp;Language=1"));
            Assert.Contains("<p>电话 123</p>", sub.Html);
            Assert.Contains("\">公司简介</a>&gt;<a href=\"/SinglePage.aspx?FileName=i7contact&Language=1\">联系方式</a></div>", sub.Html);
        }

        [Fact]
        public void NoticesAreListedNewestFirstAndOpenOneByOne()
        {
            for (int i = 1; i <= 12; i++)
            {
                // Twelve language-2 notices are dated far ahead, so they come out as the newest.
                site.Execute("INSERT INTO notice (Title, NoticeContent, SiteLanguage, AddTime) VALUES (?, ?, 2, ?)", "i7 notice " + i.ToString("00"), "Text " + i, "2099-01-" + i.ToString("00") + " 10:00:00");
            }
            Browser visitor = new Browser(site);

            Page first = visitor.Get(Channels.Link(visitor.Get("Index.aspx?Language=2"), "allNotice\\.aspx\\?Language=2"));

            // Newest first with 10 per page means page one runs from notice 12 to notice 03, and
            // page two starts with 02 and 01.
            Assert.Equal(new[] { "i7 notice 12", "i7 notice 11" }, Channels.Titles(first, "NoticeDatail.aspx").Take(2));
            Assert.Equal(10, Channels.Titles(first, "NoticeDatail.aspx").Length);
            Page second = visitor.Get("allNotice.aspx" + Channels.Link(first, "\\?[^\"]*page=2"));
            Assert.Equal(new[] { "i7 notice 02", "i7 notice 01" }, Channels.Titles(second, "NoticeDatail.aspx").Take(2));

            Page notice = visitor.Get(Channels.Link(second, "/NoticeDatail\\.aspx\\?Id=\\d+&Language=2"));
            Assert.Contains("<span id=\"ctl00_Main_NoticeTitle\">i7 notice 02</span>", notice.Html);
            Assert.Contains("<span id=\"ctl00_Main_NoticeContent\">Text 2</span>", notice.Html);
            Assert.Contains(">Home</a>&gt; Notice </div>", notice.Html);
            // The list for language 1 must show no second page, so language-2 notices do not count
            // toward it.
            Assert.DoesNotContain("page=2", visitor.Get("allNotice.aspx?Language=1").Html);
        }

        [Fact]
        public void SiteSearchMergesArticlesPicturesAndProductsAndPagesByPostBack()
        {
            int[] news = Channels.WithRoot(site, 2, "articleClass", "i7sitenews", "站内新闻");
            for (int i = 1; i <= 11; i++)
            {
                Article(news[1], news[0], "i7丝绸新闻" + i.ToString("00"), "王五", "2026-01-" + i.ToString("00"));
            }
            int[] pics = Channels.WithRoot(site, 3, "picClass", "i7sitepics", "站内图片");
            int pic = site.Execute("INSERT INTO pic (PicClassId, Title, MenuId, SiteLanguage) VALUES (?, 'i7丝绸图片', ?, 1)", pics[1], pics[0]);
            int[] products = Channels.WithRoot(site, 4, "productClass", "i7siteprods", "站内产品");
            int product = site.Execute("INSERT INTO product (ProductClassId, ProductName, MenuId, SiteLanguage) VALUES (?, 'i7丝绸围巾', ?, 1)", products[1], products[0]);
            Browser visitor = new Browser(site);

            // The keyword matches 11 articles, one picture and one product. Page one holds 10
            // articles, and page two holds article 01 followed by the product and picture links.
            Page first = visitor.Get("SearchResults.aspx?KeyWord=i7丝绸");

            Assert.Equal(10, Channels.Titles(first, "NewsDetail.aspx?Id=").Length);
            // The pager is driven by a postback with argument "2", not by a URL.
            Page second = visitor.PostBack(first, "SearchListPager", "2");
            Assert.Equal(new[] { "i7丝绸新闻01" }, Channels.Titles(second, "NewsDetail.aspx?Id="));
            Assert.Contains("href='/ProductDetail.aspx?id=" + product + "&fileName=i7siteprods&Language=1'>i7丝绸围巾</a>", second.Html);
            Page picture = visitor.Get(Channels.Link(second, "PicDetail\\.aspx\\?id=" + pic + "&fileName=i7sitepics&Language=1"));
            Assert.Contains("<h1>i7丝绸图片</h1>", picture.Html);

            // A new keyword posted from the results page redirects to a KeyWord query. It is
            // unescaped before comparing because the URL carries the Chinese text percent-encoded.
            Page other = visitor.Post(first, "Button1", "TB_KeyWord", "丝绸围巾");
            Assert.Equal("?KeyWord=丝绸围巾", System.Uri.UnescapeDataString(other.Url.Query));
            Assert.Equal(new[] { "i7丝绸围巾" }, Channels.Titles(other, "ProductDetail.aspx"));
        }

        [Fact]
        public void EmptySiteSearchOffersTheAdvancedSearch()
        {
            int[] news = Channels.WithRoot(site, 2, "articleClass", "i7emptynews", "空搜新闻");
            Article(news[1], news[0], "i7空搜文章", "i7记者", "2026-02-01");
            Browser visitor = new Browser(site);

            // An empty keyword renders no result block and offers the advanced form instead. Its
            // category list is filled from the channels.
            Page form = visitor.Get("SearchResults.aspx?KeyWord=");

            Assert.DoesNotContain("id=\"searchResult\"", form.Html);
            Assert.Contains("<option value=\"i7emptynews\">空搜新闻</option>", form.Html);
            // Search type "other" matches the author, so the reporter's name finds the article
            // even though its title does not contain it.
            Page found = visitor.Post(form, "Button1", "txtKeyWord", "i7记者", "rbtnSearchType", "other", "ddlCategory", "i7emptynews");
            Assert.Equal("/SuperSearch.aspx", found.Url.AbsolutePath);
            Assert.Equal(new[] { "i7空搜文章" }, Channels.Titles(found, "NewsDetail.aspx"));
        }

        [Fact]
        public void AdvancedSearchKeepsToTheChosenTypeCategoryAndDates()
        {
            int[] news = Channels.WithRoot(site, 2, "articleClass", "i7adv", "高级新闻");
            int[] other = Channels.WithRoot(site, 2, "articleClass", "i7advother", "其它新闻");
            Article(news[1], news[0], "i7高级五月", "i7作者", "2026-05-10");
            Article(news[1], news[0], "i7高级六月", "王五", "2026-06-10");
            Article(other[1], other[0], "i7高级别类", "王五", "2026-05-12");
            Browser visitor = new Browser(site);
            Page form = visitor.Get("WebSearch.aspx?Language=1");

            // The date range keeps only the May article of the chosen category. The June one fails
            // dateTo, and the other channel's article fails the category.
            Page found = visitor.Post(form, "Button1", "txtKeyWord", "i7高级", "rbtnSearchType", "title", "Main$ddlCategory", "i7adv", "dateFrom", "2026-05-01", "dateTo", "2026-05-31");

            Assert.Equal("/SuperSearch.aspx", found.Url.AbsolutePath);
            Assert.Equal(new[] { "i7高级五月" }, Channels.Titles(found, "NewsDetail.aspx"));
            // Searching again from the results page puts keyWord and searchType into the query
            // string, and the author search finds only the article with that author.
            Page byAuthor = visitor.Post(found, "BTSearch", "WebSiteSearch2$txtKeyWord", "i7作者", "rbtnSearchType", "other");
            Assert.Equal("?keyWord=i7作者&searchType=other", System.Uri.UnescapeDataString(byAuthor.Url.Query));
            Assert.Equal(new[] { "i7高级五月" }, Channels.Titles(byAuthor, "NewsDetail.aspx"));
        }

        [Fact]
        public void SiteMapShowsTheChannelsWithTheirClassTrees()
        {
            // Every row here is in language 2. The Events class hangs under Map news and must show
            // with the tree marker.
            int[] news = Channels.WithRoot(site, 2, "articleClass", "i7mapnews", "Map news", 2);
            Channels.Class(site, "articleClass", news[0], news[1], "i7mapevents", "Events", 2);
            Channels.WithRoot(site, 4, "productClass", "i7mapprods", "Map products", 2);
            // This menu row must stay off the map.
            site.Execute("INSERT INTO menu (MenuName, FileName, Attributer, SiteLanguage, IsMapShow) VALUES ('Hidden', 'i7maphidden', 1, 2, 1)");

            Page map = new Browser(site).Get("SiteMap.aspx?Language=2");

            Assert.Contains("<a href=\"/News.aspx?FileName=i7mapnews&Language=2\" Target=\"_self\"><h2>Map news</h2></a>", map.Html);
            Assert.Contains("┠&nbsp;<a href='News.aspx?FileName=i7mapevents&Language=2'><h2>Events</h2></a>", map.Html);
            Assert.Contains("<h2>Map products</h2>", map.Html);
            Assert.DoesNotContain("<h2>Hidden</h2>", map.Html);
        }
    }
}

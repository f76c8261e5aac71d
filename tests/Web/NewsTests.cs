/*
 * Exercises the public news pages as a visitor, both anonymous and logged in. Channels and class
 * trees are built with the Channels helpers, and articles go in through the local Article helper.
 * The HTML is read back with Channels.Titles and Channels.Link, and tests often follow a link
 * found on one page to reach the next. The order of requests matters because one Browser carries
 * state between them. The AllNews page depends on the channel browsed before it, and a member
 * login opens a restricted channel for later requests. Each test uses its own i7 file names so its
 * channels stay apart on the shared site.
 */
using System;
using System.Linq;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 3 to 7 and 32: channel menus, news lists, articles, the news search and group restrictions.</summary>
    [Collection("Site")]
    public class NewsTests
    {
        private readonly Site site;

        public NewsTests(Site site)
        {
            this.site = site;
        }

        private int Article(int articleClass, int menu, string title, string date, string content = "", int previous = 0, int top = 0)
        {
            // Every article gets the same author and a 10:00 time on the given date. Its KeyWords
            // are the title plus a fixed suffix, which the keywords meta tag must show.
            // PreviousPage holds the id of the page this one continues, with 0 for a first page.
            return site.Execute("INSERT INTO article (ArticleClassId, Title, Author, ArticleContent, MenuId, SiteLanguage, AddTime, PreviousPage, IsTop, KeyWords) VALUES (?, ?, '王五', ?, ?, 1, ?, ?, ?, ?)",
                articleClass, title, content, menu, date + " 10:00:00", previous, top, title + "关键词");
        }

        [Fact]
        public void MainMenuLinksEveryChannelAndMarksTheCurrentOne()
        {
            Channels.WithRoot(site, 2, "articleClass", "i7menunews", "菜单新闻");
            Channels.WithRoot(site, 3, "picClass", "i7menupics", "菜单图片");
            // This menu row carries its own Href and Target, which the main menu must output
            // unchanged.
            site.Execute("INSERT INTO menu (MenuName, FileName, Attributer, Href, Target, SiteLanguage) VALUES ('合作网站', 'i7menulink', 901, 'http://partner.example/', '_blank', 1)");
            Browser visitor = new Browser(site);

            Page news = visitor.Get("News.aspx?FileName=i7menunews&Language=1");

            // Only the channel being viewed gets class='thisclass'.
            Assert.Contains("/News.aspx?FileName=i7menunews&Language=1\" Target=\"_self\" class='thisclass'>菜单新闻</a>", news.Html);
            Assert.Contains("<a href=\"http://partner.example/\" Target=\"_blank\">合作网站</a>", news.Html);
            // Channels.Link takes a regular expression, hence the escaped "?".
            Page pictures = visitor.Get(Channels.Link(news, "/Pictrue.aspx\\?FileName=i7menupics&Language=1"));
            Assert.Contains("<h2>菜单图片</h2>", pictures.Html);
        }

        [Fact]
        public void NewsChannelShowsItsClassTreeAndPagesThroughItsArticles()
        {
            int[] channel = Channels.WithRoot(site, 2, "articleClass", "i7news", "新闻中心");
            int corp = Channels.Class(site, "articleClass", channel[0], channel[1], "i7newscorp", "公司动态");
            Channels.Class(site, "articleClass", channel[0], channel[1], "i7newstrade", "行业资讯");
            // The top article is dated before the others, yet it must still lead the list.
            Article(channel[1], channel[0], "置顶通知", "2025-12-01", top: 1);
            // Eleven dated articles plus the top one make 12. Page one holds the top one and 动态11
            // down to 动态03, which is 10 titles. Page two holds 动态02 and 动态01.
            for (int i = 1; i <= 11; i++)
            {
                Article(corp, channel[0], "动态" + i.ToString("00"), "2026-01-" + i.ToString("00"));
            }
            Browser visitor = new Browser(site);

            Page first = visitor.Get("News.aspx?FileName=i7news&Language=1");

            Assert.Contains("<a href=\"Index.aspx?Language=1\" >首页</a>&gt;<a href=\"/News.aspx?FileName=i7news&Language=1\">新闻中心</a>", first.Html);
            Assert.Contains("<span id=\"ctl00_Side_SideMenuTitle\">新闻中心</span>", first.Html);
            Assert.Contains("href=\"/News.aspx?FileName=i7newscorp&amp;Language=1\">公司动态</a>", first.Html);
            Assert.Contains("href=\"/News.aspx?FileName=i7newstrade&amp;Language=1\">行业资讯</a>", first.Html);
            string[] titles = Channels.Titles(first, "NewsDetail.aspx");
            Assert.Equal(new[] { "置顶通知", "动态11", "动态10" }, titles.Take(3));
            Assert.Equal(10, titles.Length);
            // The pager link is matched only from its query string, so it is appended to
            // News.aspx.
            Page second = visitor.Get("News.aspx" + Channels.Link(first, "\\?[^\"]*page=2"));
            Assert.Equal(new[] { "动态02", "动态01" }, Channels.Titles(second, "NewsDetail.aspx"));

            // An unknown file name must still answer 200, just with no articles.
            Page unknown = visitor.Get("News.aspx?FileName=i7nosuch&Language=1");
            Assert.Equal(200, unknown.Status);
            Assert.Empty(Channels.Titles(unknown, "NewsDetail.aspx"));
        }

        [Fact]
        public void AllNewsListsTheChannelLastBrowsed()
        {
            int[] channel = Channels.WithRoot(site, 2, "articleClass", "i7allnews", "全部新闻频道");
            int sub = Channels.Class(site, "articleClass", channel[0], channel[1], "i7allnewssub", "子栏目");
            Article(channel[1], channel[0], "频道文章", "2026-02-01");
            Article(sub, channel[0], "子栏目文章", "2026-02-02");
            Browser visitor = new Browser(site);
            // This visit records the channel as last browsed. The AllNews link followed from the
            // home page then lists both the root article and the subclass article.
            visitor.Get("News.aspx?FileName=i7allnews&Language=1");

            Page home = visitor.Get("Index.aspx?Language=1");
            Page all = visitor.Get(Channels.Link(home, "AllNews\\.aspx\\?Language=1"));

            Assert.Contains(">首页  </a>> 所有新闻", all.Html);
            Assert.Equal(new[] { "频道文章", "子栏目文章" }, Channels.Titles(all, "NewsDetail.aspx"));
        }

        [Fact]
        public void ArticleShowsItsPagesOneAfterAnother()
        {
            int[] channel = Channels.WithRoot(site, 2, "articleClass", "i7detail", "详细");
            int first = Article(channel[1], channel[0], "多页文章", "2026-03-01", "<p>第一页内容</p>");
            // Passing the first article's id as PreviousPage makes this the second page of the
            // same article.
            int second = Article(channel[1], channel[0], "多页文章", "2026-03-01", "<p>第二页内容</p>", first);
            Browser reader = new Browser(site);

            Page one = reader.Get("NewsDetail.aspx?Id=" + first + "&FileName=i7detail&Language=1");

            Assert.Contains("<h1>多页文章</h1>", one.Html);
            Assert.Contains("作者：王五", one.Html);
            Assert.Contains("发布时间：2026-03-01", one.Html);
            Assert.Contains("<p>第一页内容</p>", one.Html);
            Assert.Contains("<meta name=\"keywords\" content=\"多页文章关键词\" />", one.Html);
            Assert.Contains("<meta name=\"description\" content=\"第一页内容\" />", one.Html);
            Assert.Contains("\">详细</a>&gt; 正文 </div>", one.Html);
            // The first page has no Previous control, and later the last page has no Next control.
            Assert.DoesNotContain("$Previous", one.Html);

            Page two = reader.Post(one, "Next");
            // Posting Next lands on the second article's own URL, which keeps the same file name
            // and language.
            Assert.Equal("?Id=" + second + "&FileName=i7detail&Language=1", two.Url.Query);
            Assert.Contains("<p>第二页内容</p>", two.Html);
            Assert.DoesNotContain("$Next", two.Html);

            Assert.Contains("<p>第一页内容</p>", reader.Post(two, "Previous").Html);
        }

        [Fact]
        public void SearchBoxFindsArticlesInsideAClassTree()
        {
            int[] channel = Channels.WithRoot(site, 2, "articleClass", "i7find", "查找新闻");
            int sub = Channels.Class(site, "articleClass", channel[0], channel[1], "i7findsub", "查找子类");
            Article(channel[1], channel[0], "第一季度报告", "2026-04-01");
            // A match in the body text also counts. The article without the word is left out, and
            // so is the other channel's article that has the word in its title, because the search
            // stays inside the searched class tree.
            Article(sub, channel[0], "年度总结", "2026-04-02", "<p>包括第二季度</p>");
            Article(sub, channel[0], "招聘启事", "2026-04-03");
            int[] other = Channels.WithRoot(site, 2, "articleClass", "i7findother", "别的新闻");
            Article(other[1], other[0], "别处的季度报告", "2026-04-04");
            Browser visitor = new Browser(site);
            Page news = visitor.Get("News.aspx?FileName=i7find&Language=1");

            string result = Channels.SearchBox(visitor, news, "News", "btnNSearch", "i7find", "季度");

            // The search box leads to NewsResult.aspx, with the search text URL-encoded in
            // Content.
            Assert.Equal("NewsResult.aspx?FileName=i7find&Content=" + System.Web.HttpUtility.UrlEncode("季度"), result);
            Assert.Equal(new[] { "第一季度报告", "年度总结" }, Channels.Titles(visitor.Get(result), "NewsDetail.aspx"));
            Assert.Contains("没有找到符合条件的记录", visitor.Get("NewsResult.aspx?FileName=i7find&Content=没有的词").Html);
        }

        [Fact]
        public void RestrictedChannelAsksForLoginAndLetsOnlyItsGroupsIn()
        {
            int gold = site.Execute("INSERT INTO MemberGroup (GroupName, SiteLanguage) VALUES ('i7金牌会员', 1)");
            int silver = site.Execute("INSERT INTO MemberGroup (GroupName, SiteLanguage) VALUES ('i7银牌会员', 1)");
            // The password is stored as its MD5 through the site's own Function.MD5, so a login
            // with the plain text can succeed.
            string password = PelleTro.ERP.WebsiteData.Function.MD5("i7secret");
            site.Execute("INSERT INTO member (MemberName, Password, SiteLanguage, MemberGroup) VALUES ('i7gold', ?, 1, ?)", password, gold);
            // Three channels are each limited to one group id prefixed with "_". The third id is
            // gold's digits followed by 2, so if gold were 3 the limit would read "_32". The test
            // expects gold members to be refused there, which shows the group match is not a
            // prefix match.
            foreach (var channel in new[] { Tuple.Create("i7vip", gold), Tuple.Create("i7vipsilver", silver), Tuple.Create("i7vipgold2", gold * 10 + 2) })
            {
                int menu = Channels.Menu(site, 2, channel.Item1, "会员专区", limitGroup: "_" + channel.Item2);
                int root = Channels.Class(site, "articleClass", menu, 0, channel.Item1, "会员专区", limitGroup: "_" + channel.Item2);
                Article(root, menu, "会员文章", "2026-05-01");
            }
            Browser member = new Browser(site);

            // Before login, the restricted channel shows the login prompt and its login box, and
            // lists no articles.
            Page locked = member.Get("News.aspx?FileName=i7vip&Language=1");
            Assert.Contains("请先登录会员后再查看本栏目内容", locked.Html);
            Assert.Contains("MemberLogin1$LoginBt", locked.Html);
            Assert.Empty(Channels.Titles(locked, "NewsDetail.aspx"));

            // Logging in through the box on the locked page reopens the channel with its article.
            Page opened = member.Post(locked, "MemberLogin1$LoginBt", "MemberLogin1$MemberName", "i7gold", "MemberLogin1$Password", "i7secret");
            Assert.Equal(new[] { "会员文章" }, Channels.Titles(opened, "NewsDetail.aspx"));

            // A member whose group is not allowed is sent to /Limit.aspx.
            Page limit = member.Get("News.aspx?FileName=i7vipsilver&Language=1");
            Assert.Equal("/Limit.aspx", limit.Url.AbsolutePath);
            Assert.Contains("您所在的会员组无权查看本栏目内容", limit.Html);
            Assert.Equal("/Limit.aspx", member.Get("News.aspx?FileName=i7vipgold2&Language=1").Url.AbsolutePath);
            // A fresh browser that logs in from the "_gold2" page must also end on /Limit.aspx.
            Browser boxLogin = new Browser(site);
            Page gold2 = boxLogin.Get("News.aspx?FileName=i7vipgold2&Language=1");
            Assert.Equal("/Limit.aspx", boxLogin.Post(gold2, "MemberLogin1$LoginBt", "MemberLogin1$MemberName", "i7gold", "MemberLogin1$Password", "i7secret").Url.AbsolutePath);
        }
    }
}

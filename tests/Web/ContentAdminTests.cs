/*
 * Checks the back office for channels, article classes, articles and single pages, using an admin
 * Browser that keeps its session across the page posts. Each test adds its own channels through
 * AddChannel, which posts the channel form and reads the new MenuId back from the menu table. Row
 * and InRow pick one grid row out of a page so that a post can name that row's button or input.
 * Pages walks a multi-page article along its PreviousPage links to give the page contents in
 * reading order. Assertions compare page messages, front-end pages and SQL results from the shared
 * Site database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 69 to 82: channels, article classes, articles and single pages in the back office.</summary>
    [Collection("Site")]
    public class ContentAdminTests
    {
        private readonly Site site;

        public ContentAdminTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void AChannelIsAddedOnceAndShowsInTheFrontMenu()
        {
            Browser admin = Admin.Browser(site);
            Page form = admin.Get("admin/ChannelAdd.aspx");
            // Takes the value of the first member-group checkbox so that the channel is saved
            // limited to that group.
            string group = Regex.Match(form.Html, @"\$chkListGroup\$0"" value=""(\d+)""").Groups[1].Value;
            Page added = admin.Post(form, "Add", "MenuName", "公司新闻12", "FileName", "chnews12", "AttributerList", "2",
                "LocationList", "0", "MiddelShow", "1", "chkListGroup$0", group);
            Assert.Contains("频道添加成功！", added.Html);
            int id = MenuId("chnews12");
            Assert.Contains("Article.aspx?menuId=" + id + "\">公司新闻12</a>", added.Html);
            // The group limit is stored as an underscore followed by the group id.
            Assert.Equal("_" + group, site.Scalar("SELECT LimitGruop FROM menu WHERE MenuId=?", id));

            // A second channel with the same file name must be refused, leaving one menu row.
            Page taken = admin.Post(added, "Add", "MenuName", "又一个12", "FileName", "chnews12", "AttributerList", "2");
            Assert.Contains("该文件名已存在", taken.Html);
            Assert.Equal(1L, site.Scalar("SELECT COUNT(*) FROM menu WHERE FileName='chnews12'"));

            Page home = new Browser(site).Get("Index.aspx");
            Assert.Contains("News.aspx?FileName=chnews12&Language=1\" Target=\"_self\">公司新闻12</a>", home.Html);
        }

        [Fact]
        public void AnEditedChannelPassesItsNameToItsRootClass()
        {
            Browser admin = Admin.Browser(site);
            // Opening each channel's article page comes before the edit, and the later queries
            // expect that channel to have an articleClass row with ParentId 0.
            int other = AddChannel(admin, "别的12", "chother12", "2");
            admin.Get("admin/Article.aspx?menuId=" + other);
            int id = AddChannel(admin, "旧名12", "chold12", "2");
            admin.Get("admin/Article.aspx?menuId=" + id);

            Page edit = admin.Get("admin/ChannelEdit.aspx?Id=" + id);
            Assert.Contains("value=\"chold12\"", edit.Html);
            string group = Regex.Match(edit.Html, @"\$chkListGroup\$0"" value=""(\d+)""").Groups[1].Value;
            Page saved = admin.Post(edit, "Update", "MenuName", "新名12", "FileName", "chnew12", "Show", "0", "chkListGroup$0", group);
            Assert.Contains("频道更新成功！", saved.Html);
            Assert.Equal("新名12|chnew12|0", site.Scalar("SELECT MenuName || '|' || FileName || '|' || Show FROM menu WHERE MenuId=?", id));
            // The root class must take the channel's new name, file name and group.
            Assert.Equal("新名12|chnew12|_" + group, site.Scalar("SELECT ClassName || '|' || FileName || '|' || LimitGruop FROM articleClass WHERE MenuId=? AND ParentId=0", id));
            // The other channel's class must keep no group, and IFNULL turns a NULL into an empty
            // string so the comparison still holds.
            Assert.Equal("", site.Scalar("SELECT IFNULL(LimitGruop, '') FROM articleClass WHERE MenuId=?", other));
        }

        [Fact]
        public void AChannelOfGroupTwelveDoesNotTickGroupOne()
        {
            Browser admin = Admin.Browser(site);
            site.Execute("INSERT INTO MemberGroup (Id, GroupName, SiteLanguage) VALUES (1012, '十二组12', 2)");
            int id = AddChannel(admin, "十二组频道12", "chgroup12", "2");
            // The limit is set straight in the database to a group that the edit form's checkbox
            // list may not show.
            site.Execute("UPDATE menu SET LimitGruop='_1012' WHERE MenuId=?", id);
            // Saving the form unchanged must leave "_1012" as it is. That string begins with "_1",
            // so reading it as group 1 would alter the stored value.
            Page saved = admin.Post(admin.Get("admin/ChannelEdit.aspx?Id=" + id), "Update");
            Assert.Contains("频道更新成功！", saved.Html);
            Assert.Equal("_1012", site.Scalar("SELECT LimitGruop FROM menu WHERE MenuId=?", id));
        }

        [Fact]
        public void TheChannelListSavesOrderAndDeletes()
        {
            Browser admin = Admin.Browser(site);
            int kept = AddChannel(admin, "保留12", "chkeep12", "1");
            int gone = AddChannel(admin, "删除12", "chgone12", "1");

            Page list = admin.Get("admin/ChannelList.aspx");
            // Matching "Id=5'" with the closing quote keeps the row for id 5 from being confused
            // with the row for id 50. The order box of that row is set to 7.
            Page ordered = admin.Post(list, InRow(list, "Id=" + kept + "'", "OrderBt"), InRow(list, "Id=" + kept + "'", "tborder"), "7");
            Assert.Contains("排序号编辑成功！", ordered.Html);
            Assert.Equal(7, Convert.ToInt32(site.Scalar("SELECT OrderId FROM menu WHERE MenuId=?", kept)));

            // Ticking one row's delete checkbox removes only that channel, and the kept channel's
            // edit link must still appear.
            Page deleted = admin.Post(ordered, "btnDelete", InRow(ordered, "Id=" + gone + "'", "chkDelete"), "on");
            Assert.Contains("频道删除成功！", deleted.Html);
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM menu WHERE MenuId=?", gone));
            Assert.Contains("ChannelEdit.aspx?Id=" + kept + "'", deleted.Html);
        }

        [Fact]
        public void ArticleClassesAreAddedEditedAndDeletedButNotTheRoot()
        {
            Browser admin = Admin.Browser(site);
            int id = AddChannel(admin, "分类频道12", "chclass12", "2");
            admin.Get("admin/Article.aspx?menuId=" + id);
            Page classes = admin.Get("admin/ArticleClass.aspx");
            // The root class row has no edit button.
            Assert.DoesNotContain("EditBt", Row(classes, "<td>chclass12</td>"));

            Page added = admin.Post(classes, "AddClass", "ClassName", "行业动态12", "FileName", "hy12");
            Assert.Contains("分类添加成功！", added.Html);
            Assert.Contains("该文件名已存在", admin.Post(added, "AddClass", "ClassName", "重复12", "FileName", "hy12").Html);

            Page editing = admin.Post(added, InRow(added, "<td>hy12</td>", "EditBt"));
            // The row's ctl00 input is its order number, so 3 ends up in OrderId. ParentId>0 in
            // the query below excludes the root class.
            Page edited = admin.Post(editing, "UpdateBt", InRow(editing, "value=\"hy12\"", "ClassName"), "行业新闻12",
                InRow(editing, "value=\"hy12\"", "ctl00"), "3");
            Assert.Contains("分类编辑成功！", edited.Html);
            Assert.Equal("行业新闻12|3", site.Scalar("SELECT ClassName || '|' || OrderId FROM articleClass WHERE FileName='hy12' AND ParentId>0"));

            Page deleted = admin.Post(edited, "btnDelete", InRow(edited, "<td>hy12</td>", "chkDelete"), "on");
            Assert.Contains("分类删除成功！", deleted.Html);
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM articleClass WHERE FileName='hy12'"));
        }

        [Fact]
        public void SelectAllDeletesTheSubClassesButNotTheRoot()
        {
            Browser admin = Admin.Browser(site);
            int id = AddChannel(admin, "全选频道12", "chall12", "2");
            admin.Get("admin/Article.aspx?menuId=" + id);
            Page added = admin.Post(admin.Get("admin/ArticleClass.aspx"), "AddClass", "ClassName", "全选子类12", "FileName", "allsub12");
            // Selecting all and then deleting must leave only the root class, so group_concat
            // gives just its file name.
            Page deleted = admin.Post(admin.Post(added, "btnAll"), "btnDelete");
            Assert.Contains("分类删除成功！", deleted.Html);
            Assert.Equal("chall12", site.Scalar("SELECT group_concat(FileName) FROM articleClass WHERE MenuId=?", id));
        }

        [Fact]
        public void ArticlesOfOneOrSeveralPagesAreAddedAndShowOnTheHomePage()
        {
            Browser admin = Admin.Browser(site);
            // MiddelShow is passed as an extra field pair so that the channel's articles appear on
            // the home page.
            int id = AddChannel(admin, "文章频道12", "charticle12", "2", "MiddelShow", "1");
            Page form = admin.Get("admin/Article.aspx?menuId=" + id);
            Page added = admin.Post(form, "Add", "ArticleTitle", "单页文章12", "ArticleContent", "<p>一页</p>", "AddTime", "2026-03-05");
            Assert.Contains("文章添加成功！", added.Html);
            // A second article with the same title in the same class is refused, and the count
            // below confirms only one row.
            Page again = admin.Post(added, "Add", "ArticleTitle", "单页文章12", "ArticleContent", "<p>重复</p>");
            Assert.Contains("该类中已存在此标题的文章", again.Html);
            Assert.Equal(1L, site.Scalar("SELECT COUNT(*) FROM article WHERE Title='单页文章12' AND AddTime LIKE '2026-03-05%'"));

            // Insert starts a multi-page article and moves to ArticleInsert.aspx. Each further
            // Insert adds a page, and Edit saves the last page and goes back to Article.aspx.
            Page next = admin.Post(added, "Insert", "ArticleTitle", "多页文章12", "ArticleContent", "第一页");
            Assert.EndsWith("admin/ArticleInsert.aspx", next.Url.AbsolutePath);
            next = admin.Post(next, "Insert", "ArticleContent", "第二页");
            Page saved = admin.Post(next, "Edit", "ArticleContent", "第三页");
            Assert.EndsWith("admin/Article.aspx", saved.Url.AbsolutePath);
            Assert.Equal(new[] { "第一页", "第二页", "第三页" }, Pages("多页文章12"));

            Page home = new Browser(site).Get("Index.aspx");
            foreach (string title in new[] { "单页文章12", "多页文章12" })
            {
                // The home page links to an article's first page, which is the row with
                // PreviousPage 0.
                object article = site.Scalar("SELECT ArticleId FROM article WHERE Title=? AND PreviousPage=0", title);
                Assert.Contains("NewsDetail.aspx?Id=" + article + "&FileName=charticle12", home.Html);
            }
            // Both lists are sorted so that the order of the channel page does not matter.
            Assert.Equal(new[] { "多页文章12", "单页文章12" }.OrderBy(t => t), Channels.Titles(new Browser(site).Get("News.aspx?FileName=charticle12&Language=1"), "NewsDetail.aspx").OrderBy(t => t));
        }

        [Fact]
        public void TheArticleFormWithoutAMenuIdSavesInTheChannelItCameFrom()
        {
            Browser admin = Admin.Browser(site);
            int id = AddChannel(admin, "无号频道12", "chnoid12", "2");
            admin.Get("admin/Article.aspx?menuId=" + id);
            // Without a menuId, the form takes its channel from the previous visit in the same
            // session.
            Page form = admin.Get("admin/Article.aspx");
            admin.Post(form, "Add", "ArticleTitle", "无号文章12", "ArticleContent", "一页");
            Assert.Equal(id, Convert.ToInt32(site.Scalar("SELECT MenuId FROM article WHERE Title='无号文章12'")));
            Page next = admin.Post(form, "Insert", "ArticleTitle", "无号多页12", "ArticleContent", "第一页");
            admin.Post(next, "Edit", "ArticleContent", "第二页");
            Assert.Equal(new[] { "第一页", "第二页" }, Pages("无号多页12"));
            // Both pages of the article must carry the channel's MenuId.
            Assert.Equal(2L, site.Scalar("SELECT COUNT(*) FROM article WHERE Title='无号多页12' AND MenuId=?", id));
        }

        [Fact]
        public void ANextPageMayGoIntoAnotherClassAndTheFirstKeepsItsIntro()
        {
            Browser admin = Admin.Browser(site);
            int id = AddChannel(admin, "跨类频道12", "chsplit12", "2");
            admin.Get("admin/Article.aspx?menuId=" + id);
            admin.Post(admin.Get("admin/ArticleClass.aspx"), "AddClass", "ClassName", "另一类12", "FileName", "split12");
            string other = site.Scalar("SELECT ArticleClassId FROM articleClass WHERE FileName='split12'").ToString();
            Page next = admin.Post(admin.Get("admin/Article.aspx?menuId=" + id), "Insert", "ArticleTitle", "跨类文章12", "ArticleContent", "第一页",
                "Intro", "跨类简介", "rbl_IsTop", "1", "tb_KeyWords", "一页词");
            // The second page is saved into another class with its own keywords.
            admin.Post(next, "Edit", "ArticleClassIdList", other, "ArticleContent", "第二页", "tb_KeyWords", "二页词");
            Assert.Equal(new[] { "第一页", "第二页" }, Pages("跨类文章12"));
            // The first page must keep the intro, top flag and keywords posted with it.
            Assert.Equal("跨类简介|1|一页词", site.Scalar("SELECT Intro || '|' || IsTop || '|' || KeyWords FROM article WHERE Title='跨类文章12' AND PreviousPage=0"));
        }

        [Fact]
        public void TheArticleListSearchesEditsAndDeletes()
        {
            Browser admin = Admin.Browser(site);
            int id = AddChannel(admin, "列表频道12", "chlist12", "2");
            Page form = admin.Get("admin/Article.aspx?menuId=" + id);
            form = admin.Post(form, "Add", "ArticleTitle", "甲文章12", "ArticleContent", "甲");
            admin.Post(form, "Add", "ArticleTitle", "乙文章12", "ArticleContent", "乙");

            Page list = admin.Get("admin/ArticleList.aspx");
            // The search text matches the B article's title only, so the A article must not be
            // listed.
            Page found = admin.Post(list, "Search", "ArticleTitle", "乙文章");
            Assert.Contains(">乙文章12</a>", found.Html);
            Assert.DoesNotContain(">甲文章12</a>", found.Html);

            Page editing = admin.Post(list, InRow(list, ">甲文章12<", "EditBt"));
            // Renaming to a title that already exists is refused. The edit button is posted again
            // below to reopen the row before the valid edit.
            Assert.Contains("数据库中已有此标题的新闻", admin.Post(editing, "UpdateBt", "gvtbTitle", "乙文章12").Html);
            editing = admin.Post(list, InRow(list, ">甲文章12<", "EditBt"));
            Page edited = admin.Post(editing, "UpdateBt", "gvtbTitle", "丙文章12", "gvtbAuthor", "张三");
            Assert.Contains(">丙文章12</a>", edited.Html);
            Assert.Equal("张三", site.Scalar("SELECT Author FROM article WHERE Title='丙文章12'"));

            Page deleted = admin.Post(edited, "btnDelete", InRow(edited, ">乙文章12<", "chkDelete"), "on");
            Assert.Contains("文章删除成功！", deleted.Html);
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM article WHERE Title='乙文章12'"));
        }

        [Fact]
        public void ArticlePagesAreWalkedInsertedAndDeleted()
        {
            Browser admin = Admin.Browser(site);
            int id = AddChannel(admin, "编辑频道12", "chedit12", "2");
            Page form = admin.Get("admin/Article.aspx?menuId=" + id);
            Page next = admin.Post(form, "Insert", "ArticleTitle", "编辑文章12", "ArticleContent", "第一页");
            admin.Post(next, "Edit", "ArticleContent", "第二页");
            long first = (long)site.Scalar("SELECT ArticleId FROM article WHERE Title='编辑文章12' AND PreviousPage=0");

            Page edit = admin.Get("admin/ArticleEdit.aspx?ArticleId=" + first);
            // The first page has no Previous button.
            Assert.DoesNotContain("$Previous\"", edit.Html);
            // Next saves the first page's content and keywords, then opens the second page.
            Page second = admin.Post(edit, "Next", "ArticleContent", "第一页改", "tb_KeyWords", "一页关键");
            Page saved = admin.Post(second, "Edit", "ArticleContent", "第二页改", "tb_KeyWords", "二页关键");
            Assert.EndsWith("admin/ArticleList.aspx", saved.Url.AbsolutePath);
            Assert.Equal(new[] { "第一页改", "第二页改" }, Pages("编辑文章12"));
            Assert.Equal("一页关键", site.Scalar("SELECT KeyWords FROM article WHERE ArticleId=?", first));

            // This page is 3 + 40 = 43 characters long.
            string longPage = "插入甲" + new string('长', 40);
            // Button2 starts inserting pages after the current one and moves to
            // ArticleEditInsert.aspx. The two posts that follow place their pages between the
            // first and second pages.
            Page insert = admin.Post(admin.Get("admin/ArticleEdit.aspx?ArticleId=" + first), "Button2", "ArticleContent", "第一页改");
            Assert.EndsWith("admin/ArticleEditInsert.aspx", insert.Url.AbsolutePath);
            insert = admin.Post(insert, "Button2", "ArticleContent", longPage);
            admin.Post(insert, "Edit", "ArticleContent", "插入乙");
            Assert.Equal(new[] { "第一页改", longPage, "插入乙", "第二页改" }, Pages("编辑文章12"));

            long inserted = (long)site.Scalar("SELECT ArticleId FROM article WHERE ArticleContent='插入乙'");
            // Button1 on the inserted page deletes it and shows the page before it, which is the
            // long one. The chain then closes over the gap.
            Page after = admin.Post(admin.Get("admin/ArticleEdit.aspx?ArticleId=" + inserted), "Button1");
            Assert.Contains(longPage, after.Html);
            Assert.Equal(new[] { "第一页改", longPage, "第二页改" }, Pages("编辑文章12"));
        }

        [Fact]
        public void ASinglePageChannelKeepsItsContent()
        {
            Browser admin = Admin.Browser(site);
            int id = AddChannel(admin, "关于我们12", "chabout12", "1");
            Page page = admin.Get("admin/Page.aspx?menuId=" + id);
            // The root single page stores the editor's HTML unchanged, and the front page shows
            // it.
            Assert.Contains("内容添加成功！", admin.Post(page, "UpDate", "EditorControl1", "<p>公司简介12</p>").Html);
            Assert.Equal("<p>公司简介12</p>", site.Scalar("SELECT PageContent FROM singlePage WHERE MenuId=? AND ParentId=0", id));
            Assert.Contains("<p>公司简介12</p>", new Browser(site).Get("SinglePage.aspx?FileName=chabout12&Language=1").Html);
        }

        [Fact]
        public void SubPagesAreAddedEditedAndDeletedButNotTheRoot()
        {
            Browser admin = Admin.Browser(site);
            int id = AddChannel(admin, "单页频道12", "chpage12", "1");
            admin.Get("admin/Page.aspx?menuId=" + id);
            Page add = admin.Get("admin/PageAdd.aspx");
            Page added = admin.Post(add, "Add", "PageTitle", "联系方式12", "FileName", "contact12", "PageContent", "电话12");
            Assert.Contains("频道添加成功！", added.Html);
            Assert.Contains("该文件名已存在", admin.Post(added, "Add", "PageTitle", "重复12", "FileName", "contact12").Html);

            Page list = admin.Get("admin/PageList.aspx");
            // The root page row has no edit button.
            Assert.DoesNotContain("EditBt", Row(list, "<td>chpage12</td>"));
            Page editing = admin.Post(list, InRow(list, "<td>contact12</td>", "EditBt"));
            // The ctl00 input of the row is its order number, which must be saved as OrderId 2.
            Page edited = admin.Post(editing, "UpdateBt", "PageTitle", "联系我们12", InRow(editing, "value=\"contact12\"", "ctl00"), "2");
            Assert.Contains("子频道编辑成功！", edited.Html);
            long sub = (long)site.Scalar("SELECT SinglePageId FROM singlePage WHERE FileName='contact12' AND Title='联系我们12' AND OrderId=2");

            Page edit = admin.Get("admin/PageEdit.aspx");
            // Setting __EVENTTARGET to the dropdown's name triggers the postback that loads the
            // chosen sub page into the form.
            Page chosen = admin.Post(edit, null, "__EVENTTARGET", edit.Name("SinglePageIdList"), "SinglePageIdList", sub.ToString());
            Assert.Contains("电话12</textarea>", chosen.Html);
            Assert.Contains("内容更新成功！", admin.Post(chosen, "UpDate", "PageContent", "电话 123456").Html);
            Assert.Equal("电话 123456", site.Scalar("SELECT PageContent FROM singlePage WHERE SinglePageId=?", sub));

            Page deleted = admin.Post(edited, "btnDelete", InRow(edited, "<td>contact12</td>", "chkDelete"), "on");
            Assert.Contains("频道删除成功！", deleted.Html);
            // After the sub page is deleted, only the channel's root page row remains.
            Assert.Equal(1L, site.Scalar("SELECT COUNT(*) FROM singlePage WHERE MenuId=?", id));
        }

        /// <summary>Adds a channel of the given type through admin/ChannelAdd.aspx and gives its MenuId.</summary>
        private int AddChannel(Browser admin, string name, string fileName, string attributer, params string[] more)
        {
            // Field names and values alternate. Extra pairs in more are appended after the base
            // fields.
            var fields = new List<string> { "MenuName", name, "FileName", fileName, "AttributerList", attributer, "LocationList", "0" };
            fields.AddRange(more);
            Page added = admin.Post(admin.Get("admin/ChannelAdd.aspx"), "Add", fields.ToArray());
            Assert.Contains("频道添加成功！", added.Html);
            return MenuId(fileName);
        }

        private int MenuId(string fileName)
        {
            return Convert.ToInt32(site.Scalar("SELECT MenuId FROM menu WHERE FileName=?", fileName));
        }

        /// <summary>The contents of an article's pages, following PreviousPage from its first page.</summary>
        private List<string> Pages(string title)
        {
            var pages = new List<string>();
            // Reading starts at the page whose PreviousPage is 0, and each next page is the row
            // whose PreviousPage is the current id. The walk ends when Scalar gives null.
            object id = site.Scalar("SELECT ArticleId FROM article WHERE Title=? AND PreviousPage=0", title);
            while (id != null)
            {
                pages.Add((string)site.Scalar("SELECT ArticleContent FROM article WHERE ArticleId=?", id));
                id = site.Scalar("SELECT ArticleId FROM article WHERE PreviousPage=?", id);
            }
            return pages;
        }

        /// <summary>The grid row (table row) holding the given text.</summary>
        private static string Row(Page page, string text)
        {
            // The tempered pattern stops a match from running past another "<tr>", so the row
            // returned is the one that holds the text. Only rows whose opening tag is exactly
            // "<tr>" are found.
            Match row = Regex.Match(page.Html, "<tr>(?:(?!<tr>).)*?" + Regex.Escape(text) + "(?:(?!<tr>).)*?</tr>", RegexOptions.Singleline);
            Assert.True(row.Success, "no row with " + text + " on " + page.Url);
            return row.Value;
        }

        /// <summary>The full name of the field with the given id in the grid row holding the given text.</summary>
        private static string InRow(Page page, string text, string id)
        {
            // Picks a field name that ends in "$" plus the id, such as X$ctl03$EditBt. If no such
            // name is in the row, the result is an empty string.
            return Regex.Match(Row(page, text), "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;
        }
    }
}

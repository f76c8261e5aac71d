/*
 * Drives the back office through a logged-in Browser against the shared site. Results are checked
 * both in the returned HTML and directly in the database through site.Scalar and site.Execute. The
 * helpers at the end find a grid row by its text, fire the postback link in that row and find the
 * row's delete checkbox; that is how the administrator and log grids are worked.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 55 and 57 to 61 and 67: the back-office frame, administrators, the licence and the log.</summary>
    [Collection("Site")]
    public class BackOfficeTests
    {
        private readonly Site site;

        public BackOfficeTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void LoggingOutClosesTheBackOffice()
        {
            Browser admin = Admin.Browser(site);
            // LoginOut is a postback control. After it, the session no longer opens other
            // back-office pages.
            Page login = admin.PostBack(admin.Get("admin/LoginInfo.aspx"), "LoginOut");
            Assert.EndsWith("admin/Login.aspx", login.Url.AbsolutePath);
            Assert.EndsWith("admin/Login.aspx", admin.Get("admin/WebInfo.aspx").Url.AbsolutePath);
        }

        [Fact]
        public void TheManagedLanguageCanBeSwitched()
        {
            Browser admin = Admin.Browser(site);
            // No button is pressed. Posting the changed language list alone switches the managed
            // language and lands on the info page.
            Page info = admin.Post(admin.Get("admin/SearchCategory.aspx"), null, "SiteLanguageList", "2");
            Assert.EndsWith("admin/LoginInfo.aspx", info.Url.AbsolutePath);
            Assert.Contains(">English</span>", info.Html);
            Page categories = admin.Get("admin/SearchCategory.aspx");
            Assert.Contains("Picture(Pic)", categories.Html);
            Assert.DoesNotContain("图片(Pic)", categories.Html);
        }

        [Fact]
        public void AnAdministratorIsAddedOnceUnderAName()
        {
            Browser admin = Admin.Browser(site);
            Page form = admin.Get("admin/AdministratorsAdd.aspx");
            Page added = admin.Post(form, "Add", "ManagerName", "issue11-add", "PenName", "十一", "Password", "secret11");
            Assert.Contains("管理员添加成功！", added.Html);
            // site.Scalar returns the column value, here the pen name. Counts come back as long,
            // hence the 1L and 0L below.
            Assert.Equal("十一", site.Scalar("SELECT PenName FROM manager WHERE ManagerName = 'issue11-add'"));
            Assert.EndsWith("admin/LoginInfo.aspx", Admin.LogIn(new Browser(site), "issue11-add", "secret11").Url.AbsolutePath);

            // The same name is posted again with another password. It is refused, and the count
            // stays at one.
            Page taken = admin.Post(form, "Add", "ManagerName", "issue11-add", "Password", "other11");
            Assert.Contains("该管理员名已存在", taken.Html);
            Assert.Equal(1L, site.Scalar("SELECT COUNT(*) FROM manager WHERE ManagerName = 'issue11-add'"));
        }

        [Fact]
        public void AnAdministratorChangesOwnPenNameAndPassword()
        {
            Browser admin = Admin.Browser(site);
            admin.Post(admin.Get("admin/AdministratorsAdd.aspx"), "Add", "ManagerName", "issue11-own", "Password", "first11");
            Browser own = new Browser(site);
            Admin.LogIn(own, "issue11-own", "first11");
            // The info page links to the logged-in administrator's own AdministratorsInfo page,
            // and the ManagerId is taken from that link.
            string link = Regex.Match(own.Get("admin/LoginInfo.aspx").Html, "href=\"(AdministratorsInfo.aspx\\?ManagerId=\\d+)\"").Groups[1].Value;
            Page form = own.Get("admin/" + link);
            Assert.Contains("issue11-own", form.Html);

            // Changing the password takes the old one, then the new one twice.
            Page changed = own.Post(form, "Chanage", "PenName", "新笔名", "OldPassword", "first11", "Password", "second11", "AffirmPassword", "second11");
            Assert.Contains("资料修改成功！", changed.Html);
            Assert.Equal("新笔名", site.Scalar("SELECT PenName FROM manager WHERE ManagerName = 'issue11-own'"));
            Assert.EndsWith("admin/LoginInfo.aspx", Admin.LogIn(new Browser(site), "issue11-own", "second11").Url.AbsolutePath);
        }

        [Fact]
        public void AdministratorsAreEditedAndDeletedInTheList()
        {
            // The row is inserted directly with an empty password. The later login with list11 can
            // therefore only succeed through the list's update.
            site.Execute("INSERT INTO manager (ManagerName, Password, PenName) VALUES ('issue11-list', '', 'old pen')");
            Browser admin = Admin.Browser(site);
            Page list = admin.Get("admin/AdministratorsList.aspx");
            Page editing = Click(admin, list, Row(list, "issue11-list"), "Edit");
            string row = Row(editing, "issue11-list");
            // The pen-name box in the edit row has a generated name. It is found by its current
            // value, old pen, and its name attribute is read from that tag.
            string penName = Regex.Match(Regex.Match(row, "<input[^>]*value=\"old pen\"[^>]*>").Value, "name=\"([^\"]*)\"").Groups[1].Value;
            // Click posts back the row's Update link with the new pen name and password in the
            // same form post.
            Page saved = Click(admin, editing, row, "Update", penName, "new pen", "ChangPassword", "list11");
            Assert.Contains("管理员 issue11-list 的信息修改成功!", saved.Html);
            Assert.EndsWith("admin/LoginInfo.aspx", Admin.LogIn(new Browser(site), "issue11-list", "list11").Url.AbsolutePath);
            Assert.Equal("new pen", site.Scalar("SELECT PenName FROM manager WHERE ManagerName = 'issue11-list'"));

            Page deleted = Click(admin, saved, Row(saved, "issue11-list"), "Delete");
            Assert.Contains("管理员删除成功！", deleted.Html);
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM manager WHERE ManagerName = 'issue11-list'"));
        }

        [Fact]
        public void TheLicenceShowsAsMissing()
        {
            Page acredit = Admin.Browser(site).Get("admin/Acredit.aspx");
            Assert.Contains("未授权(仅可本地访问)", acredit.Html);
            Assert.Contains(">127.0.0.1</span>", acredit.Html);
        }

        [Fact]
        public void OnlyLogEntriesOlderThanAWeekAreDeleted()
        {
            // The ? placeholder takes a timestamp 30 days back, well past the seven-day limit.
            site.Execute("INSERT INTO log (ManagerName, Url, Info, AddTime, AddIp) VALUES ('issue11-old', '/admin/Login.aspx', '管理员登录', ?, '127.0.0.1')",
                DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd HH:mm:ss"));
            Browser admin = Admin.Browser(site);
            Page log = admin.Get("admin/SysLog.aspx");
            // Admin's own login entry was made moments before, so deleting it is refused.
            Page young = admin.Post(log, "btnDelete", CheckBox(Row(log, ">admin<")), "on");
            Assert.Contains("只能删除 7 天前的日志！", young.Html);

            // The old entry may not be on the first grid page. Page$Last is the argument that asks
            // the grid for its last page.
            Page last = log.Contains("issue11-old") ? log : admin.PostBack(log, "LogList", "Page$Last");
            Page purged = admin.Post(last, "btnDelete", CheckBox(Row(last, "issue11-old")), "on");
            Assert.Contains("日志删除成功！", purged.Html);
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM log WHERE ManagerName = 'issue11-old'"));
            // Entries from admin's recent logins remain, showing that only the old entry was
            // removed.
            Assert.NotEqual(0L, site.Scalar("SELECT COUNT(*) FROM log WHERE ManagerName = 'admin'"));
        }

        /// <summary>The first grid row (tr) of the page that holds the text.</summary>
        private static string Row(Page page, string text)
        {
            // The tempered part allows no </tr> between the row's start and the text. The match is
            // therefore the row that holds the text, not one that begins earlier and runs on.
            Match row = Regex.Match(page.Html, "<tr[^>]*>(?:(?!</tr>).)*?" + Regex.Escape(text) + ".*?</tr>", RegexOptions.Singleline);
            Assert.True(row.Success, "no row with " + text + " on " + page.Url);
            return row.Value;
        }

        /// <summary>Clicks the grid row's link with the given text.</summary>
        private static Page Click(Browser browser, Page page, string row, string text, params string[] fieldsAndValues)
        {
            // The row is decoded first because the postback call's quotes may be written as
            // entities. The link's text must follow the call directly as its anchor text.
            Match link = Regex.Match(System.Web.HttpUtility.HtmlDecode(row), "__doPostBack\\('([^']*)','([^']*)'\\)\">" + text + "<");
            return browser.PostBack(page, link.Groups[1].Value, link.Groups[2].Value, fieldsAndValues);
        }

        private static string CheckBox(string row)
        {
            // The grid's delete checkbox has a generated name that ends in chkDelete.
            return Regex.Match(row, "name=\"([^\"]*chkDelete)\"").Groups[1].Value;
        }
    }
}

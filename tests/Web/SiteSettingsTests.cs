/*
 * Drives the back office through an admin Browser to change site settings (site title, money unit,
 * registration agreement and search categories), then checks the effect on the front page, the
 * admin form, the App_Data XML file or the database. It also checks that the channel list shows
 * new class ids. Each settings test first fetches the form, then posts it with one field changed.
 * Afterwards it posts the same fetched form again with only its button, so the values read before
 * the change are written back. The Site fixture is shared by every class in the "Site" collection,
 * so a change left in place would be seen by the other tests.
 */
using System;
using System.IO;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 62 to 66: the back office's site settings, seen on the front. Each test puts the settings back.</summary>
    [Collection("Site")]
    public class SiteSettingsTests
    {
        private readonly Site site;

        /// <summary>
        /// xUnit passes in the shared Site from the collection fixture, so all tests here work on
        /// one site and one database.
        /// </summary>
        public SiteSettingsTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void TheSiteTitleShowsOnTheHomePage()
        {
            Browser admin = Admin.Browser(site);
            Page form = admin.Get("admin/WebInfo.aspx");
            Assert.Contains("PelleTro 企业网站", form.Html);
            // Posts the fetched form with the Save button and only WebsiteTitle replaced; the
            // other fields keep the values read on the first request.
            Page saved = admin.Post(form, "Save", "WebsiteTitle", "第十一号网站");
            Assert.Contains("站点信息配置更新成功！", saved.Html);
            // Carriage returns are stripped from the page, so the expected newline-and-tab layout
            // inside the title tag matches whichever line endings are rendered.
            Assert.Contains("<title>\n\t第十一号网站\n</title>", new Browser(site).Get("Index.aspx").Html.Replace("\r", ""));
            // The form object still holds the values read before the change, so posting it
            // unchanged puts the old title back.
            admin.Post(form, "Save");
        }

        [Fact]
        public void TheMoneyUnitShowsWithProductPrices()
        {
            // Execute returns the new row's id, which the next two inserts bind as MenuId; the ?
            // placeholders are bound in order.
            int menu = site.Execute("INSERT INTO menu (MenuName, FileName, Attributer, Show, Target, SiteLanguage, ShowMiddle) VALUES ('十一产品', 'issue11goods', 4, 1, '_self', 1, 1)");
            int root = site.Execute("INSERT INTO productClass (ClassName, FileName, MenuId, SiteLanguage) VALUES ('十一产品', 'issue11goods', ?, 1)", menu);
            site.Execute("INSERT INTO product (ProductClassId, ProductName, Price, MenuId, SiteLanguage) VALUES (?, '十一号茶壶', 12.5, ?, 1)", root, menu);
            Browser admin = Admin.Browser(site);
            Page form = admin.Get("admin/ChannelSet.aspx");
            Page saved = admin.Post(form, "Save", "MoneyUnit", "RMB¥");
            Assert.Contains("频道配置更新成功！", saved.Html);
            // The stored price 12.5 appears with two decimals right after the unit, giving
            // RMB¥12.50.
            Assert.Contains("RMB¥12.50", new Browser(site).Get("Index.aspx").Html);
            admin.Post(form, "Save");
        }

        [Fact]
        public void TheRegistrationAgreementIsSavedForTheFront()
        {
            Browser admin = Admin.Browser(site);
            Page form = admin.Get("admin/RegisterAgreement.aspx");
            Assert.Contains("欢迎注册成为本站会员", form.Html);
            Page saved = admin.Post(form, "Save", "AgreementContent", "<p>第十一号协议</p>");
            Assert.Contains("注册协议配置更新成功！", saved.Html);
            Assert.Contains("第十一号协议", admin.Get("admin/RegisterAgreement.aspx").Html);
            // The agreement is saved to App_Data/Register.xml, where its HTML markup is escaped as
            // text inside the AgreementContent element.
            Assert.Contains("&lt;p&gt;第十一号协议&lt;/p&gt;</AgreementContent>", File.ReadAllText(Path.Combine(site.Root, "App_Data", "Register.xml")));
            admin.Post(form, "Save");
        }

        [Fact]
        public void SearchCategoriesAreShownOrHidden()
        {
            Browser admin = Admin.Browser(site);
            Page form = admin.Get("admin/SearchCategory.aspx");
            // Passing null for the third checkbox's field posts the form with that box unchecked;
            // the checks below find Pic hidden and News still shown.
            Page saved = admin.Post(form, "btnAdd", "cblCategory$2", null);
            Assert.Contains("设置成功!", saved.Html);
            Assert.Equal(0, Convert.ToInt32(site.Scalar("SELECT IsShow FROM searchcategory WHERE CategoryValue = 'Pic' AND SiteLanguage = 1")));
            Assert.Equal(1, Convert.ToInt32(site.Scalar("SELECT IsShow FROM searchcategory WHERE CategoryValue = 'News' AND SiteLanguage = 1")));
            admin.Post(form, "btnAdd");
        }

        [Fact]
        public void ClassIdsAreListedForTemplateAuthors()
        {
            int menu = site.Execute("INSERT INTO menu (MenuName, FileName, Attributer, Show, Target, SiteLanguage) VALUES ('十一新闻', 'issue11news', 2, 1, '_self', 1)");
            int root = site.Execute("INSERT INTO articleClass (ClassName, FileName, MenuId, SiteLanguage) VALUES ('十一新闻', 'issue11news', ?, 1)", menu);
            int child = site.Execute("INSERT INTO articleClass (ClassName, FileName, MenuId, SiteLanguage, ParentId) VALUES ('十一子类', 'issue11sub', ?, 1, ?)", menu, root);
            Page list = Admin.Browser(site).Get("admin/SiteMenuList.aspx");
            // The root class row shows its id, name, file name and channel type.
            Assert.Contains("<td>" + root + "</td><td>十一新闻</td><td>issue11news</td><td>新闻信息</td>", list.Html);
            // The child row is shown one level deep, with a full-width space and the ┠ marker
            // before its name.
            Assert.Contains("<td>" + child + "</td><td>　┠十一子类</td><td>issue11sub</td><td>新闻信息</td>", list.Html);
        }
    }
}

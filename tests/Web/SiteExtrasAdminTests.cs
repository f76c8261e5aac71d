/*
 * Drives the back office through a logged-in admin Browser to add, edit, list and delete notices,
 * polls, friend links, members, member groups, ads and rotator slides. It checks the results in
 * the returned HTML, in the database, or in the rotator's XML file. Rows a form cannot create are
 * inserted straight through the shared Site, and some leftovers are removed the same way. The Rows
 * helpers find a list row by the text it holds and pull out the field name or postback argument
 * that a delete, audit, edit or update post needs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 107 to 126: notices, polls, friend links, members, ads and the picture rotator in the back office.</summary>
    [Collection("Site")]
    public class SiteExtrasAdminTests
    {
        private readonly Site site;

        public SiteExtrasAdminTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void NoticesAreAddedShownEditedAndDeleted()
        {
            Browser admin = Admin.Browser(site);
            Page added = admin.Post(admin.Get("admin/NoticeAdd.aspx"), "Add", "NoticeTitle", "停电通知14", "NoticeContent", "周六停电", "AddTime", "2026-01-20");
            Assert.Contains("公告添加成功！", added.Html);
            // The add time is matched with LIKE on its date prefix, so any time part that is
            // stored still matches.
            int id = Convert.ToInt32(site.Scalar("SELECT NoticeId FROM notice WHERE Title='停电通知14' AND NoticeContent='周六停电' AND SiteLanguage=1 AND AddTime LIKE '2026-01-20%'"));
            Assert.Contains("停电通知14", new Browser(site).Get("Index.aspx").Html);

            Page edit = admin.Get("admin/NoticeEdit.aspx?NoticeId=" + id);
            // The posted time has no zero padding, and the query below expects it stored padded,
            // so this also checks how the page normalizes the time.
            Page edited = admin.Post(edit, "Edit", "NoticeTitle", "恢复供电14", "AddTime", "2026-3-14 8:00:00");
            Assert.Contains("公告更新成功！", edited.Html);
            Assert.Equal("恢复供电14", site.Scalar("SELECT Title FROM notice WHERE NoticeId=? AND AddTime LIKE '2026-03-14 08:00%'", id));
            // Opened without an id, the edit page still offers the link back to the list.
            Assert.Contains("href=\"NoticeList.aspx\"", admin.Get("admin/NoticeEdit.aspx").Html);

            Page list = admin.Get("admin/NoticeList.aspx");
            // The search takes part of the title and must find the renamed notice.
            Page found = admin.Post(list, "Search", "NoticeTitle", "供电14");
            Assert.Contains("NoticeEdit.aspx?NoticeId=" + id + "\">恢复供电14</a>", found.Html);
            // Rows.Check gives the full name of the row's delete check box, posted as "on" with
            // the delete button.
            Page deleted = admin.Post(found, "btnDelete", Rows.Check(found, "恢复供电14", "chkDelete"), "on");
            Assert.Contains("公告删除成功！", deleted.Html);
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM notice WHERE NoticeId=?", id));
        }

        [Fact]
        public void APollIsAddedListedAndDeleted()
        {
            Browser admin = Admin.Browser(site);
            // Two labels with a trailing empty line, and three values.
            Page added = admin.Post(admin.Get("admin/VoteAdd.aspx"), "Add", "VoteTitle", "满意度14", "TypeList", "true",
                "LabelStr", "满意\r\n一般\r\n", "ValueStr", "3\r\n1\r\n9");
            Assert.Contains("投票添加成功！", added.Html);
            // The stored poll has 2 items: the empty label is dropped and the third value 9 is
            // dropped, leaving labels 满意 and 一般 with values 3 and 1. TypeList "true" is stored as
            // Type 1.
            Assert.Equal("2|1|0|满意|一般|3|1", site.Scalar("SELECT VoteNum || '|' || Type || '|' || Locked || '|' || LabelStr || '|' || ValueStr FROM vote WHERE Title='满意度14'"));
            Page fewer = admin.Post(admin.Get("admin/VoteAdd.aspx"), "Add", "VoteTitle", "来源14", "TypeList", "false", "LabelStr", "朋友\r\n网络\r\n报纸", "ValueStr", "2");
            Assert.Contains("投票添加成功！", fewer.Html);
            // Three labels with one value: the values are padded with zeros to "2|0|0" and VoteNum
            // is 3.
            Assert.Equal("3|朋友|网络|报纸|2|0|0", site.Scalar("SELECT VoteNum || '|' || LabelStr || '|' || ValueStr FROM vote WHERE Title='来源14'"));
            // This poll is removed straight from the table; only the first poll goes through the
            // list page's delete.
            site.Execute("DELETE FROM vote WHERE Title='来源14'");

            Page list = admin.Get("admin/VoteList.aspx");
            Page deleted = admin.Post(list, "btnDelete", Rows.Check(list, "满意度14", "chkDelete"), "on");
            Assert.Contains("投票删除成功！", deleted.Html);
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM vote WHERE Title='满意度14'"));
        }

        [Fact]
        public void ThePollOfTheHomePageIsEdited()
        {
            // INSERT OR IGNORE makes sure poll 1 exists without clashing with a row that already
            // has that id.
            site.Execute("INSERT OR IGNORE INTO vote (VoteId, Title, VoteNum, LabelStr, ValueStr, SiteLanguage) VALUES (1, '首页调查', 1, '好', '0', 1)");
            Browser admin = Admin.Browser(site);
            Page edited = admin.Post(admin.Get("admin/VoteEdit.aspx?VoteId=1"), "Edit", "VoteTitle", "您从哪里知道本站14", "TypeList", "false",
                "LockedList", "false", "LabelStr", "朋友介绍\r\n搜索引擎", "ValueStr", "0\r\n0");
            Assert.Contains("投票更新成功！", edited.Html);

            Page home = new Browser(site).Get("Index.aspx");
            Assert.Contains("您从哪里知道本站14", home.Html);
            Assert.Contains(">搜索引擎</label>", home.Html);
            // With TypeList "false", the home page renders the choices as radio buttons.
            Assert.Contains("type=\"radio\"", home.Html);

            // Only labels and values are posted. Three labels with two values give VoteNum 3 and
            // the values "0|0|0".
            Page added = admin.Post(admin.Get("admin/VoteEdit.aspx?VoteId=1"), "Edit", "LabelStr", "朋友介绍\r\n搜索引擎\r\n广告", "ValueStr", "0\r\n0");
            Assert.Contains("投票更新成功！", added.Html);
            Assert.Equal("3|朋友介绍|搜索引擎|广告|0|0|0", site.Scalar("SELECT VoteNum || '|' || LabelStr || '|' || ValueStr FROM vote WHERE VoteId=1"));
        }

        [Fact]
        public void FriendLinksAreAddedApprovedEditedAndDeleted()
        {
            Browser admin = Admin.Browser(site);
            Page add = admin.Get("admin/FriendLinkAdd.aspx");
            Assert.Contains("function radioFriendLink(o)", add.Html);
            Assert.Contains("友情链接添加成功！", admin.Post(add, "Add", "FriendLinkTitle", "伙伴14", "Url", "http://partner14.example/").Html);
            // The logo upload carries a few bytes under a .png name, posted as a multipart form
            // with the other fields.
            Page logo = admin.PostFiles(admin.Get("admin/FriendLinkAdd.aspx"), "Add",
                new Dictionary<string, Tuple<string, byte[]>> { { "Logo", Tuple.Create("logo14.png", new byte[] { 137, 80, 78, 71 }) } },
                "TypeList", "true", "Url", "http://logo14.example/", "friendLinkDescribe", "标志14");
            Assert.Contains("友情链接添加成功！", logo.Html);
            string logoPath = (string)site.Scalar("SELECT LogoPath FROM friendLink WHERE Url='http://logo14.example/' AND Type=1 AND Auditing=1");
            // LogoPath is stored with a "~/" prefix, so removing that prefix gives the file's path
            // under the site root.
            Assert.True(File.Exists(Path.Combine(site.Root, logoPath.Replace("~/", ""))));
            // A link applied for but not audited (Auditing 0); the home page must not show it
            // until it is approved below.
            int applied = site.Execute("INSERT INTO friendLink (Title, Type, Url, SiteLanguage, Auditing) VALUES ('申请14', 0, 'http://apply14.example/', 1, 0)");

            Page home = new Browser(site).Get("Index.aspx");
            Assert.Contains(">伙伴14</a>", home.Html);
            Assert.Contains("alt=\"标志14\"", home.Html);
            Assert.DoesNotContain("申请14", home.Html);

            Page list = admin.Get("admin/FriendLinkList.aspx");
            // This posts no button, only the filter value with __EVENTTARGET set to the dropdown's
            // field name, as an auto-postback from the dropdown would.
            Page waiting = admin.Post(list, null, "ddlCondition", "2", "__EVENTTARGET", list.Name("ddlCondition"));
            // The filter value 2 lists only unaudited links, so the approved text link is absent.
            Assert.DoesNotContain("伙伴14", waiting.Html);
            admin.Post(waiting, "btnAuditing", Rows.Check(waiting, "申请14", "chkAuditing"), "on");
            Assert.Equal(1, Convert.ToInt32(site.Scalar("SELECT Auditing FROM friendLink WHERE FriendLinkId=?", applied)));
            Assert.Contains(">申请14</a>", new Browser(site).Get("Index.aspx").Html);

            Page edited = admin.Post(admin.Get("admin/FriendLinkEdit.aspx?FriendLinkId=" + applied), "Edit", "FriendLinkTitle", "合作14");
            Assert.Contains("链接更新成功！", edited.Html);
            Assert.Equal("合作14", site.Scalar("SELECT Title FROM friendLink WHERE FriendLinkId=?", applied));

            // The list is reloaded so the rows and check box names match the renamed link.
            list = admin.Get("admin/FriendLinkList.aspx");
            Page deleted = admin.Post(list, "btnDelete", Rows.Check(list, "合作14", "chkDelete"), "on");
            Assert.Contains("友情链接删除成功！", deleted.Html);
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM friendLink WHERE FriendLinkId=?", applied));
        }

        [Fact]
        public void MembersAreAddedEditedAndDeletedButNamesStayUnique()
        {
            Browser admin = Admin.Browser(site);
            // A long address and email whose full text is checked after an edit, so the stored
            // values must not be cut.
            string address = "上海市浦东新区世纪大道一百号环球金融中心七十八层七千八百零八室李四收";
            Page added = admin.Post(admin.Get("admin/MemberAdd.aspx"), "Add", "MemberName", "会员14", "Password", "secret14", "pwd", "secret14",
                "FullName", "李四", "Sex", "false", "Email", "li.si.member.fourteen@mail.example.com", "Address", address);
            // A successful add ends back on the add page instead of showing a message.
            Assert.EndsWith("admin/MemberAdd.aspx", added.Url.AbsolutePath);
            int id = Convert.ToInt32(site.Scalar("SELECT MemberId FROM member WHERE MemberName='会员14' AND Password=? AND Sex=0 AND FullName='李四'", PelleTro.ERP.WebsiteData.Function.MD5("secret14")));

            // A second member with the same name must be refused with an alert, and the row count
            // stays 1.
            Page taken = admin.Post(admin.Get("admin/MemberAdd.aspx"), "Add", "MemberName", "会员14", "Password", "other", "pwd", "other");
            Assert.Contains("alert('用户名已经存在！请用更改！')", taken.Html);
            Assert.Equal(1L, site.Scalar("SELECT COUNT(*) FROM member WHERE MemberName='会员14'"));

            Page edit = admin.Get("admin/MemberEdit.aspx?MemberId=" + id);
            Assert.Contains("<option selected=\"selected\" value=\"false\">", edit.Html);
            Page edited = admin.Post(edit, "Edit", "FullName", "李四四", "Tel", "010-14");
            Assert.Contains("会员资料更新成功！", edited.Html);
            // The edit posts no password, yet the stored hash must stay that of "secret14".
            Assert.Equal("李四四|010-14|" + PelleTro.ERP.WebsiteData.Function.MD5("secret14"), site.Scalar("SELECT FullName || '|' || Tel || '|' || Password FROM member WHERE MemberId=?", id));
            Assert.Equal("li.si.member.fourteen@mail.example.com|" + address, site.Scalar("SELECT Email || '|' || Address FROM member WHERE MemberId=?", id));

            // The phone number is entered in the name search field and still finds the member.
            Page found = admin.Post(admin.Get("admin/MemberList.aspx"), "Search", "MemberName", "010-14");
            Assert.Contains("MemberEdit.aspx?MemberId=" + id + "\">会员14</a>", found.Html);
            Page deleted = admin.Post(found, "btnDelete", Rows.Check(found, "会员14", "chkDelete"), "on");
            Assert.Contains("会员删除成功！", deleted.Html);
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM member WHERE MemberId=?", id));
        }

        [Fact]
        public void MemberGroupsAreAddedRenamedAndDeletedButTheDefaultStays()
        {
            Browser admin = Admin.Browser(site);
            Page groups = admin.Post(admin.Get("admin/MemberGroup.aspx"), "btnAdd", "tbName", "金卡14");
            Assert.Contains("添加成功", groups.Html);
            // Adding the same name again is refused, and the count below stays 1.
            Assert.Contains("此会员组已经存在", admin.Post(groups, "btnAdd", "tbName", "金卡14").Html);
            Assert.Equal(1L, site.Scalar("SELECT COUNT(*) FROM MemberGroup WHERE GroupName='金卡14'"));
            int group = Convert.ToInt32(site.Scalar("SELECT Id FROM MemberGroup WHERE GroupName='金卡14'"));
            int standard = Convert.ToInt32(site.Scalar("SELECT Id FROM MemberGroup WHERE GroupName='普通会员' AND SiteLanguage=1"));
            // A member in the new group and a menu limited to it, stored as "_" plus the group id;
            // both must be reset when the group is deleted.
            int member = site.Execute("INSERT INTO member (MemberName, Password, SiteLanguage, MemberGroup) VALUES ('金卡会员14', 'x', 1, ?)", group);
            site.Execute("INSERT INTO menu (MenuName, FileName, Attributer, Show, SiteLanguage, LimitGruop) VALUES ('会员专区14', 'vip14', 1, 0, 1, ?)", "_" + group);
            // A language-2 group whose id is ten times the new group's id, with its own limited
            // menu. If the new group is 5, this limit is "_50": it differs in language and begins
            // with the deleted group's "_5", and it must survive the delete.
            site.Execute("INSERT INTO MemberGroup (Id, GroupName, SiteLanguage) VALUES (?, 'Gold14', 2)", group * 10);
            site.Execute("INSERT INTO menu (MenuName, FileName, Attributer, Show, SiteLanguage, LimitGruop) VALUES ('VIP14', 'vip14en', 1, 0, 2, ?)", "_" + group * 10);

            groups = admin.Get("admin/MemberGroup.aspx");
            // EditBt puts the group's row into edit mode; the update is then posted from the text
            // box row, which Rows.Target finds by the box name gvtbName.
            Page editing = admin.PostBack(groups, Rows.Target(groups, "金卡14", "EditBt"));
            Page renamed = admin.PostBack(editing, Rows.Target(editing, "gvtbName", "UpdateBt"), "", "gvtbName", "白金卡14");
            Assert.Contains("更新成功", renamed.Html);
            Assert.Equal("白金卡14", site.Scalar("SELECT GroupName FROM MemberGroup WHERE Id=?", group));

            // The default group's row has no delete check box.
            Assert.DoesNotContain("chkDelete", Rows.Row(renamed, "普通会员"));
            // btnAll selects every deletable group before btnDelete removes them.
            Page all = admin.Post(renamed, "btnAll");
            Page deleted = admin.Post(all, "btnDelete");
            Assert.Contains("删除成功", deleted.Html);
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM MemberGroup WHERE Id=?", group));
            Assert.Equal(1L, site.Scalar("SELECT COUNT(*) FROM MemberGroup WHERE Id=?", standard));
            // The member of the deleted group is moved to the default group of language 1.
            Assert.Equal(standard, Convert.ToInt32(site.Scalar("SELECT MemberGroup FROM member WHERE MemberId=?", member)));
            // The limit on the language-1 menu is cleared to an empty string, while the language-2
            // limit checked next stays.
            Assert.Equal("", site.Scalar("SELECT LimitGruop FROM menu WHERE FileName='vip14'"));
            Assert.Equal("_" + group * 10, site.Scalar("SELECT LimitGruop FROM menu WHERE FileName='vip14en'"));
            // The language-2 rows are removed here because the admin delete leaves them in place.
            site.Execute("DELETE FROM menu WHERE FileName='vip14en'");
            site.Execute("DELETE FROM MemberGroup WHERE Id=?", group * 10);
        }

        [Fact]
        public void AdsAreAddedEditedAndDeleted()
        {
            Browser admin = Admin.Browser(site);
            Page added = admin.Post(admin.Get("admin/SiteAdAdd.aspx"), "Add", "AdTitle", "横幅14", "AdContent", "<b>春季促销</b>");
            Assert.Contains("添加成功！", added.Html);
            int id = Convert.ToInt32(site.Scalar("SELECT ID FROM SiteAd WHERE Ad_Title='横幅14' AND Ad_Text='<b>春季促销</b>' AND SiteLanguage=1"));

            Page edited = admin.Post(admin.Get("admin/SiteAdEdit.aspx?ADId=" + id), "Edit", "AdTitle", "横幅十四", "AdContent", "夏季促销");
            Assert.Contains("广告更新成功！", edited.Html);
            Assert.Equal("横幅十四|夏季促销", site.Scalar("SELECT Ad_Title || '|' || Ad_Text FROM SiteAd WHERE ID=?", id));

            // The search field is posted under the name NoticeTitle, and the term appears only in
            // the ad's content, yet the ad is found.
            Page found = admin.Post(admin.Get("admin/SiteAdManage.aspx"), "Search", "NoticeTitle", "夏季");
            Assert.Contains("SiteAdEdit.aspx?ADId=" + id + "\">横幅十四</a>", found.Html);
            // Unlike the other deletes, only the database is checked, not a success message.
            admin.Post(found, "btnDelete", Rows.Check(found, "横幅十四", "chkDelete"), "on");
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM SiteAd WHERE ID=?", id));
        }

        [Fact]
        public void RotatorSlidesAreAddedEditedAndDeleted()
        {
            string xml = Path.Combine(site.Root, "admin", "WebPic", "xml", "bcastr.xml");
            // An XML comment is put right after the root's opening tag, so every add, edit and
            // delete below runs on a file holding a comment node.
            File.WriteAllText(xml, File.ReadAllText(xml).Replace("<bcaster>", "<bcaster>\n  <!-- 首页轮换图片 -->"));
            Browser admin = Admin.Browser(site);
            Page added = admin.PostFiles(admin.Get("admin/XmlWeb.aspx"), "bt_save",
                new Dictionary<string, Tuple<string, byte[]>> { { "FilePic", Tuple.Create("slide14.jpg", new byte[] { 255, 216, 255, 14 }) } },
                "tb_title", "新品14", "tb_url", "http://slide14.example/");
            Assert.Contains("添加成功！", added.Html);
            // The new item must get a numeric id and an image path of digits with the uploaded
            // .jpg extension, and must keep the link and title.
            Match item = Regex.Match(File.ReadAllText(xml), "<item id=\"(\\d+)\" item_url=\"(images/pic/\\d+\\.jpg)\" link=\"http://slide14.example/\" title=\"新品14\" />");
            Assert.True(item.Success);
            string id = item.Groups[1].Value, image = Path.Combine(site.Root, item.Groups[2].Value);
            Assert.True(File.Exists(image));

            Page list = admin.Get("admin/xmlwebmanage.aspx");
            Assert.Contains("XmlWebEdit.aspx?ID=" + id + "\">新品14</a>", list.Html);
            Page edit = admin.Get("admin/XmlWebEdit.aspx?ID=" + id);
            Page edited = admin.PostFiles(edit, "bt_save",
                new Dictionary<string, Tuple<string, byte[]>> { { "FilePic", Tuple.Create("slide14b.gif", new byte[] { 71, 73, 70, 14 }) } },
                "tb_title", "新品十四");
            Assert.Contains("更新成功！", edited.Html);
            // Editing with a .gif upload deletes the old image file and records a new path with
            // the .gif extension under the same id.
            Assert.False(File.Exists(image));
            item = Regex.Match(File.ReadAllText(xml), "<item id=\"" + id + "\" item_url=\"(images/pic/\\d+\\.gif)\" link=\"http://slide14.example/\" title=\"新品十四\" />");
            Assert.True(item.Success);
            image = Path.Combine(site.Root, item.Groups[1].Value);
            Assert.True(File.Exists(image));
            var png = new Dictionary<string, Tuple<string, byte[]>> { { "FilePic", Tuple.Create("slide14c.png", new byte[] { 137, 80, 78, 71 }) } };
            // An edit with a .png upload leaves the item's image path and file as they were.
            Assert.Contains("更新成功！", admin.PostFiles(admin.Get("admin/XmlWebEdit.aspx?ID=" + id), "bt_save", png).Html);
            Assert.Contains("item_url=\"" + item.Groups[1].Value + "\"", File.ReadAllText(xml));
            Assert.True(File.Exists(image));
            Assert.Contains("添加成功！", admin.PostFiles(admin.Get("admin/XmlWeb.aspx"), "bt_save", png, "tb_title", "新品14乙", "tb_url", "http://slide14c.example/").Html);
            // An add with a .png upload stores an empty image path.
            Assert.Contains("item_url=\"\" link=\"http://slide14c.example/\"", File.ReadAllText(xml));

            list = admin.Get("admin/xmlwebmanage.aspx");
            admin.PostBack(list, "GridView1", Rows.Command(list, "新品十四", "Delete"));
            Assert.DoesNotContain("新品十四", File.ReadAllText(xml));
            // Deleting the item removes it from the XML and deletes its image file.
            Assert.False(File.Exists(image));

            foreach (string title in new[] { "新品14乙", "PelleTro" })
            {
                // The list is reloaded before each delete, because the row arguments change once a
                // row is gone.
                list = admin.Get("admin/xmlwebmanage.aspx");
                admin.PostBack(list, "GridView1", Rows.Command(list, title, "Delete"));
            }
            Assert.Contains("添加成功！", admin.PostFiles(admin.Get("admin/XmlWeb.aspx"), "bt_save", png, "tb_title", "新品14丙").Html);
            Assert.Contains("<item id=\"1\" item_url=\"\" link=\"http://\" title=\"新品14丙\" />", File.ReadAllText(xml));
        }
    }

    /// <summary>Rows of the back office's list pages, found by the text they hold.</summary>
    public static class Rows
    {
        /// <summary>The table row of a list page that holds the text.</summary>
        public static string Row(Page page, string text)
        {
            // The tempered pattern stops any match from crossing a "</tr>", so the first row whose
            // opening tag is exactly "<tr>" and which contains the text is returned. Singleline
            // lets "." span line breaks; with no such row, the result is an empty string.
            return Regex.Match(page.Html, @"<tr>(?:(?!</tr>).)*" + Regex.Escape(text) + @"(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
        }

        /// <summary>The name of the check box with the given id in the row that holds the text.</summary>
        public static string Check(Page page, string text, string id)
        {
            // Takes the name attribute ending in "$" plus the id, for example "...$chkDelete";
            // with no match, the result is empty.
            return Regex.Match(Row(page, text), "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
        }

        /// <summary>The postback target of the link button with the given id in the row that holds the text.</summary>
        public static string Target(Page page, string text, string id)
        {
            // The row is HTML-decoded first, because quotes inside href attributes are encoded;
            // the first __doPostBack argument ending in "$" plus the id is captured.
            return Regex.Match(System.Net.WebUtility.HtmlDecode(Row(page, text)), @"__doPostBack\('([^']*\$" + id + ")'").Groups[1].Value;
        }

        /// <summary>The command argument (such as "Delete$2") of the grid's link with the given command in the row that holds the text.</summary>
        public static string Command(Page page, string text, string command)
        {
            // The command name is escaped and must be followed by "$" and digits, so "Delete"
            // finds "Delete$2" in the decoded row.
            return Regex.Match(System.Net.WebUtility.HtmlDecode(Row(page, text)), Regex.Escape(command) + @"\$\d+").Value;
        }
    }
}

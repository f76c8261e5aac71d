/*
 * Drives the back office's guest-book pages through one admin browser, then queries the database
 * to confirm what each page saved, answered, approved or deleted. xUnit builds a new instance of
 * this class for every test, and every test shares the Site fixture of the "Site" collection. Each
 * test therefore makes its own channel with a distinct file name through UploadChannels.Menu.
 * Where a test needs the channel's configuration row, it visits admin/Message.aspx first. Messages
 * are inserted straight into the message table rather than posted through a form.
 */
using System;
using System.Data;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 92 to 95: a guest-book channel's fields and its messages, in the back office.</summary>
    [Collection("Site")]
    public class MessageAdminTests
    {
        private readonly Site site;
        private readonly Browser admin;

        public MessageAdminTests(Site site)
        {
            this.site = site;
            // The browser is created per instance, so each test starts with a fresh admin session
            // on the shared site.
            admin = Admin.Browser(site);
        }

        /// <summary>Enters the channel through its left-menu link (admin/Message.aspx), which makes its configuration.</summary>
        private int EnterChannel(string fileName)
        {
            int menu = UploadChannels.Menu(site, 5, fileName);
            // The tests below update messageConfig by MenuId. Those updates rely on the row this
            // visit creates; without the visit they would match no row.
            admin.Get("admin/Message.aspx?menuId=" + menu);
            return menu;
        }

        private int AddMessage(int menu, string title, bool answered)
        {
            // The answered flag is stored as 1 or 0 in IsAnswer. Field0 always receives the same
            // number, which the edit form is later expected to show. The value Execute returns is
            // used by the tests as the new MessageId.
            return site.Execute("INSERT INTO message (MenuId, Title, MessageContent, AddIp, IsAnswer, Field0) VALUES (?, ?, '内容', '127.0.0.1', ?, '13800000000')", menu, title, answered ? 1 : 0);
        }

        [Fact]
        public void TheChannelsFieldsAndSecrecyAreSaved()
        {
            int menu = UploadChannels.Menu(site, 5, "msg13cfg");
            Page config = admin.Get("admin/Message.aspx?menuId=" + menu);
            // FieldNum 2 declares two extra fields. Required0 is sent as a checked box ("on") and
            // Required1 is left out, so the saved row should hold 1 and 0 for them.
            Page saved = admin.Post(config, "Save", "Secrecy", "1", "FieldNum", "2", "Field0", "电话", "Required0", "on",
                "RegularExpression0", @"^\d+$", "RegularExpressionMsg0", "电话只能是数字", "Field1", "公司");
            Assert.Contains("配置更新成功", saved.Html);
            DataRow row = site.Query("SELECT * FROM messageConfig WHERE MenuId=?", menu).Rows[0];
            // The config row takes its MenuName from the channel that UploadChannels.Menu made for
            // "msg13cfg".
            Assert.Equal("msg13cfg频道", row["MenuName"]);
            Assert.Equal(2, Convert.ToInt32(row["FieldNum"]));
            Assert.Equal(1, Convert.ToInt32(row["Secrecy"]));
            Assert.Equal("电话", row["Field0"]);
            Assert.Equal(1, Convert.ToInt32(row["Required0"]));
            Assert.Equal(0, Convert.ToInt32(row["Required1"]));
            Assert.Equal(@"^\d+$", row["RegularExpression0"]);
            Assert.Equal("公司", row["Field1"]);
        }

        [Fact]
        public void MessagesAreFilteredAndDeleted()
        {
            int menu = EnterChannel("msg13list");
            AddMessage(menu, "询问价格", true);
            int complaint = AddMessage(menu, "投诉送货", false);

            Page list = admin.Get("admin/MessageList.aspx");
            Assert.Contains("询问价格", list.Html);
            // IsAnswerList "0" keeps only unanswered messages, so the answered one must drop out.
            Page unanswered = admin.Post(list, "Search", "IsAnswerList", "0");
            Assert.Contains("投诉送货", unanswered.Html);
            Assert.DoesNotContain("询问价格", unanswered.Html);
            // A title search for text found only in the answered message's title must leave out
            // the complaint.
            Assert.DoesNotContain("投诉送货", admin.Post(list, "Search", "IsAnswerList", "10", "MessageTitle", "价格").Html);

            // The post is sent from the unanswered list, where the complaint is the only row, so
            // the one checked chkDelete targets it. The count for the menu then shows the answered
            // message survived.
            Page deleted = admin.Post(unanswered, "btnDelete", "chkDelete", "on");
            Assert.Contains("反馈删除成功", deleted.Html);
            Assert.Equal(0, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM message WHERE MessageId=?", complaint)));
            Assert.Equal(1, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM message WHERE MenuId=?", menu)));
        }

        [Fact]
        public void AMessageIsAnsweredApprovedAndUnapproved()
        {
            int menu = EnterChannel("msg13edit");
            // Setting one extra field labelled Field0 makes the edit form show that label beside
            // the value AddMessage stored.
            site.Execute("UPDATE messageConfig SET FieldNum=1, Field0='电话' WHERE MenuId=?", menu);
            int message = AddMessage(menu, "何时发货", false);

            Page form = admin.Get("admin/MessageEdit.aspx?MessageId=" + message);
            Assert.Contains("电话", form.Html);
            Assert.Contains("13800000000", form.Html);
            Assert.Contains("未回复", form.Html);
            // Answering must also set IsAnswer to 1 and fill AnswerTime, which the row query
            // checks.
            Page answered = admin.Post(form, "Edit", "Answer", "明天发货");
            Assert.Contains("反馈回复成功", answered.Html);
            DataRow row = site.Query("SELECT * FROM message WHERE MessageId=?", message).Rows[0];
            Assert.Equal("明天发货", row["Answer"]);
            Assert.Equal(1, Convert.ToInt32(row["IsAnswer"]));
            Assert.NotEqual(DBNull.Value, row["AnswerTime"]);

            // Approval is a link-button postback. It is undone from the approved page by the other
            // link button, and IsAuditing flips from 1 to 0.
            Page approved = admin.PostBack(answered, "AuditingLinkButton");
            Assert.Contains("已审核", approved.Html);
            Assert.Equal(1, Convert.ToInt32(site.Scalar("SELECT IsAuditing FROM message WHERE MessageId=?", message)));
            admin.PostBack(approved, "NoAuditingLinkButton");
            Assert.Equal(0, Convert.ToInt32(site.Scalar("SELECT IsAuditing FROM message WHERE MessageId=?", message)));
        }

        [Fact]
        public void TheTitleAndFieldsShowAsTyped()
        {
            int menu = EnterChannel("msg13text");
            site.Execute("UPDATE messageConfig SET FieldNum=1, Field0='公司' WHERE MenuId=?", menu);
            // The title and field hold raw &, < and >. The page must HTML-encode them so they
            // display as typed instead of becoming markup.
            int message = site.Execute("INSERT INTO message (MenuId, Title, MessageContent, AddIp, IsAnswer, Field0) VALUES (?, 'Tom & Jerry <Ltd>', '内容', '127.0.0.1', 0, 'A&B <Co>')", menu);
            Page form = admin.Get("admin/MessageEdit.aspx?MessageId=" + message);
            Assert.Contains("Tom &amp; Jerry &lt;Ltd&gt;", form.Html);
            Assert.Contains("A&amp;B &lt;Co&gt;", form.Html);
        }

        [Fact]
        public void ADeletedMessageAsksForAnother()
        {
            int menu = EnterChannel("msg13gone");
            int message = AddMessage(menu, "已删留言", false);
            // The row is deleted before the form is opened. The page must still answer 200 and ask
            // for another message instead of failing.
            site.Execute("DELETE FROM message WHERE MessageId=?", message);
            Page form = admin.Get("admin/MessageEdit.aspx?MessageId=" + message);
            Assert.Equal(200, form.Status);
            Assert.Contains("请选择需回复的反馈", form.Html);
        }
    }
}

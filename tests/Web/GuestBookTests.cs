/*
 * Tests a configurable guest book. Book seeds a menu plus its messageConfig, which declares the
 * extra form fields, their required flags and regular expressions, and a Secrecy level. The first
 * test posts Message.aspx as a guest, then as a logged-in member, and checks the validation and
 * the stored row. The second seeds audited and unaudited messages and reads MessageList.aspx under
 * Secrecy 1, 0 and 2 to see what each level lets visitors see.
 */
using System;
using System.Data;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 39 and 25: a member posts to the guest book (Message.aspx); visitors read it (MessageList.aspx).</summary>
    [Collection("Site")]
    public class GuestBookTests
    {
        private readonly Site site;

        public GuestBookTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Creates the menu (Attributer 5) and a config with two fields. Field0 is required and
        /// must match \d+, with its own error text; Field1 is optional. It returns the menu id from
        /// Execute, which the tests use as MenuId.
        /// </summary>
        private int Book(string fileName, int secrecy)
        {
            int menu = site.Execute("INSERT INTO menu (MenuName, FileName, Attributer, Show, SiteLanguage) VALUES ('留言本8', ?, 5, 1, 1)", fileName);
            // In the C# literal '\\d+' becomes the SQL text '\d+', the pattern that Field0 must
            // match.
            site.Execute("INSERT INTO messageConfig (MenuId, MenuName, FileName, SiteLanguage, FieldNum, Secrecy, Field0, Required0, RegularExpression0, RegularExpressionMsg0, Field1) "
                + "VALUES (?, '留言本8', ?, 1, 2, ?, '电话', 1, '\\d+', '电话须为数字', '地址')", menu, fileName, secrecy);
            return menu;
        }

        [Fact]
        public void AMemberPostsTheConfiguredForm()
        {
            int menu = Book("book8", 0);
            // Stores the password through the site's own MD5 helper, so that logging in with "pw8"
            // matches the stored hash.
            int member = site.Execute("INSERT INTO member (MemberName, Password, SiteLanguage, MemberGroup) VALUES ('guest8', ?, 1, 1)", PelleTro.ERP.WebsiteData.Function.MD5("pw8"));
            Browser visitor = new Browser(site);
            Page form = visitor.Get("Message.aspx?FileName=book8");
            Assert.Contains("<span class=\"requiredLabel\">*</span>电话：", form.Html);

            // A guest who submits is not accepted; the page answers with a script that sends the
            // browser to the language-1 login page.
            Page guest = visitor.Post(form, "SubmitButton", "MessageTitle", "游客留言8", "Field0", "123", "MessageContent", "内容");
            Assert.Contains("location.href='login.aspx?Language=1'", guest.Html);

            // Logs in on the same form page, and the page returned becomes the form used for every
            // later post.
            form = visitor.Post(form, "LoginBt", "MemberName", "guest8", "Password", "pw8");
            // An empty required field shows the generic required text, and a non-numeric value
            // shows the configured regex message; the count check below proves neither was stored.
            Page empty = visitor.Post(form, "SubmitButton", "MessageTitle", "会员留言8", "Field0", "", "MessageContent", "内容");
            Assert.Contains(">必填<", empty.Html);
            Page wrong = visitor.Post(form, "SubmitButton", "MessageTitle", "会员留言8", "Field0", "abc", "MessageContent", "内容");
            Assert.Contains(">电话须为数字<", wrong.Html);
            Assert.Equal(0, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM message WHERE MenuId = ?", menu)));

            // The content holds a < and a CRLF; the stored text below shows < encoded as &lt; and
            // the line break turned into <br />.
            Page sent = visitor.Post(form, "SubmitButton", "MessageTitle", "会员留言8", "Field0", "123", "Field1", "北京", "MessageContent", "第一行 a<b\r\n第二行");
            Assert.Contains("留言已发送", sent.Html);
            DataRow row = site.Query("SELECT * FROM message WHERE MenuId = ?", menu).Rows[0];
            Assert.Equal("会员留言8", row["Title"]);
            Assert.Equal(member, Convert.ToInt32(row["MemberId"]));
            Assert.Equal("123", row["Field0"]);
            Assert.Equal("北京", row["Field1"]);
            Assert.Equal("第一行 a&lt;b<br />第二行", row["MessageContent"]);
        }

        [Fact]
        public void TheListShowsFieldsAndAnswersAsTheSecrecyAllows()
        {
            int menu = Book("book8list", 1);
            // One audited message with an answer and HTML-special characters in its title and
            // field, and one unaudited message without an answer.
            site.Execute("INSERT INTO message (MenuId, Title, MessageContent, Answer, IsAuditing, Field0) VALUES (?, '已审留言8 <Ltd>', '问题', '这是回复', 1, '555 & 6')", menu);
            site.Execute("INSERT INTO message (MenuId, Title, MessageContent, IsAuditing) VALUES (?, '未审留言8', '问题', 0)", menu);
            Browser visitor = new Browser(site);

            Page list = visitor.Get("MessageList.aspx?FileName=book8list");
            // Under Secrecy 1, audited messages are listed with encoded title and field values and
            // their answers, and unaudited ones are hidden.
            Assert.Contains("已审留言8 &lt;Ltd&gt;", list.Html);
            Assert.Matches("电话</td><td>555 &amp; 6</td>", list.Html);
            Assert.Contains("回复：这是回复", list.Html);
            Assert.DoesNotContain("未审留言8", list.Html);

            // Secrecy 0 also lists the unaudited message; exactly one reply marker remains because
            // only the audited message has an answer.
            site.Execute("UPDATE messageConfig SET Secrecy = 0 WHERE MenuId = ?", menu);
            list = visitor.Get("MessageList.aspx?FileName=book8list");
            Assert.Contains("未审留言8", list.Html);
            Assert.Equal(1, System.Text.RegularExpressions.Regex.Matches(list.Html, "回复：").Count);

            // Secrecy 2 hides even the audited message from visitors.
            site.Execute("UPDATE messageConfig SET Secrecy = 2 WHERE MenuId = ?", menu);
            list = visitor.Get("MessageList.aspx?FileName=book8list");
            Assert.DoesNotContain("已审留言8", list.Html);
        }
    }
}

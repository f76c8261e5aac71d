/*
 * Walks the member area end to end through the Browser. Register fills Register.aspx with a
 * CAPTCHA read from Code.aspx, and Member wraps it, checks that registration succeeded and looks
 * up the new id. Each test uses member names of its own, and opens fresh browsers to separate a
 * registering session from a later login or from another member. Tests cover registration and its
 * refusals, three ways of logging in or out, password recovery, profile edits, the order workflow
 * and a member's own messages; stored passwords are compared with the MD5 constants.
 */
using System;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 28 to 38 and 40: members register, log in and out, recover a password, keep their profile and read their orders and messages.</summary>
    [Collection("Site")]
    public class MemberTests
    {
        /// <summary>
        /// Stored passwords are expected as these upper-case hex strings.
        /// </summary>
        private const string Secret9 = "69B7D704548951284BBC0FCA439F7940"; // MD5 of "secret9"
        private const string NewPass9 = "6AABDBF94964FABDF5B248BC4EB556BD"; // MD5 of "newpass9"
        private readonly Site site;

        public MemberTests(Site site)
        {
            this.site = site;
        }

        /// <summary>Fills in Register.aspx (CAPTCHA read from its image) and gives the page it answers with.</summary>
        private static Page Register(Browser browser, string name, string password, string repeat = null, string code = null)
        {
            Page form = browser.Get("Register.aspx");
            // The code argument lets a test force a wrong CAPTCHA, and repeat lets it send a
            // different confirmation; otherwise the code is read from the image and the password
            // is repeated.
            code = code ?? Captcha.Read(browser.GetBytes("Code.aspx"));
            return browser.Post(form, "RegButton", "Main$MemberName", name, "Main$Password", password, "RepeatPassword", repeat ?? password,
                "tbQuestion", "我的小学", "tbAnswer", "实验小学", "FullName", "张三", "Email", name + "@example.com", "Tel", "010-12345678",
                "Address", "北京", "Main$Code", code);
        }

        /// <summary>Registers a new member through the browser, which is then logged in as that member; gives the member's id.</summary>
        private int Member(Browser browser, string name)
        {
            // Fails at once if registration did not succeed, so later steps never run on a missing
            // member.
            Assert.Contains("注册成功", Register(browser, name, "secret9").Html);
            // The id is looked up by name because registration goes through the pages, not SQL.
            return Convert.ToInt32(site.Scalar("SELECT MemberId FROM member WHERE MemberName = ?", name));
        }

        [Fact]
        public void VisitorRegistersAndIsLoggedIn()
        {
            Browser browser = new Browser(site);
            // The home page's RegMembers button must lead to Register.aspx.
            Page form = browser.Post(browser.Get("Index.aspx"), "RegMembers");
            Assert.EndsWith("Register.aspx", form.Url.AbsolutePath);
            Assert.Contains("欢迎注册成为本站会员", form.Html);

            Page done = Register(browser, "issue9reg", "secret9");

            Assert.Contains("注册成功", done.Html);
            var row = site.Query("SELECT Password, MemberGroup, Answer FROM member WHERE MemberName = 'issue9reg'").Rows[0];
            Assert.Equal(Secret9, row["Password"]);
            // The new member must fall in the language-1 member group; both values are compared as
            // strings, so the test does not depend on the column types.
            Assert.Equal(site.Scalar("SELECT Id FROM MemberGroup WHERE SiteLanguage = 1").ToString(), row["MemberGroup"].ToString());
            Assert.Equal("实验小学", row["Answer"]);
            // Registration also logs the browser in, so the member name shows on the home page.
            Assert.Contains("issue9reg</span>", browser.Get("Index.aspx").Html);
        }

        [Fact]
        public void RegistrationRefusesATakenNameDifferentPasswordsAndAWrongCode()
        {
            // Each attempt below uses a fresh browser, so no login from an earlier step carries
            // over.
            Member(new Browser(site), "issue9taken");

            Assert.Contains("该会员名已被注册", Register(new Browser(site), "issue9taken", "secret9").Html);
            Assert.Contains("两次输入的密码不一致", Register(new Browser(site), "issue9other", "secret9", "secret8").Html);
            // "0000" is sent as the wrong code; the zero count shows that none of the refused
            // attempts created issue9other.
            Assert.Contains("验证码错误", Register(new Browser(site), "issue9other", "secret9", code: "0000").Html);
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM member WHERE MemberName = 'issue9other'"));
        }

        [Fact]
        public void MemberLogsInWithTheSideBoxAndOut()
        {
            // Registered in one browser and logged in from another, so the side box starts logged
            // out.
            Member(new Browser(site), "issue9box");
            Browser browser = new Browser(site);
            Page home = browser.Get("Index.aspx");

            Assert.Contains("会员名或密码错误", browser.Post(home, "LoginBt", "MemberName", "issue9box", "Password", "wrong99").Html);
            Page welcome = browser.Post(home, "LoginBt", "MemberName", "issue9box", "Password", "secret9");
            Assert.Contains("issue9box</span>", welcome.Html);

            // Logging out brings back the login box, and a member-only page then redirects to
            // Index.aspx.
            Page after = browser.PostBack(welcome, "OutLinkButton");
            Assert.DoesNotContain("issue9box</span>", after.Html);
            Assert.Contains("LoginBt", after.Html);
            Assert.EndsWith("Index.aspx", browser.Get("AssociatorEdit.aspx").Url.AbsolutePath);
        }

        [Fact]
        public void MemberLogsInOnTheLoginPageWithItsCaptcha()
        {
            Member(new Browser(site), "issue9code");
            Browser browser = new Browser(site);
            Page login = browser.Get("login.aspx");
            Assert.Contains("Code.aspx", login.Html);

            // An image is fetched first so the session has a code, and the wrong "0000" is
            // refused.
            browser.GetBytes("Code.aspx");
            Page wrong = browser.Post(login, "LoginBt", "MemberName", "issue9code", "Password", "secret9", "Code", "0000");
            Assert.Contains("验证码错误", wrong.Html);
            Assert.DoesNotContain("issue9code</span>", wrong.Html);

            // A new image is read for the correct code before the second attempt.
            string code = Captcha.Read(browser.GetBytes("Code.aspx"));
            Page welcome = browser.Post(login, "LoginBt", "MemberName", "issue9code", "Password", "secret9", "Code", code);
            Assert.Contains("issue9code</span>", welcome.Html);
        }

        [Fact]
        public void MemberLogsOutFromTheMemberMenu()
        {
            Browser browser = new Browser(site);
            Member(browser, "issue9menu");
            Page edit = browser.Get("AssociatorEdit.aspx");

            // On AssociatorEdit.aspx the EditLinkButton logs the member out, and afterwards the
            // order page redirects to the home page.
            Page home = browser.PostBack(edit, "EditLinkButton");

            Assert.EndsWith("Index.aspx", home.Url.AbsolutePath);
            Assert.DoesNotContain("issue9menu</span>", home.Html);
            Assert.EndsWith("Index.aspx", browser.Get("AssociatorOrder.aspx").Url.AbsolutePath);
        }

        [Fact]
        public void MemberSetsANewPasswordWithTheSecurityQuestion()
        {
            Member(new Browser(site), "issue9lost");
            Browser browser = new Browser(site);
            Page name = browser.Get("LostPaw.aspx");

            // Recovery runs name, question, answer, new password; each post uses the page returned
            // by the step before, and an unknown name or a wrong answer stops the flow.
            Assert.Contains("没有这个会员", browser.Post(name, "btnNext1", "tbName", "issue9nobody").Html);
            Page question = browser.Post(name, "btnNext1", "tbName", "issue9lost");
            Assert.Contains("我的小学", question.Html);
            Assert.Contains("答案不正确", browser.Post(question, "btnNext2", "tbanswer", "第一中学").Html);
            Page newPassword = browser.Post(question, "btnNext2", "tbanswer", "实验小学");
            Page saved = browser.Post(newPassword, "btnsubmit", "tbnewpas", "newpass9");

            Assert.Contains("新密码已保存", saved.Html);
            Assert.Equal(NewPass9, site.Scalar("SELECT Password FROM member WHERE MemberName = 'issue9lost'"));
        }

        [Fact]
        public void MemberEditsTheProfileAndPassword()
        {
            Browser browser = new Browser(site);
            Member(browser, "issue9edit");
            Page edit = browser.Get("AssociatorEdit.aspx");
            Assert.Contains("issue9edit@example.com", edit.Html);

            // Saving the profile without a password field changes the contact details but keeps
            // the old hash, as checked below.
            Page saved = browser.Post(edit, "SaveButton", "Email", "new9@example.com", "Tel", "021-7654321");
            Assert.Contains("资料已保存", saved.Html);
            var row = site.Query("SELECT Email, Tel, Password FROM member WHERE MemberName = 'issue9edit'").Rows[0];
            Assert.Equal("new9@example.com", row["Email"]);
            Assert.Equal(Secret9, row["Password"]);

            // Sending a value in the password field replaces the stored hash.
            browser.Post(saved, "SaveButton", "Main$Password", "newpass9");
            Assert.Equal(NewPass9, site.Scalar("SELECT Password FROM member WHERE MemberName = 'issue9edit'"));
        }

        [Fact]
        public void MemberFollowsOrdersFromTheListToConfirmationReceiptAndCancellation()
        {
            Browser browser = new Browser(site);
            int member = Member(browser, "issue9order");
            // Execute returns the new row's id, used here as the keys of the orders.
            int delivery = site.Execute("INSERT INTO Delivery (DeliveryName, DeliveryMoney, SiteLanguage) VALUES ('issue9快递', 12, 1)");
            int payment = site.Execute("INSERT INTO Payment (PaymentName, SiteLanguage) VALUES ('issue9汇款', 1)");
            int product = site.Execute("INSERT INTO product (ProductClassId, ProductName, Price, MenuId, SiteLanguage) VALUES (0, 'issue9茶杯', 30, 0, 1)");
            // Two identical orders: one is followed through payment and receipt, the other is
            // cancelled.
            int kept = Order(member, delivery, payment, product, "900000000000000091");
            int cancelled = Order(member, delivery, payment, product, "900000000000000092");

            Page list = browser.Get("AssociatorOrder.aspx");
            Assert.Contains("OrderFormDetail.aspx?id=" + kept + "\">900000000000000091</a>", list.Html);
            Assert.Contains("OrderFormDetail.aspx?id=" + cancelled + "\">900000000000000092</a>", list.Html);

            Browser other = new Browser(site);
            Member(other, "issue9other");
            // Another member opening the same detail address must not see the order number.
            Assert.DoesNotContain("900000000000000091", other.Get("OrderFormDetail.aspx?id=" + kept).Html);

            Page detail = browser.Get("OrderFormDetail.aspx?id=" + kept);
            Assert.Contains("issue9快递", detail.Html);
            Assert.Contains("issue9茶杯", detail.Html);
            // The receipt button stays hidden until the seller's state allows it.
            Assert.DoesNotContain("ControlButton2", detail.Html);
            Page confirmed = browser.Post(detail, "ControlButton1");
            Assert.Contains("已确认付款", confirmed.Html);
            Assert.Equal(1, site.Scalar("SELECT PurchaserState FROM orderTable WHERE OrderId = ?", kept));

            // Setting BargainorState to 2 makes the receipt button available, and the test then
            // posts it.
            site.Execute("UPDATE orderTable SET BargainorState = 2 WHERE OrderId = ?", kept);
            Page received = browser.Post(browser.Get("OrderFormDetail.aspx?id=" + kept), "ControlButton2");
            Assert.Contains("已确认收货", received.Html);
            Assert.Equal(2, site.Scalar("SELECT PurchaserState FROM orderTable WHERE OrderId = ?", kept));

            // ControlButton0 cancels the order: it returns to the list, the order is gone and its
            // goods rows are deleted.
            Page back = browser.Post(browser.Get("OrderFormDetail.aspx?id=" + cancelled), "ControlButton0");
            Assert.EndsWith("AssociatorOrder.aspx", back.Url.AbsolutePath);
            Assert.DoesNotContain("900000000000000092", back.Html);
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM goods WHERE OrderNum = '900000000000000092'"));
        }

        private int Order(int member, int delivery, int payment, int product, string number)
        {
            site.Execute("INSERT INTO goods (OrderNum, ProductId, Num) VALUES (?, ?, 2)", number, product);
            // TotalPrices 72.00 matches two units at 30 plus the delivery charge of 12.
            return site.Execute("INSERT INTO orderTable (OrderNum, MemberId, ConsigneeName, TotalPrices, DeliveryId, PaymentId, SiteLanguage) VALUES (?, ?, '李四', '72.00', ?, ?, 1)",
                number, member, delivery, payment);
        }

        [Fact]
        public void MemberReadsOwnMessagesWithTheAnswers()
        {
            Browser browser = new Browser(site);
            int member = Member(browser, "issue9word");
            // Menu 9009 needs no menu row because the member page is only checked for messages and
            // their fields; one message belongs to the member and has an answer, and the other has
            // MemberId 0.
            site.Execute("INSERT INTO messageConfig (MenuId, MenuName, FileName, SiteLanguage, FieldNum, Field0) VALUES (9009, 'issue9留言板', 'issue9book', 1, 1, '电话')");
            site.Execute("INSERT INTO message (MenuId, MemberId, Title, MessageContent, Field0, Answer) VALUES (9009, ?, 'issue9问价', '多少钱？', '88886666', '三十元')", member);
            site.Execute("INSERT INTO message (MenuId, MemberId, Title, MessageContent) VALUES (9009, 0, 'issue9别人的', '你好')");

            Page words = browser.Get("AssociatorWord.aspx");

            Assert.Contains("issue9问价", words.Html);
            Assert.Contains("88886666", words.Html);
            Assert.Contains("三十元", words.Html);
            // Only the member's own messages are listed.
            Assert.DoesNotContain("issue9别人的", words.Html);
        }
    }
}

/*
 * Checks the group login control on myTest.aspx. A groupTable row for group 9 is seeded with an
 * MD5 hash of "pw9". LogIn then fills the control's fields, including the CAPTCHA read from
 * Code.aspx, and posts its button. A wrong password must leave LastCheckInTime empty, while the
 * right one redirects to Index.aspx, stamps the time and sets the PelleTroGroupLogin cookie.
 */
using System;
using System.Web.Security;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>The group login control (Controls/GroupMemberLogin.ascx) on the module page myTest.aspx.</summary>
    [Collection("Site")]
    public class GroupLoginTests
    {
        private readonly Site site;

        public GroupLoginTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Loads the page, then reads the code from an image fetched by the same browser and posts
        /// both with the form; remember sends "on" and interval "1", otherwise null for the
        /// checkbox and "0".
        /// </summary>
        private Page LogIn(Browser browser, string password, bool remember)
        {
            Page page = browser.Get("myTest.aspx");
            string code = Captcha.Read(browser.GetBytes("Code.aspx"));
            return browser.Post(page, "GroupMemberLogin1$LoginBt", "UsernameTextBox", "team9", "PasswordTextBox", password,
                "VerificationCodeTextBox", code, "rememberCheckBox", remember ? "on" : null, "AutoLoginInterval", remember ? "1" : "0");
        }

        [Fact]
        public void AGroupAccountLogsInAndIsRemembered()
        {
#pragma warning disable 618
            site.Execute("INSERT OR REPLACE INTO groupTable (GroupId, GroupName, Password, DeployLevel) VALUES (9, 'team9', ?, 'level 3')",
                FormsAuthentication.HashPasswordForStoringInConfigFile("pw9", "md5"));
#pragma warning restore 618
            Browser browser = new Browser(site);
            Page wrong = LogIn(browser, "nine", true);
            Assert.Contains("会员组或密码错误", wrong.Html);
            // A failed login must not stamp the check-in time, which is expected here as
            // DBNull.Value.
            Assert.Equal(DBNull.Value, site.Scalar("SELECT LastCheckInTime FROM groupTable WHERE GroupId = 9"));

            Page home = LogIn(browser, "pw9", true);
            Assert.EndsWith("/Index.aspx", home.Url.AbsolutePath);
            Assert.NotEqual(DBNull.Value, site.Scalar("SELECT LastCheckInTime FROM groupTable WHERE GroupId = 9"));
            // Only a login with remember on is checked for the cookie, which must carry the group
            // name.
            Assert.Contains("GroupName=team9", browser.Cookies["PelleTroGroupLogin"].Value);
        }
    }
}

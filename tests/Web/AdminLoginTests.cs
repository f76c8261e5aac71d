/*
 * Checks the back-office login against the shared running site. The seed administrator reaches the
 * info page, a browser without a session is sent to the login page, and a wrong password or a
 * wrong CAPTCHA code is refused.
 */
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Job 54: the administrator logs in; the back office is closed to others.</summary>
    [Collection("Site")]
    public class AdminLoginTests
    {
        private readonly Site site;

        public AdminLoginTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void SeedAdministratorLogsIn()
        {
            Page info = Admin.Browser(site).Get("admin/LoginInfo.aspx");
            Assert.Contains("admin&nbsp;您好！", info.Html);
            Assert.Contains("Powered by", info.Html);
        }

        [Fact]
        public void VisitorsAreSentToTheLogin()
        {
            // A new Browser carries no session cookie.
            Page page = new Browser(site).Get("admin/LoginInfo.aspx");
            Assert.EndsWith("admin/Login.aspx", page.Url.AbsolutePath);
        }

        [Fact]
        public void WrongPasswordOrCodeIsRefused()
        {
            Page wrong = Admin.LogIn(new Browser(site), "admin", "nimda");
            Assert.Contains("用户或密码错误！", wrong.Html);

            Browser browser = new Browser(site);
            Page login = browser.Get("admin/Login.aspx");
            string code = Captcha.Read(browser.GetBytes("admin/Code.aspx"));
            // The code sent always differs from the one read off the image: 4321 when the image
            // reads 1234, and 1234 otherwise. So the refusal cannot come from a misread.
            Page badCode = browser.Post(login, "LoginBt", "UserName", "admin", "Password", "admin", "Code", code == "1234" ? "4321" : "1234");
            Assert.Contains("验证码错误", badCode.Html);
            Assert.EndsWith("admin/Login.aspx", badCode.Url.AbsolutePath);
        }
    }
}

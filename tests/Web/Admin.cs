using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>The back office as its administrator reaches it.</summary>
    public static class Admin
    {
        /// <summary>Logs in through admin/Login.aspx, reading the CAPTCHA from its image; gives the page it lands on.</summary>
        public static Page LogIn(Browser browser, string name, string password)
        {
            Page login = browser.Get("admin/Login.aspx");
            string code = Captcha.Read(browser.GetBytes("admin/Code.aspx"));
            return browser.Post(login, "LoginBt", "UserName", name, "Password", password, "Code", code);
        }

        /// <summary>A browser logged in as the seed administrator (admin / admin).</summary>
        public static Browser Browser(Site site)
        {
            Browser browser = new Browser(site);
            Page landed = LogIn(browser, "admin", "admin");
            Assert.EndsWith("admin/LoginInfo.aspx", landed.Url.AbsolutePath);
            return browser;
        }
    }
}

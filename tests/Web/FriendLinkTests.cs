/*
 * Exercises the friend-link pages through a simulated Browser against the Site injected through
 * the "Site" collection. Each test seeds friendLink rows with Site.Execute, drives the pages as a
 * visitor, then checks the rendered HTML and, for applications, the rows written back. Rows carry
 * a SiteLanguage and an Auditing flag. The tests check that only audited links of the requested
 * language appear, that the full list is paged, and that applications are stored unaudited.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 23 and 24: all friend links (reached by OperatFriendLink) and a visitor's application.</summary>
    [Collection("Site")]
    public class FriendLinkTests
    {
        private readonly Site site;

        public FriendLinkTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void AllApprovedLinksOfTheLanguageArePaged()
        {
            // Twelve audited text links for language 2 are enough to push Link8-12 off the first
            // grid page, as the asserts below expect; zero-padding keeps every title the same
            // width, so "Link8-1" never appears as a prefix of "Link8-12".
            for (int i = 1; i <= 12; i++)
            {
                site.Execute("INSERT INTO friendLink (Title, Type, Url, SiteLanguage, Auditing) VALUES (?, 0, 'http://links8.example/', 2, 1)", "Link8-" + i.ToString("00"));
            }
            // A logo link (Type 1) with an app-relative "~/" path, expected on page 2 as a
            // root-relative image sized 88 by 31.
            site.Execute("INSERT INTO friendLink (Title, Type, Url, LogoPath, SiteLanguage, Auditing) VALUES ('Logo8', 1, 'http://logo8.example/', '~/upload/FriendLink/logo8.gif', 2, 1)");
            // Auditing 0 marks a link still waiting for approval, so it must appear on neither
            // page.
            site.Execute("INSERT INTO friendLink (Title, Type, Url, SiteLanguage, Auditing) VALUES ('Waiting8', 0, 'http://wait8.example/', 2, 0)");
            Browser visitor = new Browser(site);
            Assert.Contains("href=\"ALLFriendLink.aspx?Language=2\"", visitor.Get("Index.aspx?Language=2").Html);

            Page first = visitor.Get("ALLFriendLink.aspx?Language=2");
            Assert.Contains(">Link8-01</a>", first.Html);
            Assert.DoesNotContain("Link8-12", first.Html);
            // Posts back the grid's paging event (target gvfriendlink, argument Page$2) from the
            // first page to reach the second.
            Page second = visitor.PostBack(first, "gvfriendlink", "Page$2");
            Assert.Contains(">Link8-12</a>", second.Html);
            Assert.Contains("<img src=\"/upload/FriendLink/logo8.gif\" width=\"88\" height=\"31\"", second.Html);
            Assert.DoesNotContain("Waiting8", first.Html + second.Html);
        }

        [Fact]
        public void TheHomePageShowsATextLinksTitleAndALogoLinksLogo()
        {
            // Title, URL and description hold &, <, > and double quotes so that the assert below
            // can check each of them is HTML-encoded on the home page.
            site.Execute("INSERT INTO friendLink (Title, Type, Url, FriendLinkDescribe, SiteLanguage, Auditing) VALUES ('Tom & Jerry <Ltd>', 0, 'http://tj8.example/?a=1&b=2', 'Say \"hi\"', 1, 1)");
            site.Execute("INSERT INTO friendLink (Title, Type, Url, LogoPath, FriendLinkDescribe, SiteLanguage, Auditing) VALUES ('合作伙伴乙', 1, 'http://partner-b.example/', '~/upload/FriendLink/partner-b.png', '乙公司', 1, 1)");
            string home = new Browser(site).Get("Index.aspx?Language=1").Html;
            // Expected encoding: & becomes &amp; in both href and text, < and > become &lt; and
            // &gt;, and the quotes in the description-derived title become &quot;.
            Assert.Contains("<a href=\"http://tj8.example/?a=1&amp;b=2\" target=\"_blank\" title=\"Say &quot;hi&quot;\">Tom &amp; Jerry &lt;Ltd&gt;</a>", home);
            // On the home page a logo link is drawn at 25 by 15, not the 88 by 31 of the full
            // list, and its description serves as both title and alt.
            Assert.Contains("<a href=\"http://partner-b.example/\" target=\"_blank\" title=\"乙公司\"><img src=\"/upload/FriendLink/partner-b.png\" width=\"25\" height=\"15\" alt=\"乙公司\"", home);
        }

        [Fact]
        public void AVisitorAppliesForATextOrALogoLink()
        {
            Browser visitor = new Browser(site);
            Page form = visitor.Get("ApplatFriendLink.aspx");
            Assert.Contains("onclick=\"radio(this)\"", form.Html);

            // TypeList "false" applies for a text link; it is stored with Type 0 and Auditing 0,
            // so it waits for approval.
            Page sent = visitor.Post(form, "Add", "TypeList", "false", "Url", "http://text8.example/", "FriendLinkTitle", "文字申请8");
            Assert.Contains("申请已提交", sent.Html);
            Assert.Equal(0, Convert.ToInt32(site.Scalar("SELECT Auditing FROM friendLink WHERE Title = '文字申请8' AND Type = 0")));

            // Asking for a logo link without sending a file is refused with the logo-path message,
            // and no row is written.
            Page noLogo = visitor.Post(form, "Add", "TypeList", "true", "Url", "http://nologo8.example/", "FriendLinkTitle", "无图申请8");
            Assert.Contains("Logo路径选择错误！", noLogo.Html);
            Assert.Equal(0, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM friendLink WHERE Title = '无图申请8'")));

            // Maps the form field "Logo" to an uploaded file name and its bytes.
            var logo = new Dictionary<string, Tuple<string, byte[]>> { { "Logo", Tuple.Create("logo8.png", new byte[] { 137, 80, 78, 71 }) } };
            visitor.PostFiles(form, "Add", logo, "TypeList", "true", "Url", "http://logo8.example/", "FriendLinkTitle", "图片申请8");
            DataRow row = site.Query("SELECT Type, LogoPath, Auditing FROM friendLink WHERE Title = '图片申请8'").Rows[0];
            Assert.Equal(1, Convert.ToInt32(row["Type"]));
            Assert.Equal(0, Convert.ToInt32(row["Auditing"]));
            Assert.StartsWith("~/upload/FriendLink/", (string)row["LogoPath"]);
            // Strips the leading "~/" from LogoPath with Substring(2) and joins the rest to
            // site.Root to prove the upload was written to disk.
            Assert.True(File.Exists(Path.Combine(site.Root, ((string)row["LogoPath"]).Substring(2))));
        }
    }
}

/*
 * Enables, updates and deletes the shipped Default template set from the admin template page,
 * posting each step from the page the previous step returned. After each step it checks that the
 * front home page still renders. The test uses its own Site copy, disposed by the using block,
 * because enabling a set rewrites the front's master files.
 */
using System.IO;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Job 68: template sets are enabled, refreshed and deleted; on a site copy of its own, as this rewrites the front's masters.</summary>
    [Collection("Site")]
    public class SysTempletTests
    {
        [Fact]
        public void TheShippedTemplateSetRunsTheFrontAndCanBeDeleted()
        {
            using (Site own = new Site())
            {
                Browser admin = Admin.Browser(own);
                Page list = admin.Get("admin/SysTemplet.aspx");
                Assert.Contains(">Default</span>", list.Html);
                // The listing must not contain this fixed value anywhere in its markup.
                Assert.DoesNotContain("21232F297A57A5A743894A0E4A801FC3", list.Html);

                Page enabled = admin.Post(list, "Enabled");
                Assert.Contains("模板启用成功！", enabled.Html);
                // Enabling writes Index.master under Master/zh-CN and leaves no Index.htm beside
                // it.
                Assert.True(File.Exists(Path.Combine(own.Root, "Master", "zh-CN", "Index.master")));
                Assert.False(File.Exists(Path.Combine(own.Root, "Master", "zh-CN", "Index.htm")));
                Page home = new Browser(own).Get("Index.aspx");
                Assert.Contains("<div id=\"page\">", home.Html);
                Assert.Contains("PelleTro 企业网站", home.Html);

                Page updated = admin.Post(enabled, "Update");
                Assert.Contains("模板更新成功！", updated.Html);
                Assert.Contains("<div id=\"page\">", new Browser(own).Get("Index.aspx").Html);

                // After the delete the Template/Default folder is gone, yet the home page keeps
                // the same layout, so the front no longer reads that folder.
                Page deleted = admin.Post(updated, "Delete");
                Assert.Contains("模板删除成功！", deleted.Html);
                Assert.False(Directory.Exists(Path.Combine(own.Root, "Template", "Default")));
                Assert.Contains("<div id=\"page\">", new Browser(own).Get("Index.aspx").Html);
            }
        }
    }
}

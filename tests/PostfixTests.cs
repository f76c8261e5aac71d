/*
 * Checks the URL postfix business class over a new empty database for each test: adding rows,
 * reading them, changing them and deleting them by id or by a list of ids. It also checks that
 * GetURLRewriterFile reads the postfix from the rules file the configuration names.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.IO;
using PelleTro.AdminUrl.BLL;
using Xunit;

namespace PelleTro.Tests
{
    /// <summary>The URL postfix business layer (003) over its data layer (004) on the site's database.</summary>
    [Collection("Database")]
    public class PostfixTests
    {
        public PostfixTests()
        {
            // Each test gets its own database directory. Sharing the "Database" collection keeps
            // tests that set this AppDomain-wide value from running in parallel.
            AppDomain.CurrentDomain.SetData("DataDirectory", Repo.NewDatabase());
        }

        private static PelleTro.AdminUrl.Model.Postfix Model(string name, int isUse)
        {
            PelleTro.AdminUrl.Model.Postfix model = new PelleTro.AdminUrl.Model.Postfix();
            model.PostfixName = name;
            model.IsUse = isUse;
            return model;
        }

        [Fact]
        public void AddFindChangeAndDelete()
        {
            Postfix bll = new Postfix();
            // On an empty table GetMaxId gives 1, the id the next row will get. After three adds,
            // which get ids 1 to 3, it gives 4.
            Assert.Equal(1, bll.GetMaxId());
            int html = bll.Add(Model(".html", 1));
            int htm = bll.Add(Model(".htm", 1));
            int aspx = bll.Add(Model(".aspx", 0));
            Assert.Equal(new[] { 1, 2, 3 }, new[] { html, htm, aspx });
            Assert.Equal(4, bll.GetMaxId());
            Assert.True(bll.Exists(".htm"));
            Assert.False(bll.Exists(".php"));

            PelleTro.AdminUrl.Model.Postfix model = bll.GetModel(htm);
            Assert.Equal(".htm", model.PostfixName);
            Assert.Equal(1, model.IsUse);
            model.PostfixName = ".shtml";
            bll.Update(model);
            Assert.Equal(".shtml", bll.GetModel(htm).PostfixName);
            Assert.Null(bll.GetModel(99));

            // html and htm were the rows with IsUse 1. After the list form of Update on their ids,
            // no row has IsUse 1.
            bll.Update(new ArrayList { html, htm });
            DataTable inUse = bll.GetList("IsUse=1").Tables[0];
            Assert.Equal(0, inUse.Rows.Count);

            bll.Delete(aspx);
            Assert.Equal(2, bll.GetAllList().Tables[0].Rows.Count);
            bll.Delete(new ArrayList { html, htm });
            Assert.Equal(0, bll.GetAllList().Tables[0].Rows.Count);
        }

        [Fact]
        public void PostfixComesFromTheRulesFile()
        {
            // App.config names this file as URLXmlDoc.
            string rules = ConfigurationManager.AppSettings["URLXmlDoc"];
            // File.Delete does nothing when the file is absent, so the test starts with no rules
            // file. With no file, the postfix is empty.
            File.Delete(rules);
            Assert.Equal("", new GetURLRewriterFile().GetPostfix());
            File.WriteAllText(rules, "<RewriterConfig><Postfix>.html</Postfix><Rules /></RewriterConfig>");
            try
            {
                Assert.Equal(".html", new GetURLRewriterFile().GetPostfix());
            }
            finally
            {
                // The file is deleted in finally so that later tests again find no rules file.
                File.Delete(rules);
            }
        }
    }
}

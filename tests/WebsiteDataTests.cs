/*
 * Tests the website data library directly: tree flattening and descendant lists over an in-memory
 * DataTable, cutting text, extension checks, the session cart and the MD5 password check against a
 * fresh database. The cart and language calls take no request argument, so the cart test builds
 * HttpContext.Current itself. It runs in a separate AppDomain made by InSiteDomain, and Request
 * puts in a new context for each simulated request while reusing one session container.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Web;
using System.Web.SessionState;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;
using Xunit;

namespace PelleTro.Tests
{
    /// <summary>The site library (005): class trees, text and file helpers, the cart and the logins.</summary>
    [Collection("Database")]
    public class WebsiteDataTests
    {
        /// <summary>
        /// Runs a test that makes requests in its own application domain: creating an HttpRequest
        /// switches the domain to the web configuration system, which would hide App.config from
        /// the other tests. The domain's application root is the site, so its App_Data is used.
        /// </summary>
        private static void InSiteDomain(CrossAppDomainDelegate test)
        {
            // The new domain copies the current setup, so it resolves the same assemblies as the
            // test domain.
            AppDomain domain = AppDomain.CreateDomain("site", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // These two entries make the new domain treat the site folder as its application
                // root at virtual path "/".
                domain.SetData(".appPath", Path.Combine(Repo.Root, "PelleTro.ERP.Web", "src") + "/");
                domain.SetData(".appVPath", "/");
                // DoCallBack runs the delegate inside the other domain; CartScenario is static, so
                // no test instance has to cross over.
                domain.DoCallBack(test);
            }
            finally
            {
                // Unloading in finally discards the web configuration and the static context even
                // when an assertion fails.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>A request with the given query string and session (a new one when null).</summary>
        private static HttpSessionStateContainer Request(string query, HttpSessionStateContainer session)
        {
            // The URL is always Cart.aspx; only the query string changes, and the Language
            // parameter in it picks the cart.
            HttpContext context = new HttpContext(new HttpRequest("", "http://127.0.0.1/Cart.aspx", query), new HttpResponse(new StringWriter()));
            // A new session has a 20-minute timeout; passing the earlier container keeps the cart
            // across simulated requests.
            session = session ?? new HttpSessionStateContainer("session", new SessionStateItemCollection(), new HttpStaticObjectsCollection(),
                20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            HttpContext.Current = context;
            return session;
        }

        private static DataTable Classes()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ClassName");
            table.Columns.Add("ParentId", typeof(int));
            table.Columns.Add("ArticleClassId", typeof(int));
            // ids 1..5: 1 (root) > 2 > 4, 1 > 3; 5 is another root; 6 hangs from a missing parent
            foreach (object[] row in new[] { new object[] { "news", 0, 1 }, new object[] { "local", 1, 2 }, new object[] { "world", 1, 3 },
                new object[] { "city", 2, 4 }, new object[] { "notes", 0, 5 }, new object[] { "lost", 9, 6 } })
            {
                // Rows.Add fills the columns in order: name, parent id, id.
                table.Rows.Add(row);
            }
            return table;
        }

        [Fact]
        public void ClassTreesFlattenDepthFirstWithIndentAndListDescendants()
        {
            DataTable table = Classes();
            table.Columns.Add("ClassNameText");
            // Clone copies the schema only, including ClassNameText, so flat starts empty.
            DataTable flat = table.Clone();
            // From parent 0 at depth 0 the walk is depth first: 1, 2, 4, then 3, then 5. Row 6's
            // parent 9 is never reached, so it is left out. Depth 1 gets ┠, and depth 2 gets a
            // full-width space before ┠.
            Function.PopulateTable(table, flat, "ClassName", "ArticleClassId", "ParentId", 0, 0);
            string[] texts = new string[flat.Rows.Count];
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i] = flat.Rows[i]["ArticleClassId"] + ":" + flat.Rows[i]["ClassNameText"];
            }
            Assert.Equal(new[] { "1:news", "2:┠local", "4:　┠city", "3:┠world", "5:notes" }, texts);

            // With true the start id comes first, then its descendants in the same depth-first
            // order, giving 1,2,4,3; a leaf such as 4 returns only itself.
            Assert.Equal("1,2,4,3", Function.ChildIdList(Classes(), "ArticleClassId", "ParentId", "1", true));
            Assert.Equal("4", Function.ChildIdList(Classes(), "ArticleClassId", "ParentId", "4", true));
        }

        [Fact]
        public void TextIsCutAndUploadsAreCheckedByExtension()
        {
            // Cutting counts characters, so 4 of the 6 CJK characters remain; a shorter string
            // comes back unchanged.
            Assert.Equal("企业网站", Strings.CutLenStr("企业网站新闻", 4));
            Assert.Equal("short", Strings.CutLenStr("short", 10));

            // The extension is taken after the last dot and lowercased, so Photo.Final.JPG gives
            // .jpg.
            Assert.Equal(".jpg", FSO.GetExtension("Photo.Final.JPG"));
            Assert.True(FSO.ExtensionValid(FSO.GetExtension("logo.PNG"), ".jpg|.gif|.png|.bmp"));
            Assert.False(FSO.ExtensionValid(FSO.GetExtension("page.aspx"), ".jpg|.gif|.png|.bmp"));
            // A name with no dot yields no listed extension, so it is rejected.
            Assert.False(FSO.ExtensionValid(FSO.GetExtension("noextension"), ".jpg|.gif|.png|.bmp"));
        }

        [Fact]
        public void CartAddsCountsTotalsAndRemovesPerLanguage()
        {
            InSiteDomain(CartScenario);
        }

        private static void CartScenario()
        {
            // Language=2 selects the cart kept under the session key GoodsList2, which is read
            // directly below.
            HttpSessionStateContainer session = Request("id=5&Language=2", null);
            CartObj.Add("5");
            CartObj.Add("5");
            CartObj.Add("7");
            CartObj.Add("0");
            CartObj.Add("");
            // Id 5 added twice and 7 once sum to 3; the "0" and empty ids are not counted.
            Assert.Equal(3, CartObj.GetGoodsCount());
            Assert.Equal(2, CartObj.GetGoodsNum("5"));
            Assert.Equal(new[] { "5", "7" }, SortedIds(CartObj.IdList()));
            Assert.Equal("0.00", CartObj.GetGross());
            // 2 × 3.5 + 5 = 12, stored as the total and later read back as 12.00.
            CartObj.SetGross(2 * 3.5f + 5f);

            // the order form is reached without Language and reads the same language's goods
            Request("", session);
            // With no Language in the query, the language of the same session's earlier request is
            // kept.
            Assert.Equal("2", Website.GetLanguage());
            Hashtable goods = (Hashtable)HttpContext.Current.Session["GoodsList2"];
            // The session table maps each id string to its boxed int quantity.
            Assert.Equal(2, goods["5"]);
            Assert.Equal("12.00", CartObj.GetGross());

            // another language has its own, empty cart; an unknown language keeps the visitor's
            Request("Language=1", session);
            // An empty cart lists its ids as "0".
            Assert.Equal("0", CartObj.IdList());
            Request("Language=9", session);
            // Language 9 is not accepted, so the last valid language, 1, stays in force.
            Assert.Equal("1", Website.GetLanguage());

            Request("Language=2", session);
            // Setting 7's quantity to 4 and then removing 5 leaves a count of 4.
            CartObj.UpDate("7", 4);
            CartObj.Del("5");
            Assert.Equal(4, CartObj.GetGoodsCount());
            // Char empties the goods and GrossChar the stored total, so the list falls back to "0"
            // and the total to 0.00.
            CartObj.Char();
            CartObj.GrossChar();
            Assert.Equal("0", CartObj.IdList());
            Assert.Equal("0.00", CartObj.GetGross());
        }

        private static string[] SortedIds(string idList)
        {
            string[] ids = idList.Split(',');
            Array.Sort(ids);
            return ids;
        }

        [Fact]
        public void PasswordHashMatchesTheSeedAdministrator()
        {
            // DataDirectory points at a fresh copy of the database, which the driver below opens.
            AppDomain.CurrentDomain.SetData("DataDirectory", Repo.NewDatabase());
            IDb db = new DbFactory().DriverDb();
            db.Open();
            DataRow admin = db.TopRow("Password", "manager", "ManagerName='admin'", "");
            db.Close();
            // The stored hash of the seed admin must equal Function.MD5 of the plain password.
            Assert.Equal((string)admin["Password"], Function.MD5("admin"));
        }
    }
}

/*
 * Exercises the data layer through IDb on a new empty database for each test. Rows go in with
 * Insert, are changed and removed with Update and Delete (by one condition or by a list of
 * conditions), and are read back with Scalar, TopRow, DataTable, DataSet, Reader and
 * DataTablePageSplit. The constructor points the DataDirectory setting at a fresh database before
 * the factory builds the IDb and opens it, and Dispose closes it, so each test instance xUnit
 * creates starts from empty tables. The last test sends conditions written in Jet SQL forms and
 * checks the counts they give.
 */
using System;
using System.Collections;
using System.Data;
using PelleTro.ERP.Data;
using Xunit;

namespace PelleTro.Tests
{
    /// <summary>
    /// Tests in the "Database" collection are not run in parallel with each other. That matters
    /// because DataDirectory is an AppDomain-wide setting, and every constructor overwrites it.
    /// </summary>
    [Collection("Database")]
    /// <summary>The data layer as the site calls it: DbFactory.DriverDb() with databaseName = access.</summary>
    public class DataLayerTests : IDisposable
    {
        private readonly IDb db;

        public DataLayerTests()
        {
            // This must run before DriverDb is called. NewDatabase returns the directory that
            // holds the new database file, not the file itself.
            AppDomain.CurrentDomain.SetData("DataDirectory", Repo.NewDatabase());
            db = new DbFactory().DriverDb();
            db.Open();
        }

        public void Dispose()
        {
            db.Close();
        }

        /// <summary>
        /// Each row of the array holds a column name, its value as text, a type name and a size.
        /// The size is 32 for the NVarChar title and 0 for the other types. Every notice goes in
        /// with SiteLanguage 1.
        /// </summary>
        private void AddNotice(string title, string addTime)
        {
            db.Insert("notice", new string[,] {
                { "Title", title, "NVarChar", "32" }, { "NoticeContent", "text of " + title, "NText", "0" },
                { "AddTime", addTime, "DateTime", "0" }, { "SiteLanguage", "1", "int", "0" } });
        }

        [Fact]
        public void InsertUpdateDeleteOneAndMany()
        {
            AddNotice("first", "2026-12-01 08:00:00");
            AddNotice("second", "2026-12-02 08:00:00");
            AddNotice("third", "2026-12-03 08:00:00");
            // Three notices are in language 1, so counting NoticeId over that condition gives 3.
            Assert.Equal(3, db.Scalar("count(NoticeId)", "notice", "SiteLanguage=1"));

            db.Update("notice", new string[,] { { "Title", "changed", "NVarChar", "32" } }, "Title='first'");
            // The renamed row is found again by its unchanged content, which shows the Update
            // changed only the row titled first.
            Assert.Equal("changed", (string)db.TopRow("Title", "notice", "NoticeContent='text of first'", "")["Title"]);

            ArrayList batch = new ArrayList();
            batch.Add("Title='second'");
            batch.Add("Title='third'");
            // The list form applies the same column values once for each condition in the list.
            // Here the rows titled second and third both move to language 2.
            db.Update("notice", new string[,] { { "SiteLanguage", "2", "int", "0" } }, batch);
            Assert.Equal(2, db.Scalar("count(*)", "notice", "SiteLanguage=2"));
            // a batch sets text as a value, not as SQL
            db.Update("notice", new string[,] { { "NoticeContent", "Tom's", "NText", "0" } }, batch);
            // The stored text contains a single quote, so the condition doubles it to match. Two
            // rows match because the batch still holds both conditions.
            Assert.Equal(2, db.Scalar("count(*)", "notice", "NoticeContent='Tom''s'"));
            // a failing batch is rolled back and leaves the connection usable
            ArrayList failing = new ArrayList();
            failing.Add("Title='second'");
            failing.Add("NoSuchColumn=1");
            // The first condition is valid and the second names an unknown column, so the call
            // throws.
            Assert.ThrowsAny<Exception>(() => db.Update("notice", new string[,] { { "SiteLanguage", "3", "int", "0" } }, failing));
            // Inserting straight after the failure shows the connection still works. Closing and
            // reopening before the counts makes them read only what was kept.
            AddNotice("after", "2026-12-04 08:00:00");
            db.Close();
            db.Open();
            // No row has language 3, so the row matched by the valid first condition was not left
            // changed.
            Assert.Equal(0, db.Scalar("count(*)", "notice", "SiteLanguage=3"));
            Assert.Equal(1, db.Scalar("count(*)", "notice", "Title='after'"));
            db.Delete("notice", "Title='after'");

            db.Delete("notice", "Title='changed'");
            Assert.Equal(0, db.Scalar("count(*)", "notice", "SiteLanguage=1"));
            // The batch deletes the two remaining rows. The count over NoticeId>0 then checks that
            // the table is empty.
            db.Delete("notice", batch);
            Assert.Equal(0, db.Scalar("count(*)", "notice", "NoticeId>0"));
        }

        [Fact]
        public void TopRowGivesStringsOrNull()
        {
            AddNotice("only", "2026-12-01 08:00:00");
            DataRow row = db.TopRow("*", "notice", "Title='only'", "");
            // TopRow hands back every column as a string, even the numeric id, so callers parse
            // values themselves. A condition that matches nothing gives null rather than an empty
            // row.
            Assert.IsType<string>(row["NoticeId"]);
            Assert.Equal("1", (string)row["SiteLanguage"]);
            Assert.Equal(new DateTime(2026, 12, 1, 8, 0, 0), Convert.ToDateTime((string)row["AddTime"]));
            Assert.Null(db.TopRow("*", "notice", "Title='missing'", ""));
            // the parameterised form binds the given parameters
            DataRow bound = db.TopRow("NoticeContent", "notice", "Title=@Title", new[] { new System.Data.SqlClient.SqlParameter("@Title", "only") }, "");
            Assert.Equal("text of only", bound["NoticeContent"]);
        }

        [Fact]
        public void TablesSetsAndReadersCarryJetTypes()
        {
            AddNotice("a", "2026-12-01 08:00:00");
            db.Insert("menu", new string[,] {
                { "MenuName", "News", "NVarChar", "32" }, { "FileName", "news", "NVarChar", "32" },
                { "Attributer", "2", "int", "0" }, { "Show", "1", "int", "0" }, { "Target", "_self", "NVarChar", "32" },
                { "SiteLanguage", "1", "int", "0" } });
            db.Insert("Delivery", new string[,] {
                { "DeliveryName", "post", "NVarChar", "32" }, { "DeliveryMoney", "12.5", "Money", "0" },
                { "SiteLanguage", "1", "int", "0" }, { "DeliveryIsShow", "1", "int", "0" } });

            // Unlike TopRow, DataTable keeps column types. Attributer and MenuId come back as int,
            // and Show, inserted as int 1, comes back as bool, as a Jet Yes/No column would.
            DataRow menu = db.DataTable("*", "menu", "Show='1'", "OrderId").Rows[0];
            Assert.Equal(2, (int)menu["Attributer"]);
            Assert.True((bool)menu["Show"]);
            Assert.Equal("News", (string)menu["MenuName"]);
            Assert.IsType<int>(menu["MenuId"]);

            DataSet set = db.DataSet("DeliveryMoney,DeliveryIsShow", "Delivery", "DeliveryIsShow<>0", "");
            // The money column keeps its fraction in the DataSet. The sum through Scalar is
            // expected as the whole number 12 for the single 12.5 row.
            Assert.Equal(12.5m, (decimal)set.Tables[0].Rows[0]["DeliveryMoney"]);
            Assert.Equal(12, db.Scalar("sum(DeliveryMoney)", "Delivery", "DeliveryIsShow<>0"));
            // A Yes/No column read through a DataSet prints as True.
            Assert.Equal("True", set.Tables[0].Rows[0]["DeliveryIsShow"].ToString());

            // The reader yields typed values as well, with AddTime as a DateTime. It is closed
            // before the test ends.
            IDataReader reader = db.Reader("Title,AddTime", "notice", "", "");
            Assert.True(reader.Read());
            Assert.Equal("a", reader["Title"]);
            Assert.Equal(new DateTime(2026, 12, 1, 8, 0, 0), (DateTime)reader["AddTime"]);
            reader.Close();
        }

        [Fact]
        public void PageSplitReturnsTheAskedPage()
        {
            // i runs from 1 to 7, so the day stays one digit after the literal zero.
            for (int i = 1; i <= 7; i++)
            {
                AddNotice("n" + i, "2026-12-0" + i + " 08:00:00");
            }
            // The arguments are field list, table, condition, order, page number, page size and
            // key column, the last three as text. With seven notices in date order and three per
            // page, page 2 skips n1 to n3 and gives n4, n5 and n6.
            DataTable page2 = db.DataTablePageSplit("Title", "notice", "SiteLanguage=1", "AddTime ASC", "2", "3", "NoticeId");
            Assert.Equal(new[] { "n4", "n5", "n6" }, new[] { page2.Rows[0][0], page2.Rows[1][0], page2.Rows[2][0] });
            // Page 3 holds only the seventh row, so a short last page comes back with fewer rows
            // instead of failing.
            DataTable page3 = db.DataTablePageSplit("Title", "notice", "SiteLanguage=1", "AddTime ASC", "3", "3", "NoticeId");
            Assert.Equal(1, page3.Rows.Count);
            Assert.Equal("n7", page3.Rows[0][0]);
        }

        [Fact]
        public void JetSqlTheSiteSends()
        {
            for (int i = 1; i <= 5; i++)
            {
                // Dates are written with the current culture's ToString, each at 9:30 on days 1 to
                // 5.
                AddNotice("n" + i, new DateTime(2026, 12, i, 9, 30, 0).ToString());
            }
            // a TOP n field list, as the home modules send it
            DataTable top = db.DataTable("TOP 2 Title", "notice", "SiteLanguage=1", "AddTime DESC");
            // TOP 2 with a descending date order returns the two latest notices, n5 first.
            Assert.Equal(2, top.Rows.Count);
            Assert.Equal("n5", top.Rows[0][0]);

            // a #date# range written with the culture's date format
            string range = "SiteLanguage=1 and AddTime between #" + new DateTime(2026, 12, 2).ToString() + "# and #" + new DateTime(2026, 12, 4, 23, 0, 0).ToString() + "#";
            // The range runs from midnight of day 2 to 23:00 of day 4. That covers the 9:30
            // notices of days 2, 3 and 4, so three.
            Assert.Equal(3, db.Scalar("count(NoticeId)", "notice", range));
            // a quoted date compares as a date, as Jet does
            Assert.Equal(2, db.Scalar("count(NoticeId)", "notice", "AddTime<'" + new DateTime(2026, 12, 3).ToString() + "'"));
            // a text literal before a date literal stays text
            Assert.Equal(1, db.Scalar("count(NoticeId)", "notice", "Title='n1' and AddTime<'2026-12-03 00:00:00'"));
            // an empty condition counts every row; sums give whole numbers, 0 over no rows
            Assert.Equal(5, db.Scalar("count(NoticeId)", "notice", ""));
            Assert.Equal(0, db.Scalar("sum(SiteLanguage)", "notice", "Title='missing'"));

            // AccessStatement turns '1' and '0' into true and false, the Yes/No values
            db.Insert("menu", new string[,] {
                { "MenuName", "shown", "NVarChar", "32" }, { "FileName", "shown", "NVarChar", "32" },
                { "Attributer", "1", "int", "0" }, { "Show", "true", "bit", "0" }, { "SiteLanguage", "1", "int", "0" } });
            db.Insert("menu", new string[,] {
                { "MenuName", "hidden", "NVarChar", "32" }, { "FileName", "hidden", "NVarChar", "32" },
                { "Attributer", "1", "int", "0" }, { "Show", "false", "bit", "0" }, { "SiteLanguage", "1", "int", "0" } });
            // Show was given the strings true and false with type bit. The conditions Show='1' and
            // Show='0' each find exactly the matching row.
            Assert.Equal("shown", db.TopRow("MenuName", "menu", "Show='1'", "")["MenuName"]);
            Assert.Equal("hidden", db.TopRow("MenuName", "menu", "Show='0'", "")["MenuName"]);

            // an unbracketed Delete column and a number run into AND
            db.Insert("product", new string[,] {
                { "ProductClassId", "1", "int", "0" }, { "ProductName", "p", "NVarChar", "32" },
                { "Price", "3", "money", "0" }, { "MenuId", "1", "int", "0" }, { "SiteLanguage", "1", "int", "0" } });
            // The product row is inserted without a Delete value and is still counted under
            // Delete=0. The missing space in 1AND does not stop the condition from being read.
            Assert.Equal(1, db.Scalar("count(ProductId)", "product", "SiteLanguage=1AND Delete=0"));
        }
    }
}

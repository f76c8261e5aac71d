/*
 * Drives the product channel's back office with one admin browser per test and checks the results
 * in the database and on the public pages. EnterChannel must run first: later pages such as
 * ProductClass.aspx, ProductAdd.aspx and ProductList.aspx take no menu id and act on the channel
 * it entered, and RootClass reads the class that visit made. AddProduct and direct inserts set up
 * rows that the pages then edit, search or delete. Deleted classes and products stay in their
 * tables, flagged through DeleteClass and [Delete], and flagged rows leave the admin list and the
 * home page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 87 to 91: attributes, classes and products of a product channel, in the back office.</summary>
    [Collection("Site")]
    public class ProductAdminTests
    {
        private readonly Site site;
        private readonly Browser admin;

        public ProductAdminTests(Site site)
        {
            this.site = site;
            admin = Admin.Browser(site);
        }

        /// <summary>Enters the channel through its left-menu link (admin/Product.aspx), which makes its root class and
        /// configuration; the channel's products then have one attribute, 颜色.</summary>
        private int EnterChannel(string fileName)
        {
            int menu = UploadChannels.Menu(site, 4, fileName);
            admin.Get("admin/Product.aspx?menuId=" + menu);
            // Must follow the visit that makes the configuration row, and leaves the channel with
            // one attribute whatever the visit wrote.
            site.Execute("UPDATE ProductConfig SET AttributeNum=1, Attribute0='颜色' WHERE MenuId=?", menu);
            return menu;
        }

        private int RootClass(int menu)
        {
            // The root class is the channel's class with ParentId 0; new classes, and products
            // with no class chosen, go under it.
            return Convert.ToInt32(site.Scalar("SELECT ProductClassId FROM productClass WHERE MenuId=? AND ParentId=0", menu));
        }

        private int AddProduct(int menu, int productClass, string name)
        {
            // Inserts a product with number P13, price 10, old image paths and attribute 红色, and
            // returns the id site.Execute reports.
            return site.Execute("INSERT INTO product (ProductClassId, ProductName, ProductNumber, Price, PicPathSmall, PicPathBig, Attribute0, MenuId, SiteLanguage) VALUES (?, ?, 'P13', 10, '~/upload/old/s.png', '~/upload/old/b.png', '红色', ?, 1)",
                productClass, name, menu);
        }

        [Fact]
        public void TheChannelsAttributesAreNamed()
        {
            int menu = UploadChannels.Menu(site, 4, "prod13cfg");
            // This test opens the channel without EnterChannel, so the configuration is the one
            // the visit made until Save posts two attributes.
            Page config = admin.Get("admin/Product.aspx?menuId=" + menu);
            Page saved = admin.Post(config, "Save", "AttributeNum", "2", "Attribute0", "颜色", "Attribute1", "尺寸");
            Assert.Contains("配置更新成功", saved.Html);
            DataRow row = site.Query("SELECT * FROM ProductConfig WHERE MenuId=?", menu).Rows[0];
            Assert.Equal(2, Convert.ToInt32(row["AttributeNum"]));
            Assert.Equal("尺寸", row["Attribute1"]);
            // The visit names the root class after the channel's file name plus 频道, here
            // prod13cfg频道.
            Assert.Equal("prod13cfg频道", site.Scalar("SELECT ClassName FROM productClass WHERE MenuId=? AND ParentId=0", menu));
        }

        [Fact]
        public void DeletingAClassHidesItsSubClassesAndProducts()
        {
            int menu = EnterChannel("prod13cls");
            // ProductClass.aspx takes no menu id; the new class goes directly under the entered
            // channel's root.
            Page added = admin.Post(admin.Get("admin/ProductClass.aspx"), "AddClass", "ClassName", "椅子", "FileName", "prod13chairs");
            Assert.Contains("分类添加成功", added.Html);
            int chairs = Convert.ToInt32(site.Scalar("SELECT ProductClassId FROM productClass WHERE FileName='prod13chairs'"));
            Assert.Equal(RootClass(menu), Convert.ToInt32(site.Scalar("SELECT ParentId FROM productClass WHERE ProductClassId=?", chairs)));

            Page editing = admin.Post(added, "EditBt");
            // In edit mode the regex takes the name prefix of the first row's ClassName input, so
            // the update posts under that row's real field names.
            string row = Regex.Match(editing.Html, @"name=""([^""]*ProductClassList\$ctl\d+\$)ClassName""").Groups[1].Value;
            Page saved = admin.Post(editing, "UpdateBt", row + "ClassName", "办公椅", row + "FileName", "prod13office");
            Assert.Contains("分类编辑成功", saved.Html);
            Assert.Equal("办公椅", site.Scalar("SELECT ClassName FROM productClass WHERE ProductClassId=?", chairs));

            // A sub-class under 办公椅 that holds one product shows how far deletion reaches down the
            // tree.
            int sub = site.Execute("INSERT INTO productClass (ParentId, ClassName, FileName, MenuId, SiteLanguage) VALUES (?, '转椅', 'prod13swivel', ?, 1)", chairs, menu);
            int product = AddProduct(menu, sub, "转椅一号");
            Page list = admin.Get("admin/ProductClass.aspx");
            string chairsBox = Regex.Match(list.Html, @"name=""([^""]*\$chkDelete)""").Groups[1].Value; // the first box: 办公椅, not its sub-class
            Page deleted = admin.Post(list, "btnDelete", chairsBox, "on");
            Assert.Contains("分类删除成功", deleted.Html);
            // Both classes stay in the table with DeleteClass set to 1, and the sub-class's
            // product gets [Delete] = 1; Delete is bracketed because it is an SQL keyword.
            Assert.Equal(2, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM productClass WHERE ProductClassId IN (?, ?) AND DeleteClass=1", chairs, sub)));
            Assert.Equal(1, Convert.ToInt32(site.Scalar("SELECT [Delete] FROM product WHERE ProductId=?", product)));
            // The flagged class is gone from the list returned after the delete.
            Assert.DoesNotContain("办公椅", deleted.Html);
        }

        [Fact]
        public void AProductIsAddedWithItsImagesAndShowsOnTheHomePage()
        {
            int menu = EnterChannel("prod13add");
            Page form = admin.Get("admin/ProductAdd.aspx");
            Assert.Contains("颜色", form.Html);
            // The same files go with both posts; a JPEG small image and a BMP big image are both
            // accepted.
            var files = UploadChannels.Files("PicSmall", "s13.jpg", UploadChannels.Image(ImageFormat.Jpeg, Color.Red), "PicBig", "b13.bmp", UploadChannels.Image(ImageFormat.Bmp, Color.Blue));

            // A price that isn't a number is refused, and no product row is written.
            Page badPrice = admin.PostFiles(form, "Add", files, "ProductName", "书桌", "ProductNumber", "D-13", "Price", "十元", "Attribute0", "白色");
            Assert.Contains("价格必须是数字", badPrice.Html);
            Assert.Equal(0, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM product WHERE MenuId=?", menu)));

            Page added = admin.PostFiles(form, "Add", files, "ProductName", "书桌", "ProductNumber", "D-13", "Price", "199.5", "Attribute0", "白色",
                "ProductShortContent", "实木书桌", "tb_KeyWords", "书桌", "ProductContent", "<p>橡木</p>");
            Assert.Contains("产品添加成功", added.Html);
            DataRow row = site.Query("SELECT * FROM product WHERE MenuId=?", menu).Rows[0];
            // The posted string 199.5 is stored as the decimal 199.5 and shown on the home page as
            // ￥199.50.
            Assert.Equal(199.5m, Convert.ToDecimal(row["Price"]));
            Assert.Equal("白色", row["Attribute0"]);
            // No class was chosen, so the product goes to the root class.
            Assert.Equal(RootClass(menu), Convert.ToInt32(row["ProductClassId"]));
            string smallPath = (string)row["PicPathSmall"];
            // Stored paths follow ~/upload/<menu>/Small or Big, with a 32-digit hex name and the
            // uploaded extension.
            Assert.Matches("^~/upload/" + menu + "/Small/[0-9a-f]{32}\\.jpg$", smallPath);
            Assert.Matches("^~/upload/" + menu + "/Big/[0-9a-f]{32}\\.bmp$", (string)row["PicPathBig"]);

            Page home = new Browser(site).Get("Index.aspx");
            // Substring(1) drops the ~ to match the home page's /upload/... address.
            Assert.Contains("<img src='" + smallPath.Substring(1) + "'", home.Html);
            Assert.Contains("￥199.50", home.Html);
            Page detail = new Browser(site).Get("ProductDetail.aspx?Id=" + row["ProductId"] + "&FileName=prod13add&Language=1");
            // The detail page shows the attribute's name from the configuration and its value from
            // the product.
            Assert.Contains("颜色", detail.Html);
            Assert.Contains("白色", detail.Html);
            Assert.Contains("<p>橡木</p>", detail.Html);
        }

        [Fact]
        public void ProductsAreSearchedAndDeletedProductsLeaveTheFront()
        {
            int menu = EnterChannel("prod13list");
            AddProduct(menu, RootClass(menu), "台灯");
            int lamp = AddProduct(menu, RootClass(menu), "落地灯");
            // Both products show on the home page before any delete, so 落地灯's later absence comes
            // from the delete.
            Assert.Contains("落地灯", new Browser(site).Get("Index.aspx").Html);

            Page list = admin.Get("admin/ProductList.aspx");
            Assert.Contains("台灯", list.Html);
            // Searching by the part 落地 leaves only 落地灯 on the page, so the delete posted from it
            // ticks only that product.
            Page found = admin.Post(list, "Search", "ProductName", "落地");
            Assert.DoesNotContain("台灯", found.Html);
            Page deleted = admin.Post(found, "btnDelete", "chkDelete", "on");
            Assert.Contains("产品删除成功", deleted.Html);
            Assert.DoesNotContain("落地灯", deleted.Html);
            // The product is flagged with [Delete] = 1 rather than removed, and the flag alone
            // keeps it off the home page.
            Assert.Equal(1, Convert.ToInt32(site.Scalar("SELECT [Delete] FROM product WHERE ProductId=?", lamp)));
            Assert.DoesNotContain("落地灯", new Browser(site).Get("Index.aspx").Html);
        }

        [Fact]
        public void AnEditSavesFieldsAndAttributesAndKeepsTheImagesUntilNewOnesCome()
        {
            int menu = EnterChannel("prod13edit");
            int product = AddProduct(menu, RootClass(menu), "沙发");

            Page form = admin.Get("admin/ProductEdit.aspx?ProductId=" + product);
            // The form is filled from the stored product, including its attribute value.
            Assert.Contains("value=\"红色\"", form.Html);
            // A long text checks that the short content is stored whole.
            string shortContent = "三人座布艺沙发，可拆洗，适合客厅与办公室休息区使用，颜色可选灰色或米色";
            // An empty file set saves the fields and attribute but leaves both image paths.
            Page saved = admin.PostFiles(form, "Edit", UploadChannels.Files(), "ProductName", "布艺沙发", "Price", "88", "Attribute0", "灰色", "ProductShortContent", shortContent);
            Assert.Contains("产品更新成功", saved.Html);
            DataRow row = site.Query("SELECT * FROM product WHERE ProductId=?", product).Rows[0];
            Assert.Equal("布艺沙发", row["ProductName"]);
            Assert.Equal(88m, Convert.ToDecimal(row["Price"]));
            Assert.Equal("灰色", row["Attribute0"]);
            Assert.Equal(shortContent, row["ProductShortContent"]);
            Assert.Equal("~/upload/old/b.png", row["PicPathBig"]);

            // A GIF for the small image replaces only PicPathSmall; the old big path stays.
            admin.PostFiles(saved, "Edit", UploadChannels.Files("PicSmall", "s13.gif", UploadChannels.Image(ImageFormat.Gif, Color.Green)));
            row = site.Query("SELECT * FROM product WHERE ProductId=?", product).Rows[0];
            Assert.Matches("^~/upload/" + menu + "/Small/[0-9a-f]{32}\\.gif$", (string)row["PicPathSmall"]);
            Assert.Equal("~/upload/old/b.png", row["PicPathBig"]);
        }
    }
}

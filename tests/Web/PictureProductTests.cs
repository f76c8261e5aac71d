/*
 * Seeds picture and product channels straight into the database and checks what an anonymous
 * visitor sees: channel grids with paging, detail pages, search boxes, prices, cart controls and
 * the all-products page. Channels.WithRoot returns a pair whose item 0 is the menu id and item 1
 * the root class id. Picture and Product insert rows with fixed images and text so the pages'
 * markup can be matched exactly. Ordering and paging are driven by AddTime, which each helper sets
 * from the date it is given.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 8 to 14: picture and product channels, their items and their searches.</summary>
    [Collection("Site")]
    public class PictureProductTests
    {
        private readonly Site site;

        public PictureProductTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Inserts one picture and returns its id. Every picture shares the same small image, its
        /// content is the title wrapped as "&lt;p&gt;…的说明&lt;/p&gt;", and AddTime is the given date
        /// at 10:00. The big image path defaults to empty.
        /// </summary>
        private int Picture(int picClass, int menu, string title, string date, string big = "")
        {
            return site.Execute("INSERT INTO pic (PicClassId, Title, PicPathSmall, PicPathBig, PicShortContent, PicContent, MenuId, SiteLanguage, AddTime) VALUES (?, ?, '~/upload/i7small.jpg', ?, '图片简介', ?, ?, 1, ?)",
                picClass, title, big, "<p>" + title + "的说明</p>", menu, date + " 10:00:00");
        }

        /// <summary>
        /// Inserts one product and returns its id. Images, descriptions and the attribute values 红色
        /// and 20kg are fixed; name, number, price and date come from the caller.
        /// </summary>
        private int Product(int productClass, int menu, string name, string number, decimal price, string date)
        {
            return site.Execute("INSERT INTO product (ProductClassId, ProductName, ProductNumber, Price, PicPathSmall, PicPathBig, ProductShortContent, ProductContent, Attribute0, Attribute1, MenuId, SiteLanguage, AddTime) VALUES (?, ?, ?, ?, '~/upload/i7p.jpg', '~/upload/i7none.jpg', '耐用', '<p>详细说明</p>', '红色', '20kg', ?, 1, ?)",
                productClass, name, number, price, menu, date + " 10:00:00");
        }

        /// <summary>
        /// Makes a product channel with a root class and gives it a two-attribute configuration, 颜色
        /// and 重量, which the detail page uses to label Attribute0 and Attribute1. The configuration
        /// row is keyed on the menu id, channel[0].
        /// </summary>
        private int[] ProductChannel(string fileName, string name)
        {
            int[] channel = Channels.WithRoot(site, 4, "productClass", fileName, name);
            site.Execute("INSERT INTO ProductConfig (MenuId, AttributeNum, Attribute0, Attribute1) VALUES (?, 2, '颜色', '重量')", channel[0]);
            return channel;
        }

        [Fact]
        public void PictureChannelShowsAGridAndPagesThroughIt()
        {
            int[] channel = Channels.WithRoot(site, 3, "picClass", "i7pics", "图片展示");
            int scenery = Channels.Class(site, "picClass", channel[0], channel[1], "i7picscene", "风景");
            // Thirteen pictures, 风景01 to 风景13, dated 2026-01-01 to 2026-01-13: one more than the
            // first page holds.
            for (int i = 1; i <= 13; i++)
            {
                Picture(scenery, channel[0], "风景" + i.ToString("00"), "2026-01-" + i.ToString("00"));
            }
            Browser visitor = new Browser(site);

            Page first = visitor.Get("Picture.aspx?FileName=i7pics&Language=1");

            // The channel page links its sub-class through Pictrue.aspx with the class's file
            // name.
            Assert.Contains("href=\"/Pictrue.aspx?FileName=i7picscene&amp;Language=1\">风景</a>", first.Html);
            string[] titles = Channels.Titles(first, "PicDetail.aspx");
            // The first page holds 12, newest first, so 风景13 leads. Three table rows whose first
            // cell is 25% wide give four pictures a row: 3 × 4 = 12.
            Assert.Equal(12, titles.Length);
            Assert.Equal("风景13", titles[0]);
            Assert.Equal(3, Regex.Matches(first.Html, "<tr>\\s*<td style=\"width:25%\">").Count);
            // The stored ~/upload path is printed from the site root, at a fixed 160×120.
            Assert.Contains("<img src=\"/upload/i7small.jpg\" width=\"160\" height=\"120\" alt=\"风景13\" />", first.Html);
            // Channels.Link pulls the page-2 query out of the HTML; the second page holds only the
            // oldest picture, 风景01.
            Page second = visitor.Get("Picture.aspx" + Channels.Link(first, "\\?[^\"]*page=2"));
            Assert.Equal(new[] { "风景01" }, Channels.Titles(second, "PicDetail.aspx"));
        }

        [Fact]
        public void PictureShowsItsLargeImageOnlyWhenTheFileIsThere()
        {
            int[] channel = Channels.WithRoot(site, 3, "picClass", "i7picdetail", "图片详细");
            // A small file is written under the site's upload folder for one picture, while the
            // other picture names a file that is never written.
            Directory.CreateDirectory(Path.Combine(site.Root, "upload"));
            File.WriteAllBytes(Path.Combine(site.Root, "upload", "i7big.jpg"), new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            int shown = Picture(channel[1], channel[0], "大图", "2026-02-01", "~/upload/i7big.jpg");
            int missing = Picture(channel[1], channel[0], "缺图", "2026-02-02", "~/upload/i7gone.jpg");
            Browser visitor = new Browser(site);

            Page page = visitor.Get("PicDetail.aspx?Id=" + shown + "&FileName=i7picdetail&Language=1");

            Assert.Contains("<h1>大图</h1>", page.Html);
            Assert.Contains("<p>大图的说明</p>", page.Html);
            Assert.Contains("\">图片详细</a>&gt; 正文 </div>", page.Html);
            // When the file exists the detail page shows the BigImage control at 500×375. When it
            // does not, the control is left out entirely.
            Assert.Matches("<img id=\"ctl00_Main_BigImage\" src=\"[^\"]*upload/i7big.jpg\" style=\"height:375px;width:500px;", page.Html);
            Assert.DoesNotContain("BigImage", visitor.Get("PicDetail.aspx?Id=" + missing + "&FileName=i7picdetail&Language=1").Html);
        }

        [Fact]
        public void SearchBoxFindsPicturesInsideAClass()
        {
            int[] channel = Channels.WithRoot(site, 3, "picClass", "i7picfind", "图片查找");
            Picture(channel[1], channel[0], "长城日出", "2026-03-01");
            Picture(channel[1], channel[0], "海边日落", "2026-03-02");
            Browser visitor = new Browser(site);
            Page pictures = visitor.Get("Pictrue.aspx?FileName=i7picfind&Language=1");

            // SearchBox fills in the picture search for the given channel and returns the address
            // it leads to; the Chinese term must arrive URL-encoded in Content.
            string result = Channels.SearchBox(visitor, pictures, "Pic", "btnPicSearch", "i7picfind", "日出");

            Assert.Equal("PicResult.aspx?FileName=i7picfind&Content=" + System.Web.HttpUtility.UrlEncode("日出"), result);
            // Only 长城日出 contains the term. A term that matches nothing yields the empty-result
            // message.
            Assert.Equal(new[] { "长城日出" }, Channels.Titles(visitor.Get(result), "PicDetail.aspx"));
            Assert.Contains("没有找到符合条件的记录", visitor.Get("PicResult.aspx?FileName=i7picfind&Content=雪山").Html);
        }

        [Fact]
        public void ProductChannelShowsPricesBuyButtonsAndTheCart()
        {
            int[] channel = ProductChannel("i7prods", "产品中心");
            int tools = Channels.Class(site, "productClass", channel[0], channel[1], "i7prodtools", "机床");
            // Product i costs i + 0.5, so the thirteenth, ids[12], costs 13.5 and is shown as
            // ￥13.50. Dates rise with i, so it is the newest and comes first.
            int[] ids = Enumerable.Range(1, 13).Select(i => Product(tools, channel[0], "车床" + i.ToString("00"), "CC-" + i, i + 0.5m, "2026-01-" + i.ToString("00"))).ToArray();
            Browser visitor = new Browser(site);

            Page first = visitor.Get("Product.aspx?FileName=i7prods&Language=1");

            Assert.Contains("href=\"/Product.aspx?FileName=i7prodtools&amp;Language=1\">机床</a>", first.Html);
            Assert.Equal(12, Channels.Titles(first, "ProductDetail.aspx").Length);
            Assert.Contains("编号：</span>CC-13</div>", first.Html);
            Assert.Contains("<div class=\"price\">￥13.50</div>", first.Html);
            // Each buy button calls CartOpen with its product's id. The side cart starts at 0
            // items and ￥0.00, and its own button passes id 0.
            Assert.Contains("onclick=\"CartOpen(" + ids[12] + ",1)\"", first.Html);
            Assert.Contains("<span id=\"ctl00_Side_GoodsCount\">0</span>", first.Html);
            Assert.Contains("<span id=\"ctl00_Side_Gross\">￥0.00</span>", first.Html);
            Assert.Contains("onclick=\"return CartOpen(0,1);", first.Html);
            // As with pictures, 12 fit on the first page and 车床01 alone is on page 2.
            Page second = visitor.Get("Product.aspx" + Channels.Link(first, "\\?[^\"]*page=2"));
            Assert.Equal(new[] { "车床01" }, Channels.Titles(second, "ProductDetail.aspx"));
        }

        [Fact]
        public void AllProductsListsTheChannelLastBrowsed()
        {
            int[] channel = ProductChannel("i7allprods", "全部产品频道");
            Product(channel[1], channel[0], "铣床", "XC-1", 8m, "2026-02-01");
            Browser visitor = new Browser(site);
            // Before this visitor has opened any product channel, the all-products page still
            // answers 200 but lists nothing.
            Page before = visitor.Get("AllProduct.aspx?Language=1");
            Assert.Equal(200, before.Status);
            Assert.Empty(Channels.Titles(before, "ProductDetail.aspx"));

            // Opening the channel with this same visitor is what makes AllProduct.aspx list it
            // afterwards; the link is taken from the home page.
            visitor.Get("Product.aspx?FileName=i7allprods&Language=1");
            Page all = visitor.Get(Channels.Link(visitor.Get("Index.aspx?Language=1"), "AllProduct\\.aspx\\?Language=1"));

            Assert.Contains("> 所有产品", all.Html);
            Assert.Equal(new[] { "铣床" }, Channels.Titles(all, "ProductDetail.aspx"));
        }

        [Fact]
        public void ProductShowsItsDetailsAttributesAndCartButton()
        {
            int[] channel = ProductChannel("i7proddetail", "产品详细");
            int id = Product(channel[1], channel[0], "钻床", "ZC-9", 12.5m, "2026-03-01");

            // The price 12.5 must be shown as ￥12.50.
            Page page = new Browser(site).Get("ProductDetail.aspx?Id=" + id + "&FileName=i7proddetail&Language=1");

            Assert.Contains("<h1>钻床</h1>", page.Html);
            Assert.Contains("<span id=\"ctl00_Main_ClassName\">产品详细</span>", page.Html);
            Assert.Contains("<span id=\"ctl00_Main_ProductNumber\">ZC-9</span>", page.Html);
            Assert.Contains("<span id=\"ctl00_Main_Price\">￥12.50</span>", page.Html);
            Assert.Contains("<span id=\"ctl00_Main_ProductShortContent\">耐用</span>", page.Html);
            Assert.Contains("<p>详细说明</p>", page.Html);
            // Attribute names come from ProductConfig and values from the product row.
            Assert.Contains("<span>颜色：</span", page.Html);
            Assert.Contains("<span class=\"attribute1\">20kg</span>", page.Html);
            Assert.Contains("onclick=\"return CartOpen(" + id + ",1);", page.Html);
            // There is no BigImage, since the product's big image file ~/upload/i7none.jpg is
            // never written.
            Assert.DoesNotContain("BigImage", page.Html);
        }

        [Fact]
        public void SearchBoxFindsProductsByNameNumberOrDescription()
        {
            int[] channel = ProductChannel("i7prodfind", "产品查找");
            Product(channel[1], channel[0], "数控机床", "QX-7", 1m, "2026-04-01");
            Product(channel[1], channel[0], "台钻", "TZ-1", 1m, "2026-04-02");
            Browser visitor = new Browser(site);
            Page products = visitor.Get("Product.aspx?FileName=i7prodfind&Language=1");

            // The number QX-7 finds 数控机床 even though the name doesn't contain it; a plain ASCII
            // term appears unencoded in the result address.
            string result = Channels.SearchBox(visitor, products, "Product", "btnPsearch", "i7prodfind", "QX-7");

            Assert.Equal("ProductResult.aspx?FileName=i7prodfind&Content=QX-7", result);
            Assert.Equal(new[] { "数控机床" }, Channels.Titles(visitor.Get(result), "ProductDetail.aspx"));
            Assert.Contains("没有找到符合条件的记录", visitor.Get("ProductResult.aspx?FileName=i7prodfind&Content=不存在").Html);
        }
    }
}

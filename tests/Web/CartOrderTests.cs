/*
 * Drives the shop's cart and checkout pages through a Browser that keeps one visitor's session,
 * and checks both the returned HTML and the rows written to the shared Site database. Product
 * inserts a menu, a product class and a product and returns the product id. Row finds the ASP.NET
 * name prefix of a product's cart row so that posts can target that row's buttons and quantity
 * box. Md5 gives the password hash stored for a member, and the checkout test places an order step
 * by step, checking the delivery cost, the order rows and the PayPal redirect.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 41 to 46: the shopping cart and a member's checkout.</summary>
    [Collection("Site")]
    public class CartOrderTests
    {
        private readonly Site site;

        public CartOrderTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void TheCartAddsAProductOnEachBuyAndShowsTheTotal()
        {
            int phone = Product("购物车手机10", 99.5m);
            Browser visitor = new Browser(site);

            // A visit with a product id puts one of that product into the visitor's cart.
            Page cart = visitor.Get("Cart.aspx?id=" + phone + "&Language=1");
            Assert.Contains("购物车手机10", cart.Html);
            Assert.Equal("1", cart.Fields()[cart.Name("GoodsNum")]);
            Assert.Contains("总计：￥99.50", cart.Html);

            // A second visit with the same id raises the quantity to 2, while id=0 or no id only
            // shows the cart, so each view must total 2 × 99.5 = 199.00.
            visitor.Get("Cart.aspx?id=" + phone + "&Language=1");
            Page shown = visitor.Get("Cart.aspx?id=0&Language=1");
            Assert.Equal("2", shown.Fields()[shown.Name("GoodsNum")]);
            Assert.Contains("总计：￥199.00", shown.Html);
            Assert.Contains("总计：￥199.00", visitor.Get("Cart.aspx?Language=1").Html);
        }

        [Fact]
        public void TheCartChangesAQuantityRemovesAProductAndEmpties()
        {
            int pen = Product("购物车钢笔10", 10m);
            int ink = Product("购物车墨水10", 2.5m);
            Browser visitor = new Browser(site);
            visitor.Get("Cart.aspx?id=" + pen + "&Language=1");
            Page cart = visitor.Get("Cart.aspx?id=" + ink + "&Language=1");

            // Sets the pen's quantity to 3 through its own row's update button, giving 3 × 10 +
            // 2.5 = 32.50.
            cart = visitor.Post(cart, Row(cart, "购物车钢笔10", "UpdateButton"), Row(cart, "购物车钢笔10", "GoodsNum"), "3");
            Assert.Contains("总计：￥32.50", cart.Html);

            // Removing the ink row leaves only the three pens: 3 × 10 = 30.00.
            cart = visitor.Post(cart, Row(cart, "购物车墨水10", "DeleteButton"));
            Assert.DoesNotContain("购物车墨水10", cart.Html);
            Assert.Contains("总计：￥30.00", cart.Html);

            // Emptying the cart shows the total with nothing before the decimal point.
            cart = visitor.Post(cart, "CharButton");
            Assert.DoesNotContain("购物车钢笔10", cart.Html);
            Assert.Contains("总计：￥.00", cart.Html);
        }

        [Fact]
        public void AMemberOrdersTheCartWithADeliveryAndAPayment()
        {
            int tv = Product("订单电视10", 100m);
            // The result of Execute is used as the new row's id. The two deliveries cost different
            // amounts, so the chosen one can be read off the total.
            int delivery = site.Execute("INSERT INTO Delivery (DeliveryName, DeliveryMoney, SiteLanguage) VALUES ('订单快递10', 12, 1)");
            int post = site.Execute("INSERT INTO Delivery (DeliveryName, DeliveryMoney, SiteLanguage) VALUES ('订单平邮10', 5, 1)");
            int payment = site.Execute("INSERT INTO Payment (PaymentName, SiteLanguage, UserName, PInterface) VALUES ('订单PayPal10', 1, 'shop10@example.com', 5)");
            // The Password column holds the Md5 hex of the plain password, and the login post
            // below must match it.
            int member = site.Execute("INSERT INTO member (MemberName, Password, FullName, Email, Tel, Address, SiteLanguage) VALUES ('buyer10', ?, '张三', 'buyer10@example.com', '010-1234', '北京路1号', 1)", Md5("secret10"));
            Browser buyer = new Browser(site);
            Page home = buyer.Post(buyer.Get("Index.aspx"), "LoginBt", "MemberName", "buyer10", "Password", "secret10");
            Assert.Contains("buyer10", home.Html);

            Page cart = buyer.Get("Cart.aspx?id=" + tv + "&Language=1");
            Assert.Contains("window.location=\"OrderForm.aspx?Language=1\"", buyer.Post(cart, "NextButton").Html);
            Page order = buyer.Get("OrderForm.aspx?Language=1");
            Assert.Equal("张三", order.Fields()[order.Name("ConsigneeName")]);
            Assert.Equal("北京路1号", order.Fields()[order.Name("ConsigneeAddress")]);

            // Submitting without a delivery or payment must show both validator messages and write
            // no order row.
            Page refused = buyer.Post(order, "SubmitButton", "ConsigneePost", "100010");
            Assert.Matches("<span id=\"DeliveryRepeaterCustom\"[^>]*>请选择配送方式</span>", refused.Html);
            Assert.DoesNotMatch("<span id=\"DeliveryRepeaterCustom\"[^>]*display:none", refused.Html);
            Assert.DoesNotMatch("<span id=\"PaymentRepeaterCustom\"[^>]*display:none", refused.Html);
            Assert.Null(site.Scalar("SELECT OrderId FROM orderTable WHERE MemberId = ?", member));

            // The Delivery value has the form "id|cost". It is posted first with the 5 option and
            // then with the 12 option, and the page must keep only the last one: 100 + 12 =
            // 112.00.
            order = buyer.Post(refused, null, "__EVENTTARGET", "DeliverySubmitButton", "Delivery", post + "|5");
            order = buyer.Post(order, null, "__EVENTTARGET", "DeliverySubmitButton", "Delivery", delivery + "|12");
            Assert.Contains("<span id=\"DeliveryMoney\">￥12</span>", order.Html);
            Assert.Contains("￥112.00", order.Html);

            // The posted address replaces the one filled in from the member's record, while the
            // consignee name stays the member's.
            Page placed = buyer.Post(order, "SubmitButton", "ConsigneePost", "100010", "Payment", payment.ToString(), "ConsigneeAddress", "上海路2号");
            var row = site.Query("SELECT OrderId, OrderNum, TotalPrices, DeliveryId, PaymentId, ConsigneeName, ConsigneeAddress FROM orderTable WHERE MemberId = ?", member).Rows[0];
            Assert.Equal("112.00", row["TotalPrices"]);
            Assert.Equal(new object[] { delivery, payment, "张三", "上海路2号" }, new[] { row["DeliveryId"], row["PaymentId"], row["ConsigneeName"], row["ConsigneeAddress"] });
            // A single goods row links the order number to the product with quantity 1.
            Assert.Equal(1, site.Scalar("SELECT Num FROM goods WHERE OrderNum = ? AND ProductId = ?", row["OrderNum"], tv));
            string payPage = "PayOnline/LinkInterface.aspx?Id=" + row["OrderId"];
            Assert.Contains("window.open('" + payPage + "')", placed.Html);
            Assert.DoesNotContain("订单电视10", buyer.Get("Cart.aspx?id=0&Language=1").Html);

            // Redirects are not followed here so that the payment page's Location header can be
            // read.
            buyer.FollowRedirects = false;
            Assert.StartsWith("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=shop10@example.com&currency_code=USD&item_name=" + row["OrderNum"], buyer.Get(payPage).Location);
        }

        private int Product(string name, decimal price)
        {
            int menu = site.Execute("INSERT INTO menu (MenuName, FileName, Attributer, Show, Target, SiteLanguage) VALUES (?, 'cart10', 3, 1, '_self', 1)", name);
            int productClass = site.Execute("INSERT INTO productClass (ClassName, FileName, MenuId, SiteLanguage) VALUES (?, 'cart10', ?, 1)", name, menu);
            return site.Execute("INSERT INTO product (ProductClassId, ProductName, Price, MenuId, SiteLanguage) VALUES (?, ?, ?, ?, 1)", productClass, name, price, menu);
        }

        /// <summary>The name of a field in the cart row of the named product.</summary>
        private static string Row(Page cart, string product, string field)
        {
            // Singleline lets the lazy .*? run across lines to the first GoodsList$ctlNN$ name
            // after the product's text. With prefix GoodsList$ctl01$ and field GoodsNum, the
            // result is GoodsList$ctl01$GoodsNum.
            Match row = Regex.Match(cart.Html, Regex.Escape(product) + ".*?name=\"(GoodsList\\$ctl\\d+\\$)", RegexOptions.Singleline);
            Assert.True(row.Success, "no cart row for " + product);
            return row.Groups[1].Value + field;
        }

        public static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                // BitConverter gives pairs such as "A1-B2", and dropping the dashes leaves 32
                // uppercase hex digits.
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
            }
        }
    }
}

/*
 * Covers the shop side of the back office. Delivery and payment methods go through their add,
 * edit, list and delete pages, and orders are moved through their states. Each test gets the
 * shared Site fixture, drives the admin pages with a logged-in admin Browser and checks the
 * results in the returned HTML and in the database. Buyers are made by inserting a member and
 * logging in through the home page. The order test inserts delivery, payment, product and order
 * rows directly, then opens a product channel so that the order pages can be used.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 96 to 106: the back office handles orders and sets the delivery and payment methods.</summary>
    [Collection("Site")]
    public class ShopAdminTests
    {
        /// <summary>
        /// The Site shared by the whole "Site" collection, so rows added here stay visible to the
        /// other test classes in that collection.
        /// </summary>
        private readonly Site site;

        public ShopAdminTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void DeliveryMethodsAreAddedEditedAndDeleted()
        {
            Browser admin = Admin.Browser(site);
            Page added = admin.Post(admin.Get("admin/DeliveryAdd.aspx"), "Add", "DeliveryName", "快递14", "DeliveryMoney", "12.5",
                "ddlInterface", "EXPRESS", "ddlManner", "BUYER_PAY", "DeliveryContent", "三天送到");
            Assert.Contains("运送方式添加成功！", added.Html);
            // One query asserts every stored column at once; Convert fails if no row matches,
            // because Scalar then gives null.
            int id = Convert.ToInt32(site.Scalar("SELECT DeliveryId FROM Delivery WHERE DeliveryName='快递14' AND DeliveryMoney=12.5 AND DInterface='EXPRESS' AND Manner='BUYER_PAY' AND DeliveryIsShow=1 AND SiteLanguage=1"));
            Browser buyer = Buyer("buyer14a");
            Assert.Contains("快递14", buyer.Get("OrderForm.aspx?Language=1").Html);

            Page edit = admin.Get("admin/DeliveryEdit.aspx?DeliveryId=" + id);
            Assert.Contains("value=\"快递14\"", edit.Html);
            Assert.Contains("三天送到", edit.Html);
            // Only some fields are named; the later checks rely on the rest of the form keeping
            // what the edit page shows.
            Page edited = admin.Post(edit, "UpDate", "DeliveryName", "平邮14", "ddlInterface", "POST", "IsShow", "0");
            Assert.Contains("运送方式更新成功！", edited.Html);
            Assert.Equal("平邮14|POST|0", site.Scalar("SELECT DeliveryName || '|' || DInterface || '|' || DeliveryIsShow FROM Delivery WHERE DeliveryId=?", id));
            // Setting IsShow to 0 must hide the method from the buyer's order form.
            Assert.DoesNotContain("平邮14", buyer.Get("OrderForm.aspx?Language=1").Html);

            Page list = admin.Post(edited, "DeliveryListBt");
            Assert.Contains("DeliveryEdit.aspx?DeliveryId=" + id + "\">平邮14</a>", list.Html);
            // Rows.Command finds the grid's delete argument, for example "Delete$2", in the row
            // showing the new name.
            Page deleted = admin.PostBack(list, "DeliveryList", Rows.Command(list, "平邮14", "Delete"));
            Assert.Contains("运送方式删除成功！", deleted.Html);
            // SQLite's COUNT comes back from ExecuteScalar as a 64-bit integer, hence 0L.
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM Delivery WHERE DeliveryId=?", id));
        }

        [Fact]
        public void PaymentMethodsAreAddedEditedAndDeleted()
        {
            Browser admin = Admin.Browser(site);
            Page add = admin.Get("admin/PaymentAdd.aspx");
            Assert.Contains("function ShowTB(value)", add.Html);
            // No interface is chosen, so the page must reject the post and still show the email
            // that was typed.
            Page unchosen = admin.Post(add, "Add", "PaymentName", "支付宝14", "tbEmail", "pay14@example.com");
            Assert.Contains("请选择支付接口", unchosen.Html);
            Assert.Contains("value=\"pay14@example.com\"", unchosen.Html);
            // This posts again from the first add page, not from the error page.
            Page added = admin.Post(add, "Add", "PaymentName", "支付宝14", "ddlInterface", "2", "tbUserName", "seller14",
                "tbParterID", "2088014", "tbIKey", "key14", "tbEmail", "pay14@example.com", "PaymentContent", "在线付款");
            Assert.Contains("支付方式添加成功！", added.Html);
            int id = Convert.ToInt32(site.Scalar("SELECT PaymentId FROM Payment WHERE PaymentName='支付宝14' AND PInterface=2 AND UserName='seller14' AND PartnerId='2088014' AND IKey='key14' AND Email='pay14@example.com' AND PaymentIsShow=1"));

            Page edit = admin.Get("admin/paymentedit.aspx?PaymentId=" + id);
            Assert.Contains("<option selected=\"selected\" value=\"2\">", edit.Html);
            Page edited = admin.Post(edit, "UpDate", "PaymentName", "财付通14", "ddlInterface", "3", "IsShow", "0");
            Assert.Contains("支付方式更新成功！", edited.Html);
            // IKey is not named in the edit post, yet it must stay as it was.
            Assert.Equal("财付通14|3|0|key14", site.Scalar("SELECT PaymentName || '|' || PInterface || '|' || PaymentIsShow || '|' || IKey FROM Payment WHERE PaymentId=?", id));

            Page list = admin.Get("admin/PaymentList.aspx");
            Assert.Contains("paymentedit.aspx?PaymentId=" + id + "\">财付通14</a>", list.Html);
            Page deleted = admin.PostBack(list, "gvPaymentList", Rows.Command(list, "财付通14", "Delete"));
            Assert.Contains("支付方式删除成功！", deleted.Html);
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM Payment WHERE PaymentId=?", id));
        }

        [Fact]
        public void OrdersAreListedPaidShippedArchivedAndDeleted()
        {
            int delivery = site.Execute("INSERT INTO Delivery (DeliveryName, DeliveryMoney, DeliveryContent, SiteLanguage, DInterface, Manner) VALUES ('EMS14', 20, '次日达', 1, 'EMS', 'SELLER_PAY')");
            int payment = site.Execute("INSERT INTO Payment (PaymentName, PaymentContent, SiteLanguage, PInterface) VALUES ('网银14', '银行付款', 1, 1)");
            int product = site.Execute("INSERT INTO product (ProductClassId, ProductName, ProductNumber, Price, MenuId, SiteLanguage) VALUES (0, '台灯14', 'TD-14', 99, 0, 1)");
            // Two orders that differ only in their suffix and paid state; the search below must
            // tell them apart.
            string paid = Order(delivery, payment, product, "0014", 1);
            string unpaid = Order(delivery, payment, product, "1014", 0);

            Browser admin = Admin.Browser(site);
            EnterChannel(admin);
            Page list = admin.Get("admin/OrderList.aspx");
            Assert.Contains(">" + paid + "</a>", list.Html);
            // The order number is twelve time digits, then "00", then the suffix. Substring(10)
            // keeps the seconds, "00" and the suffix, for example "07000014", so the search by
            // number part and paid state finds only the paid order.
            Page found = admin.Post(list, "Search", "OrderNum", paid.Substring(10), "PurchaserStateList", "1");
            Assert.Contains(">" + paid + "</a>", found.Html);
            Assert.DoesNotContain(unpaid, found.Html);

            int id = Convert.ToInt32(site.Scalar("SELECT OrderId FROM orderTable WHERE OrderNum=?", paid));
            Page order = admin.Get("admin/OrderDisposal.aspx?OrderId=" + id);
            Assert.Contains("未处理[已付款]", order.Html);
            Assert.Contains("台灯14", order.Html);
            Assert.Contains("EMS14", order.Html);
            // Button1, Button2 and Button3 move the order through the received, shipped and
            // archived states in that order; each post starts from the page the previous one
            // returned.
            order = admin.Post(order, "Button1");
            Assert.Contains("已收款[已付款]", order.Html);
            order = admin.Post(order, "Button2");
            Assert.Contains("已发货[已付款]", order.Html);
            Browser buyer = Buyer("buyer14b");
            // The order was inserted with MemberId 0; it is handed to the new buyer so that the
            // buyer's own order page shows its shipped state.
            site.Execute("UPDATE orderTable SET MemberId=(SELECT MemberId FROM member WHERE MemberName='buyer14b') WHERE OrderId=?", id);
            Assert.Contains("已发货", buyer.Get("AssociatorOrder.aspx?Language=1").Html);
            order = admin.Post(order, "Button3");
            Assert.Contains("已归档[已付款]", order.Html);
            // Once the order is archived, the ship button is rendered disabled, the delete button
            // is gone, and the stored seller state is 3.
            Assert.Matches("name=\"[^\"]*Button2\"[^>]*disabled", order.Html);
            Assert.DoesNotContain("Button0", order.Html);
            Assert.Equal(3, Convert.ToInt32(site.Scalar("SELECT BargainorState FROM orderTable WHERE OrderId=?", id)));

            Page other = admin.Get("admin/OrderDisposal.aspx?OrderId=" + site.Scalar("SELECT OrderId FROM orderTable WHERE OrderNum=?", unpaid));
            // The unpaid order offers no receive-payment button.
            Assert.DoesNotContain("Button1", other.Html);
            // Button0 deletes the unpaid order and returns to the list; the check counts both the
            // order row and its goods rows, which must all be gone.
            Page back = admin.Post(other, "Button0");
            Assert.EndsWith("admin/OrderList.aspx", back.Url.AbsolutePath);
            Assert.Equal(0L, site.Scalar("SELECT (SELECT COUNT(*) FROM orderTable WHERE OrderNum=?) + (SELECT COUNT(*) FROM goods WHERE OrderNum=?)", unpaid, unpaid));
        }

        /// <summary>An order as the order form leaves it, with two of the product in it; gives its number.</summary>
        private string Order(int delivery, int payment, int product, string suffix, int purchaserState)
        {
            // The "00" and the four-character suffix make the two orders of one test run distinct
            // even when both are stamped in the same second.
            string number = DateTime.Now.ToString("yyMMddHHmmss") + "00" + suffix;
            // The total of 218.00 is two items at the product price of 99 plus the delivery charge
            // of 20 on the method this test inserts.
            site.Execute("INSERT INTO orderTable (OrderNum, MemberId, ConsigneeName, ConsigneeAddress, TotalPrices, DeliveryId, PaymentId, AddIP, SiteLanguage, PurchaserState) VALUES (?, 0, '张三', '北京', '218.00', ?, ?, '127.0.0.1', 1, ?)",
                number, delivery, payment, purchaserState);
            site.Execute("INSERT INTO goods (OrderNum, ProductId, Num) VALUES (?, ?, 2)", number, product);
            return number;
        }

        /// <summary>A new member, logged in through the home page's login box.</summary>
        private Browser Buyer(string name)
        {
            // The member row stores Function.MD5 of the password, while the login below posts the
            // plain password.
            site.Execute("INSERT INTO member (MemberName, Password, SiteLanguage) VALUES (?, ?, 1)", name, PelleTro.ERP.WebsiteData.Function.MD5("pw14"));
            Browser buyer = new Browser(site);
            buyer.Post(buyer.Get("Index.aspx?Language=1"), "LoginBt", "MemberName", name, "Password", "pw14");
            return buyer;
        }

        /// <summary>The order pages work inside a product channel, which admin/Product.aspx keeps in the session.</summary>
        private void EnterChannel(Browser admin)
        {
            // This must run on the same admin Browser, and before the order list is opened.
            admin.Get("admin/Product.aspx?menuId=" + UploadChannels.Menu(site, 4, "shop14"));
        }
    }
}

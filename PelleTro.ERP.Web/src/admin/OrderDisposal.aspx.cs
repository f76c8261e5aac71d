/*
 * Shows one order to the admin and moves it through seller states. Bind needs MenuId in the
 * session. It reads the order from orderList by the OrderId in the query string and the current
 * language, shows HTML-encoded consignee details, lists the goods by order number, and sets which
 * buttons show or work from the order's states. Buttons 1 to 3 set BargainorState in orderTable to
 * 1, 2 or 3 and bind again, and Button0 deletes the order and its goods and goes back to the list.
 * The handlers read the id and number from labels filled by Bind, so they act on the order last
 * shown.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;
namespace PelleTro.ERP.Web.admin
{
    public partial class OrderDisposal : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //设置页面标题
            this.Page.Title = "示例CWMS后台管理";

            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }
            else
            {
                // On postbacks the style returns to "msg", so the error style that Bind sets when
                // no order is chosen does not carry into success messages.
                Msg.CssClass = "msg";
            }
        }
        //绑定表
        protected void Bind()
        {
            string menuId = (string)Session["MenuId"];//菜单ID
            string menuName = (string)Session["MenuName"];//菜单名
            if (menuId == null)
            {//用户已过期，请重新登录！
                // No menu id in the session means the session has lapsed, so the manager is logged
                // out and nothing is shown.
                ManagerLogin.Out();
            }
            else
            {
                ProductLink.NavigateUrl = "Product.aspx?menuId=" + menuId;
                this.MenuName.Text = menuName;

                string orderId = Request.QueryString["OrderId"];
                // With no order chosen, a link to the order list is shown in place of the id and
                // as an error message, and all four action buttons are disabled.
                if (orderId == null)
                {
                    this.OrderId.Text = "→ <a href=\"OrderList.aspx\">请选择需处理的订单</a>";
                    Msg.Text = "→ <a href=\"OrderList.aspx\">请选择需处理的订单</a>";
                    Msg.CssClass = "errorMsg";
                    Msg.Visible = true;
                    Button0.Enabled = false; Button1.Enabled = false; Button2.Enabled = false; Button3.Enabled = false;
                }
                else
                {
                    // Accepts up to 30 digits or underscores.
                    bool isNum = Strings.RegexValid(orderId, "^[0-9_]{0,30}$");//验证id
                    if (isNum)
                    {
                        DbFactory objDbfactory = new DbFactory();
                        IDb objDb = objDbfactory.DriverDb();
                        objDb.Open();
                        DataRow dr = objDb.TopRow("*", "orderList", string.Format("SiteLanguage={0} AND OrderId={1}", Website.GetLanguage(), orderId), "OrderId DESC");
                        this.OrderId.Text = (string)dr["OrderId"];
                        this.ConsigneeName.Text = Server.HtmlEncode((string)dr["ConsigneeName"]);
                        this.ConsigneeEmail.Text = Server.HtmlEncode((string)dr["ConsigneeEmail"]);
                        this.ConsigneeTel.Text = Server.HtmlEncode((string)dr["ConsigneeTel"]);
                        this.ConsigneeAddress.Text = Server.HtmlEncode((string)dr["ConsigneeAddress"]);
                        // Leading and trailing line breaks are cut, and CRLF becomes <br /> only
                        // after encoding, so that tag is the only markup that gets through.
                        this.ConsigneeRemark.Text = Server.HtmlEncode(((string)dr["ConsigneeRemark"]).Trim(new char[] { '\n', '\r' })).Replace("\r\n", "<br />");
                        this.ConsigneePost.Text = Server.HtmlEncode((string)dr["ConsigneePost"]);
                        this.OrderNum.Text = (string)dr["OrderNum"];
                        // State text comes from global resources. BargainorState "2" with
                        // PurchaserState "1" looks up keys BargainorState2 and PurchaserState1 and
                        // shows them as "seller[buyer]".
                        this.State.Text = GetGlobalResourceObject("WebResourcesGlobal", "BargainorState" + ((string)dr["BargainorState"])).ToString() + "[" + GetGlobalResourceObject("WebResourcesGlobal", "PurchaserState" + ((string)dr["PurchaserState"])).ToString() + "]";
                        this.AddTime.Text = Convert.ToDateTime((string)dr["AddTime"]).ToString("yy/MM/dd hh:mm:ss");
                        this.AddIP.Text = (string)dr["AddIP"];
                        this.TotalPrices.Text = (string)dr["TotalPrices"];
                        this.DeliveryName.Text = (string)dr["DeliveryName"];
                        // Parsed as a float and shown with two decimals, so "8.5" becomes "8.50".
                        this.DeliveryMoney.Text = Convert.ToSingle((string)dr["DeliveryMoney"]).ToString("0.00");
                        this.DeliveryContent.Text = (string)dr["DeliveryContent"];
                        this.PaymentName.Text = (string)dr["PaymentName"];
                        this.PaymentContent.Text = (string)dr["PaymentContent"];
                        string PurchaserState = (string)dr["PurchaserState"];
                        string BargainorState = (string)dr["BargainorState"];

                        // Goods are matched on the order number text just put in OrderNum, quoted
                        // because it is compared as text.
                        DataTable dt = objDb.DataTable("*", "goodsList", string.Format("SiteLanguage={0} AND OrderNum='{1}'", Website.GetLanguage(), this.OrderNum.Text), "GoodsId DESC");
                        GoodsList.DataSource = dt;
                        GoodsList.DataBind();
                        // Confirming payment needs PurchaserState "1". Seller state 3 disables
                        // payment and shipping and hides delete, and state 1 also hides delete.
                        if (PurchaserState != "1") { Button1.Visible = false; }
                        if (BargainorState == "3") { Button1.Enabled = false; Button2.Enabled = false; Button0.Visible = false; }
                        if (BargainorState == "1") { Button0.Visible = false; }
                        objDb.Close();
                    }
                }

            }
        }

        //确认到款
        protected void Button1_Click(object sender, EventArgs e)
        {
            string orderId = this.OrderId.Text.Trim();
            // The id is checked again from the label text, because it is formatted into the update
            // filter.
            bool isNum = Strings.RegexValid(orderId, "^[0-9]{0,30}$");//验证表id
            if (isNum)
            {
                DbFactory objDbfactory = new DbFactory();
                IDb objDb = objDbfactory.DriverDb();
                objDb.Open();

                // Each entry gives a column name, value, type name and size; this button always
                // writes seller state 1.
                string[,] updateValues ={
								{"BargainorState","1","int","32"},

                                       };
                objDb.Update("orderTable", updateValues, string.Format("OrderId ={0}", orderId));
                objDb.Close();
                Msg.Visible = true;
                Msg.Text = "确认到款操作成功！";
                // Binding again refreshes the state text and which buttons show or are enabled.
                Bind();
            }
        }
        //确认已发货
        protected void Button2_Click(object sender, EventArgs e)
        {
            string orderId = this.OrderId.Text.Trim();
            bool isNum = Strings.RegexValid(orderId, "^[0-9]{0,30}$");//验证表id
            if (isNum)
            {
                DbFactory objDbfactory = new DbFactory();
                IDb objDb = objDbfactory.DriverDb();
                objDb.Open();

                string[,] updateValues ={
								{"BargainorState","2","int","32"},

                                       };
                // Writes seller state 2 for the shown order.
                objDb.Update("orderTable", updateValues, string.Format("OrderId ={0}", orderId));
                objDb.Close();
                Msg.Visible = true;
                Msg.Text = "确认已发货操作成功！";
                Bind();
            }
        }
        //订单归档
        protected void Button3_Click(object sender, EventArgs e)
        {
            string orderId = this.OrderId.Text.Trim();
            bool isNum = Strings.RegexValid(orderId, "^[0-9]{0,30}$");//验证表id
            if (isNum)
            {
                DbFactory objDbfactory = new DbFactory();
                IDb objDb = objDbfactory.DriverDb();
                objDb.Open();

                string[,] updateValues ={
								{"BargainorState","3","int","32"},

                                       };
                // Writes seller state 3, after which Bind disables payment and shipping and hides
                // delete.
                objDb.Update("orderTable", updateValues, string.Format("OrderId ={0}", orderId));
                objDb.Close();
                Msg.Visible = true;
                Msg.Text = "订单归档操作成功！";
                Bind();
            }
        }

        //删除订单
        protected void Button0_Click(object sender, EventArgs e)
        {
            string orderId = this.OrderId.Text.Trim();
            string orderNum = this.OrderNum.Text.Trim();
            // Id and number are checked as one joined string, so both must be digits and together
            // at most 30 characters: "12" and "345" give "12345", which passes.
            bool isNum = Strings.RegexValid(orderId + orderNum, "^[0-9]{0,30}$");//验证表id
            if (isNum)
            {
                DbFactory objDbfactory = new DbFactory();
                IDb objDb = objDbfactory.DriverDb();
                objDb.Open();

                // The order row is deleted by id, then its goods rows by order number.
                objDb.Delete("orderTable", string.Format("OrderId ={0}", orderId));
                objDb.Delete("goods", string.Format("OrderNum='{0}'", orderNum));
                objDb.Close();
                // Hidden mode carries over to the order list when "op" was present.
                string op = Request.Params["op"] == null ? "" : "?op=Hidden";
                Response.Redirect("OrderList.aspx"+op);
            }
        }

    }
}

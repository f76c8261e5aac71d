/*
 * Runs the checkout page. Requests other than the delivery-change postback load three things for
 * the current site language: the shown delivery methods, the shown payment methods and the cart's
 * products. Logged-in members also get the consignee fields filled from their member row on the
 * first request. Choosing a delivery method fires a postback through DeliverySubmitButton, whose
 * script link is captured in Page_Load. That handler stores the method's fee plus each product's
 * quantity times price as the cart's gross. Submitting writes one order row and one goods row per
 * cart entry, clears the cart and opens the payment page in a new window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web
{
    public partial class OrderForm : BasePage
    {
        /// <summary>
        /// 货币单位
        /// </summary>
        protected string _moneyUnit = "￥";
        /// <summary>
        /// Script that triggers DeliverySubmitButton's postback, with single quotes escaped so the
        /// page can embed it inside a single-quoted JavaScript string.
        /// </summary>
        protected string _strCMD;

        //初始化界面语言
        protected override void InitializeCulture()
        {
            // Runs before the controls are built, so later resource lookups such as the login
            // prompt resolve in the site's configured language.
            UICulture = PelleTro.ERP.WebsiteData.Website.GetUICulture();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Validate validate = new Validate();
            // Both checks must pass; otherwise the visitor is redirected to a static message page
            // and nothing is bound.
            if ((validate.validateC()) && (validate.validateD()))
            {
                // 取回服务器端事件的变量值，改造国家列表对话
                ClientScriptManager cs = Page.ClientScript;
                // The event argument is empty, so DeliverySubmitButton_Click reads the chosen
                // method from the posted Delivery field instead.
                _strCMD = cs.GetPostBackClientHyperlink(DeliverySubmitButton, "");
                _strCMD = _strCMD.Replace("'", "\\'");
                // ----

                MaintainScrollPositionOnPostBack = true;

                //  货币单位
                try
                {
                    // If the configuration lookup throws, the currency symbol from the field
                    // initializer stays in use.
                    _moneyUnit = Website.GetMenuConfigHtmlValue("MoneyUnit");
                }
                catch
                {
                }

                // Binding is skipped only when the posted hidden value is exactly "1"; any other
                // value, including the delivery string written by DeliverySubmitButton_Click,
                // leads to a full rebind.
                if (DeliverySubmitHiddenField.Value != "1")
                {
                    Bind();      
                }
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        protected void Bind()
        {
            DbFactory dbFac = new DbFactory();
            IDb db = dbFac.DriverDb();//   实例化
            db.Open();//   打开数据库连接

            //  数据库取得快递快递方式数据
            DataTable dtDelivery = db.DataTable
            (
                 "DeliveryId,DeliveryName,DeliveryMoney,DeliveryContent",
                 "Delivery",
                 String.Format("SiteLanguage={0} AND DeliveryIsShow<>0 ", Website.GetLanguage()),
                 "DeliveryId DESC"
            );

            // 绑定
            DeliveryRepeater.DataSource = dtDelivery;
            DeliveryRepeater.DataBind();

            //  数据库取得支付方式数据
            DataTable dtPayment = db.DataTable
            (
                 "PaymentId,PaymentName,PaymentContent",
                 "Payment",
                 String.Format("SiteLanguage={0}AND PaymentIsShow<>0", Website.GetLanguage()),
                 "PaymentId DESC"
            );

            // 绑定
            PaymentRepeater.DataSource = dtPayment;
            PaymentRepeater.DataBind();

            // The returned list is placed directly inside the IN(...) clause below, so its format
            // must suit that SQL.
            String idList = CartObj.IdList();//    得到订购商品ID的列表

            // 绑定订购商品
            DataTable dtGoods = db.DataTable
            (
                 "ProductId,ProductName,ProductNumber,Price,FileName",
                 "ProductList",
                  String.Format("ProductId IN({0}) ", idList),
                 "AddTime DESC"
            );

            GoodsList.DataSource = dtGoods;
            GoodsList.DataBind();


            // The fee reads zero until a delivery method is chosen; DeliverySubmitButton_Click
            // then replaces it with that method's fee.
            DeliveryMoney.Text = _moneyUnit + "0.00";

            Session["LimitGroup"] = "";
            // Fields are prefilled only on the first request, so text the member edits is not
            // overwritten on postbacks; the string casts need these columns to hold non-null text.
            if (MemberLogin.Validate() && !IsPostBack)
            {
                DataRow dr = db.TopRow("*", "member", String.Format("memberId={0}", (string)Session["memberId"]), "");
                ConsigneeName.Text = (string)dr["FullName"];
                ConsigneeEmail.Text = (string)dr["Email"];
                ConsigneeTel.Text = (string)dr["Tel"];
                ConsigneeAddress.Text = (string)dr["Address"];
            }
            else if (!MemberLogin.Validate())
            {
                // Anonymous visitors see NoLoginPanel with the localized prompt, and LoginPanel is
                // hidden.
                PlealseLogin.Text = GetGlobalResourceObject("WebResourcesGlobal", "PlealseLoginText").ToString();
                NoLoginPanel.Visible = true;
                LoginPanel.Visible = false;

            }

            db.Close();

        }



        /// <summary>
        /// 改变快递方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DeliverySubmitButton_Click(object sender, EventArgs e) 
        {
            // The posted value starts with the method id, and any further parts are separated by
            // '|'; only the first part is used, so "3|..." gives id 3.
            String delivery = Request.Form["Delivery"];
            // The raw posted value is kept in the hidden field that Page_Load checks on later
            // requests.
            DeliverySubmitHiddenField.Value = delivery;

            String[] deliveryArr = delivery.Split('|');

            // 按快递方式编号从数据库取得快递费用
            Int32 deliveryId;
            // A non-numeric id leaves the fee label and the stored gross unchanged.
            if (!Int32.TryParse(deliveryArr[0].Trim(), out deliveryId))
            {
                return;
            }

            DbFactory dbFac = new DbFactory();
            IDb db = dbFac.DriverDb();//   实例化
            db.Open();//   打开数据库连接

            // A method is found only if it is shown and belongs to the current language; otherwise
            // dr is null and the handler returns.
            DataRow dr = db.TopRow
            (
                "DeliveryMoney",
                "Delivery",
                String.Format("DeliveryId={0} AND SiteLanguage={1} AND DeliveryIsShow<>0", deliveryId, Website.GetLanguage()),
                ""
            );

            // 订购商品的价格
            DataTable goods = db.DataTable("ProductId,Price", "ProductList", String.Format("ProductId IN({0}) ", CartObj.IdList()), "");

            // The connection is closed before the null check, so the early return below does not
            // leave it open.
            db.Close();//    关闭连接

            if (dr == null)
            {
                return;
            }

            String deliveryMoneyvalue = dr["DeliveryMoney"].ToString();

            // 修改应付价格
            DeliveryMoney.Text = _moneyUnit + deliveryMoneyvalue;

            // Gross is the fee plus quantity times price for each cart product, computed in float.
            // With a fee of 10 and items 2 × 5.5 and 1 × 3, it is 10 + 11 + 3 = 24.
            float gross = Convert.ToSingle(deliveryMoneyvalue);
            foreach (DataRow row in goods.Rows)
            {
                gross += CartObj.GetGoodsNum(row["ProductId"].ToString()) * Convert.ToSingle(row["Price"]);
            }

            // SubmitButton_Click stores this value as the order's TotalPrices, so the total
            // follows the last delivery choice made.
            CartObj.SetGross(gross);

        }

        /// <summary>
        /// 快递方式选择验证
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        protected void DeliveryRepeaterCustom_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // A missing or blank Delivery value makes the page invalid, which stops
            // SubmitButton_Click from writing an order.
            string deliveryChoice = Request.Form["Delivery"];
            if (deliveryChoice == null || deliveryChoice.Trim() == "")
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }

        /// <summary>
        /// 支付方式选择验证
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        protected void PaymentRepeaterCustom_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // The same rule as the delivery check, applied to the posted Payment value.
            string paymentChoice = Request.Form["Payment"];
            if (paymentChoice == null || paymentChoice.Trim() == "")
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }

        /// <summary>
        /// 提交订购表单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SubmitButton_Click(object sender, EventArgs e)
        {
            // 验证
            if (IsValid)
            {
                //  产生订单号
                String orderNum = DateTime.Now.ToString("yyMMddhhmmssff") + Function.RandNum(4);//    得商品流水号

                //  通过SESSION取得会员编号
                String memberId = (String)Session["MemberId"];

                // 快递方式
                string[] deliveryArr = Request.Form["Delivery"].Trim().Split('|');
                // Only the id part of the delivery value is stored; the payment value is stored as
                // posted, trimmed.
                String delivery = deliveryArr[0];
                String payment = Request.Form["Payment"].Trim();

                DbFactory dbFac = new DbFactory();
                IDb db = dbFac.DriverDb();//   实例化
                db.Open();//   打开数据库连接

                // Each row holds a column name, a value, a database type and a size, the shape
                // db.Insert takes here; types without a length carry size 0.
                String[,] orderItems = new String[,]    
                {
                    {"OrderNum",orderNum,"NVarChar","50"},
                    {"MemberId",memberId,"int","0"},
                    {"ConsigneeName",ConsigneeName.Text,"NVarChar","50"},
                    {"ConsigneeEmail",ConsigneeEmail.Text,"NVarChar","50"},
                    {"ConsigneeTel",ConsigneeTel.Text,"NVarChar","50"},
                    {"ConsigneeAddress",ConsigneeAddress.Text,"NVarChar","50"},
                    {"ConsigneePost",ConsigneePost.Text,"NVarChar","50"},
                    {"ConsigneeRemark",ConsigneeRemark.Text,"NText","0"},
                    {"TotalPrices",CartObj.GetGross(),"NVarChar","50"},
                    {"DeliveryId",delivery,"int","0"},
                    {"PaymentId",payment,"int","0"},
                    {"AddTime",DateTime.Now.ToString(),"DateTime","0"},
                    {"AddIP",Function.GetIP(),"NVarChar","0"},
                    {"SiteLanguage",Website.GetLanguage(),"int","0"}
                };

                // 订单加锁。防止插入时订单Id错误
                Application.Lock();

                // 插入
                db.Insert("orderTable", orderItems);

                // 取得产品Id和购买量的关系
                Hashtable idNum = (Hashtable)Session["GoodsList" + Website.GetLanguage()];

                // The session table maps product id to quantity for the current language; each
                // entry becomes one goods row linked to the order by its order number.
                foreach (DictionaryEntry entry in idNum)
                {
                    //  取得商品数量
                    String[,] goodsItems = new String[,]    
                    {
                        {"OrderNum",orderNum,"NVarChar","50"},
                        {"ProductId",entry.Key.ToString(),"int","0"},
                        {"Num",entry.Value.ToString(),"int","0"}
                    };

                    //  插入订单
                    db.Insert("goods", goodsItems);
                }

                // The application lock spans the order insert and every goods insert, so checkouts
                // from different sessions do not interleave.
                Application.UnLock();

                // The new order is read back by its order number, newest first, to obtain the
                // OrderId for the payment link.
                DataRow dr = db.TopRow("*", "orderTable", "OrderNum=@OrderNum", new IDataParameter[] { new System.Data.SqlClient.SqlParameter("@OrderNum", orderNum) }, "OrderId DESC");

                // The cart contents and its stored gross are reset only after all rows have been
                // written.
                CartObj.Char();//   商品购物车初始化
                CartObj.GrossChar();//  商品购物车初始化
                
                db.Close();//    关闭连接

                // 隐藏
                NoLoginPanel.Visible = false;
                LoginPanel.Visible = false;

                //   转向成功界面   
                string payPageUrl = string.Format(Website.IsURLRewriter() ? "{0}/LinkInterface" + Function.GetPostfixName() : "PayOnline/LinkInterface.aspx?Id={0}", dr["OrderId"]);
                // With URL rewriting the order id becomes a path segment; otherwise it is the Id
                // query value. The payment page opens in a new window and the current window is
                // asked to close.
                Response.Write("<script>window.open('" + payPageUrl + "')</script>");
                Response.Write("<script>window.close()</script>");
            }
        }
    }
}

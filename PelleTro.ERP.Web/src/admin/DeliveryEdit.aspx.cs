/*
 * Lets an administrator edit one delivery method. On the first load, Bind reads the row named by
 * the DeliveryId query value, fills the form and copies the id into the hidden DeliveryId field.
 * On postback, UpDate_Click takes the id from that hidden field, because Bind does not run again.
 * It requires both dropdowns to be chosen, then writes six columns back to that row. The remaining
 * buttons transfer to the add and list pages for deliveries and payments without keeping this
 * form's values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;
namespace PelleTro.ERP.Web.admin
{
    public partial class DeliveryEdit : System.Web.UI.Page
    {
        /// <summary>
        /// Msg is hidden on every request, so a message appears only on the request that set it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "示例CWMS后台管理";
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }
        }
        /// <summary>
        /// Fills the form from the delivery row named by the DeliveryId query value. A missing,
        /// empty or non-numeric value leaves the form blank.
        /// </summary>
        protected void Bind()
        {
            string MenuId = (string)Session["MenuId"];
            string FileName = (string)Session["FileName"];
            string menuName = (string)Session["MenuName"];
            // The label shows the menu name held in session by whichever page set it.
            MenuName.Text = menuName;
            DbFactory dbf = new DbFactory();
            IDb db = dbf.DriverDb();
            db.Open();
            string deliveryId = Request.QueryString["DeliveryId"];//获取deliveryid
            int deliveryIdValue;
            // When deliveryId is null, the comparison with "" is still evaluated because the first
            // operator is `|`. It yields false without throwing, so the null test alone selects
            // this branch.
            if (deliveryId == null | deliveryId == "" || !int.TryParse(deliveryId, out deliveryIdValue))
            {
                // This branch closes the connection itself, because each branch has its own Close
                // call.
                db.Close();
            }
            else
            {
                // For example, DeliveryId=7 in the query gives the filter "DeliveryId=7". The
                // parsed integer is used, not the raw string.
                DataRow dr = db.TopRow("*",
                                         "delivery",
                                         string.Format("DeliveryId={0}", deliveryIdValue),
                                         "");
                DeliveryContent.Value = (string)dr["DeliveryContent"];
                DeliveryName.Text = (string)dr["DeliveryName"];
                // DeliveryMoney, DInterface and Manner are read with string casts, so these
                // columns are expected to come back as strings.
                DeliveryMoney.Text = (string)dr["DeliveryMoney"];
                // The raw query value is stored so that UpDate_Click can find the same row on
                // postback.
                DeliveryId.Value = deliveryId;
                IntialDDL((string)dr["DInterface"], (string)dr["Manner"]);
                // The flag is compared through its string form. A true value selects index 0
                // (shown) and anything else selects index 1.
                if(dr["DeliveryIsShow"].ToString()=="True")
                {
                    IsShow.SelectedIndex = 0;
                }
                else
                {
                    IsShow.SelectedIndex = 1;
                }
                db.Close();
            }

        }

        /// <summary>
        /// 下拉框数据绑定
        /// </summary>
        /// <param name="interfacename">找出下拉框的值——接口</param>
        /// <param name="mannername">付款方</param>
        protected void IntialDDL(string interfacename, string mannername)
        {
            // The loop does not stop at a match, so if several items share a value the last one is
            // selected. With no match, the current selection stays.
            for (int i = 0; i < ddlManner.Items.Count; i++)
            {
                if (ddlManner.Items[i].Value == mannername)
                {
                    ddlManner.SelectedIndex = i;
                }
            }
            for (int i = 0; i < ddlInterface.Items.Count; i++)
            {
                if (ddlInterface.Items[i].Value == interfacename)
                {
                    ddlInterface.SelectedIndex = i;
                }           
            }
        }
        protected void UpDate_Click(object sender, EventArgs e)
        {
            // IsValid reflects the page's validators. When it is false, nothing happens and no
            // message is shown.
            if (IsValid)
            {
                // Unlike the payment page, this check uses SelectedIndex, so the item at position
                // 0 counts as unselected regardless of its value.
                if (ddlInterface.SelectedIndex == 0 || ddlManner.SelectedIndex == 0 ) //如果未选择运送接口或者付款方
                {
                    Msg.Text = "请选择运送接口或付款方";
                    Msg.Visible = true;                
                }
                else
                {                  
                    // The selected value is written to the int column DeliveryIsShow, so the
                    // IsShow item values have to be numeric.
                    string isShowValue = IsShow.SelectedValue;
                    DbFactory dbf = new DbFactory();
                    IDb db = dbf.DriverDb();
                    db.Open();
                    // Each row is column name, value, type name and size. DeliveryMoney is sent as
                    // Money text, as validated by the page's validators.
                    string[,] param = new string[6, 4]{
                                        {
                                            "DeliveryName",
                                            DeliveryName.Text,
                                            SqlDbType.NVarChar.ToString(),
                                            "32"
                                        },
                                        {
                                            "DeliveryMoney",
                                            DeliveryMoney.Text,
                                            SqlDbType.Money.ToString(),
                                            "0"
                                        },
                                         {
                                            "DeliveryContent",
                                            DeliveryContent.Value,
                                            SqlDbType.NText.ToString(),
                                            "0"
                                        },
                                                                                
                                        {
                                            "DeliveryIsShow",
                                            isShowValue,
                                            "int",
                                            "0"
                                        },
                                       {
                                            "DInterface",
                                            ddlInterface.SelectedValue,
                                            SqlDbType.NVarChar.ToString(),
                                            "32"
                                        },
                                       {
                                            "Manner",
                                            ddlManner.SelectedValue,
                                            SqlDbType.NVarChar.ToString(),
                                            "32"
                                        }
                    };          //接口 +付款方
                    int deliveryIdValue;
                    // If the hidden DeliveryId fails to parse, the id is 0 and the update targets
                    // DeliveryId=0.
                    int.TryParse(DeliveryId.Value, out deliveryIdValue);
                    // The where clause is built from the parsed integer, so only a numeric id
                    // reaches the filter.
                    db.Update( "Delivery", param, string.Format("DeliveryId ={0}", deliveryIdValue));
                    db.Close();
                    Msg.Text = "运送方式更新成功！";
                    Msg.Visible = true;
                }

            }
        }
        /// <summary>
        /// The add and list buttons call Server.Transfer with preserveForm false. The browser URL
        /// stays the same and this form's fields are not passed on.
        /// </summary>
        protected void DeliveryAddBt_Click(Object sender, EventArgs e)
        {
            Server.Transfer("DeliveryAdd.aspx", false);
        }
        protected void DeliveryListBt_Click(Object sender, EventArgs e)
        {
            Server.Transfer("OrderSet.aspx", false);
        }
        protected void PaymentAddBt_Click(Object sender, EventArgs e)
        {
            Server.Transfer("PaymentAdd.aspx", false);
        }
        protected void PaymentListBt_Click(Object sender, EventArgs e)
        {
            Server.Transfer("PaymentList.aspx", false);
        }
    }
}

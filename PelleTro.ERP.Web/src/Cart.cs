/*
 * Shows the shopping cart page. On first load it adds the product id from the query string to
 * CartObj, reads the cart's products from ProductList, binds them to GoodsList, and stores and
 * displays the total. Each row action (quantity update, delete, the CharButton call) changes
 * CartObj first and then calls Bind again, so the grid and the total always come from the cart's
 * current contents. Visitors who fail either Validate check are sent to message.htm instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web
{
    public class Cart : BasePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Literal CartTtitle;
        protected GridView GoodsList;
        protected Label Gross;
        protected Button ExitButton;
        protected Button CharButton;
        protected Button NextButton;

        /// <summary>
        /// Currency prefix for the total; it stays "￥" when the MoneyUnit lookup in Page_Load
        /// throws.
        /// </summary>
        protected string _moneyUnit = "￥";
        /// <summary>
        /// Runs early in the page lifecycle, so the UI culture is already set when Bind reads the
        /// localized "Gross.Text" resource.
        /// </summary>
        protected override void InitializeCulture()
        {
            UICulture = Website.GetUICulture();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Validate va = new Validate();
            // Both checks must pass; failing either one redirects without binding anything.
            if (va.validateC() && va.validateD())
            {
                try
                {
                    _moneyUnit = WebsiteData.Website.GetMenuConfigHtmlValue("MoneyUnit");
                }
                catch { }

                // Postbacks skip this because each event handler calls Bind itself after changing
                // the cart.
                if (!IsPostBack)
                {
                    Bind();
                }
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }

        protected void Bind()
        {
            string productId = (Request.QueryString["id"] ?? "").Trim();
            // On postback the query-string id is replaced by "0", which still passes the digit
            // check below.
            if (IsPostBack)
            {
                productId = "0";
            }
            // Accepts at most ten digits; the empty string also matches.
            bool isNumericId = Strings.RegexValid(productId, "^[0-9]{0,10}$");
            if (isNumericId)
            {
                CartObj.Add(productId);
            }
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            // Rebuilds the id list from numbers only before it goes into the IN clause.
            string ProductIdList = NumericIdList(CartObj.IdList());
            DataTable table = db.DataTable("ProductId,ProductName,ProductNumber,Price,FileName", "ProductList", String.Format("ProductId IN({0})", ProductIdList), "AddTime DESC");
            db.Close();
            GoodsList.DataSource = table;
            GoodsList.DataBind();
            Single gross = 0;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                // Quantity comes from the cart and price from the row: a quantity of 2 at 9.5 adds
                // 19. A total of 19 displays as "19.00", and zero displays as ".00".
                gross += CartObj.GetGoodsNum(row["ProductId"].ToString()) * Convert.ToSingle(row["Price"]);
            }
            CartObj.SetGross(gross);
            Gross.Text = GetLocalResourceObject("Gross.Text").ToString() + _moneyUnit + gross.ToString(".00");
        }

        /// <summary>
        /// Keeps only the comma-separated parts that parse as Int64 and rejoins them, so "12,
        /// abc,7" becomes "12,7"; null gives "".
        /// </summary>
        private static string NumericIdList(string idList)
        {
            List<string> ids = new List<string>();
            if (idList != null)
            {
                foreach (string part in idList.Split(','))
                {
                    long id;
                    if (Int64.TryParse(part.Trim(), out id))
                    {
                        ids.Add(id.ToString());
                    }
                }
            }
            return String.Join(",", ids.ToArray());
        }

        protected void GoodsList_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            string ProductId = GoodsList.DataKeys[e.RowIndex].Values[0].ToString();
            try
            {
                // A non-numeric quantity throws and is swallowed, leaving the cart unchanged while
                // the grid is still rebound.
                int num = Convert.ToInt32(((TextBox)GoodsList.Rows[e.RowIndex].FindControl("GoodsNum")).Text);
                CartObj.UpDate(ProductId, num);
            }
            catch { }
            Bind();
        }

        protected void GoodsList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
        }

        protected void GoodsList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            string ProductId = GoodsList.DataKeys[e.RowIndex].Values[0].ToString();
            CartObj.Del(ProductId);
            Bind();
        }

        protected void CharButton_Click(object sender, EventArgs e)
        {
            CartObj.Char();
            Bind();
        }

        protected void NextButton_Click(object sender, EventArgs e)
        {
            // Nothing happens when the cart is empty.
            if (GoodsList.Rows.Count == 0)
            {
                return;
            }
            // Navigates through a client script written to the response, carrying the site
            // language to OrderForm.aspx.
            string strScript = String.Format("window.location=\"OrderForm.aspx?Language={0}\"", Website.GetLanguage());
            Response.Write("<script>" + strScript + "</script>");
        }

    }
}

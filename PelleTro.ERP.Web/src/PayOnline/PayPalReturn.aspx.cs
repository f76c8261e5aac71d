/*
 * Marks an order as handled by the purchaser: the order number in the item_name query value
 * selects the row in orderTable, and its PurchaserState is set to 1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.WebsiteData;
namespace PelleTro.ERP.Web.PayOnline
{
	/// <summary>
	/// PayPalReturn 的摘要说明。
	/// </summary>
	public class PayPalReturn : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
            // A missing item_name makes ToString throw, and a non-numeric one makes long.Parse
            // throw below, before any write.
            string OrderNum = Request.QueryString["item_name"].ToString();
            PelleTro.ERP.Data.DbFactory dbFactory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = dbFactory.DriverDb();
            db.Open();
            string[,] stateFields = {
									{"PurchaserState","1","int","0"},
							};
            db.Update("orderTable", stateFields, "OrderNum =" + long.Parse(OrderNum));
            db.Close();

		}
	}
}

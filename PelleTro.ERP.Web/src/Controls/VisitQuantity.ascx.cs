/*
 * Shows a site-wide visit count. The stored counter goes up once per session, and the new value is
 * cached in Session["Count"], so later pages in the same session show that number without touching
 * the database.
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

namespace PelleTro.ERP.Web.Controls
{
    /// <summary>
    /// 访问量
    /// </summary>
    public partial class VisitQuantity : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
               BindData();
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        protected void BindData()
        {
            if (Session["Count"] == null)
            {
                // The application lock makes the read, increment and write run one at a time among
                // requests that take the same lock, so two new sessions do not write the same
                // count.
                Application.Lock();

                DbFactory df = new DbFactory();
                IDb db = df.DriverDb();
                db.Open();
                DataRow dr = db.TopRow("*", "visitquantity", "", "");
                // When the table has no row, counting starts at 0 and the label shows 1.
                int count = 0;
                if (dr != null)
                {
                    count = Convert.ToInt32(dr["Count"]);
                }
                int newCount = count + 1;
                lbCount.Text = newCount.ToString();
                string[,] StrNameValue = new string[,] { { "Count", newCount.ToString(), "int", "0" } };
                // The 1=1 filter updates every row in visitquantity.
                db.Update("visitquantity", StrNameValue, "1=1");
                db.Close();
                // Caching the value here is what makes the else branch skip the increment for the
                // rest of the session.
                Session["Count"] = newCount;
                Application.UnLock();
            }
            else
            {
                lbCount.Text = Session["Count"].ToString();
            }
        }
    }
}

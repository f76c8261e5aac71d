/*
 * Shows the current date in lbTime on each load by keeping the text before the first space of
 * DateTime.Now's culture-formatted string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace PelleTro.ERP.Web.Controls
{
    public class Timer : System.Web.UI.UserControl
    {
        protected Label lbTime;

        protected void Page_Load(object sender, EventArgs e)
        {
            string now = System.DateTime.Now.ToString();
            int spaceIndex = now.IndexOf(" ");
            lbTime.Text = now.Substring(0, spaceIndex);//这样就获取到了当前时间；
        }
    }
}

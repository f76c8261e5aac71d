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
            string s = System.DateTime.Now.ToString();
            int i = s.IndexOf(" ");
            lbTime.Text = s.Substring(0, i);//这样就获取到了当前时间；
        }
    }
}

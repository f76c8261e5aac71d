/*
 * Declares the Links user control with an empty load handler, so the code-behind adds no behaviour
 * of its own.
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
    public partial class Links : System.Web.UI.UserControl
    {

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

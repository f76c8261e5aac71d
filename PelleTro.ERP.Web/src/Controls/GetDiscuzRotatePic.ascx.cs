/*
 * A user control whose load handler does nothing, so it renders only what its markup defines.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;
using System.Data.OleDb;

namespace PelleTro.ERP.Web.Controls
{
    public class GetDiscuzRotatePic : System.Web.UI.UserControl
    {
        /// <summary>
        /// Empty on every request, first load and postback alike.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

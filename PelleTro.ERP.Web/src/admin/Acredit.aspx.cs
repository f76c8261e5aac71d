using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.Data;

namespace PelleTro.ERP.Web.admin
{
    public partial class Acredit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "星河CWMS后台管理";

            Validate vdate = new Validate();

            if (vdate.IsValidateCopyRight())
            {
                IsOkLabel.Text = "已授权";
            }
            else
            {
                IsOkLabel.Text = "未授权(仅可本地访问)";
            }

            // SERVER_NAME is the host the request was addressed to; lower-casing makes the label
            // show a single form.
            string url = HttpContext.Current.Request.ServerVariables["SERVER_NAME"].ToLower();
            DomainNameLabel.Text = url;

            string key = System.Web.Configuration.WebConfigurationManager.AppSettings["Pelletro"]; ;
        }
    }
}

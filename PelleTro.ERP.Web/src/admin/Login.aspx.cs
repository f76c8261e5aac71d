/*
 * Handles back-office login. The custom validator checks the entered code against
 * Session["backcode"], and LoginBt_Click then requires validateC and validateD both to return true
 * before ManagerLogin.Login checks the user name and password; success redirects to
 * LoginInfo.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace PelleTro.ERP.Web.admin
{
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {  
            ShowErr.Text = "";
        }

        protected void LoginBt_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                PelleTro.ERP.Data.Validate Validate = new PelleTro.ERP.Data.Validate();

                // If either check fails, the credentials are never checked.
                if (Validate.validateC() && Validate.validateD())
                {
                    if (PelleTro.ERP.WebsiteData.ManagerLogin.Login(UserName.Text, Password.Text))
                    {
                        // Passing true ends the current response, so nothing after this runs.
                        Response.Redirect("LoginInfo.aspx", true);
                    }
                    else
                    {
                        ShowErr.Text = "用户或密码错误！";
                        // The code box is emptied on every failure so it must be entered again.
                        this.Code.Text = "";
                    }
                }
                else
                {
                    ShowErr.Text = "系统未授权！";
                    this.Code.Text = "";
                }
            }
        }

        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // Compares the submitted value with the one stored in session under backcode; on
            // mismatch the code box is cleared as well.
            if (args.Value == (string)Session["backcode"])
            {
                args.IsValid = true;
            }
            else
            {
                this.Code.Text = "";
                args.IsValid = false;
            }
        }
    }
}

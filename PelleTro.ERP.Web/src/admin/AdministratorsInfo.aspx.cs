/*
 * Lets an administrator change their pen name and, if they choose, their password. On first load,
 * ShowInfo fills the name fields from the manager row named by the ManagerId request parameter.
 * CustomValidator1 checks the old password against the displayed manager name. Chanage_Click runs
 * only when page validation passes; it writes the changes, reloads the fields and shows a message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;
namespace PelleTro.ERP.Web.admin
{
    public class AdministratorsInfo : System.Web.UI.Page
    {
        protected Label Msg;
        protected Label ManagerName;
        protected TextBox PenName;
        protected TextBox OldPassword;
        protected CustomValidator CustomValidator1;
        protected TextBox Password;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox AffirmPassword;
        protected CompareValidator CompareValidator1;
        protected Button Chanage;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "星河CWMS后台管理";
            // The message is hidden on every request, so it appears only on the postback that sets
            // it.
            Msg.Visible = false;
            if (!IsPostBack)
            {
                ShowInfo();
            }          
        }
        protected void ShowInfo()
        {
            if (Request.Params["ManagerId"] != null)
            {
                DbFactory factory = new DbFactory();
                IDb dbo = factory.DriverDb();
                dbo.Open();
                // Convert.ToInt32 throws on a non-numeric ManagerId, so only an integer reaches
                // the filter text.
                DataRow dr = dbo.TopRow("*", "manager", "ManagerId=" + Convert.ToInt32(Request.Params["ManagerId"]), "");
                if (dr != null)
                {
                    ManagerName.Text = dr["ManagerName"].ToString();
                    PenName.Text = dr["PenName"].ToString();
                }
                dbo.Close();
            }
        }
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // The name comes from the ManagerName label that ShowInfo filled. The entered old
            // password is hashed with MD5 and compared against the Password column.
            string OldLoginInfo = string.Format("ManagerName='{0}' AND Password='{1}'", ManagerName.Text.Trim(), Function.MD5(args.Value));
            DbFactory factory = new DbFactory();
            IDb dbo = factory.DriverDb();
            dbo.Open();
            int intCount = dbo.Scalar("count('ManagerName')", "manager", OldLoginInfo);            
            dbo.Close();
            // A count of one or more passes. Zero fails the validator, which makes IsValid false
            // in Chanage_Click.
            if (intCount > 0)
            {
                args.IsValid = true;
            }
            else
            {
                args.IsValid = false;
            }
        }
        protected void Chanage_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                string[,] managerinfo;
                string where;
                DbFactory factory = new DbFactory();
                IDb dbo = factory.DriverDb();
                dbo.Open();
                // If any one of the three password boxes is blank, only the pen name and update
                // time are written. All three must be filled for the password to change.
                if(OldPassword.Text.Trim()==""|| Password.Text.Trim()==""|| AffirmPassword.Text.Trim()==""){
                    // Each row holds the column name, value, type name and size, in the order
                    // dbo.Update reads them.
                    managerinfo = new string[,]{
                                {"PenName",PenName.Text,"NVarChar","32"},
                                {"UpTime",DateTime.Now.ToString(),"DateTime","0"}
                                };
                }else{
                    managerinfo = new string[,]{
                                {"PenName",PenName.Text,"NVarChar","32"},
                                {"UpTime",DateTime.Now.ToString(),"DateTime","0"},
                                {"Password",Function.MD5(Password.Text),"NVarChar","32"}
                                };
                }               
                where = string.Format("ManagerName='{0}'", (string)Session["ManagerName"]);
                // The row is matched by the manager name in the session, not by the ManagerId the
                // form was loaded from.
                dbo.Update("manager", managerinfo, where);
                // Stores the new pen name under the session key "penName" for other pages.
                Session["penName"] = PenName.Text;
                // Reloads the fields from the database, so they show what was actually stored.
                ShowInfo();
                Msg.Text = "资料修改成功！";
                Msg.Visible = true;
            }
        }        
    }
}

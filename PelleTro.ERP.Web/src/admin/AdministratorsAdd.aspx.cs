/*
 * Adds an administrator account to the manager table. Page_Load hides the status label on each
 * request, and ManagerNameValidator_ServerValidate fails when the name already exists. Add_Click
 * inserts the name, an MD5 hash of the password and the pen name only when every validator passes,
 * then shows the status label and clears the name and pen-name boxes.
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

namespace PelleTro.ERP.Web.admin
{
    public partial class AdministratorsAdd : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            Page.Title = "云帆CWMS后台管理";
            Msg.Visible = false;
        }

        protected void Add_Click(object sender, System.EventArgs e)
        {
            if (IsValid)
            {
                // The password is hashed before the insert, so the manager table receives the hash
                // and not the typed text.
                string[,] values ={ 
                    { "ManagerName", ManagerName.Text, "NVarChar", "32" }, 
                    { "Password", PelleTro.ERP.WebsiteData.Function.MD5(Password.Text), "NVarChar", "32" }, 
                    { "PenName", PenName.Text, "NVarChar", "32" } 
                };
                DbFactory myDbFactory = new DbFactory();
                IDb myIDb = myDbFactory.DriverDb();

                myIDb.Open();
                myIDb.Insert("manager", values);
                myIDb.Close();

                Msg.Text = "管理员添加成功！";
                Msg.Visible = true;
                ManagerName.Text = "";
                PenName.Text = "";
            }
        }

        protected void ManagerNameValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            DbFactory myDbFactory = new DbFactory();
            IDb myIDb = myDbFactory.DriverDb();

            myIDb.Open();
            // Any existing row with this name makes the validator fail. Single quotes are doubled
            // first so the name stays inside the SQL literal.
            int ExistValue = myIDb.Scalar("count('ManagerName')", "manager", string.Format("ManagerName='{0}'", args.Value.Replace("'", "''")));
            myIDb.Close();

            if (ExistValue > 0)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }
    }
}

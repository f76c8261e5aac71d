/*
 * Lets an administrator create a member. The first request fills the member-group drop-down from
 * MemberGroup and pre-fills the client IP and the current time. Add_Click looks for an existing
 * member with the trimmed name. If there is none, it inserts the form values with an MD5 password
 * hash and redirects to a fresh form; otherwise it shows a browser alert.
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
    public partial class MemberAdd : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            Page.Title = "云帆CWMS后台管理";
            if (!IsPostBack) 
            {
                DDLBind();
                Bind();
            }
        }

        private void Bind()
        {
            TB_IP.Text = PelleTro.ERP.WebsiteData.Function.GetIP();	
            // The registration time stored later is this text, so it records when the form was
            // first shown, not when Add was clicked.
            TB_Reg.Text = DateTime.Now.ToString();
        }

        protected void DDLBind()
        {
            DbFactory myDbFactory = new DbFactory();
            IDb myIDb = myDbFactory.DriverDb();
            myIDb.Open();
            DataTable dt = myIDb.DataTable("*", "MemberGroup", "", "");
            ddlList.DataSource = dt;
            ddlList.DataTextField = "GroupName";
            ddlList.DataValueField = "Id";
            ddlList.DataBind();
            myIDb.Close();
        }

        protected void Add_Click(object sender, System.EventArgs e)
        {
            if (IsValid)
            {
                DbFactory myDbFactory = new DbFactory();
                IDb myIDb = myDbFactory.DriverDb();

                myIDb.Open();
                // The check relies on TopRow returning null when no row matches; a non-null row
                // means the name is taken.
                DataRow dr = myIDb.TopRow("*", "member", "MemberName='" + MemberName.Text.Trim().Replace("'", "''") + "'", "");

                if (dr != null)
                {
                    // Registered as a client script block, so the alert runs when the page renders
                    // again after the postback.
                    this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "member", "<script>alert('用户名已经存在！请用更改！')</script>");
                }
                else
                {
                    string[,] values ={ 
                       { "MemberName", MemberName.Text, "NVarChar", "32" },
                       { "Password",   PelleTro.ERP.WebsiteData.Function.MD5(Password.Text), "NVarChar", "32" },
                       { "FullName",   FullName.Text, "NVarChar", "32" },
                       { "Sex",        Sex.SelectedValue, "Bit", "0" },
                       { "Email",      Email.Text, "NVarChar", "50" },
                       { "Tel",        Tel.Text, "NVarChar", "32" },
                       { "Fax",        Fax.Text, "NVarChar", "32" },
                       { "Address",    Address.Text, "NVarChar", "100" }, 
                       { "QQ",         QQ.Text, "NVarChar", "15" },
                       { "Msn",        Msn.Text, "NVarChar", "50" },
                       { "RegIp",        TB_IP.Text.Trim(), "NVarChar", "32" }, 
                       { "RegTime",        TB_Reg.Text, "dateTime", "0"},
                       { "SiteLanguage", PelleTro.ERP.WebsiteData.Website.GetLanguage(), "int", "0" },
                       { "MemberGroup", ddlList.SelectedValue, "int", "0" },
                       { "Question", tbQuestion.Text, "NVarChar", "100" },
                       { "Answer", tbAnswer.Text, "NVarChar", "100" }
                    };
                    myIDb.Insert("member", values);
                }

                myIDb.Close();
                // Redirects only on insert and only after the connection is closed, which gives a
                // fresh form with a new time and IP; after a clash the page renders again instead.
                if (dr == null) Response.Redirect("MemberAdd.aspx");
            }
        }
    }
}

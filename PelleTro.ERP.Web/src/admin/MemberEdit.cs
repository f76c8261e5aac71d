/*
 * Admin form for one member's record. The first load fills the group list and then loads the
 * member named by MemberId in the query string. The group list must be filled first, because Bind
 * selects the member's group from its items. Saving writes every field back. The member id comes
 * from the ShowMemberId label, and the stored password hash comes from the TempPassword hidden
 * field, which is replaced only when a new password is typed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;

namespace PelleTro.ERP.Web.admin
{
    public class MemberEdit : System.Web.UI.Page
    {
        protected Label Msg;
        protected Label ShowMemberId;
        protected Label MemberName;
        protected TextBox PassWord;
        protected HiddenField TempPassword;
        protected TextBox tbQuestion;
        protected TextBox tbAnswer;
        protected DropDownList ddlList;
        protected TextBox FullName;
        protected DropDownList Sex;
        protected TextBox Email;
        protected TextBox Tel;
        protected TextBox Fax;
        protected TextBox Address;
        protected TextBox QQ;
        protected TextBox Msn;
        protected Label RegTime;
        protected Label RegIp;
        protected Button Edit;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "示例CWMS后台管理";
            // Hidden on every request, so a message shows only on the request that sets it.
            Msg.Visible = false;
            if (!IsPostBack)
            {
                DDLBind();
                Bind();
            }
        }

        /// <summary>
        /// 绑定
        /// </summary>
        protected void Bind()
        {
            string myId = Request.QueryString["MemberId"];
            int memberId;
            // A missing or non-numeric MemberId shows a link back to the member list and disables
            // Edit. This keeps Edit_Click from parsing the label's link text as an id.
            if (myId == null || !int.TryParse(myId, out memberId))
            {
                ShowMemberId.Text = "→ <a href=\"MemberList.aspx\">请选择需编辑的会员</a>";
                Msg.Text = "→ <a href=\"MemberList.aspx\">请选择需编辑的会员</a>";
                Msg.CssClass = "errorMsg";
                Msg.Visible = true;
                Edit.Enabled = false;
                return;
            }

            DbFactory dbFactory = new DbFactory();
            IDb myidb = dbFactory.DriverDb();
            myidb.Open();
            // If no member has this id, myrow is null and the first indexer below throws.
            DataRow myrow = myidb.TopRow("*", "member", string.Format("memberId={0}", memberId), "");
            myidb.Close();

            ShowMemberId.Text = (string)myrow["MemberId"];
            MemberName.Text = (string)myrow["MemberName"];
            TempPassword.Value = (string)myrow["Password"];
            FullName.Text = (string)myrow["FullName"];
            // Lowercased because SelectedValue is compared against item values, for example "True"
            // becomes "true". A value with no matching item makes SelectedValue throw.
            Sex.SelectedValue = myrow["Sex"].ToString().ToLower();
            Email.Text = (string)myrow["Email"];
            Tel.Text = (string)myrow["Tel"];
            Fax.Text = (string)myrow["Fax"];
            Address.Text = (string)myrow["Address"];
            QQ.Text = (string)myrow["QQ"];
            Msn.Text = (string)myrow["Msn"];
            RegTime.Text = (string)myrow["RegTime"];
            RegIp.Text = (string)myrow["RegIp"];

            // Selects every item whose value equals the member's group id. If none matches, the
            // list keeps its default selection.
            for (int i = 0; i < ddlList.Items.Count; i++)
            {
                if (ddlList.Items[i].Value == myrow["MemberGroup"].ToString())
                    ddlList.Items[i].Selected = true;
            }

        }

        protected void Edit_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                string newPassword = PassWord.Text;
                // A blank password box keeps the hash already held in TempPassword, so the update
                // writes the same stored password back.
                if (!(newPassword == "" | newPassword == null))
                {
                    TempPassword.Value = Function.MD5(newPassword);
                }
                DbFactory dbFactory = new DbFactory();
                IDb myidb = dbFactory.DriverDb();
                myidb.Open();
                // Each row gives a column name, its new value, a type name and a length, in the
                // form IDb.Update takes.
                string[,] valueArray = {
										  {"MemberName",MemberName.Text,"NVarChar","32"},
										  {"PassWord",TempPassword.Value,"NVarChar","32"},
										  {"FullName",FullName.Text,"NVarChar","32"},
										  {"Sex",Sex.SelectedValue,"Bit","0"},
										  {"Email",Email.Text,"NVarChar","50"},
										  {"Tel",Tel.Text,"NVarChar","32"},
										  {"Fax",Fax.Text,"NVarChar","32"},
										  {"Address",Address.Text,"NVarChar","100"},
										  {"QQ",QQ.Text,"NVarChar","32"},
										  {"Msn",Msn.Text,"NVarChar","50"},
										  {"MemberGroup",ddlList.Items[ddlList.SelectedIndex].Value,"NVChar","32"}
									  };

                // The id is the one Bind put in ShowMemberId. The label keeps it across the
                // postback.
                myidb.Update("Member", valueArray, string.Format("MemberId ={0}", Convert.ToInt32(ShowMemberId.Text)));
                myidb.Close();
                Msg.Text = "会员资料更新成功！";
                Msg.Visible = true;
            }
        }

        /// <summary>
        /// Loads every MemberGroup row, showing GroupName and using Id as each item's value. Bind
        /// compares these values with the member's MemberGroup.
        /// </summary>
        protected void DDLBind()
        {
            DbFactory dbFactory = new DbFactory();
            IDb myidb = dbFactory.DriverDb();
            myidb.Open();
            DataTable mytable = myidb.DataTable("*", "MemberGroup", "", "");
            ddlList.DataSource = mytable;
            ddlList.DataTextField = "GroupName";
            ddlList.DataValueField = "Id";
            ddlList.DataBind();
            myidb.Close();
        }

    }//public class MemberEdit
}//namespace

namespace PelleTro.ERP.Web.admin
{
    public partial class MemberAdd
    {
        protected global::System.Web.UI.WebControls.Label Msg;
        protected global::System.Web.UI.WebControls.TextBox MemberName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox Password;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox pwd;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected global::System.Web.UI.WebControls.TextBox tbQuestion;
        protected global::System.Web.UI.WebControls.TextBox tbAnswer;
        protected global::System.Web.UI.WebControls.DropDownList ddlList;
        protected global::System.Web.UI.WebControls.TextBox FullName;
        protected global::System.Web.UI.WebControls.DropDownList Sex;
        protected global::System.Web.UI.WebControls.TextBox Email;
        protected global::System.Web.UI.WebControls.TextBox Tel;
        protected global::System.Web.UI.WebControls.TextBox Fax;
        protected global::System.Web.UI.WebControls.TextBox Address;
        protected global::System.Web.UI.WebControls.TextBox QQ;
        protected global::System.Web.UI.WebControls.TextBox Msn;
        protected global::System.Web.UI.WebControls.TextBox TB_Reg;
        protected global::System.Web.UI.WebControls.TextBox TB_IP;
        protected global::System.Web.UI.WebControls.Button Add;
    }
}

namespace PelleTro.ERP.Web.Controls
{
    public partial class GroupMemberLogin
    {
        protected global::System.Web.UI.WebControls.TextBox UsernameTextBox;
        protected global::System.Web.UI.WebControls.TextBox VerificationCodeTextBox;
        protected global::System.Web.UI.WebControls.CheckBox rememberCheckBox;
        protected global::System.Web.UI.WebControls.DropDownList AutoLoginInterval;
    }
}

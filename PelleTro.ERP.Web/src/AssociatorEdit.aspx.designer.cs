namespace PelleTro.ERP.Web
{
    public partial class AssociatorEdit
    {
        protected global::PelleTro.ERP.Web.Controls.MemberControlMenu MemberControlMenu1;
        protected global::System.Web.UI.WebControls.Literal SiteMapPath;
        protected global::System.Web.UI.WebControls.Literal MyLibrary;
        protected global::System.Web.UI.WebControls.Label Message;
        protected global::System.Web.UI.WebControls.Label RequiredLabel;
        protected global::System.Web.UI.WebControls.Literal MemberNameLiteral;
        protected global::System.Web.UI.WebControls.Literal MemberName;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Literal PasswordLiteral;
        protected global::System.Web.UI.WebControls.TextBox Password;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator PasswordRegularExpression;
        protected global::System.Web.UI.WebControls.Label PasswordExplainLabel;
        protected global::System.Web.UI.WebControls.HiddenField TempPassword;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.Literal QuestionLiteral;
        protected global::System.Web.UI.WebControls.TextBox Question;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator QuestionRequired;
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::System.Web.UI.WebControls.Literal AnswerLiteral;
        protected global::System.Web.UI.WebControls.TextBox Answer;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator AnswerRequired;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.Literal FullNameLiteral;
        protected global::System.Web.UI.WebControls.TextBox FullName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator FullNameRequired;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.Literal SexLiteral;
        protected global::System.Web.UI.WebControls.RadioButtonList SexList;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.Literal EmailLiteral;
        protected global::System.Web.UI.WebControls.TextBox Email;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator EmailRequired;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator EmailRegularExpression;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.WebControls.Literal TelLiteral;
        protected global::System.Web.UI.WebControls.TextBox Tel;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator TelRequired;
        protected global::System.Web.UI.WebControls.Literal FaxLiteral;
        protected global::System.Web.UI.WebControls.TextBox Fax;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::System.Web.UI.WebControls.Literal AddressLiteral;
        protected global::System.Web.UI.WebControls.TextBox Address;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator AddressRequired;
        protected global::System.Web.UI.WebControls.Literal QQLiteral;
        protected global::System.Web.UI.WebControls.TextBox QQ;
        protected global::System.Web.UI.WebControls.Literal MsnLiteral;
        protected global::System.Web.UI.WebControls.TextBox Msn;
        protected global::System.Web.UI.WebControls.Button SaveButton;
    }
}

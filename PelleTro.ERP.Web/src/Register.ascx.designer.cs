namespace PelleTro.ERP.Web
{

    public partial class Register
    {
        protected global::System.Web.UI.WebControls.Label SideRegTitle;
        protected global::System.Web.UI.WebControls.Label Step1;
        protected global::System.Web.UI.WebControls.Label Step2;
        protected global::System.Web.UI.WebControls.Literal SiteMapPath;
        protected global::System.Web.UI.WebControls.Panel StepPanel1;
        protected global::System.Web.UI.WebControls.Label Label9;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.DropDownList ddlGroup;
        protected global::System.Web.UI.WebControls.Label RequiredLabel;
        protected global::System.Web.UI.WebControls.Literal MemberNameLiteral;
        protected global::System.Web.UI.WebControls.TextBox MemberName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator MemberNameRequired;
        protected global::System.Web.UI.WebControls.CustomValidator MemberNameCustom;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Literal PasswordLiteral;
        protected global::System.Web.UI.WebControls.TextBox Password;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator PasswordRequired;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator PasswordRegularExpression;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.Literal RepeatPasswordLiteral;
        protected global::System.Web.UI.WebControls.TextBox RepeatPassword;
        protected global::System.Web.UI.WebControls.CompareValidator PasswordCompare;
        protected global::System.Web.UI.WebControls.Label Label10;
        protected global::System.Web.UI.WebControls.Label lbQuestion;
        protected global::System.Web.UI.WebControls.TextBox tbQuestion;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator tbQuestionRequired;
        protected global::System.Web.UI.WebControls.Label Label11;
        protected global::System.Web.UI.WebControls.Label lbAnswer;
        protected global::System.Web.UI.WebControls.TextBox tbAnswer;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator tbAnswerRequired;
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
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::System.Web.UI.WebControls.Literal CodeLiteral;
        protected global::System.Web.UI.WebControls.TextBox Code;
        protected global::System.Web.UI.WebControls.Image CodeImg;
        protected global::System.Web.UI.WebControls.CustomValidator CodeCustom;
        protected global::System.Web.UI.WebControls.Literal AgreementLiteral;
        protected global::System.Web.UI.WebControls.Label Agreement;
        protected global::System.Web.UI.WebControls.Button RegButton;
        protected global::System.Web.UI.WebControls.Button ExitButton;
        protected global::System.Web.UI.WebControls.Panel StepPanel2;
        protected global::System.Web.UI.WebControls.Label Message;
    }
}

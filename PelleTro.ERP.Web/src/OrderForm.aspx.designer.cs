namespace PelleTro.ERP.Web
{
    public partial class OrderForm
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Literal OrderTtitle;
        protected System.Web.UI.WebControls.Panel NoLoginPanel;
        protected System.Web.UI.WebControls.Label PlealseLogin;
        protected System.Web.UI.WebControls.HiddenField hidden;
        protected PelleTro.ERP.Web.Controls.MemberLogin MemberLogin1;
        protected System.Web.UI.WebControls.Panel LoginPanel;
        protected System.Web.UI.WebControls.Literal ConsigneeTitle;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Literal ConsigneeNameLiteral;
        protected System.Web.UI.WebControls.TextBox ConsigneeName;
        protected System.Web.UI.WebControls.Label ConsigneeNameExplain;
        protected System.Web.UI.WebControls.RequiredFieldValidator ConsigneeNameRequired;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Literal ConsigneeEmailLiteral;
        protected System.Web.UI.WebControls.TextBox ConsigneeEmail;
        protected System.Web.UI.WebControls.Label ConsigneeEmailExplain;
        protected System.Web.UI.WebControls.RequiredFieldValidator ConsigneeEmailRequired;
        protected System.Web.UI.WebControls.RegularExpressionValidator ConsigneeEmailRegularExpression;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Literal ConsigneeTelLiteral;
        protected System.Web.UI.WebControls.TextBox ConsigneeTel;
        protected System.Web.UI.WebControls.Label ConsigneeTelExplain;
        protected System.Web.UI.WebControls.RequiredFieldValidator ConsigneeTelRequired;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Literal ConsigneeAddressLiteral;
        protected System.Web.UI.WebControls.TextBox ConsigneeAddress;
        protected System.Web.UI.WebControls.Label ConsigneeAddressExplain;
        protected System.Web.UI.WebControls.RequiredFieldValidator ConsigneeAddressRequired;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Literal ConsigneePostLiteral;
        protected System.Web.UI.WebControls.TextBox ConsigneePost;
        protected System.Web.UI.WebControls.Label ConsigneePostExplain;
        protected System.Web.UI.WebControls.Label ConsigneePostExpression;
        protected System.Web.UI.WebControls.RequiredFieldValidator ConsigneePostRequired;
        protected System.Web.UI.WebControls.RegularExpressionValidator ConsigneePostExpressionRequired;
        protected System.Web.UI.WebControls.Literal ConsigneeRemarkLiteral;
        protected System.Web.UI.WebControls.TextBox ConsigneeRemark;
        protected System.Web.UI.WebControls.Literal DeliveryTitle;
        protected System.Web.UI.WebControls.Repeater DeliveryRepeater;
        protected System.Web.UI.WebControls.CustomValidator DeliveryRepeaterCustom;
        protected System.Web.UI.WebControls.Literal PaymentTitle;
        protected System.Web.UI.WebControls.Repeater PaymentRepeater;
        protected System.Web.UI.WebControls.CustomValidator PaymentRepeaterCustom;
        protected System.Web.UI.WebControls.GridView GoodsList;
        protected System.Web.UI.WebControls.Label DeliveryMoneyLabel;
        protected System.Web.UI.WebControls.Label DeliveryMoney;
        protected System.Web.UI.WebControls.Button SubmitButton;
        protected System.Web.UI.WebControls.Button DeliverySubmitButton;
        protected System.Web.UI.WebControls.HiddenField DeliverySubmitHiddenField;
    }
}

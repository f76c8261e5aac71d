namespace PelleTro.ERP.Web.admin
{
    public partial class PaymentAdd
    {
        protected global::System.Web.UI.WebControls.Label Msg;
        protected global::System.Web.UI.WebControls.Label MenuName;
        protected global::System.Web.UI.WebControls.Button DeliveryAddBt;
        protected global::System.Web.UI.WebControls.Button DeliveryListBt;
        protected global::System.Web.UI.WebControls.Button PaymentAddBt;
        protected global::System.Web.UI.WebControls.Button PaymentListBt;
        protected global::System.Web.UI.WebControls.TextBox PaymentName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.DropDownList ddlInterface;
        protected global::System.Web.UI.WebControls.TextBox tbUserName;
        protected global::System.Web.UI.WebControls.TextBox tbParterID;
        protected global::System.Web.UI.WebControls.TextBox tbIKey;
        protected global::System.Web.UI.WebControls.TextBox tbEmail;
        protected global::System.Web.UI.WebControls.RadioButtonList IsShow;
        protected global::FredCK.FCKeditorV2.FCKeditor PaymentContent;
        protected global::System.Web.UI.WebControls.Button Add;
    }
}

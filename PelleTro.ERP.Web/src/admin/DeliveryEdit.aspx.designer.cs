namespace PelleTro.ERP.Web.admin
{
    public partial class DeliveryEdit
    {
        protected global::System.Web.UI.WebControls.Label Msg;
        protected global::System.Web.UI.WebControls.Label MenuName;
        protected global::System.Web.UI.WebControls.Button DeliveryAddBt;
        protected global::System.Web.UI.WebControls.Button DeliveryListBt;
        protected global::System.Web.UI.WebControls.Button PaymentAddBt;
        protected global::System.Web.UI.WebControls.Button PaymentListBt;
        protected global::System.Web.UI.WebControls.TextBox DeliveryName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.DropDownList ddlInterface;
        protected global::System.Web.UI.WebControls.TextBox DeliveryMoney;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.DropDownList ddlManner;
        protected global::System.Web.UI.WebControls.RadioButtonList IsShow;
        protected global::System.Web.UI.WebControls.HiddenField DeliveryId;
        protected global::FredCK.FCKeditorV2.FCKeditor DeliveryContent;
        protected global::System.Web.UI.WebControls.Button UpDate;
    }
}

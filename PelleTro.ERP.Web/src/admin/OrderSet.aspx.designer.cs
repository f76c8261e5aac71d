namespace PelleTro.ERP.Web.admin
{
    public partial class OrderSet
    {
        protected global::System.Web.UI.WebControls.Label Msg;
        protected global::System.Web.UI.WebControls.Label MenuName;
        protected global::System.Web.UI.WebControls.Button DeliveryAddBt;
        protected global::System.Web.UI.WebControls.Button DeliveryListBt;
        protected global::System.Web.UI.WebControls.Button PaymentAddBt;
        protected global::System.Web.UI.WebControls.Button PaymentListBt;
        protected global::System.Web.UI.WebControls.GridView DeliveryList;
    }
}

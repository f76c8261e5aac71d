namespace PelleTro.ERP.Web.admin
{
    public partial class OrderDisposal
    {
        protected ContentChannel ContentChannel;
        protected System.Web.UI.WebControls.HyperLink ProductLink;
        protected System.Web.UI.WebControls.Label Msg;
        protected System.Web.UI.WebControls.Label MenuName;
        protected System.Web.UI.WebControls.Label OrderId;
        protected System.Web.UI.WebControls.Literal OrderNum;
        protected System.Web.UI.WebControls.Literal State;
        protected System.Web.UI.WebControls.Literal AddTime;
        protected System.Web.UI.WebControls.Literal AddIP;
        protected System.Web.UI.WebControls.Literal TotalPrices;
        protected System.Web.UI.WebControls.Literal DeliveryName;
        protected System.Web.UI.WebControls.Label DeliveryMoneyLabel;
        protected System.Web.UI.WebControls.Label DeliveryMoney;
        protected System.Web.UI.WebControls.Literal DeliveryContent;
        protected System.Web.UI.WebControls.Literal PaymentName;
        protected System.Web.UI.WebControls.Literal PaymentContent;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.Button Button3;
        protected System.Web.UI.WebControls.Button Button0;
        protected System.Web.UI.WebControls.GridView GoodsList;
        protected System.Web.UI.WebControls.Literal ConsigneeName;
        protected System.Web.UI.WebControls.Literal ConsigneeEmail;
        protected System.Web.UI.WebControls.Literal ConsigneeTel;
        protected System.Web.UI.WebControls.Literal ConsigneePost;
        protected System.Web.UI.WebControls.Literal ConsigneeAddress;
        protected System.Web.UI.WebControls.Literal ConsigneeRemark;
    }
}

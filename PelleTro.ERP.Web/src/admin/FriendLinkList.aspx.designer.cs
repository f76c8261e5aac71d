namespace PelleTro.ERP.Web.admin
{
    public partial class FriendLinkList
    {
        protected global::System.Web.UI.WebControls.Label Msg;
        protected global::System.Web.UI.WebControls.DropDownList ddlCondition;
        protected global::System.Web.UI.WebControls.GridView gvFriendLinkList;
        protected global::System.Web.UI.WebControls.Button btnAll;
        protected global::System.Web.UI.WebControls.Button btnReverse;
        protected global::System.Web.UI.WebControls.Button btnCancell;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnAuditing;
    }
}

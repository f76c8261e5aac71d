namespace PelleTro.ERP.Web.admin
{
    public partial class MemberList
    {
        protected System.Web.UI.WebControls.Label Msg;
        protected System.Web.UI.WebControls.TextBox MemberName;
        protected System.Web.UI.WebControls.HiddenField IsSearch;
        protected System.Web.UI.WebControls.Button Search;
        protected System.Web.UI.WebControls.GridView gvMemberList;
        protected System.Web.UI.WebControls.Button btnAll;
        protected System.Web.UI.WebControls.Button btnReverse;
        protected System.Web.UI.WebControls.Button btnCancell;
        protected System.Web.UI.WebControls.Button btnDelete;
    }
}

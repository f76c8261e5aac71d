namespace PelleTro.ERP.Web.admin
{
    public partial class NoticeList
    {
        protected global::System.Web.UI.WebControls.Label Msg;
        protected global::System.Web.UI.WebControls.TextBox NoticeTitle;
        protected global::System.Web.UI.WebControls.HiddenField IsSearch;
        protected global::System.Web.UI.WebControls.Button Search;
        protected global::System.Web.UI.WebControls.GridView gvNoticeList;
        protected global::System.Web.UI.WebControls.Button btnAll;
        protected global::System.Web.UI.WebControls.Button btnReverse;
        protected global::System.Web.UI.WebControls.Button btnCancell;
        protected global::System.Web.UI.WebControls.Button btnDelete;
    }
}

namespace PelleTro.ERP.Web.admin
{
    public partial class ArticleList
    {
        protected ContentChannel ContentChannel;
        protected global::System.Web.UI.WebControls.HyperLink ArticleLink;
        protected global::System.Web.UI.WebControls.Label Msg;
        protected global::System.Web.UI.WebControls.Label MenuName;
        protected global::System.Web.UI.WebControls.DropDownList ClassList;
        protected global::System.Web.UI.WebControls.TextBox ArticleTitle;
        protected global::System.Web.UI.WebControls.HiddenField IsSearch;
        protected global::System.Web.UI.WebControls.Button Search;
        protected global::System.Web.UI.WebControls.GridView gvArticleList;
        protected global::System.Web.UI.WebControls.Button btnAll;
        protected global::System.Web.UI.WebControls.Button btnReverse;
        protected global::System.Web.UI.WebControls.Button btnCancell;
        protected global::System.Web.UI.WebControls.Button btnDelete;
    }
}

namespace PelleTro.ERP.Web
{
    public partial class NewsDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ClassList;
        protected global::System.Web.UI.WebControls.Label SideMenuTitle;
        protected global::System.Web.UI.WebControls.TreeView TreeView2;
        protected global::System.Web.UI.WebControls.Literal SiteMapPath;
        protected global::System.Web.UI.WebControls.Panel NoLoginPanel;
        protected global::System.Web.UI.WebControls.Label PlealseLogin;
        protected global::PelleTro.ERP.Web.Controls.MemberLogin MemberLogin1;
        protected global::System.Web.UI.WebControls.HiddenField hidden;
        protected global::System.Web.UI.WebControls.Panel LoginPanel;
        protected global::System.Web.UI.WebControls.Literal ArticleTitle;
        protected global::System.Web.UI.WebControls.Label Author;
        protected global::System.Web.UI.WebControls.Label AddTime;
        protected global::System.Web.UI.WebControls.Literal ArticleContent;
        protected global::System.Web.UI.WebControls.Button Previous;
        protected global::System.Web.UI.WebControls.Button Next;
    }
}

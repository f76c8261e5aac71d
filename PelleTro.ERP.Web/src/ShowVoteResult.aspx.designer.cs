namespace PelleTro.ERP.Web
{
    public partial class ShowVoteResult
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Panel ShowPanel;
        protected global::System.Web.UI.WebControls.Label ShowTitle;
        protected global::System.Web.UI.WebControls.Literal ShowVoteList;
    }
}

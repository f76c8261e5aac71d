namespace PelleTro.ERP.Web
{
    public partial class ALLFriendLink
    {
        protected global::System.Web.UI.WebControls.Literal SiteMapPath;
        protected global::System.Web.UI.WebControls.Literal PageMainContentTitle;
        protected global::System.Web.UI.WebControls.GridView gvfriendlink;
    }
}

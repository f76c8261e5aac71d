namespace PelleTro.ERP.Web
{
    public partial class Limit
    {
        protected global::System.Web.UI.WebControls.Literal SiteMapPath;
        protected global::System.Web.UI.WebControls.Label lbMessage;
    }
}

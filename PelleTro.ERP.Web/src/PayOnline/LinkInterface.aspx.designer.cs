namespace PelleTro.ERP.Web.PayOnline
{
    public partial class LinkInterface
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}

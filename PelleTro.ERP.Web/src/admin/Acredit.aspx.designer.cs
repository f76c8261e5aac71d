namespace PelleTro.ERP.Web.admin
{
    public partial class Acredit
    {
        protected global::System.Web.UI.WebControls.Label IsOkLabel;
        protected global::System.Web.UI.WebControls.Label DomainNameLabel;
    }
}

namespace PelleTro.ERP.Web.Controls
{
    public partial class More
    {
        protected global::System.Web.UI.WebControls.HyperLink hlMore;
    }
}

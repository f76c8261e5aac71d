namespace PelleTro.ERP.Web.Controls
{
    public partial class VisitQuantity
    {
        protected global::System.Web.UI.WebControls.Label lbCount;
    }
}

namespace PelleTro.ERP.Web.Controls
{
    public partial class ProductModule
    {
        protected global::System.Web.UI.WebControls.DataList ddlAllCategory;
    }
}

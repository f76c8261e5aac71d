namespace PelleTro.ERP.Web.Controls
{
    public partial class NewsAllTopModule
    {
        protected global::System.Web.UI.WebControls.DataList ddlAllCategory;
    }
}

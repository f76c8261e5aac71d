namespace PelleTro.ERP.Web.Controls
{
    public partial class PicModule
    {
        protected global::System.Web.UI.WebControls.DataList ddlAllCategory;
    }
}

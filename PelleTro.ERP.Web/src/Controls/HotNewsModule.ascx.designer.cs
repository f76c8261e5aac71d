namespace PelleTro.ERP.Web.Controls
{
    public partial class HotNewsModule
    {
        protected global::System.Web.UI.WebControls.Literal HotNewsList;
    }
}

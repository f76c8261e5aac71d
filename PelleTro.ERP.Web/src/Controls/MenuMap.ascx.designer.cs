namespace PelleTro.ERP.Web.Controls
{
    public partial class MenuMap
    {
        protected global::System.Web.UI.WebControls.Literal Li_MenuMap;
    }
}

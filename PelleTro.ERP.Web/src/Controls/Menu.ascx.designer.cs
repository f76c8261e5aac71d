namespace PelleTro.ERP.Web.Controls
{
    public partial class Menu
    {
        protected global::System.Web.UI.WebControls.Literal MenuList;
    }
}

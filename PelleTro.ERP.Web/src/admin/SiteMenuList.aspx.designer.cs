namespace PelleTro.ERP.Web.admin
{
    public partial class SiteMenuList
    {
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}

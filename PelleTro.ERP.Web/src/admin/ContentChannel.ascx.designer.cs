namespace PelleTro.ERP.Web.admin
{
    public partial class ContentChannel
    {
        protected System.Web.UI.WebControls.BulletedList ContentMenuList;
    }
}

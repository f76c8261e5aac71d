namespace PelleTro.ERP.Web.admin
{
    public partial class AdministratorsList
    {
        protected System.Web.UI.WebControls.Label Msg;
        protected System.Web.UI.WebControls.GridView gvManagerList;
    }
}

namespace PelleTro.ERP.Web.admin
{
    public partial class XmlWebManage
    {
        protected global::System.Web.UI.WebControls.Label Msg;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}

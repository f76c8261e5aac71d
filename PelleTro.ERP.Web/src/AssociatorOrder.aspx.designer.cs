namespace PelleTro.ERP.Web
{
    public partial class AssociatorOrder
    {
        protected global::PelleTro.ERP.Web.Controls.MemberControlMenu MemberControlMenu1;
        protected global::System.Web.UI.WebControls.Literal SiteMapPath;
        protected global::System.Web.UI.WebControls.Literal MyOrder;
        protected global::System.Web.UI.WebControls.GridView OrderList;
    }
}

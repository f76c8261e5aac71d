namespace PelleTro.ERP.Web
{
    public partial class AssociatorWord
    {
        protected global::PelleTro.ERP.Web.Controls.MemberControlMenu MemberControlMenu1;
        protected global::System.Web.UI.WebControls.Literal SiteMapPath;
        protected global::System.Web.UI.WebControls.Literal MyLeaver;
        protected global::System.Web.UI.WebControls.Repeater MessageListRepeater;
        protected global::Wuqi.Webdiyer.AspNetPager MessageListPager;
    }
}

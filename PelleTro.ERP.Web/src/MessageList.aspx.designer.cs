namespace PelleTro.ERP.Web
{
    public partial class MessageList
    {
        protected global::System.Web.UI.WebControls.Label SideMenuTitle;
        protected global::System.Web.UI.WebControls.HyperLink AddMessageLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageListLi;
        protected global::System.Web.UI.WebControls.HyperLink MessageListLink;
        protected global::System.Web.UI.WebControls.Literal SiteMapPath;
        protected global::System.Web.UI.WebControls.Panel NoLoginPanel;
        protected global::System.Web.UI.WebControls.Label PlealseLogin;
        protected global::System.Web.UI.WebControls.HiddenField hidden;
        protected global::PelleTro.ERP.Web.Controls.MemberLogin MemberLogin1;
        protected global::System.Web.UI.WebControls.Panel LoginPanel;
        protected global::System.Web.UI.WebControls.Literal PageMainContentTitle;
        protected global::System.Web.UI.WebControls.Repeater MessageListRepeater;
        protected global::Wuqi.Webdiyer.AspNetPager MessageListPager;
    }
}

namespace PelleTro.ERP.Web
{
    public partial class NewsResult
    {
        protected global::System.Web.UI.WebControls.Panel NoLoginPanel;
        protected global::System.Web.UI.WebControls.Label PlealseLogin;
        protected global::PelleTro.ERP.Web.Controls.MemberLogin MemberLogin1;
        protected global::System.Web.UI.WebControls.HiddenField hidden;
        protected global::System.Web.UI.WebControls.Panel LoginPanel;
        protected global::System.Web.UI.WebControls.Repeater ArticleList;
        protected global::Wuqi.Webdiyer.AspNetPager ArticleListPager;
        protected global::System.Web.UI.WebControls.Label lbMessage;
    }
}

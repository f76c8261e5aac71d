namespace PelleTro.ERP.Web
{
    public partial class PicResult
    {
        protected global::System.Web.UI.WebControls.Panel NoLoginPanel;
        protected global::System.Web.UI.WebControls.Label PlealseLogin;
        protected global::System.Web.UI.WebControls.HiddenField hidden;
        protected global::PelleTro.ERP.Web.Controls.MemberLogin MemberLogin1;
        protected global::System.Web.UI.WebControls.Panel LoginPanel;
        protected global::System.Web.UI.WebControls.Literal PageMainContentTitle;
        protected global::System.Web.UI.WebControls.DataList PicList;
        protected global::Wuqi.Webdiyer.AspNetPager PicListPager;
        protected global::System.Web.UI.WebControls.Label lbMessage;
    }
}

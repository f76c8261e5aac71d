namespace PelleTro.ERP.Web
{
    public partial class ApplatFriendLink
    {
        protected global::System.Web.UI.WebControls.Literal SiteMapPath;
        protected global::System.Web.UI.WebControls.Literal PageMainContentTitle;
        protected global::System.Web.UI.WebControls.Label Msg;
        protected global::System.Web.UI.WebControls.Label lbType;
        protected global::System.Web.UI.WebControls.RadioButtonList TypeList;
        protected global::System.Web.UI.WebControls.Label lbAddr;
        protected global::System.Web.UI.WebControls.TextBox Url;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.Label lbWebName;
        protected global::System.Web.UI.WebControls.TextBox FriendLinkTitle;
        protected global::System.Web.UI.WebControls.CustomValidator CustomValidator1;
        protected global::System.Web.UI.WebControls.Label lbPic;
        protected global::System.Web.UI.WebControls.FileUpload Logo;
        protected global::System.Web.UI.WebControls.CustomValidator LogoCustomValidator;
        protected global::System.Web.UI.WebControls.Label lbScript;
        protected global::System.Web.UI.WebControls.TextBox friendLinkDescribe;
        protected global::System.Web.UI.WebControls.Button Add;
    }
}

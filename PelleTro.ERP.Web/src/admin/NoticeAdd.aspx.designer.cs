namespace PelleTro.ERP.Web.admin
{
    public partial class NoticeAdd
    {
        protected global::System.Web.UI.WebControls.Label Msg;
        protected global::System.Web.UI.WebControls.TextBox NoticeTitle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox AddTime;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.CustomValidator CustomValidator1;
        protected global::FredCK.FCKeditorV2.FCKeditor NoticeContent;
        protected global::System.Web.UI.WebControls.Button Add;
    }
}

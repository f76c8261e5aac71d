namespace PelleTro.ERP.Web.admin
{
    public partial class PicEdit
    {
        protected ContentChannel ContentChannel;
        protected global::System.Web.UI.WebControls.HyperLink PicLink;
        protected global::System.Web.UI.WebControls.Label Msg;
        protected global::System.Web.UI.WebControls.Label MenuName;
        protected global::System.Web.UI.WebControls.Label ShowPicId;
        protected global::System.Web.UI.WebControls.DropDownList PicClassIdList;
        protected global::System.Web.UI.WebControls.TextBox PicTitle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.FileUpload PicSmall;
        protected global::System.Web.UI.WebControls.CustomValidator PicSmallCustomValidator;
        protected global::System.Web.UI.WebControls.HyperLink PicSmallHyperLink;
        protected global::System.Web.UI.WebControls.FileUpload PicBig;
        protected global::System.Web.UI.WebControls.CustomValidator PicBigCustomValidator;
        protected global::System.Web.UI.WebControls.HyperLink PicBigHyperLink;
        protected global::System.Web.UI.WebControls.TextBox AddTime;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.CustomValidator CustomValidator1;
        protected global::System.Web.UI.WebControls.TextBox PicShortContent;
        protected global::System.Web.UI.WebControls.TextBox tb_KeyWords;
        protected global::FredCK.FCKeditorV2.FCKeditor PicContent;
        protected global::System.Web.UI.WebControls.Button Edit;
    }
}

namespace PelleTro.ERP.Web.admin
{
    public partial class RegisterAgreement
    {
        protected global::System.Web.UI.WebControls.Label Msg;
        protected global::FredCK.FCKeditorV2.FCKeditor AgreementContent;
        protected global::System.Web.UI.WebControls.Button Save;
    }
}

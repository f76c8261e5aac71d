namespace PelleTro.ERP.Web.Controls
{
    public partial class NoticeModule
    {
        protected global::System.Web.UI.WebControls.Literal NoticeBox;
    }
}

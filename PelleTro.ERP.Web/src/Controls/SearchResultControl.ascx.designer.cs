namespace PelleTro.ERP.Web.Controls
{
    public partial class SearchResultControl
    {
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.TextBox TB_KeyWord;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}

namespace PelleTro.ERP.Web.Controls
{
    public partial class WebSiteSearch
    {
        protected global::System.Web.UI.WebControls.Literal Content;
        protected global::System.Web.UI.WebControls.Literal KeyWord;
        protected global::System.Web.UI.WebControls.TextBox txtKeyWord;
        protected global::System.Web.UI.WebControls.RadioButtonList rbtnSearchType;
        protected global::System.Web.UI.WebControls.Button BTSearch;
    }
}

namespace PelleTro.ERP.Web
{

    public partial class SearchResults
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl searchResult;
        protected global::PelleTro.ERP.Web.Controls.SearchResultControl SearchResultControl1;
        protected global::System.Web.UI.WebControls.Literal keyWord;
        protected global::System.Web.UI.WebControls.DataList dlSearchList;
        protected global::Wuqi.Webdiyer.AspNetPager SearchListPager;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl superSearch;
        protected global::System.Web.UI.WebControls.RadioButtonList rbtnSearchType;
        protected global::System.Web.UI.WebControls.TextBox txtKeyWord;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory;
        protected global::System.Web.UI.HtmlControls.HtmlInputText dateFrom;
        protected global::System.Web.UI.HtmlControls.HtmlInputText dateTo;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}

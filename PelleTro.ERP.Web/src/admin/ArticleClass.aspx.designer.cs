namespace PelleTro.ERP.Web.admin
{
    public partial class ArticleClass
    {
        protected ContentChannel ContentChannel;
        protected global::System.Web.UI.WebControls.HyperLink ArticleLink;
        protected global::System.Web.UI.WebControls.Label Msg;
        protected global::System.Web.UI.WebControls.GridView ArticleClassList;
        protected global::System.Web.UI.WebControls.Button btnAll;
        protected global::System.Web.UI.WebControls.Button btnReverse;
        protected global::System.Web.UI.WebControls.Button btnCancell;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.DropDownList ClassList;
        protected global::System.Web.UI.WebControls.TextBox ClassName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.TextBox FileName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.CustomValidator CustomValidator1;
        protected global::System.Web.UI.WebControls.Button AddClass;
    }
}

namespace PelleTro.ERP.Web.admin
{
    public partial class ProductClass
    {
        protected ContentChannel ContentChannel;
        protected System.Web.UI.WebControls.HyperLink ProductLink;
        protected System.Web.UI.WebControls.Label Msg;
        protected System.Web.UI.WebControls.GridView ProductClassList;
        protected System.Web.UI.WebControls.Button btnAll;
        protected System.Web.UI.WebControls.Button btnReverse;
        protected System.Web.UI.WebControls.Button btnCancell;
        protected System.Web.UI.WebControls.Button btnDelete;
        protected System.Web.UI.WebControls.DropDownList ClassList;
        protected System.Web.UI.WebControls.TextBox ClassName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.TextBox FileName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.CustomValidator CustomValidator1;
        protected System.Web.UI.WebControls.Button AddClass;
    }
}

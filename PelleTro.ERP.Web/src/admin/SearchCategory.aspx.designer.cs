namespace PelleTro.ERP.Web.admin
{
    public partial class SearchCategory
    {
        protected global::System.Web.UI.WebControls.Label lbMessage;
        protected global::System.Web.UI.WebControls.Label lbLetKnow;
        protected global::System.Web.UI.WebControls.CheckBoxList cblCategory;
        protected global::System.Web.UI.WebControls.Button btnAdd;
    }
}

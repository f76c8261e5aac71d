namespace PelleTro.ERP.Web.admin
{
    public partial class ArticleInsert
    {
        protected ContentChannel ContentChannel;
        protected global::System.Web.UI.WebControls.HyperLink ArticleLink;
        protected global::System.Web.UI.WebControls.Label Msg;
        protected global::System.Web.UI.WebControls.Label MenuName;
        protected global::System.Web.UI.WebControls.DropDownList ArticleClassIdList;
        protected global::System.Web.UI.WebControls.Label LTitle;
        protected global::System.Web.UI.WebControls.Label Author;
        protected global::System.Web.UI.WebControls.Label AddTime;
        protected global::System.Web.UI.WebControls.TextBox tb_KeyWords;
        protected global::FredCK.FCKeditorV2.FCKeditor ArticleContent;
        protected global::System.Web.UI.WebControls.Button Edit;
        protected global::System.Web.UI.WebControls.Button Insert;
    }
}

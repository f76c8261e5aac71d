namespace PelleTro.ERP.Web.admin
{
    public partial class ChannelSet
    {
        protected global::System.Web.UI.WebControls.Label Msg;
        protected global::System.Web.UI.WebControls.TextBox ArticlePageSize;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox ArticleTitleLenth;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator21;
        protected global::System.Web.UI.WebControls.TextBox ArticleDateTimeFormat;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox PicRowNum;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.TextBox PicColumnsNum;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.TextBox PicListWidth;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected global::System.Web.UI.WebControls.TextBox PicListHeight;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected global::System.Web.UI.WebControls.TextBox PicListTitleLength;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
        protected global::System.Web.UI.WebControls.TextBox PicListShortContentLength;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
        protected global::System.Web.UI.WebControls.TextBox PicDetailWidth;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator9;
        protected global::System.Web.UI.WebControls.TextBox PicDetailHeight;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
        protected global::System.Web.UI.WebControls.TextBox MoneyUnit;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator19;
        protected global::System.Web.UI.WebControls.TextBox ProductRowNum;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator11;
        protected global::System.Web.UI.WebControls.TextBox ProductColumnsNum;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator12;
        protected global::System.Web.UI.WebControls.TextBox ProductListWidth;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator13;
        protected global::System.Web.UI.WebControls.TextBox ProductListHeight;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator14;
        protected global::System.Web.UI.WebControls.TextBox ProductListTitleLength;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator15;
        protected global::System.Web.UI.WebControls.TextBox ProductListShortContentLength;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator16;
        protected global::System.Web.UI.WebControls.TextBox ProductDetailWidth;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator17;
        protected global::System.Web.UI.WebControls.TextBox ProductDetailHeight;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator18;
        protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
        protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList2;
        protected global::System.Web.UI.WebControls.TextBox MessageRowNum;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator20;
        protected global::System.Web.UI.WebControls.Button Save;
    }
}

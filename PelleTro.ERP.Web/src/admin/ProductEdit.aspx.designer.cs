namespace PelleTro.ERP.Web.admin
{
    public partial class ProductEdit
    {
        protected ContentChannel ContentChannel;
        protected System.Web.UI.WebControls.HyperLink ProductLink;
        protected System.Web.UI.WebControls.Label Msg;
        protected System.Web.UI.WebControls.Label MenuName;
        protected System.Web.UI.WebControls.Label ShowProductId;
        protected System.Web.UI.WebControls.DropDownList ProductClassIdList;
        protected System.Web.UI.WebControls.TextBox ProductName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox ProductNumber;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected System.Web.UI.WebControls.TextBox Price;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.Label AttributeName0;
        protected System.Web.UI.WebControls.TextBox Attribute0;
        protected System.Web.UI.WebControls.HiddenField AttributeNum;
        protected System.Web.UI.WebControls.CustomValidator AttributeValidator;
        protected System.Web.UI.WebControls.Label AttributeName1;
        protected System.Web.UI.WebControls.TextBox Attribute1;
        protected System.Web.UI.WebControls.Label AttributeName2;
        protected System.Web.UI.WebControls.TextBox Attribute2;
        protected System.Web.UI.WebControls.Label AttributeName3;
        protected System.Web.UI.WebControls.TextBox Attribute3;
        protected System.Web.UI.WebControls.Label AttributeName4;
        protected System.Web.UI.WebControls.TextBox Attribute4;
        protected System.Web.UI.WebControls.Label AttributeName5;
        protected System.Web.UI.WebControls.TextBox Attribute5;
        protected System.Web.UI.WebControls.Label AttributeName6;
        protected System.Web.UI.WebControls.TextBox Attribute6;
        protected System.Web.UI.WebControls.Label AttributeName7;
        protected System.Web.UI.WebControls.TextBox Attribute7;
        protected System.Web.UI.WebControls.Label AttributeName8;
        protected System.Web.UI.WebControls.TextBox Attribute8;
        protected System.Web.UI.WebControls.Label AttributeName9;
        protected System.Web.UI.WebControls.TextBox Attribute9;
        protected System.Web.UI.WebControls.Label AttributeName10;
        protected System.Web.UI.WebControls.TextBox Attribute10;
        protected System.Web.UI.WebControls.Label AttributeName11;
        protected System.Web.UI.WebControls.TextBox Attribute11;
        protected System.Web.UI.WebControls.Label AttributeName12;
        protected System.Web.UI.WebControls.TextBox Attribute12;
        protected System.Web.UI.WebControls.Label AttributeName13;
        protected System.Web.UI.WebControls.TextBox Attribute13;
        protected System.Web.UI.WebControls.Label AttributeName14;
        protected System.Web.UI.WebControls.TextBox Attribute14;
        protected System.Web.UI.WebControls.FileUpload PicSmall;
        protected System.Web.UI.WebControls.CustomValidator PicSmallCustomValidator;
        protected System.Web.UI.WebControls.HyperLink PicSmallHyperLink;
        protected System.Web.UI.WebControls.FileUpload PicBig;
        protected System.Web.UI.WebControls.CustomValidator PicBigCustomValidator;
        protected System.Web.UI.WebControls.HyperLink PicBigHyperLink;
        protected System.Web.UI.WebControls.TextBox AddTime;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.CustomValidator CustomValidator1;
        protected System.Web.UI.WebControls.TextBox ProductShortContent;
        protected System.Web.UI.WebControls.TextBox tb_KeyWords;
        protected FredCK.FCKeditorV2.FCKeditor ProductContent;
        protected System.Web.UI.WebControls.Button Edit;
    }
}

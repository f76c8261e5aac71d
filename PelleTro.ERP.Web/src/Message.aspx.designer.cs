namespace PelleTro.ERP.Web
{
    public partial class Message
    {
        protected global::System.Web.UI.WebControls.Label SideMenuTitle;
        protected global::System.Web.UI.WebControls.HyperLink AddMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageListLi;
        protected global::System.Web.UI.WebControls.HyperLink MessageList;
        protected global::System.Web.UI.WebControls.Literal SiteMapPath;
        protected global::System.Web.UI.WebControls.Panel NoLoginPanel;
        protected global::System.Web.UI.WebControls.Label PlealseLogin;
        protected global::System.Web.UI.WebControls.Label lbMessage;
        protected global::PelleTro.ERP.Web.Controls.MemberLogin MemberLogin1;
        protected global::System.Web.UI.WebControls.HiddenField hidden;
        protected global::System.Web.UI.WebControls.Panel LoginPanel;
        protected global::System.Web.UI.WebControls.Literal PageMainContentTitle;
        protected global::System.Web.UI.WebControls.Table MessageTable;
        protected global::System.Web.UI.WebControls.TableRow TableRow1;
        protected global::System.Web.UI.WebControls.TableCell TableCell1;
        protected global::System.Web.UI.WebControls.Label RequiredLabel1;
        protected global::System.Web.UI.WebControls.Literal MessageTitleLiteral;
        protected global::System.Web.UI.WebControls.TableCell TableCell2;
        protected global::System.Web.UI.WebControls.TextBox MessageTitle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator MessageTitleRequired;
        protected global::System.Web.UI.WebControls.TableRow TableRow2;
        protected global::System.Web.UI.WebControls.TableCell TableCell3;
        protected global::System.Web.UI.WebControls.Label RequiredLabel2;
        protected global::System.Web.UI.WebControls.Literal MessageContentLiteral;
        protected global::System.Web.UI.WebControls.TableCell TableCell4;
        protected global::System.Web.UI.WebControls.TextBox MessageContent;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator MessageContentRequired;
        protected global::System.Web.UI.WebControls.TableRow TableRow3;
        protected global::System.Web.UI.WebControls.TableCell TableCell5;
        protected global::System.Web.UI.WebControls.HiddenField FieldNum;
        protected global::System.Web.UI.WebControls.HiddenField MenuId;
        protected global::System.Web.UI.WebControls.HiddenField IsMessageSubmit;
        protected global::System.Web.UI.WebControls.TableCell TableCell6;
        protected global::System.Web.UI.WebControls.Button SubmitButton;
        protected global::System.Web.UI.WebControls.Panel MessageSendPanel;
        protected global::System.Web.UI.WebControls.Literal SendMsgLiteral;
    }
}

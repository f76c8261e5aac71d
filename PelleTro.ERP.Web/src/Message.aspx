<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Message" MasterPageFile="~/Master/Default/Page.master" %>
<%@ Register TagPrefix="uc" TagName="MemberLogin" Src="~/Controls/MemberLogin.ascx" %>
<asp:Content ID="MessageSide" ContentPlaceHolderID="Side" runat="server">
  <h3><asp:Label ID="SideMenuTitle" runat="server" /></h3>
  <ul class="sideMenu">
    <li><asp:HyperLink ID="AddMessage" runat="server" Text="发表留言" /></li>
    <li id="MessageListLi" runat="server"><asp:HyperLink ID="MessageList" runat="server" Text="查看留言" /></li>
  </ul>
</asp:Content>
<asp:Content ID="MessageMain" ContentPlaceHolderID="Main" runat="server">
  <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
  <asp:Panel ID="NoLoginPanel" runat="server" Visible="false">
    <asp:Label ID="PlealseLogin" runat="server" CssClass="plealseLogin" />
    <asp:Label ID="lbMessage" runat="server" />
    <uc:MemberLogin ID="MemberLogin1" runat="server" />
  </asp:Panel>
  <asp:HiddenField ID="hidden" runat="server" />
  <asp:Panel ID="LoginPanel" runat="server">
    <h2><asp:Literal ID="PageMainContentTitle" runat="server" /></h2>
    <asp:Table ID="MessageTable" runat="server" CssClass="messageForm">
      <asp:TableRow ID="TableRow1" runat="server">
        <asp:TableCell ID="TableCell1" runat="server"><asp:Label ID="RequiredLabel1" runat="server" CssClass="requiredLabel" Text="<%$ Resources:RequiredLabel.Text %>" /><asp:Literal ID="MessageTitleLiteral" runat="server" Text="标题：" /></asp:TableCell>
        <asp:TableCell ID="TableCell2" runat="server"><asp:TextBox ID="MessageTitle" runat="server" MaxLength="100" />
          <asp:RequiredFieldValidator ID="MessageTitleRequired" runat="server" ControlToValidate="MessageTitle" Display="Dynamic" ErrorMessage="<%$ Resources:RequiredFieldValidator.ErrorMessage %>" /></asp:TableCell>
      </asp:TableRow>
      <asp:TableRow ID="TableRow2" runat="server">
        <asp:TableCell ID="TableCell3" runat="server"><asp:Label ID="RequiredLabel2" runat="server" CssClass="requiredLabel" Text="<%$ Resources:RequiredLabel.Text %>" /><asp:Literal ID="MessageContentLiteral" runat="server" Text="内容：" /></asp:TableCell>
        <asp:TableCell ID="TableCell4" runat="server"><asp:TextBox ID="MessageContent" runat="server" TextMode="MultiLine" Rows="8" Columns="50" />
          <asp:RequiredFieldValidator ID="MessageContentRequired" runat="server" ControlToValidate="MessageContent" Display="Dynamic" ErrorMessage="<%$ Resources:RequiredFieldValidator.ErrorMessage %>" /></asp:TableCell>
      </asp:TableRow>
      <asp:TableRow ID="TableRow3" runat="server">
        <asp:TableCell ID="TableCell5" runat="server"><asp:HiddenField ID="FieldNum" runat="server" /><asp:HiddenField ID="MenuId" runat="server" /><asp:HiddenField ID="IsMessageSubmit" runat="server" /></asp:TableCell>
        <asp:TableCell ID="TableCell6" runat="server"><asp:Button ID="SubmitButton" runat="server" Text="提交" OnClick="SubmitButton_Click" /></asp:TableCell>
      </asp:TableRow>
    </asp:Table>
  </asp:Panel>
  <asp:Panel ID="MessageSendPanel" runat="server" Visible="false">
    <asp:Literal ID="SendMsgLiteral" runat="server" Text="留言已发送，谢谢！" />
  </asp:Panel>
</asp:Content>

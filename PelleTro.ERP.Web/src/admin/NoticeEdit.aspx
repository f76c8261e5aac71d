<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.NoticeEdit" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>编辑公告 <asp:Label ID="ShowNoticeId" runat="server" /></h2>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>标题：</td><td><asp:TextBox ID="NoticeTitle" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="NoticeTitle" ErrorMessage="请输入标题" Display="Dynamic" /></td></tr>
    <tr><td>时间：</td><td><asp:TextBox ID="AddTime" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="AddTime" ErrorMessage="请输入时间" Display="Dynamic" />
      <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="AddTime" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="时间格式错误" Display="Dynamic" /></td></tr>
    <tr><td>内容：</td><td><FCKeditorV2:FCKeditor ID="NoticeContent" runat="server" /></td></tr>
  </table>
  <asp:Button ID="Edit" runat="server" Text="保存" OnClick="Edit_Click" />
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.NoticeAdd" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>添加公告</h2>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>标题：</td><td><asp:TextBox ID="NoticeTitle" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="NoticeTitle" ErrorMessage="请输入标题" Display="Dynamic" /></td></tr>
    <tr><td>时间：</td><td><asp:TextBox ID="AddTime" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="AddTime" ErrorMessage="请输入时间" Display="Dynamic" />
      <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="AddTime" OnServerValidate="CustomValidator1_ServerValidate1" ErrorMessage="时间格式错误" Display="Dynamic" /></td></tr>
    <tr><td>内容：</td><td><FCKeditorV2:FCKeditor ID="NoticeContent" runat="server" /></td></tr>
  </table>
  <asp:Button ID="Add" runat="server" Text="添加" OnClick="Add_Click" />
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.SiteAdAdd" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>添加广告</h2>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>标题：</td><td><asp:TextBox ID="AdTitle" runat="server" MaxLength="100" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="AdTitle" ErrorMessage="请输入标题" Display="Dynamic" /></td></tr>
    <tr><td>内容：</td><td><FCKeditorV2:FCKeditor ID="AdContent" runat="server" /></td></tr>
  </table>
  <asp:Button ID="Add" runat="server" Text="添加" OnClick="Add_Click" />
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.XmlWeb" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>添加轮换图片</h2>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>标题：</td><td><asp:TextBox ID="tb_title" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tb_title" ErrorMessage="请输入标题" Display="Dynamic" /></td></tr>
    <tr><td>图片（jpg/gif）：</td><td><asp:FileUpload ID="FilePic" runat="server" /></td></tr>
    <tr><td>链接：</td><td><asp:TextBox ID="tb_url" runat="server" Text="http://" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="tb_url" ErrorMessage="请输入链接" Display="Dynamic" /></td></tr>
  </table>
  <asp:Button ID="bt_save" runat="server" Text="保存" OnClick="bt_save_Click" />
</asp:Content>

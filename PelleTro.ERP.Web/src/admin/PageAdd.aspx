<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.PageAdd" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>添加子页面：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><asp:HyperLink ID="PageLink" runat="server" Text="单页内容" /> <a href="PageList.aspx">子页面列表</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>上级页面：</td><td><asp:DropDownList ID="ParentIdList" runat="server" /></td></tr>
    <tr><td>标题：</td><td><asp:TextBox ID="PageTitle" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="PageTitle" ErrorMessage="请输入标题" Display="Dynamic" /></td></tr>
    <tr><td>文件名：</td><td><asp:TextBox ID="FileName" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="FileName" ErrorMessage="请输入文件名" Display="Dynamic" />
      <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="FileName" ValidationExpression="[A-Za-z0-9_]{1,32}" ErrorMessage="文件名只能由字母、数字和下划线组成" Display="Dynamic" />
      <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="FileName" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="该文件名已存在" Display="Dynamic" /></td></tr>
    <tr><td>内容：</td><td><FCKeditorV2:FCKeditor ID="PageContent" runat="server" /></td></tr>
    <tr><td></td><td><asp:Button ID="Add" runat="server" Text="添加" OnClick="Add_Click" /></td></tr>
  </table>
</asp:Content>

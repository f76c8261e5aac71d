<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.AdministratorsAdd" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>添加管理员</h2>
  <p><asp:Label ID="Msg" runat="server" CssClass="msg" /></p>
  <p>管理员名：<asp:TextBox ID="ManagerName" runat="server" MaxLength="32" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ManagerName" ErrorMessage="请输入管理员名" Display="Dynamic" />
    <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="ManagerName" ValidationExpression="^[^']{1,32}$" ErrorMessage="管理员名不能含单引号，最长 32 个字符" Display="Dynamic" />
    <asp:CustomValidator ID="ManagerNameValidator" runat="server" ControlToValidate="ManagerName" OnServerValidate="ManagerNameValidator_ServerValidate" ErrorMessage="该管理员名已存在" Display="Dynamic" /></p>
  <p>笔　名：<asp:TextBox ID="PenName" runat="server" MaxLength="32" /></p>
  <p>密　码：<asp:TextBox ID="Password" runat="server" TextMode="Password" MaxLength="32" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Password" ErrorMessage="请输入密码" Display="Dynamic" />
    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="Password" ValidationExpression="^.{4,32}$" ErrorMessage="密码为 4 到 32 个字符" Display="Dynamic" /></p>
  <p><asp:Button ID="Add" runat="server" Text="添加" OnClick="Add_Click" /></p>
</asp:Content>

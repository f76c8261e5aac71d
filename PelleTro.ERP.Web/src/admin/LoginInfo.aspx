<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.LoginInfo" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>登录信息</h2>
  <table>
    <tr><td>管理员：</td><td><asp:Label ID="ManagerName" runat="server" /> <asp:HyperLink ID="AdministratorsInfo" runat="server" Text="修改资料" /></td></tr>
    <tr><td>登录次数：</td><td><asp:Label ID="LoginCount" runat="server" /></td></tr>
    <tr><td>添加时间：</td><td><asp:Label ID="AddTime" runat="server" /></td></tr>
    <tr><td>更新时间：</td><td><asp:Label ID="UpTime" runat="server" /></td></tr>
    <tr><td>本次登录时间：</td><td><asp:Label ID="LoginTime" runat="server" /></td></tr>
    <tr><td>本次登录IP：</td><td><asp:Label ID="LoginIP" runat="server" /></td></tr>
    <tr><td>上次登录时间：</td><td><asp:Label ID="LastLoginTime" runat="server" /></td></tr>
    <tr><td>上次登录IP：</td><td><asp:Label ID="LastLoginIP" runat="server" /></td></tr>
  </table>
</asp:Content>

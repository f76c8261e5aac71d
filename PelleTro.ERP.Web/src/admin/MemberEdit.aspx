<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.MemberEdit" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>编辑会员 <asp:Label ID="ShowMemberId" runat="server" /></h2>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>用户名：</td><td><asp:Label ID="MemberName" runat="server" /></td></tr>
    <tr><td>新密码：</td><td><asp:TextBox ID="PassWord" runat="server" TextMode="Password" MaxLength="32" /> 不改请留空
      <asp:HiddenField ID="TempPassword" runat="server" /></td></tr>
    <tr><td>密码问题：</td><td><asp:TextBox ID="tbQuestion" runat="server" MaxLength="100" /></td></tr>
    <tr><td>问题答案：</td><td><asp:TextBox ID="tbAnswer" runat="server" MaxLength="100" /></td></tr>
    <tr><td>会员组：</td><td><asp:DropDownList ID="ddlList" runat="server" /></td></tr>
    <tr><td>姓名：</td><td><asp:TextBox ID="FullName" runat="server" MaxLength="32" /></td></tr>
    <tr><td>性别：</td><td><asp:DropDownList ID="Sex" runat="server">
      <asp:ListItem Value="true" Text="男" />
      <asp:ListItem Value="false" Text="女" />
    </asp:DropDownList></td></tr>
    <tr><td>Email：</td><td><asp:TextBox ID="Email" runat="server" MaxLength="50" /></td></tr>
    <tr><td>电话：</td><td><asp:TextBox ID="Tel" runat="server" MaxLength="32" /></td></tr>
    <tr><td>传真：</td><td><asp:TextBox ID="Fax" runat="server" MaxLength="32" /></td></tr>
    <tr><td>地址：</td><td><asp:TextBox ID="Address" runat="server" MaxLength="100" /></td></tr>
    <tr><td>QQ：</td><td><asp:TextBox ID="QQ" runat="server" MaxLength="32" /></td></tr>
    <tr><td>MSN：</td><td><asp:TextBox ID="Msn" runat="server" MaxLength="50" /></td></tr>
    <tr><td>注册时间：</td><td><asp:Label ID="RegTime" runat="server" /></td></tr>
    <tr><td>注册IP：</td><td><asp:Label ID="RegIp" runat="server" /></td></tr>
  </table>
  <asp:Button ID="Edit" runat="server" Text="保存" OnClick="Edit_Click" />
</asp:Content>

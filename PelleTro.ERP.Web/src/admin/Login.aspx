<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.Login" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>后台管理登录</title></head>
<body>
<form id="form1" runat="server">
  <p>用户名：<asp:TextBox ID="UserName" runat="server" MaxLength="32" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="UserName" ErrorMessage="请输入用户名" Display="Dynamic" />
    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="UserName" ValidationExpression="^[^']{1,32}$" ErrorMessage="用户名不正确" Display="Dynamic" /></p>
  <p>密　码：<asp:TextBox ID="Password" runat="server" TextMode="Password" MaxLength="32" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Password" ErrorMessage="请输入密码" Display="Dynamic" />
    <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="Password" ValidationExpression="^.{1,32}$" ErrorMessage="密码不正确" Display="Dynamic" /></p>
  <p>验证码：<asp:TextBox ID="Code" runat="server" MaxLength="4" Columns="4" />
    <asp:Image ID="CodeImage" runat="server" ImageUrl="Code.aspx" AlternateText="验证码" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="Code" ErrorMessage="请输入验证码" Display="Dynamic" />
    <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="Code" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="验证码错误" Display="Dynamic" /></p>
  <p><asp:Button ID="LoginBt" runat="server" Text="登录" OnClick="LoginBt_Click" /> <asp:Label ID="ShowErr" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>

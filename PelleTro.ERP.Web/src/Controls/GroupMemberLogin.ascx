<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.GroupMemberLogin" %>
<div class="groupMemberLogin">
  <p>会员组：<asp:TextBox ID="UsernameTextBox" runat="server" MaxLength="32" />
    <asp:RequiredFieldValidator ID="UsernameRequired" runat="server" ControlToValidate="UsernameTextBox" ValidationGroup="GroupLogin" ErrorMessage="请输入会员组" Display="Dynamic" /></p>
  <p>密　码：<asp:TextBox ID="PasswordTextBox" runat="server" TextMode="Password" MaxLength="32" />
    <asp:CustomValidator ID="PasswrodCheck" runat="server" ControlToValidate="PasswordTextBox" ValidateEmptyText="true" ValidationGroup="GroupLogin" OnServerValidate="PasswrodCheck_ServerValidate" ErrorMessage="会员组或密码错误" Display="Dynamic" /></p>
  <p>验证码：<asp:TextBox ID="VerificationCodeTextBox" runat="server" MaxLength="4" Columns="4" />
    <asp:Image ID="VerificationCodeImage" runat="server" ImageUrl="~/Code.aspx" AlternateText="验证码" /></p>
  <p><asp:CheckBox ID="rememberCheckBox" runat="server" Text="记住我" />
    <asp:DropDownList ID="AutoLoginInterval" runat="server">
      <asp:ListItem Value="0" Text="不保存" />
      <asp:ListItem Value="0.00274" Text="一天" />
      <asp:ListItem Value="0.08333" Text="一个月" />
      <asp:ListItem Value="1" Text="一年" />
    </asp:DropDownList></p>
  <p><asp:Button ID="LoginBt" runat="server" Text="登录" ValidationGroup="GroupLogin" OnClick="LoginBt_Click" /></p>
</div>

<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.MemberLogin" %>
<div class="memberLogin">
<asp:Panel ID="LoginPanel" runat="server" DefaultButton="LoginBt">
  <p><asp:Label ID="MemberNameLabel" runat="server" AssociatedControlID="MemberName" Text="会员名：" />
    <asp:TextBox ID="MemberName" runat="server" MaxLength="32" />
    <asp:RequiredFieldValidator ID="MemberNameRequired" runat="server" ControlToValidate="MemberName" ValidationGroup="MemberLogin" ErrorMessage="请输入会员名" Display="None" /></p>
  <p><asp:Label ID="PasswordLabel" runat="server" AssociatedControlID="Password" Text="密　码：" />
    <asp:TextBox ID="Password" runat="server" TextMode="Password" MaxLength="32" />
    <asp:RequiredFieldValidator ID="PasswordRequired" runat="server" ControlToValidate="Password" ValidationGroup="MemberLogin" ErrorMessage="请输入密码" Display="None" /></p>
  <p id="CodeValide" runat="server"><asp:Label ID="CodeLabel" runat="server" AssociatedControlID="Code" Text="验证码：" />
    <asp:TextBox ID="Code" runat="server" MaxLength="4" Columns="4" />
    <asp:Image ID="CodeImg" runat="server" ImageUrl="~/Code.aspx" AlternateText="验证码" />
    <asp:RequiredFieldValidator ID="CodeRequired" runat="server" ControlToValidate="Code" ValidationGroup="MemberLogin" ErrorMessage="请输入验证码" Display="None" />
    <asp:CustomValidator ID="CodeCustom" runat="server" ControlToValidate="Code" ValidationGroup="MemberLogin" OnServerValidate="CodeCustom_ServerValidate" ErrorMessage="验证码错误" Display="None" /></p>
  <p><asp:Button ID="LoginBt" runat="server" Text="登录" ValidationGroup="MemberLogin" OnClick="LoginBt_Click" />
    <asp:Button ID="RegMembers" runat="server" Text="注册" Visible="false" CausesValidation="false" OnClick="RegMembers_Click" />
    <asp:HyperLink ID="LostPaw" runat="server" Text="忘记密码" Visible="false" /></p>
  <asp:CustomValidator ID="LoginCustom" runat="server" ValidationGroup="MemberLogin" OnServerValidate="LoginCustom_ServerValidate" ErrorMessage="会员名或密码错误" Display="None" />
  <asp:ValidationSummary ID="LoginErrorSummary" runat="server" ValidationGroup="MemberLogin" CssClass="loginError" />
</asp:Panel>
<asp:Panel ID="LoginBoxPanel" runat="server" Visible="false">
  <asp:Label ID="LoginBoxTitle" runat="server" Text="欢迎您，" /><asp:Label ID="LoginName" runat="server" CssClass="loginName" />
  <p><asp:HyperLink ID="MemberControlLink" runat="server" Text="会员中心" />
    <asp:HyperLink ID="AdminLink" runat="server" Text="后台管理" NavigateUrl="~/admin/Login.aspx" Visible="false" />
    <asp:LinkButton ID="OutLinkButton" runat="server" Text="退出" CausesValidation="false" OnClick="OutLinkButton_Click" /></p>
</asp:Panel>
</div>

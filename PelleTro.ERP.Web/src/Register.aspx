<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Register" MasterPageFile="~/Master/Default/Page.master" %>
<asp:Content ID="RegisterSide" ContentPlaceHolderID="Side" runat="server">
  <h3><asp:Label ID="SideRegTitle" runat="server" Text="<%$ Resources:SideRegTitle.Text %>" /></h3>
  <ul>
    <li><asp:Label ID="Step1" runat="server" Text="1. 填写资料" /></li>
    <li><asp:Label ID="Step2" runat="server" Text="2. 注册成功" /></li>
  </ul>
</asp:Content>
<asp:Content ID="RegisterMain" ContentPlaceHolderID="Main" runat="server">
  <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
  <asp:Panel ID="StepPanel1" runat="server">
    <table class="form">
      <tr><th><asp:Label ID="Label9" runat="server" Text="*" /><asp:Literal ID="Literal1" runat="server" Text="会员组：" /></th>
        <td><asp:DropDownList ID="ddlGroup" runat="server" /></td></tr>
      <tr><th><asp:Label ID="RequiredLabel" runat="server" Text="*" /><asp:Literal ID="MemberNameLiteral" runat="server" Text="会员名：" /></th>
        <td><asp:TextBox ID="MemberName" runat="server" MaxLength="32" />
          <asp:RequiredFieldValidator ID="MemberNameRequired" runat="server" ControlToValidate="MemberName" ErrorMessage="请输入会员名" Display="Dynamic" />
          <asp:CustomValidator ID="MemberNameCustom" runat="server" ControlToValidate="MemberName" OnServerValidate="MemberNameCustom_ServerValidate" ErrorMessage="该会员名已被注册" Display="Dynamic" /></td></tr>
      <tr><th><asp:Label ID="Label1" runat="server" Text="*" /><asp:Literal ID="PasswordLiteral" runat="server" Text="密码：" /></th>
        <td><asp:TextBox ID="Password" runat="server" TextMode="Password" MaxLength="32" />
          <asp:RequiredFieldValidator ID="PasswordRequired" runat="server" ControlToValidate="Password" ErrorMessage="请输入密码" Display="Dynamic" />
          <asp:RegularExpressionValidator ID="PasswordRegularExpression" runat="server" ControlToValidate="Password" ValidationExpression=".{6,32}" ErrorMessage="密码为6到32个字符" Display="Dynamic" /></td></tr>
      <tr><th><asp:Label ID="Label2" runat="server" Text="*" /><asp:Literal ID="RepeatPasswordLiteral" runat="server" Text="确认密码：" /></th>
        <td><asp:TextBox ID="RepeatPassword" runat="server" TextMode="Password" MaxLength="32" />
          <asp:CompareValidator ID="PasswordCompare" runat="server" ControlToValidate="RepeatPassword" ControlToCompare="Password" ErrorMessage="两次输入的密码不一致" Display="Dynamic" /></td></tr>
      <tr><th><asp:Label ID="Label10" runat="server" Text="*" /><asp:Label ID="lbQuestion" runat="server" Text="密码提示问题：" /></th>
        <td><asp:TextBox ID="tbQuestion" runat="server" MaxLength="100" />
          <asp:RequiredFieldValidator ID="tbQuestionRequired" runat="server" ControlToValidate="tbQuestion" ErrorMessage="请输入密码提示问题" Display="Dynamic" /></td></tr>
      <tr><th><asp:Label ID="Label11" runat="server" Text="*" /><asp:Label ID="lbAnswer" runat="server" Text="问题答案：" /></th>
        <td><asp:TextBox ID="tbAnswer" runat="server" MaxLength="100" />
          <asp:RequiredFieldValidator ID="tbAnswerRequired" runat="server" ControlToValidate="tbAnswer" ErrorMessage="请输入问题答案" Display="Dynamic" /></td></tr>
      <tr><th><asp:Label ID="Label3" runat="server" Text="*" /><asp:Literal ID="FullNameLiteral" runat="server" Text="真实姓名：" /></th>
        <td><asp:TextBox ID="FullName" runat="server" MaxLength="32" />
          <asp:RequiredFieldValidator ID="FullNameRequired" runat="server" ControlToValidate="FullName" ErrorMessage="请输入真实姓名" Display="Dynamic" /></td></tr>
      <tr><th><asp:Label ID="Label4" runat="server" Text="*" /><asp:Literal ID="SexLiteral" runat="server" Text="性别：" /></th>
        <td><asp:RadioButtonList ID="SexList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /></td></tr>
      <tr><th><asp:Label ID="Label5" runat="server" Text="*" /><asp:Literal ID="EmailLiteral" runat="server" Text="电子邮件：" /></th>
        <td><asp:TextBox ID="Email" runat="server" MaxLength="50" />
          <asp:RequiredFieldValidator ID="EmailRequired" runat="server" ControlToValidate="Email" ErrorMessage="请输入电子邮件" Display="Dynamic" />
          <asp:RegularExpressionValidator ID="EmailRegularExpression" runat="server" ControlToValidate="Email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不正确" Display="Dynamic" /></td></tr>
      <tr><th><asp:Label ID="Label6" runat="server" Text="*" /><asp:Literal ID="TelLiteral" runat="server" Text="联系电话：" /></th>
        <td><asp:TextBox ID="Tel" runat="server" MaxLength="32" />
          <asp:RequiredFieldValidator ID="TelRequired" runat="server" ControlToValidate="Tel" ErrorMessage="请输入联系电话" Display="Dynamic" /></td></tr>
      <tr><th><asp:Literal ID="FaxLiteral" runat="server" Text="传真：" /></th>
        <td><asp:TextBox ID="Fax" runat="server" MaxLength="32" /></td></tr>
      <tr><th><asp:Label ID="Label8" runat="server" Text="*" /><asp:Literal ID="AddressLiteral" runat="server" Text="联系地址：" /></th>
        <td><asp:TextBox ID="Address" runat="server" MaxLength="100" />
          <asp:RequiredFieldValidator ID="AddressRequired" runat="server" ControlToValidate="Address" ErrorMessage="请输入联系地址" Display="Dynamic" /></td></tr>
      <tr><th><asp:Literal ID="QQLiteral" runat="server" Text="QQ：" /></th>
        <td><asp:TextBox ID="QQ" runat="server" MaxLength="15" /></td></tr>
      <tr><th><asp:Literal ID="MsnLiteral" runat="server" Text="MSN：" /></th>
        <td><asp:TextBox ID="Msn" runat="server" MaxLength="50" /></td></tr>
      <tr><th><asp:Label ID="Label7" runat="server" Text="*" /><asp:Literal ID="CodeLiteral" runat="server" Text="验证码：" /></th>
        <td><asp:TextBox ID="Code" runat="server" MaxLength="4" Columns="4" />
          <asp:Image ID="CodeImg" runat="server" ImageUrl="~/Code.aspx" AlternateText="验证码" />
          <asp:CustomValidator ID="CodeCustom" runat="server" ControlToValidate="Code" ValidateEmptyText="true" OnServerValidate="CodeCustom_ServerValidate" ErrorMessage="验证码错误" Display="Dynamic" /></td></tr>
      <tr><th><asp:Literal ID="AgreementLiteral" runat="server" Text="注册协议：" /></th>
        <td><asp:Label ID="Agreement" runat="server" CssClass="agreement" /></td></tr>
    </table>
    <p><asp:Button ID="RegButton" runat="server" Text="同意协议并注册" OnClick="RegButton_Click" />
      <asp:Button ID="ExitButton" runat="server" Text="不同意" CausesValidation="false" OnClick="ExitButton_Click" /></p>
  </asp:Panel>
  <asp:Panel ID="StepPanel2" runat="server" Visible="false">
    <asp:Label ID="Message" runat="server" Text="注册成功，您已登录。" />
  </asp:Panel>
</asp:Content>

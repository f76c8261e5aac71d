<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.AssociatorEdit" MasterPageFile="~/Master/Default/Page.master" %>
<%@ Register TagPrefix="uc" TagName="MemberControlMenu" Src="~/Controls/MemberControlMenu.ascx" %>
<asp:Content ID="AssociatorEditSide" ContentPlaceHolderID="Side" runat="server">
  <uc:MemberControlMenu ID="MemberControlMenu1" runat="server" />
</asp:Content>
<asp:Content ID="AssociatorEditMain" ContentPlaceHolderID="Main" runat="server">
  <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
  <h2><asp:Literal ID="MyLibrary" runat="server" Text="我的资料" /></h2>
  <p><asp:Label ID="Message" runat="server" CssClass="message" Text="资料已保存" Visible="false" /></p>
  <p><asp:Label ID="RequiredLabel" runat="server" Text="带 * 的为必填项" /></p>
  <table class="form">
    <tr><th><asp:Literal ID="MemberNameLiteral" runat="server" Text="会员名：" /></th>
      <td><asp:Literal ID="MemberName" runat="server" /></td></tr>
    <tr><th><asp:Label ID="Label1" runat="server" Text="" /><asp:Literal ID="PasswordLiteral" runat="server" Text="新密码：" /></th>
      <td><asp:TextBox ID="Password" runat="server" TextMode="Password" MaxLength="32" />
        <asp:RegularExpressionValidator ID="PasswordRegularExpression" runat="server" ControlToValidate="Password" ValidationExpression=".{6,32}" ErrorMessage="密码为6到32个字符" Display="Dynamic" />
        <asp:Label ID="PasswordExplainLabel" runat="server" Text="不改密码请留空" />
        <asp:HiddenField ID="TempPassword" runat="server" /></td></tr>
    <tr><th><asp:Label ID="Label2" runat="server" Text="*" /><asp:Literal ID="QuestionLiteral" runat="server" Text="密码提示问题：" /></th>
      <td><asp:TextBox ID="Question" runat="server" MaxLength="100" />
        <asp:RequiredFieldValidator ID="QuestionRequired" runat="server" ControlToValidate="Question" ErrorMessage="请输入密码提示问题" Display="Dynamic" /></td></tr>
    <tr><th><asp:Label ID="Label7" runat="server" Text="*" /><asp:Literal ID="AnswerLiteral" runat="server" Text="问题答案：" /></th>
      <td><asp:TextBox ID="Answer" runat="server" MaxLength="100" />
        <asp:RequiredFieldValidator ID="AnswerRequired" runat="server" ControlToValidate="Answer" ErrorMessage="请输入问题答案" Display="Dynamic" /></td></tr>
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
  </table>
  <p><asp:Button ID="SaveButton" runat="server" Text="保存" OnClick="SaveButton_Click" /></p>
</asp:Content>

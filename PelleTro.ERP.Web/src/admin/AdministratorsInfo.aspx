<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.AdministratorsInfo" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>修改资料</h2>
  <p><asp:Label ID="Msg" runat="server" CssClass="msg" /></p>
  <p>管理员名：<asp:Label ID="ManagerName" runat="server" /></p>
  <p>笔　　名：<asp:TextBox ID="PenName" runat="server" MaxLength="32" /></p>
  <p>原 密 码：<asp:TextBox ID="OldPassword" runat="server" TextMode="Password" MaxLength="32" />
    <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="OldPassword" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="原密码不正确" Display="Dynamic" />
    （只改笔名时不填）</p>
  <p>新 密 码：<asp:TextBox ID="Password" runat="server" TextMode="Password" MaxLength="32" />
    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="Password" ValidationExpression="^.{4,32}$" ErrorMessage="密码为 4 到 32 个字符" Display="Dynamic" /></p>
  <p>确认密码：<asp:TextBox ID="AffirmPassword" runat="server" TextMode="Password" MaxLength="32" />
    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="AffirmPassword" ControlToCompare="Password" ErrorMessage="两次输入的密码不一致" Display="Dynamic" /></p>
  <p><asp:Button ID="Chanage" runat="server" Text="修改" OnClick="Chanage_Click" /></p>
</asp:Content>

<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.MemberControlMenu" %>
<div class="memberControlMenu">
  <h3><asp:Label ID="SideMemberControlTitle" runat="server" Text="会员中心" /></h3>
  <ul>
    <li><asp:HyperLink ID="EditLink" runat="server" Text="修改资料" /></li>
    <li><asp:HyperLink ID="OrderLink" runat="server" Text="我的订单" /></li>
    <li><asp:HyperLink ID="MessageLink" runat="server" Text="我的留言" /></li>
    <li><asp:LinkButton ID="EditLinkButton" runat="server" Text="退出登录" CausesValidation="false" OnClick="EditLinkButton_Click" /></li>
  </ul>
</div>

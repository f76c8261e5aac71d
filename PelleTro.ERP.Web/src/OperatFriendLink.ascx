<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.OperatFriendLink" %>
<div class="operatFriendLink">
  <asp:HyperLink ID="hlApplate" runat="server" Text="<%$ Resources:hlApplate.Text %>" />
  <asp:HyperLink ID="htMore" runat="server" Text="<%$ Resources:htMore.Text %>" />
</div>

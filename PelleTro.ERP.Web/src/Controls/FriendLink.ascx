<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.FriendLink" %>
<div class="friendLink"><asp:Literal ID="FriendLinkList" runat="server" /></div>

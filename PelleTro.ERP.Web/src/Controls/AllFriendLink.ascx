<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.AllFriendLink" %>
<div class="friendLink"><asp:Literal ID="FriendLinkList" runat="server" /></div>

<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.HotNewsModule" %>
<div class="hotNewsModule"><asp:Literal ID="HotNewsList" runat="server" /></div>

<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.Timer" %>
<span class="timer"><asp:Label ID="lbTime" runat="server" /></span>

<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.VisitQuantity" %>
<span class="visitQuantity"><asp:Label ID="lbCount" runat="server" /></span>

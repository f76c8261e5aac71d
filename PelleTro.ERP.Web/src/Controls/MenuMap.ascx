<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.MenuMap" %>
<asp:Literal ID="Li_MenuMap" runat="server" />

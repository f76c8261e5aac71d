<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.ContentChannel" %>
<asp:BulletedList ID="ContentMenuList" runat="server" DisplayMode="HyperLink" CssClass="contentChannel" />

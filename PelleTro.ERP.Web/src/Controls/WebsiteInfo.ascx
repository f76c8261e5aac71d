<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.WebsiteInfo" %>
<asp:Label ID="ShowContent" runat="server" />

<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.LanguageMenu" %>
<asp:Literal ID="LanguageList" runat="server" />

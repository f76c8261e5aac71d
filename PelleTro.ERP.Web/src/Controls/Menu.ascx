<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.Menu" %>
<asp:Literal ID="MenuList" runat="server" />

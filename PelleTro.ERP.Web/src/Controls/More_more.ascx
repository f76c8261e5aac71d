<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.More" %>
<asp:HyperLink ID="hlMore" runat="server" CssClass="more" Text="更多&gt;&gt;" />

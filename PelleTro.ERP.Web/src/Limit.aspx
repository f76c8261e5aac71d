<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Limit" MasterPageFile="~/Master/Default/Page.master" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="Main" runat="server">
  <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
  <p><asp:Label ID="lbMessage" runat="server" Text="<%$ Resources:lbMessage.Text %>" /></p>
</asp:Content>

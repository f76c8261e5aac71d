<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Index" MasterPageFile="~/Master/Default/Index.master" %>
<asp:Content ID="IndexMain" ContentPlaceHolderID="Main" runat="server">
  <ul id="moreLinks">
    <li><a href="<%= url1 %>"><asp:Literal runat="server" Text="<%$ Resources:WebResourcesGlobal, NoticeText %>" /></a></li>
    <li><a href="<%= url2 %>">News</a></li>
    <li><a href="<%= url3 %>"><asp:Literal runat="server" Text="<%$ Resources:WebResourcesGlobal, AllProduct %>" /></a></li>
  </ul>
</asp:Content>

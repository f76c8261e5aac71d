<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Index" MasterPageFile="~/Master/Default/Index.master" %>
<asp:Content ID="IndexMain" ContentPlaceHolderID="Main" runat="server">
  <ul id="moreLinks">
    <li><a href="<%= noticeUrl %>"><asp:Literal runat="server" Text="<%$ Resources:WebResourcesGlobal, NoticeText %>" /></a></li>
    <li><a href="<%= newsUrl %>">News</a></li>
    <li><a href="<%= productUrl %>"><asp:Literal runat="server" Text="<%$ Resources:WebResourcesGlobal, AllProduct %>" /></a></li>
  </ul>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.NoticeDatail" MasterPageFile="~/Master/Default/Page.master" %>
<asp:Content ID="SideContent" ContentPlaceHolderID="Side" runat="server">
  <h3><asp:Label ID="SideMenuTitle" runat="server" /></h3>
</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="Main" runat="server">
  <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
  <h2><asp:Label ID="NoticeTitle" runat="server" /></h2>
  <div class="noticeContent"><asp:Label ID="NoticeContent" runat="server" /></div>
</asp:Content>

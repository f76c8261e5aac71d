<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.NewsResult" MasterPageFile="~/Master/Default/Page.master" %>
<%@ Register TagPrefix="uc" TagName="MemberLogin" Src="~/Controls/MemberLogin.ascx" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="Main" runat="server">
  <asp:Panel ID="NoLoginPanel" runat="server" Visible="false"><asp:Label ID="PlealseLogin" runat="server" /><uc:MemberLogin ID="MemberLogin1" runat="server" /></asp:Panel>
  <asp:HiddenField ID="hidden" runat="server" />
  <asp:Panel ID="LoginPanel" runat="server">
    <h2><%= articleListTitle %></h2>
    <asp:Repeater ID="ArticleList" runat="server">
      <HeaderTemplate><ul class="articleList"></HeaderTemplate>
      <ItemTemplate>
        <li><span class="className">[<%# Eval("ClassName") %>]</span>
          <a href='<%# ResolveUrl("~/NewsDetail.aspx?Id=" + Eval("ArticleId") + "&FileName=" + Eval("FileName") + "&Language=" + PelleTro.ERP.WebsiteData.Website.GetLanguage()) %>'><%# Eval("Title") %></a>
          <span class="author"><%# Eval("Author") %></span>
          <span class="addTime"><%# Convert.ToDateTime(Eval("AddTime")).ToString(dateTimeFormat) %></span></li>
      </ItemTemplate>
      <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
    <asp:Label ID="lbMessage" runat="server" Visible="false" Text="<%$ Resources:lbMessage.Text %>" />
    <webdiyer:AspNetPager ID="ArticleListPager" runat="server" UrlPaging="true" OnPageChanged="ArticleListPager_PageChanged" OnPageChanging="ArticleListPager_PageChanging" />
  </asp:Panel>
</asp:Content>

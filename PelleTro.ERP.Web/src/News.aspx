<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.News" MasterPageFile="~/Master/Default/Page.master" %>
<%@ Register TagPrefix="uc" TagName="MemberLogin" Src="~/Controls/MemberLogin.ascx" %>
<asp:Content ID="SideContent" ContentPlaceHolderID="Side" runat="server">
  <h3><asp:Label ID="SideMenuTitle" runat="server" /></h3>
  <div id="ClassList" runat="server"><asp:TreeView ID="TreeView2" runat="server" /></div>
</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="Main" runat="server">
  <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
  <asp:Panel ID="NoLoginPanel" runat="server" Visible="false"><asp:Label ID="PlealseLogin" runat="server" /><uc:MemberLogin ID="MemberLogin1" runat="server" /></asp:Panel>
  <asp:HiddenField ID="hidden" runat="server" />
  <asp:Panel ID="LoginPanel" runat="server">
    <h2><%= articleListTitle %></h2>
    <asp:Repeater ID="ArticleList" runat="server">
      <HeaderTemplate><ul class="articleList"></HeaderTemplate>
      <ItemTemplate>
        <li><span class="className">[<%# Eval("ClassName") %>]</span>
          <a href='<%# ResolveUrl("~/NewsDetail.aspx?Id=" + Eval("ArticleId") + "&FileName=" + Eval("FileName") + "&Language=" + PelleTro.ERP.WebsiteData.Website.GetLanguage()) %>' title='<%# Eval("Title") %>'<%# Convert.ToInt32(Eval("IsNew")) == 1 ? " class=\"highlight\"" : "" %>><%# CutTitle(Eval("Title")) %></a><%# Convert.ToInt32(Eval("IsTop")) == 1 ? " <img src=\"images/up.gif\" class=\"articletop\" alt=\"top\" />" : "" %>
          <span class="author"><%# Eval("Author") %></span>
          <span class="addTime"><%# Convert.ToDateTime(Eval("AddTime")).ToString(dateTimeFormat) %></span>
          <div class="intro"><%# Eval("Intro") %></div></li>
      </ItemTemplate>
      <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
    <webdiyer:AspNetPager ID="ArticleListPager" runat="server" UrlPaging="true" OnPageChanged="ArticleListPager_PageChanged" OnPageChanging="ArticleListPager_PageChanging" />
  </asp:Panel>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.AllNotice" MasterPageFile="~/Master/Default/Page.master" %>
<%@ Register TagPrefix="uc" TagName="MemberLogin" Src="~/Controls/MemberLogin.ascx" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="Main" runat="server">
  <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
  <asp:Panel ID="NoLoginPanel" runat="server" Visible="false"><asp:Label ID="PlealseLogin" runat="server" /><uc:MemberLogin ID="MemberLogin1" runat="server" /></asp:Panel>
  <asp:HiddenField ID="hidden" runat="server" />
  <asp:Panel ID="LoginPanel" runat="server">
    <h2><%= NoticeTitle %></h2>
    <asp:Repeater ID="NoticeList" runat="server">
      <HeaderTemplate><ul class="noticeList"></HeaderTemplate>
      <ItemTemplate>
        <li><a href='<%# ResolveUrl("~/NoticeDatail.aspx?Id=" + Eval("NoticeId") + "&Language=" + PelleTro.ERP.WebsiteData.Website.GetLanguage()) %>'><%# Eval("Title") %></a>
          <span class="addTime"><%# Convert.ToDateTime(Eval("AddTime")).ToString("yyyy-MM-dd") %></span></li>
      </ItemTemplate>
      <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
    <webdiyer:AspNetPager ID="NoticeListPager" runat="server" UrlPaging="true" OnPageChanged="ArticleListPager_PageChanged" OnPageChanging="ArticleListPager_PageChanging" />
  </asp:Panel>
</asp:Content>

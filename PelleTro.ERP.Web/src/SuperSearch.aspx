<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.SuperSearch" MasterPageFile="~/Master/Default/Page.master" %>
<%@ Register TagPrefix="uc" TagName="WebSiteSearch" Src="~/Controls/WebSiteSearch.ascx" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="Main" runat="server">
  <uc:WebSiteSearch ID="WebSiteSearch2" runat="server" />
  <h2><%= GetLocalResourceObject("Result.Text") %><asp:Literal ID="keyWord" runat="server" Mode="Encode" /></h2>
  <asp:DataList ID="dlSearchList" runat="server" CssClass="searchList">
    <ItemTemplate>
      <a href='<%# GetHref(Convert.ToInt32(Eval("ID")), (string)Eval("Category"), (string)Eval("FileName")) %>'><%# Eval("Title") %></a>
      <span class="className">[<%# Eval("ClassName") %>]</span> <span class="author"><%# Eval("Author") %></span> <span class="addTime"><%# Eval("AddTime") %></span>
      <div class="content"><%# PelleTro.ERP.WebsiteData.Strings.CutLenStr(System.Text.RegularExpressions.Regex.Replace((string)Eval("Content"), "<[^>]*>", ""), 100) %></div>
    </ItemTemplate>
  </asp:DataList>
  <webdiyer:AspNetPager ID="SearchListPager" runat="server" OnPageChanging="SearchListPager_PageChanging" OnPageChanged="SearchListPager_PageChanged" />
</asp:Content>

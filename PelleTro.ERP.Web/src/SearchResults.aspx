<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.SearchResults" %>
<%@ Register TagPrefix="uc" TagName="SearchResultControl" Src="~/Controls/SearchResultControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title><%= GetLocalResourceObject("Title.Text") %></title>
</head>
<body>
<form id="form1" runat="server">
  <div id="searchResult" runat="server">
    <uc:SearchResultControl ID="SearchResultControl1" runat="server" />
    <h2><%= GetLocalResourceObject("Result.Text") %><asp:Literal ID="keyWord" runat="server" /></h2>
    <asp:DataList ID="dlSearchList" runat="server" CssClass="searchList">
      <ItemTemplate>
        <a href='<%# GetHref(Convert.ToInt32(Eval("ID")), (string)Eval("Category"), (string)Eval("FileName")) %>'><%# Eval("Title") %></a>
        <span class="className">[<%# Eval("ClassName") %>]</span> <span class="author"><%# Eval("Author") %></span> <span class="addTime"><%# Eval("AddTime") %></span>
        <div class="content"><%# PelleTro.ERP.WebsiteData.Strings.CutLenStr(System.Text.RegularExpressions.Regex.Replace((string)Eval("Content"), "<[^>]*>", ""), 100) %></div>
      </ItemTemplate>
    </asp:DataList>
    <webdiyer:AspNetPager ID="SearchListPager" runat="server" OnPageChanging="SearchListPager_PageChanging" OnPageChanged="SearchListPager_PageChanged" />
  </div>
  <div id="superSearch" runat="server">
    <h2><%= GetLocalResourceObject("SuperSearch.Text") %></h2>
    <p><%= GetLocalResourceObject("KeyWord.Text") %><asp:TextBox ID="txtKeyWord" runat="server" /></p>
    <asp:RadioButtonList ID="rbtnSearchType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
      <asp:ListItem Value="title" Selected="True">标题</asp:ListItem>
      <asp:ListItem Value="content">内容</asp:ListItem>
      <asp:ListItem Value="other">其它</asp:ListItem>
    </asp:RadioButtonList>
    <p><%= GetLocalResourceObject("Category.Text") %><asp:DropDownList ID="ddlCategory" runat="server" /></p>
    <p><%= GetLocalResourceObject("Date.Text") %><input type="text" id="dateFrom" runat="server" /> - <input type="text" id="dateTo" runat="server" /></p>
    <asp:Button ID="Button1" runat="server" Text="<%$ Resources:Button1.Text %>" OnClick="Button1_Click" />
  </div>
</form>
</body>
</html>

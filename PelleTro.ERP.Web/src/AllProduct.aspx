<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.AllProduct" MasterPageFile="~/Master/Default/Page.master" %>
<%@ Register TagPrefix="uc" TagName="MemberLogin" Src="~/Controls/MemberLogin.ascx" %>
<asp:Content ID="SideContent" ContentPlaceHolderID="Side" runat="server">
  <h3><asp:Label ID="SideMenuTitle" runat="server" /></h3>
  <div id="ClassList" runat="server"><asp:TreeView ID="TreeView2" runat="server" /></div>
  <div class="cart">
    <h3><asp:Label ID="lbCart" runat="server" Text="<%$ Resources:lbCart.Text %>" /></h3>
    <asp:Label ID="GoodsCountLabel" runat="server" Text="<%$ Resources:GoodsCountLabel.Text %>" /><asp:Label ID="GoodsCount" runat="server" /><asp:Label ID="GoodsCountUnit" runat="server" Text="<%$ Resources:GoodsCountUnit.Text %>" /><br />
    <asp:Label ID="GrossLabel" runat="server" Text="<%$ Resources:GrossLabel.Text %>" /><asp:Label ID="Gross" runat="server" /><br />
    <asp:Button ID="ShowCartBt" runat="server" UseSubmitBehavior="false" Text="<%$ Resources:ShowCartBt.Text %>" />
  </div>
</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="Main" runat="server">
  <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
  <asp:Panel ID="NoLoginPanel" runat="server" Visible="false"><asp:Label ID="PlealseLogin" runat="server" /><uc:MemberLogin ID="MemberLogin1" runat="server" /></asp:Panel>
  <asp:HiddenField ID="hidden" runat="server" />
  <asp:Panel ID="LoginPanel" runat="server">
    <h2><asp:Literal ID="PageMainContentTitle" runat="server" /></h2>
    <asp:DataList ID="ProductList" runat="server" RepeatDirection="Horizontal" CssClass="productList">
      <ItemTemplate>
        <a href='<%# ResolveUrl("~/ProductDetail.aspx?Id=" + Eval("ProductId") + "&FileName=" + Eval("FileName") + "&Language=" + PelleTro.ERP.WebsiteData.Website.GetLanguage()) %>'>
          <img src='<%# ResolveUrl((string)Eval("PicPathSmall")) %>' width="<%# _width %>" height="<%# _height %>" alt='<%# Eval("ProductName") %>' /><br />
          <%# PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)Eval("ProductName"), _titleLength) %></a>
        <div class="productNumber"><%# GetLocalResourceObject("ProductNumberLabel.Text") %><%# Eval("ProductNumber") %></div>
        <%# _isshowprice ? "<div class=\"price\">" + _moneyUnit + Convert.ToDecimal(Eval("Price")).ToString("0.00") + "</div>" : "" %>
        <div class="shortContent"><%# PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)Eval("ProductShortContent"), _shortContentLength) %></div>
        <%# _isshowbuybutton ? "<input type=\"button\" value=\"" + GetLocalResourceObject("Buy.Text") + "\" onclick=\"CartOpen(" + Eval("ProductId") + "," + PelleTro.ERP.WebsiteData.Website.GetLanguage() + ")\" />" : "" %>
      </ItemTemplate>
    </asp:DataList>
    <webdiyer:AspNetPager ID="ProductListPager" runat="server" UrlPaging="true" OnPageChanged="ProductListPager_PageChanged" OnPageChanging="ProductListPager_PageChanging" />
  </asp:Panel>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.ProductDetail" MasterPageFile="~/Master/Default/Page.master" %>
<%@ Register TagPrefix="uc" TagName="MemberLogin" Src="~/Controls/MemberLogin.ascx" %>
<asp:Content ID="SideContent" ContentPlaceHolderID="Side" runat="server">
  <h3><asp:Label ID="SideMenuTitle" runat="server" /></h3>
  <div id="ClassList" runat="server"><asp:TreeView ID="TreeView2" runat="server" /></div>
  <div class="cart">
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
    <asp:Label ID="ProductTitle" runat="server" />
    <p class="bigImage"><asp:Image ID="BigImage" runat="server" Visible="false" /></p>
    <div><asp:Label ID="ClassNameLabel" runat="server" Text="<%$ Resources:ClassNameLabel.Text %>" /><%= GetLocalResourceObject("Colon.Text") %><asp:Label ID="ClassName" runat="server" /></div>
    <div><asp:Label ID="ProductNumberLabel" runat="server" Text="<%$ Resources:ProductNumberLabel.Text %>" /><%= GetLocalResourceObject("Colon.Text") %><asp:Label ID="ProductNumber" runat="server" /></div>
    <asp:Literal ID="Attribute1Literal" runat="server" />
    <% if (_isshowprice) { %><div><asp:Label ID="PriceLabel" runat="server" Text="<%$ Resources:PriceLabel.Text %>" /><%= GetLocalResourceObject("Colon.Text") %><asp:Label ID="Price" runat="server" /></div><% } %>
    <div><asp:Label ID="ProductShortContentLabel" runat="server" Text="<%$ Resources:ProductShortContentLabel.Text %>" /><%= GetLocalResourceObject("Colon.Text") %><asp:Label ID="ProductShortContent" runat="server" /></div>
    <% if (_isshowbuybutton) { %><p><asp:Button ID="CartButton" runat="server" UseSubmitBehavior="false" Text="<%$ Resources:CartButton.Text %>" /></p><% } %>
    <div class="productContent"><asp:Literal ID="ProductContent" runat="server" /></div>
  </asp:Panel>
</asp:Content>

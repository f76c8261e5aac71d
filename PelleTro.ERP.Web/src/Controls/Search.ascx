<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.Search" %>
<div class="search">
  <asp:Label ID="message" runat="server" /><asp:Label ID="lbpagemessage" runat="server" />
  <asp:DropDownList ID="ddlCategory" runat="server" />
  <asp:Panel ID="Product" runat="server">
    <asp:Label ID="lbPClass" runat="server" Text="<%$ Resources:Class.Text %>" /><asp:DropDownList ID="ProductClass" runat="server" />
    <asp:HiddenField ID="PSearch" runat="server" />
    <asp:Label ID="lbPContent" runat="server" Text="<%$ Resources:Content.Text %>" /><asp:TextBox ID="ProductContent" runat="server" />
    <asp:RequiredFieldValidator ID="rf1" runat="server" ControlToValidate="ProductContent" ValidationGroup="SearchProduct" ErrorMessage="*" Display="Dynamic" />
    <asp:Button ID="btnPsearch" runat="server" ValidationGroup="SearchProduct" Text="<%$ Resources:Search.Text %>" OnClick="btnPsearch_Click" />
  </asp:Panel>
  <asp:Panel ID="News" runat="server">
    <asp:Label ID="lbNClass" runat="server" Text="<%$ Resources:Class.Text %>" /><asp:DropDownList ID="NewsClass" runat="server" />
    <asp:HiddenField ID="NSearch" runat="server" />
    <asp:Label ID="lbNContent" runat="server" Text="<%$ Resources:Content.Text %>" /><asp:TextBox ID="NewsContent" runat="server" />
    <asp:RequiredFieldValidator ID="rf2" runat="server" ControlToValidate="NewsContent" ValidationGroup="SearchNews" ErrorMessage="*" Display="Dynamic" />
    <asp:Button ID="btnNSearch" runat="server" ValidationGroup="SearchNews" Text="<%$ Resources:Search.Text %>" OnClick="btnNSearch_Click" />
  </asp:Panel>
  <asp:Panel ID="Pic" runat="server">
    <asp:Label ID="lbPicClass" runat="server" Text="<%$ Resources:Class.Text %>" /><asp:DropDownList ID="PicClass" runat="server" />
    <asp:HiddenField ID="PicSearch" runat="server" />
    <asp:Label ID="lbPicContent" runat="server" Text="<%$ Resources:Content.Text %>" /><asp:TextBox ID="PicContent" runat="server" />
    <asp:RequiredFieldValidator ID="rf3" runat="server" ControlToValidate="PicContent" ValidationGroup="SearchPic" ErrorMessage="*" Display="Dynamic" />
    <asp:Button ID="btnPicSearch" runat="server" ValidationGroup="SearchPic" Text="<%$ Resources:Search.Text %>" OnClick="btnPicSearch_Click" />
  </asp:Panel>
  <script type="text/javascript">
    function load(value) {
      var panels = { Product: '<%= Product.ClientID %>', News: '<%= News.ClientID %>', Pic: '<%= Pic.ClientID %>' };
      for (var name in panels) {
        document.getElementById(panels[name]).style.display = name == value ? '' : 'none';
      }
    }
    load(document.getElementById('<%= ddlCategory.ClientID %>').value);
  </script>
</div>

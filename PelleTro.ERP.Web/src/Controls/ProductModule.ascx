<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.ProductModule" %>
<asp:DataList ID="ddlAllCategory" runat="server" OnItemDataBound="ddlAllCategory_ItemDataBound" CssClass="productModule">
  <ItemTemplate>
    <asp:HiddenField ID="hfMenuId" runat="server" Value='<%# Eval("MenuId") %>' />
    <h3><%# Eval("MenuName") %></h3>
    <asp:DataList ID="ddlCategory" runat="server">
      <ItemTemplate>
        <a href='<%# ResolveUrl("~/ProductDetail.aspx?Id=" + Eval("ProductId") + "&FileName=" + Eval("FileName") + "&Language=" + PelleTro.ERP.WebsiteData.Website.GetLanguage()) %>'>
          <img src='<%# ResolveUrl((string)Eval("PicPathSmall")) %>' width="<%# _width %>" height="<%# _height %>" alt='<%# Eval("ProductName") %>' /><br />
          <%# PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)Eval("ProductName"), _titleLength) %></a>
        <%# _showClassName ? "<br />" + Eval("ClassName") : "" %>
        <%# _showProductNumber ? "<br />" + Eval("ProductNumber") : "" %>
        <%# _isshowprice ? "<br />" + _moneyUnit + Convert.ToDecimal(Eval("Price")).ToString("0.00") : "" %>
        <%# _showShortContent ? "<br />" + PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)Eval("ProductShortContent"), _shortContentLength) : "" %>
        <%# _isshowbuybutton ? "<br /><input type=\"button\" value=\"Buy\" onclick=\"CartOpen(" + Eval("ProductId") + "," + PelleTro.ERP.WebsiteData.Website.GetLanguage() + ")\" />" : "" %>
      </ItemTemplate>
    </asp:DataList>
  </ItemTemplate>
</asp:DataList>

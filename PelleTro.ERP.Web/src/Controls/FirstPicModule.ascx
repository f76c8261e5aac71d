<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.FirstPicModule" %>
<asp:DataList ID="ddlAllCategory" runat="server" OnItemDataBound="ddlAllCategory_ItemDataBound" CssClass="firstPicModule">
  <ItemTemplate>
    <asp:HiddenField ID="hfMenuId" runat="server" Value='<%# Eval("MenuId") %>' />
    <h3><%# Eval("MenuName") %></h3>
    <asp:DataList ID="ddlCategory" runat="server">
      <ItemTemplate>
        <a href='<%# ResolveUrl("~/PicDetail.aspx?Id=" + Eval("PicId") + "&FileName=" + Eval("FileName") + "&Language=" + PelleTro.ERP.WebsiteData.Website.GetLanguage()) %>'>
          <img src='<%# ResolveUrl((string)Eval("PicPathSmall")) %>' width="<%# _width %>" height="<%# _height %>" alt='<%# Eval("Title") %>' /><br />
          <%# PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)Eval("Title"), _titleLength) %></a>
        <%# _showClassName ? "<br />" + Eval("ClassName") : "" %>
        <%# _showShortContent ? "<br />" + PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)Eval("PicShortContent"), _shortContentLength) : "" %>
      </ItemTemplate>
    </asp:DataList>
  </ItemTemplate>
</asp:DataList>

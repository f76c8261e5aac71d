<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.NewsModule" %>
<asp:DataList ID="ddlAllCategory" runat="server" OnItemDataBound="ddlAllCategory_ItemDataBound" CssClass="newsModule">
  <ItemTemplate>
    <asp:HiddenField ID="hfMenuId" runat="server" Value='<%# Eval("MenuId") %>' />
    <h3><a href='<%# ResolveUrl("~/News.aspx?FileName=" + Eval("FileName") + "&Language=" + PelleTro.ERP.WebsiteData.Website.GetLanguage()) %>'><%# Eval("MenuName") %></a></h3>
    <asp:DataList ID="ddlCategory" runat="server">
      <ItemTemplate>
        <a href='<%# ResolveUrl("~/NewsDetail.aspx?Id=" + Eval("ArticleId") + "&FileName=" + Eval("FileName") + "&Language=" + PelleTro.ERP.WebsiteData.Website.GetLanguage()) %>'><%# PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)Eval("Title"), _Length) %></a>
        <span class="addTime"><%# Convert.ToDateTime(Eval("AddTime")).ToString(_dateTimeFormat) %></span>
      </ItemTemplate>
    </asp:DataList>
  </ItemTemplate>
</asp:DataList>

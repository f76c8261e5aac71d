<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Pictrue" MasterPageFile="~/Master/Default/Page.master" %>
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
    <h2><asp:Literal ID="PageMainContentTitle" runat="server" /></h2>
    <table class="picList">
    <% if (picListDataTable != null) { for (int i = 0; i < picListDataTable.Rows.Count; i++) { System.Data.DataRow row = picListDataTable.Rows[i]; %>
      <%= i % _columnsNum == 0 ? "<tr>" : "" %>
      <td style="width:<%= ColSpanCount %>%">
        <a href="<%= ResolveUrl("~/PicDetail.aspx?Id=" + row["PicId"] + "&FileName=" + row["FileName"] + "&Language=" + PelleTro.ERP.WebsiteData.Website.GetLanguage()) %>">
          <img src="<%= ResolveUrl((string)row["PicPathSmall"]) %>" width="<%= _width %>" height="<%= _height %>" alt="<%= row["Title"] %>" /><br />
          <%= PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)row["Title"], _titleLength) %></a>
        <div class="shortContent"><%= PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)row["PicShortContent"], _shortContentLength) %></div>
      </td>
      <%= i % _columnsNum == _columnsNum - 1 || i == picListDataTable.Rows.Count - 1 ? "</tr>" : "" %>
    <% } } %>
    </table>
    <webdiyer:AspNetPager ID="PicListPager" runat="server" UrlPaging="true" OnPageChanged="PicListPager_PageChanged" OnPageChanging="PicListPager_PageChanging" />
  </asp:Panel>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.PicResult" MasterPageFile="~/Master/Default/Page.master" %>
<%@ Register TagPrefix="uc" TagName="MemberLogin" Src="~/Controls/MemberLogin.ascx" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="Main" runat="server">
  <asp:Panel ID="NoLoginPanel" runat="server" Visible="false"><asp:Label ID="PlealseLogin" runat="server" /><uc:MemberLogin ID="MemberLogin1" runat="server" /></asp:Panel>
  <asp:HiddenField ID="hidden" runat="server" />
  <asp:Panel ID="LoginPanel" runat="server">
    <h2><asp:Literal ID="PageMainContentTitle" runat="server" /></h2>
    <asp:DataList ID="PicList" runat="server" RepeatDirection="Horizontal" CssClass="picList">
      <ItemTemplate>
        <a href='<%# ResolveUrl("~/PicDetail.aspx?Id=" + Eval("PicId") + "&FileName=" + Eval("FileName") + "&Language=" + PelleTro.ERP.WebsiteData.Website.GetLanguage()) %>'>
          <img src='<%# ResolveUrl((string)Eval("PicPathSmall")) %>' width="<%# _width %>" height="<%# _height %>" alt='<%# Eval("Title") %>' /><br />
          <%# PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)Eval("Title"), _titleLength) %></a>
        <div class="shortContent"><%# PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)Eval("PicShortContent"), _shortContentLength) %></div>
      </ItemTemplate>
    </asp:DataList>
    <asp:Label ID="lbMessage" runat="server" Visible="false" Text="<%$ Resources:lbMessage.Text %>" />
    <webdiyer:AspNetPager ID="PicListPager" runat="server" UrlPaging="true" OnPageChanged="PicListPager_PageChanged" OnPageChanging="PicListPager_PageChanging" />
  </asp:Panel>
</asp:Content>

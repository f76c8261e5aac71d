<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.NewsDetail" MasterPageFile="~/Master/Default/Page.master" %>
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
    <asp:Literal ID="ArticleTitle" runat="server" />
    <p class="articleInfo"><asp:Label ID="Author" runat="server" /> <asp:Label ID="AddTime" runat="server" /></p>
    <div class="articleContent"><asp:Literal ID="ArticleContent" runat="server" /></div>
    <p class="articlePages">
      <asp:Button ID="Previous" runat="server" Text="<%$ Resources:Previous.Text %>" CausesValidation="false" OnClick="Previous_Click" />
      <asp:Button ID="Next" runat="server" Text="<%$ Resources:Next.Text %>" CausesValidation="false" OnClick="Next_Click" />
    </p>
  </asp:Panel>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.ALLFriendLink" MasterPageFile="~/Master/Default/Page.master" %>
<asp:Content ID="AllFriendLinkMain" ContentPlaceHolderID="Main" runat="server">
  <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
  <h2><asp:Literal ID="PageMainContentTitle" runat="server" /></h2>
  <asp:GridView ID="gvfriendlink" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" ShowHeader="false" GridLines="None" CssClass="friendLinkList" OnPageIndexChanging="gvfriendlink_PageIndexChanging">
    <Columns>
      <asp:TemplateField>
        <ItemTemplate>
          <a href='<%# Eval("Url") %>' target="_blank" title='<%# Eval("FriendLinkDescribe") %>'><%# Convert.ToBoolean(Eval("Type")) && (string)Eval("LogoPath") != "" ? "<img src=\"" + ResolveUrl((string)Eval("LogoPath")) + "\" width=\"" + Width + "\" height=\"" + Height + "\" alt=\"" + Eval("Title") + "\" border=\"0\" />" : Eval("Title") %></a>
        </ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField DataField="FriendLinkDescribe" />
    </Columns>
  </asp:GridView>
</asp:Content>

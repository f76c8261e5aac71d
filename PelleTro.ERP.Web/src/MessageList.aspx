<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.MessageList" MasterPageFile="~/Master/Default/Page.master" %>
<%@ Register TagPrefix="uc" TagName="MemberLogin" Src="~/Controls/MemberLogin.ascx" %>
<asp:Content ID="MessageListSide" ContentPlaceHolderID="Side" runat="server">
  <h3><asp:Label ID="SideMenuTitle" runat="server" /></h3>
  <ul class="sideMenu">
    <li><asp:HyperLink ID="AddMessageLink" runat="server" Text="发表留言" /></li>
    <li id="MessageListLi" runat="server"><asp:HyperLink ID="MessageListLink" runat="server" Text="查看留言" /></li>
  </ul>
</asp:Content>
<asp:Content ID="MessageListMain" ContentPlaceHolderID="Main" runat="server">
  <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
  <asp:Panel ID="NoLoginPanel" runat="server" Visible="false">
    <asp:Label ID="PlealseLogin" runat="server" CssClass="plealseLogin" />
    <uc:MemberLogin ID="MemberLogin1" runat="server" />
  </asp:Panel>
  <asp:HiddenField ID="hidden" runat="server" />
  <asp:Panel ID="LoginPanel" runat="server">
    <h2><asp:Literal ID="PageMainContentTitle" runat="server" /></h2>
    <asp:Repeater ID="MessageListRepeater" runat="server" EnableViewState="false" OnItemCreated="MessageListRepeater_ItemCreated" OnItemDataBound="MessageListRepeater_ItemDataBound">
      <ItemTemplate>
        <asp:Table ID="MessageTable" runat="server" CssClass="message">
          <asp:TableRow><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Title")) %></asp:TableCell><asp:TableCell><%# Eval("AddTime") %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field0"] %></asp:TableCell><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Field0")) %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field1"] %></asp:TableCell><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Field1")) %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field2"] %></asp:TableCell><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Field2")) %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field3"] %></asp:TableCell><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Field3")) %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field4"] %></asp:TableCell><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Field4")) %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field5"] %></asp:TableCell><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Field5")) %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field6"] %></asp:TableCell><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Field6")) %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field7"] %></asp:TableCell><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Field7")) %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field8"] %></asp:TableCell><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Field8")) %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field9"] %></asp:TableCell><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Field9")) %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field10"] %></asp:TableCell><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Field10")) %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field11"] %></asp:TableCell><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Field11")) %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field12"] %></asp:TableCell><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Field12")) %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field13"] %></asp:TableCell><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Field13")) %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field14"] %></asp:TableCell><asp:TableCell><%# HttpUtility.HtmlEncode(Eval("Field14")) %></asp:TableCell></asp:TableRow>
          <asp:TableRow><asp:TableCell ColumnSpan="2"><%# Eval("MessageContent") %></asp:TableCell></asp:TableRow>
          <asp:TableRow CssClass="answer"><asp:TableCell ColumnSpan="2">回复：<asp:Literal ID="Answer" runat="server" Text='<%# Eval("Answer") %>' /></asp:TableCell></asp:TableRow>
        </asp:Table>
      </ItemTemplate>
    </asp:Repeater>
    <webdiyer:AspNetPager ID="MessageListPager" runat="server" UrlPaging="true" OnPageChanged="MessageListPager_PageChanged" OnPageChanging="MessageListPager_PageChanging" />
  </asp:Panel>
</asp:Content>

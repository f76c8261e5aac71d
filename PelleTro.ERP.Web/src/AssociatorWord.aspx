<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.AssociatorWord" MasterPageFile="~/Master/Default/Page.master" %>
<%@ Register TagPrefix="uc" TagName="MemberControlMenu" Src="~/Controls/MemberControlMenu.ascx" %>
<asp:Content ID="AssociatorWordSide" ContentPlaceHolderID="Side" runat="server">
  <uc:MemberControlMenu ID="MemberControlMenu1" runat="server" />
</asp:Content>
<asp:Content ID="AssociatorWordMain" ContentPlaceHolderID="Main" runat="server">
  <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
  <h2><asp:Literal ID="MyLeaver" runat="server" Text="我的留言" /></h2>
  <asp:Repeater ID="MessageListRepeater" runat="server" OnItemCreated="MessageListRepeater_ItemCreated" OnItemDataBound="MessageListRepeater_ItemDataBound">
    <ItemTemplate>
      <asp:Table ID="MessageTable" runat="server" CssClass="message">
        <asp:TableRow><asp:TableHeaderCell><%# Eval("MenuName") %>：<%# Eval("Title") %></asp:TableHeaderCell><asp:TableHeaderCell><%# Eval("AddTime") %><asp:HiddenField ID="FieldNumHiddenField" runat="server" Value='<%# Eval("FieldNum") %>' /></asp:TableHeaderCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><%# Eval("FieldName0") %></asp:TableCell><asp:TableCell><%# Eval("Field0") %></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><%# Eval("FieldName1") %></asp:TableCell><asp:TableCell><%# Eval("Field1") %></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><%# Eval("FieldName2") %></asp:TableCell><asp:TableCell><%# Eval("Field2") %></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><%# Eval("FieldName3") %></asp:TableCell><asp:TableCell><%# Eval("Field3") %></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><%# Eval("FieldName4") %></asp:TableCell><asp:TableCell><%# Eval("Field4") %></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><%# Eval("FieldName5") %></asp:TableCell><asp:TableCell><%# Eval("Field5") %></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><%# Eval("FieldName6") %></asp:TableCell><asp:TableCell><%# Eval("Field6") %></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><%# Eval("FieldName7") %></asp:TableCell><asp:TableCell><%# Eval("Field7") %></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><%# Eval("FieldName8") %></asp:TableCell><asp:TableCell><%# Eval("Field8") %></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><%# Eval("FieldName9") %></asp:TableCell><asp:TableCell><%# Eval("Field9") %></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><%# Eval("FieldName10") %></asp:TableCell><asp:TableCell><%# Eval("Field10") %></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><%# Eval("FieldName11") %></asp:TableCell><asp:TableCell><%# Eval("Field11") %></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><%# Eval("FieldName12") %></asp:TableCell><asp:TableCell><%# Eval("Field12") %></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><%# Eval("FieldName13") %></asp:TableCell><asp:TableCell><%# Eval("Field13") %></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><%# Eval("FieldName14") %></asp:TableCell><asp:TableCell><%# Eval("Field14") %></asp:TableCell></asp:TableRow>
        <asp:TableRow><asp:TableCell>内容</asp:TableCell><asp:TableCell><%# Eval("MessageContent") %></asp:TableCell></asp:TableRow>
        <asp:TableRow><asp:TableCell>回复</asp:TableCell><asp:TableCell><asp:Literal ID="Answer" runat="server" Text='<%# Eval("Answer") %>' /></asp:TableCell></asp:TableRow>
      </asp:Table>
    </ItemTemplate>
  </asp:Repeater>
  <webdiyer:AspNetPager ID="MessageListPager" runat="server" UrlPaging="true" OnPageChanged="MessageListPager_PageChanged" OnPageChanging="MessageListPager_PageChanging" />
</asp:Content>

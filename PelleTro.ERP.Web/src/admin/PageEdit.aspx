<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.PageEdit" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>编辑子页面：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><asp:HyperLink ID="PageLink" runat="server" Text="单页内容" /> <a href="PageList.aspx">子页面列表</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <p>页面：<asp:DropDownList ID="SinglePageIdList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="SinglePageIdList_SelectedIndexChanged" /></p>
  <p><FCKeditorV2:FCKeditor ID="PageContent" runat="server" /></p>
  <p><asp:Button ID="UpDate" runat="server" Text="保存" OnClick="UpDate_Click" /></p>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.Page" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>单页内容：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><a href="PageAdd.aspx">添加子页面</a> <a href="PageList.aspx">子页面列表</a> <a href="PageEdit.aspx">编辑子页面</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <p><FCKeditorV2:FCKeditor ID="EditorControl1" runat="server" /></p>
  <p><asp:Button ID="UpDate" runat="server" Text="保存" OnClick="UpDate_Click" /></p>
</asp:Content>

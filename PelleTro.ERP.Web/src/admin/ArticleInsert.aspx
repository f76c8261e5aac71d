<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.ArticleInsert" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>添加文章下一页：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><asp:HyperLink ID="ArticleLink" runat="server" Text="添加文章" /></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>分类：</td><td><asp:DropDownList ID="ArticleClassIdList" runat="server" /></td></tr>
    <tr><td>标题：</td><td><asp:Label ID="LTitle" runat="server" /></td></tr>
    <tr><td>作者：</td><td><asp:Label ID="Author" runat="server" /></td></tr>
    <tr><td>添加时间：</td><td><asp:Label ID="AddTime" runat="server" /></td></tr>
    <tr><td>关键字：</td><td><asp:TextBox ID="tb_KeyWords" runat="server" Columns="50" /></td></tr>
    <tr><td>内容：</td><td><FCKeditorV2:FCKeditor ID="ArticleContent" runat="server" /></td></tr>
    <tr><td></td><td><asp:Button ID="Edit" runat="server" Text="保存" OnClick="Add_Click" />
      <asp:Button ID="Insert" runat="server" Text="添加下一页" OnClick="Insert_Click" /></td></tr>
  </table>
</asp:Content>

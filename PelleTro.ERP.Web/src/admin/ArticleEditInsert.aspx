<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.ArticleEditInsert" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>插入文章页：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><asp:HyperLink ID="ArticleLink" runat="server" Text="添加文章" /> <a href="ArticleList.aspx">文章列表</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>分类：</td><td><asp:DropDownList ID="ArticleClassIdList" runat="server" /></td></tr>
    <tr><td>标题：</td><td><asp:Label ID="ShowArticleTitle" runat="server" /></td></tr>
    <tr><td>作者：</td><td><asp:Label ID="ShowArticleAuthor" runat="server" /></td></tr>
    <tr><td>添加时间：</td><td><asp:Label ID="ShowAddTime" runat="server" /></td></tr>
    <tr><td>关键字：</td><td><asp:TextBox ID="tb_KeyWords" runat="server" Columns="50" /></td></tr>
    <tr><td>内容：</td><td><FCKeditorV2:FCKeditor ID="ArticleContent" runat="server" /></td></tr>
    <tr><td></td><td><asp:Button ID="Edit" runat="server" Text="保存" OnClick="Edit_Click" />
      <asp:Button ID="Button2" runat="server" Text="再插入一页" OnClick="Insert_Click" /></td></tr>
  </table>
</asp:Content>

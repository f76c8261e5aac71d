<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.ArticleEdit" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>编辑文章：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><asp:HyperLink ID="ArticleLink" runat="server" Text="添加文章" /> <a href="ArticleList.aspx">文章列表</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>文章编号：</td><td><asp:Label ID="ShowArticleId" runat="server" /></td></tr>
    <tr><td>分类：</td><td><asp:DropDownList ID="ArticleClassIdList" runat="server" /></td></tr>
    <tr><td>标题：</td><td><asp:TextBox ID="lbTitle" runat="server" MaxLength="32" Columns="50" /></td></tr>
    <tr><td>作者：</td><td><asp:TextBox ID="Author" runat="server" MaxLength="32" /></td></tr>
    <tr><td>添加时间：</td><td><asp:TextBox ID="AddTime" runat="server" /></td></tr>
    <tr><td>简介：</td><td><asp:TextBox ID="Intro" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td></tr>
    <tr><td>关键字：</td><td><asp:TextBox ID="tb_KeyWords" runat="server" Columns="50" />
      <asp:HiddenField ID="nextpage" runat="server" /><asp:HiddenField ID="privorpage" runat="server" /></td></tr>
    <tr><td>内容：</td><td><FCKeditorV2:FCKeditor ID="ArticleContent" runat="server" /></td></tr>
    <tr><td>置顶：</td><td><asp:RadioButtonList ID="rbl_IsTop" runat="server" RepeatDirection="Horizontal">
      <asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td>最新：</td><td><asp:RadioButtonList ID="rbl_IsNew" runat="server" RepeatDirection="Horizontal">
      <asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td></td><td>
      <asp:Button ID="Previous" runat="server" Text="上一页" Visible="false" OnClick="Previous_Click" />
      <asp:Button ID="Next" runat="server" Text="下一页" Visible="false" OnClick="Next_Click" />
      <asp:Button ID="Edit" runat="server" Text="保存" OnClick="Edit_Click" />
      <asp:Button ID="Button2" runat="server" Text="在后面插入一页" OnClick="Insert_Click" />
      <asp:Button ID="Button1" runat="server" Text="删除本页" OnClick="Delete_Click" /></td></tr>
  </table>
</asp:Content>

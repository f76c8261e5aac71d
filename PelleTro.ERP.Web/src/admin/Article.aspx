<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.Article" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>添加文章：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><a href="ArticleClass.aspx">文章分类</a> <a href="ArticleList.aspx">文章列表</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>分类：</td><td><asp:DropDownList ID="ArticleClassIdList" runat="server" /></td></tr>
    <tr><td>标题：</td><td><asp:TextBox ID="ArticleTitle" runat="server" MaxLength="32" Columns="50" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ArticleTitle" ErrorMessage="请输入标题" Display="Dynamic" /></td></tr>
    <tr><td>作者：</td><td><asp:TextBox ID="Author" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Author" ErrorMessage="请输入作者" Display="Dynamic" /></td></tr>
    <tr><td>添加时间：</td><td><asp:TextBox ID="AddTime" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="AddTime" ErrorMessage="请输入时间" Display="Dynamic" />
      <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="AddTime" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="时间格式不正确" Display="Dynamic" /></td></tr>
    <tr><td>简介：</td><td><asp:TextBox ID="Intro" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td></tr>
    <tr><td>关键字：</td><td><asp:TextBox ID="tb_KeyWords" runat="server" Columns="50" /></td></tr>
    <tr><td>内容：</td><td><FCKeditorV2:FCKeditor ID="ArticleContent" runat="server" /></td></tr>
    <tr><td>置顶：</td><td><asp:RadioButtonList ID="rbl_IsTop" runat="server" RepeatDirection="Horizontal">
      <asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td>最新：</td><td><asp:RadioButtonList ID="rbl_IsNew" runat="server" RepeatDirection="Horizontal">
      <asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td></td><td><asp:Button ID="Add" runat="server" Text="保存" OnClick="Add_Click" />
      <asp:Button ID="Insert" runat="server" Text="添加下一页" OnClick="Insert_Click" /></td></tr>
  </table>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.ChannelSet" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>显示设置</h2>
  <p><asp:Label ID="Msg" runat="server" CssClass="msg" /></p>
  <table>
    <tr><td>文章列表每页条数：</td><td><asp:TextBox ID="ArticlePageSize" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ArticlePageSize" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>文章标题长度：</td><td><asp:TextBox ID="ArticleTitleLenth" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator21" runat="server" ControlToValidate="ArticleTitleLenth" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>文章日期格式：</td><td><asp:TextBox ID="ArticleDateTimeFormat" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ArticleDateTimeFormat" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>图片列表行数：</td><td><asp:TextBox ID="PicRowNum" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="PicRowNum" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>图片列表列数：</td><td><asp:TextBox ID="PicColumnsNum" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="PicColumnsNum" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>图片列表图片宽：</td><td><asp:TextBox ID="PicListWidth" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="PicListWidth" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>图片列表图片高：</td><td><asp:TextBox ID="PicListHeight" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="PicListHeight" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>图片列表标题长度：</td><td><asp:TextBox ID="PicListTitleLength" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="PicListTitleLength" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>图片列表简介长度：</td><td><asp:TextBox ID="PicListShortContentLength" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="PicListShortContentLength" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>图片详细页图片宽：</td><td><asp:TextBox ID="PicDetailWidth" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" ControlToValidate="PicDetailWidth" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>图片详细页图片高：</td><td><asp:TextBox ID="PicDetailHeight" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" ControlToValidate="PicDetailHeight" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>货币单位：</td><td><asp:TextBox ID="MoneyUnit" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator19" runat="server" ControlToValidate="MoneyUnit" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>产品列表行数：</td><td><asp:TextBox ID="ProductRowNum" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator11" runat="server" ControlToValidate="ProductRowNum" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>产品列表列数：</td><td><asp:TextBox ID="ProductColumnsNum" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator12" runat="server" ControlToValidate="ProductColumnsNum" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>产品列表图片宽：</td><td><asp:TextBox ID="ProductListWidth" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator13" runat="server" ControlToValidate="ProductListWidth" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>产品列表图片高：</td><td><asp:TextBox ID="ProductListHeight" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator14" runat="server" ControlToValidate="ProductListHeight" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>产品列表标题长度：</td><td><asp:TextBox ID="ProductListTitleLength" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator15" runat="server" ControlToValidate="ProductListTitleLength" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>产品列表简介长度：</td><td><asp:TextBox ID="ProductListShortContentLength" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator16" runat="server" ControlToValidate="ProductListShortContentLength" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>产品详细页图片宽：</td><td><asp:TextBox ID="ProductDetailWidth" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator17" runat="server" ControlToValidate="ProductDetailWidth" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>产品详细页图片高：</td><td><asp:TextBox ID="ProductDetailHeight" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator18" runat="server" ControlToValidate="ProductDetailHeight" ErrorMessage="必填" Display="Dynamic" /></td></tr>
    <tr><td>显示购买按钮：</td><td><asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
      <asp:ListItem Value="True">是</asp:ListItem><asp:ListItem Value="False">否</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td>显示价格：</td><td><asp:RadioButtonList ID="RadioButtonList2" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
      <asp:ListItem Value="True">是</asp:ListItem><asp:ListItem Value="False">否</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td>留言列表每页条数：</td><td><asp:TextBox ID="MessageRowNum" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator20" runat="server" ControlToValidate="MessageRowNum" ErrorMessage="必填" Display="Dynamic" /></td></tr>
  </table>
  <p><asp:Button ID="Save" runat="server" Text="保存" OnClick="Save_Click" /></p>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.Pic" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>添加图文：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><a href="PicList.aspx">图文列表</a> | <a href="PicClass.aspx">分类管理</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>分类：</td><td><asp:DropDownList ID="PicClassIdList" runat="server" /></td></tr>
    <tr><td>标题：</td><td><asp:TextBox ID="PicTitle" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="PicTitle" ErrorMessage="请输入标题" Display="Dynamic" /></td></tr>
    <tr><td>小图：</td><td><asp:FileUpload ID="PicSmall" runat="server" />
      <asp:CustomValidator ID="PicSmallCustomValidator" runat="server" OnServerValidate="PicSmallCustomValidator_ServerValidate" Display="Dynamic" /></td></tr>
    <tr><td>大图：</td><td><asp:FileUpload ID="PicBig" runat="server" />
      <asp:CustomValidator ID="PicBigCustomValidator" runat="server" OnServerValidate="PicBigCustomValidator_ServerValidate" Display="Dynamic" /></td></tr>
    <tr><td>添加时间：</td><td><asp:TextBox ID="AddTime" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="AddTime" ErrorMessage="请输入时间" Display="Dynamic" />
      <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="AddTime" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="时间格式错误" Display="Dynamic" /></td></tr>
    <tr><td>简介：</td><td><asp:TextBox ID="PicShortContent" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></td></tr>
    <tr><td>关键字：</td><td><asp:TextBox ID="tb_KeyWords" runat="server" Columns="60" /></td></tr>
    <tr><td>内容：</td><td><FCKeditorV2:FCKeditor ID="PicContent" runat="server" /></td></tr>
    <tr><td></td><td><asp:Button ID="Add" runat="server" Text="添加" OnClick="Add_Click" /></td></tr>
  </table>
</asp:Content>

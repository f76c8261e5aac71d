<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.ProductEdit" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>编辑产品：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><asp:HyperLink ID="ProductLink" runat="server" Text="属性设置" /> | <a href="ProductAdd.aspx">添加产品</a> | <a href="ProductList.aspx">产品列表</a> | <a href="ProductClass.aspx">分类管理</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>ID：</td><td><asp:Label ID="ShowProductId" runat="server" /></td></tr>
    <tr><td>分类：</td><td><asp:DropDownList ID="ProductClassIdList" runat="server" /></td></tr>
    <tr><td>名称：</td><td><asp:TextBox ID="ProductName" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ProductName" ErrorMessage="请输入产品名称" Display="Dynamic" /></td></tr>
    <tr><td>编号：</td><td><asp:TextBox ID="ProductNumber" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="ProductNumber" ErrorMessage="请输入产品编号" Display="Dynamic" /></td></tr>
    <tr><td>价格：</td><td><asp:TextBox ID="Price" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="Price" ErrorMessage="请输入价格" Display="Dynamic" />
      <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="Price" ValidationExpression="^\d+(\.\d+)?$" ErrorMessage="价格必须是数字" Display="Dynamic" /></td></tr>
    <tr id="AttributeTr0"><td><asp:Label ID="AttributeName0" runat="server" />：</td><td><asp:TextBox ID="Attribute0" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr1"><td><asp:Label ID="AttributeName1" runat="server" />：</td><td><asp:TextBox ID="Attribute1" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr2"><td><asp:Label ID="AttributeName2" runat="server" />：</td><td><asp:TextBox ID="Attribute2" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr3"><td><asp:Label ID="AttributeName3" runat="server" />：</td><td><asp:TextBox ID="Attribute3" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr4"><td><asp:Label ID="AttributeName4" runat="server" />：</td><td><asp:TextBox ID="Attribute4" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr5"><td><asp:Label ID="AttributeName5" runat="server" />：</td><td><asp:TextBox ID="Attribute5" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr6"><td><asp:Label ID="AttributeName6" runat="server" />：</td><td><asp:TextBox ID="Attribute6" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr7"><td><asp:Label ID="AttributeName7" runat="server" />：</td><td><asp:TextBox ID="Attribute7" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr8"><td><asp:Label ID="AttributeName8" runat="server" />：</td><td><asp:TextBox ID="Attribute8" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr9"><td><asp:Label ID="AttributeName9" runat="server" />：</td><td><asp:TextBox ID="Attribute9" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr10"><td><asp:Label ID="AttributeName10" runat="server" />：</td><td><asp:TextBox ID="Attribute10" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr11"><td><asp:Label ID="AttributeName11" runat="server" />：</td><td><asp:TextBox ID="Attribute11" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr12"><td><asp:Label ID="AttributeName12" runat="server" />：</td><td><asp:TextBox ID="Attribute12" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr13"><td><asp:Label ID="AttributeName13" runat="server" />：</td><td><asp:TextBox ID="Attribute13" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr14"><td><asp:Label ID="AttributeName14" runat="server" />：</td><td><asp:TextBox ID="Attribute14" runat="server" MaxLength="255" /></td></tr>
    <tr><td><asp:HiddenField ID="AttributeNum" runat="server" /></td><td><asp:CustomValidator ID="AttributeValidator" runat="server" OnServerValidate="AttributeValidator_ServerValidate" Display="Dynamic" /></td></tr>
    <tr><td>小图：</td><td><asp:HyperLink ID="PicSmallHyperLink" runat="server" Text="当前小图" Target="_blank" />
      更换：<asp:FileUpload ID="PicSmall" runat="server" />
      <asp:CustomValidator ID="PicSmallCustomValidator" runat="server" ControlToValidate="PicSmall" OnServerValidate="PicSmallCustomValidator_ServerValidate" Display="Dynamic" /></td></tr>
    <tr><td>大图：</td><td><asp:HyperLink ID="PicBigHyperLink" runat="server" Text="当前大图" Target="_blank" />
      更换：<asp:FileUpload ID="PicBig" runat="server" />
      <asp:CustomValidator ID="PicBigCustomValidator" runat="server" ControlToValidate="PicBig" OnServerValidate="PicBigCustomValidator_ServerValidate" Display="Dynamic" /></td></tr>
    <tr><td>添加时间：</td><td><asp:TextBox ID="AddTime" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="AddTime" ErrorMessage="请输入时间" Display="Dynamic" />
      <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="AddTime" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="时间格式错误" Display="Dynamic" /></td></tr>
    <tr><td>简介：</td><td><asp:TextBox ID="ProductShortContent" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></td></tr>
    <tr><td>关键字：</td><td><asp:TextBox ID="tb_KeyWords" runat="server" Columns="60" /></td></tr>
    <tr><td>详细介绍：</td><td><FCKeditorV2:FCKeditor ID="ProductContent" runat="server" /></td></tr>
    <tr><td></td><td><asp:Button ID="Edit" runat="server" Text="保存" OnClick="Edit_Click" /></td></tr>
  </table>
  <script type="text/javascript">
    for (var i = 0; i < 15; i++) {
      document.getElementById('AttributeTr' + i).style.display = i < parseInt(document.getElementById('<%= AttributeNum.ClientID %>').value, 10) ? '' : 'none';
    }
  </script>
</asp:Content>

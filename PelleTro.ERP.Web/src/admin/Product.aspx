<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.Product" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>产品属性设置：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><a href="ProductAdd.aspx">添加产品</a> | <a href="ProductList.aspx">产品列表</a> | <a href="ProductClass.aspx">分类管理</a> | <a href="OrderList.aspx">订单管理</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <asp:HiddenField ID="ProductConfigId" runat="server" />
  <table>
    <tr><td>属性数量：</td><td><asp:DropDownList ID="AttributeNum" runat="server">
      <asp:ListItem Value="0">0</asp:ListItem>
      <asp:ListItem Value="1">1</asp:ListItem>
      <asp:ListItem Value="2">2</asp:ListItem>
      <asp:ListItem Value="3">3</asp:ListItem>
      <asp:ListItem Value="4">4</asp:ListItem>
      <asp:ListItem Value="5">5</asp:ListItem>
      <asp:ListItem Value="6">6</asp:ListItem>
      <asp:ListItem Value="7">7</asp:ListItem>
      <asp:ListItem Value="8">8</asp:ListItem>
      <asp:ListItem Value="9">9</asp:ListItem>
      <asp:ListItem Value="10">10</asp:ListItem>
      <asp:ListItem Value="11">11</asp:ListItem>
      <asp:ListItem Value="12">12</asp:ListItem>
      <asp:ListItem Value="13">13</asp:ListItem>
      <asp:ListItem Value="14">14</asp:ListItem>
      <asp:ListItem Value="15">15</asp:ListItem>
    </asp:DropDownList>
      <asp:CustomValidator ID="CustomValidator1" runat="server" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="请填写所有属性的名称" Display="Dynamic" /></td></tr>
    <tr id="AttributeTr0"><td>属性1名称：</td><td><asp:TextBox ID="Attribute0" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr1"><td>属性2名称：</td><td><asp:TextBox ID="Attribute1" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr2"><td>属性3名称：</td><td><asp:TextBox ID="Attribute2" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr3"><td>属性4名称：</td><td><asp:TextBox ID="Attribute3" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr4"><td>属性5名称：</td><td><asp:TextBox ID="Attribute4" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr5"><td>属性6名称：</td><td><asp:TextBox ID="Attribute5" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr6"><td>属性7名称：</td><td><asp:TextBox ID="Attribute6" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr7"><td>属性8名称：</td><td><asp:TextBox ID="Attribute7" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr8"><td>属性9名称：</td><td><asp:TextBox ID="Attribute8" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr9"><td>属性10名称：</td><td><asp:TextBox ID="Attribute9" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr10"><td>属性11名称：</td><td><asp:TextBox ID="Attribute10" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr11"><td>属性12名称：</td><td><asp:TextBox ID="Attribute11" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr12"><td>属性13名称：</td><td><asp:TextBox ID="Attribute12" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr13"><td>属性14名称：</td><td><asp:TextBox ID="Attribute13" runat="server" MaxLength="255" /></td></tr>
    <tr id="AttributeTr14"><td>属性15名称：</td><td><asp:TextBox ID="Attribute14" runat="server" MaxLength="255" /></td></tr>
    <tr><td></td><td><asp:Button ID="Save" runat="server" Text="保存" OnClick="Save_Click" /></td></tr>
  </table>
  <script type="text/javascript">
    function attributeTrShow(list) {
      for (var i = 0; i < 15; i++) {
        document.getElementById('AttributeTr' + i).style.display = i < parseInt(list.value, 10) ? '' : 'none';
      }
    }
    attributeTrShow(document.getElementById('<%= AttributeNum.ClientID %>'));
  </script>
</asp:Content>

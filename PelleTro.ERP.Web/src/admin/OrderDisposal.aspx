<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.OrderDisposal" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2><asp:Label ID="MenuName" runat="server" /> 订单处理</h2>
  <p><asp:HyperLink ID="ProductLink" runat="server" Text="频道设置" /> <a href="OrderList.aspx">订单列表</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>订单编号：</td><td><asp:Label ID="OrderId" runat="server" /></td></tr>
    <tr><td>订单号：</td><td><asp:Literal ID="OrderNum" runat="server" /></td></tr>
    <tr><td>状态：</td><td><asp:Literal ID="State" runat="server" /></td></tr>
    <tr><td>下单时间：</td><td><asp:Literal ID="AddTime" runat="server" /></td></tr>
    <tr><td>下单IP：</td><td><asp:Literal ID="AddIP" runat="server" /></td></tr>
    <tr><td>总价：</td><td><asp:Literal ID="TotalPrices" runat="server" /></td></tr>
    <tr><td>配送方式：</td><td><asp:Literal ID="DeliveryName" runat="server" />
      <asp:Label ID="DeliveryMoneyLabel" runat="server" Text="运费：" /><asp:Label ID="DeliveryMoney" runat="server" />
      <div><asp:Literal ID="DeliveryContent" runat="server" /></div></td></tr>
    <tr><td>支付方式：</td><td><asp:Literal ID="PaymentName" runat="server" />
      <div><asp:Literal ID="PaymentContent" runat="server" /></div></td></tr>
    <tr><td>收货人：</td><td><asp:Literal ID="ConsigneeName" runat="server" /></td></tr>
    <tr><td>Email：</td><td><asp:Literal ID="ConsigneeEmail" runat="server" /></td></tr>
    <tr><td>电话：</td><td><asp:Literal ID="ConsigneeTel" runat="server" /></td></tr>
    <tr><td>邮编：</td><td><asp:Literal ID="ConsigneePost" runat="server" /></td></tr>
    <tr><td>地址：</td><td><asp:Literal ID="ConsigneeAddress" runat="server" /></td></tr>
    <tr><td>备注：</td><td><asp:Literal ID="ConsigneeRemark" runat="server" /></td></tr>
  </table>
  <asp:GridView ID="GoodsList" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:BoundField DataField="ProductName" HeaderText="商品" />
      <asp:BoundField DataField="ProductNumber" HeaderText="编号" />
      <asp:BoundField DataField="Price" HeaderText="单价" DataFormatString="{0:0.00}" />
      <asp:BoundField DataField="Num" HeaderText="数量" />
    </Columns>
  </asp:GridView>
  <p>
    <asp:Button ID="Button1" runat="server" Text="确认到款" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="确认已发货" OnClick="Button2_Click" />
    <asp:Button ID="Button3" runat="server" Text="订单归档" OnClick="Button3_Click" />
    <asp:Button ID="Button0" runat="server" Text="删除订单" OnClick="Button0_Click" OnClientClick="return confirm('确定删除此订单？');" />
  </p>
</asp:Content>

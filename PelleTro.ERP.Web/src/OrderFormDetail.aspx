<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.OrderFormDetail" MasterPageFile="~/Master/Default/Page.master" %>
<%@ Register TagPrefix="uc" TagName="MemberControlMenu" Src="~/Controls/MemberControlMenu.ascx" %>
<asp:Content ID="OrderFormDetailSide" ContentPlaceHolderID="Side" runat="server">
  <uc:MemberControlMenu ID="MemberControlMenu1" runat="server" />
</asp:Content>
<asp:Content ID="OrderFormDetailMain" ContentPlaceHolderID="Main" runat="server">
  <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
  <asp:Panel ID="Panel1" runat="server" Visible="false">
    <asp:Label ID="noOrder" runat="server" Text="没有这个订单。" />
  </asp:Panel>
  <asp:Panel ID="Panel2" runat="server">
    <p><asp:Label ID="Message" runat="server" CssClass="message" /></p>
    <h3><asp:Literal ID="OrderInfo" runat="server" Text="订单信息" /></h3>
    <asp:HiddenField ID="OrderId" runat="server" />
    <table class="form">
      <tr><th><asp:Literal ID="OrderNumLiteral" runat="server" Text="订单号：" /></th><td><asp:Literal ID="OrderNum" runat="server" /></td></tr>
      <tr><th><asp:Literal ID="StateLiteral" runat="server" Text="状态：" /></th><td><asp:Literal ID="State" runat="server" /></td></tr>
      <tr><th><asp:Literal ID="AddTimeLiteral" runat="server" Text="下单时间：" /></th><td><asp:Literal ID="AddTime" runat="server" /></td></tr>
      <tr><th><asp:Literal ID="TotalPricesLiteral" runat="server" Text="总金额：" /></th><td><asp:Literal ID="TotalPrices" runat="server" /></td></tr>
      <tr><th><asp:Literal ID="DeliveryLiteral" runat="server" Text="配送方式：" /></th>
        <td><asp:Literal ID="DeliveryName" runat="server" /> <asp:Label ID="DeliveryMoneyLabel" runat="server" Text="运费：" /><asp:Label ID="DeliveryMoney" runat="server" /><br />
          <asp:Literal ID="DeliveryContent" runat="server" /></td></tr>
      <tr><th><asp:Literal ID="PaymentLiteral" runat="server" Text="支付方式：" /></th>
        <td><asp:Literal ID="PaymentName" runat="server" /><br /><asp:Literal ID="PaymentContent" runat="server" /></td></tr>
      <tr><th><asp:Literal ID="ControlLiteral" runat="server" Text="操作：" /></th>
        <td><asp:Button ID="ControlButton1" runat="server" Text="确认付款" CausesValidation="false" OnClick="ControlButton1_Click" />
          <asp:Button ID="ControlButton2" runat="server" Text="确认收货" CausesValidation="false" OnClick="ControlButton2_Click" />
          <asp:Button ID="ControlButton0" runat="server" Text="取消订单" CausesValidation="false" OnClick="ControlButton0_Click" /></td></tr>
    </table>
    <h3><asp:Literal ID="MerchandiseInfo" runat="server" Text="商品清单" /></h3>
    <asp:GridView ID="GoodsList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
        <asp:BoundField HeaderText="商品编号" DataField="ProductNumber" />
        <asp:TemplateField HeaderText="单价"><ItemTemplate><%# _moneyUnit %><%# Eval("Price", "{0:0.00}") %></ItemTemplate></asp:TemplateField>
        <asp:BoundField HeaderText="数量" DataField="Num" />
      </Columns>
    </asp:GridView>
    <h3><asp:Literal ID="ConsigneeInfo" runat="server" Text="收货人信息" /></h3>
    <table class="form">
      <tr><th><asp:Literal ID="ConsigneeNameLiteral" runat="server" Text="姓名：" /></th><td><asp:Literal ID="ConsigneeName" runat="server" /></td></tr>
      <tr><th><asp:Literal ID="ConsigneeEmailLiteral" runat="server" Text="电子邮件：" /></th><td><asp:Literal ID="ConsigneeEmail" runat="server" /></td></tr>
      <tr><th><asp:Literal ID="ConsigneeTelLiteral" runat="server" Text="电话：" /></th><td><asp:Literal ID="ConsigneeTel" runat="server" /></td></tr>
      <tr><th><asp:Literal ID="ConsigneePostLiteral" runat="server" Text="邮编：" /></th><td><asp:Literal ID="ConsigneePost" runat="server" /></td></tr>
      <tr><th><asp:Literal ID="ConsigneeAddressLiteral" runat="server" Text="地址：" /></th><td><asp:Literal ID="ConsigneeAddress" runat="server" /></td></tr>
      <tr><th><asp:Literal ID="ConsigneeRemarkLiteral" runat="server" Text="备注：" /></th><td><asp:Literal ID="ConsigneeRemark" runat="server" /></td></tr>
    </table>
  </asp:Panel>
</asp:Content>

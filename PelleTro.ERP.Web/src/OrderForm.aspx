<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.OrderForm" %>
<%@ Register TagPrefix="uc" TagName="MemberLogin" Src="~/Controls/MemberLogin.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title>订单</title>
</head>
<body>
<form id="form1" runat="server">
  <h2><asp:Literal ID="OrderTtitle" runat="server" Text="填写订单" /></h2>
  <asp:Panel ID="NoLoginPanel" runat="server" Visible="false">
    <asp:Label ID="PlealseLogin" runat="server" />
    <asp:HiddenField ID="hidden" runat="server" />
    <uc:MemberLogin ID="MemberLogin1" runat="server" />
  </asp:Panel>
  <asp:Panel ID="LoginPanel" runat="server">
    <h3><asp:Literal ID="ConsigneeTitle" runat="server" Text="收货人信息" /></h3>
    <p><asp:Label ID="Label1" runat="server" Text="*" /><asp:Literal ID="ConsigneeNameLiteral" runat="server" Text="姓名：" />
      <asp:TextBox ID="ConsigneeName" runat="server" MaxLength="50" />
      <asp:Label ID="ConsigneeNameExplain" runat="server" />
      <asp:RequiredFieldValidator ID="ConsigneeNameRequired" runat="server" ControlToValidate="ConsigneeName" ErrorMessage="请填写收货人姓名" Display="Dynamic" /></p>
    <p><asp:Label ID="Label2" runat="server" Text="*" /><asp:Literal ID="ConsigneeEmailLiteral" runat="server" Text="电子邮件：" />
      <asp:TextBox ID="ConsigneeEmail" runat="server" MaxLength="50" />
      <asp:Label ID="ConsigneeEmailExplain" runat="server" />
      <asp:RequiredFieldValidator ID="ConsigneeEmailRequired" runat="server" ControlToValidate="ConsigneeEmail" ErrorMessage="请填写电子邮件" Display="Dynamic" />
      <asp:RegularExpressionValidator ID="ConsigneeEmailRegularExpression" runat="server" ControlToValidate="ConsigneeEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不正确" Display="Dynamic" /></p>
    <p><asp:Label ID="Label3" runat="server" Text="*" /><asp:Literal ID="ConsigneeTelLiteral" runat="server" Text="电话：" />
      <asp:TextBox ID="ConsigneeTel" runat="server" MaxLength="50" />
      <asp:Label ID="ConsigneeTelExplain" runat="server" />
      <asp:RequiredFieldValidator ID="ConsigneeTelRequired" runat="server" ControlToValidate="ConsigneeTel" ErrorMessage="请填写电话" Display="Dynamic" /></p>
    <p><asp:Label ID="Label4" runat="server" Text="*" /><asp:Literal ID="ConsigneeAddressLiteral" runat="server" Text="地址：" />
      <asp:TextBox ID="ConsigneeAddress" runat="server" MaxLength="50" />
      <asp:Label ID="ConsigneeAddressExplain" runat="server" />
      <asp:RequiredFieldValidator ID="ConsigneeAddressRequired" runat="server" ControlToValidate="ConsigneeAddress" ErrorMessage="请填写地址" Display="Dynamic" /></p>
    <p><asp:Label ID="Label5" runat="server" Text="*" /><asp:Literal ID="ConsigneePostLiteral" runat="server" Text="邮编：" />
      <asp:TextBox ID="ConsigneePost" runat="server" MaxLength="6" />
      <asp:Label ID="ConsigneePostExplain" runat="server" />
      <asp:Label ID="ConsigneePostExpression" runat="server" Text="6 位数字" />
      <asp:RequiredFieldValidator ID="ConsigneePostRequired" runat="server" ControlToValidate="ConsigneePost" ErrorMessage="请填写邮编" Display="Dynamic" />
      <asp:RegularExpressionValidator ID="ConsigneePostExpressionRequired" runat="server" ControlToValidate="ConsigneePost" ValidationExpression="\d{6}" ErrorMessage="邮编格式不正确" Display="Dynamic" /></p>
    <p><asp:Literal ID="ConsigneeRemarkLiteral" runat="server" Text="备注：" />
      <asp:TextBox ID="ConsigneeRemark" runat="server" TextMode="MultiLine" Rows="3" /></p>

    <h3><asp:Literal ID="DeliveryTitle" runat="server" Text="配送方式" /></h3>
    <asp:Repeater ID="DeliveryRepeater" runat="server">
      <ItemTemplate>
        <p><input type="radio" name="Delivery" value='<%# Eval("DeliveryId") + "|" + Eval("DeliveryMoney") %>' onclick="location.href='<%# _strCMD %>'"
          <%# Request.Form["Delivery"] == Eval("DeliveryId") + "|" + Eval("DeliveryMoney") ? "checked=\"checked\"" : "" %> />
          <%# Eval("DeliveryName") %> <%# _moneyUnit + Eval("DeliveryMoney") %> <%# Eval("DeliveryContent") %></p>
      </ItemTemplate>
    </asp:Repeater>
    <asp:CustomValidator ID="DeliveryRepeaterCustom" runat="server" OnServerValidate="DeliveryRepeaterCustom_ServerValidate" ErrorMessage="请选择配送方式" Display="Dynamic" />

    <h3><asp:Literal ID="PaymentTitle" runat="server" Text="支付方式" /></h3>
    <asp:Repeater ID="PaymentRepeater" runat="server">
      <ItemTemplate>
        <p><input type="radio" name="Payment" value='<%# Eval("PaymentId") %>'
          <%# Request.Form["Payment"] == Eval("PaymentId").ToString() ? "checked=\"checked\"" : "" %> />
          <%# Eval("PaymentName") %> <%# Eval("PaymentContent") %></p>
      </ItemTemplate>
    </asp:Repeater>
    <asp:CustomValidator ID="PaymentRepeaterCustom" runat="server" OnServerValidate="PaymentRepeaterCustom_ServerValidate" ErrorMessage="请选择支付方式" Display="Dynamic" />

    <asp:GridView ID="GoodsList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundField DataField="ProductName" HeaderText="产品" />
        <asp:BoundField DataField="ProductNumber" HeaderText="编号" />
        <asp:TemplateField HeaderText="单价">
          <ItemTemplate><%# _moneyUnit + Convert.ToDecimal(Eval("Price")).ToString("0.00") %></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="数量">
          <ItemTemplate><%# PelleTro.ERP.WebsiteData.CartObj.GetGoodsNum(Eval("ProductId").ToString()) %></ItemTemplate>
        </asp:TemplateField>
      </Columns>
    </asp:GridView>
    <p><asp:Label ID="DeliveryMoneyLabel" runat="server" Text="运费：" /><asp:Label ID="DeliveryMoney" runat="server" />
      总计：<span id="Total"><%= _moneyUnit + PelleTro.ERP.WebsiteData.CartObj.GetGross() %></span></p>
    <asp:Button ID="SubmitButton" runat="server" Text="提交订单" OnClick="SubmitButton_Click" />
    <asp:Button ID="DeliverySubmitButton" runat="server" Text="配送方式" CausesValidation="false" OnClick="DeliverySubmitButton_Click" style="display:none" />
    <asp:HiddenField ID="DeliverySubmitHiddenField" runat="server" />
  </asp:Panel>
</form>
</body>
</html>

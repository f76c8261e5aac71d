<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.DeliveryAdd" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2><asp:Label ID="MenuName" runat="server" /> 添加配送方式</h2>
  <p>
    <asp:Button ID="DeliveryAddBt" runat="server" Text="添加配送方式" CausesValidation="false" OnClick="DeliveryAddBt_Click" />
    <asp:Button ID="DeliveryListBt" runat="server" Text="配送方式列表" CausesValidation="false" OnClick="DeliveryListBt_Click" />
    <asp:Button ID="PaymentAddBt" runat="server" Text="添加支付方式" CausesValidation="false" OnClick="PaymentAddBt_Click" />
    <asp:Button ID="PaymentListBt" runat="server" Text="支付方式列表" CausesValidation="false" OnClick="PaymentListBt_Click" />
  </p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>名称：</td><td><asp:TextBox ID="DeliveryName" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="DeliveryName" ErrorMessage="请输入名称" Display="Dynamic" /></td></tr>
    <tr><td>运送接口：</td><td><asp:DropDownList ID="ddlInterface" runat="server">
      <asp:ListItem Value="" Text="请选择" />
      <asp:ListItem Value="POST" Text="平邮" />
      <asp:ListItem Value="EXPRESS" Text="快递" />
      <asp:ListItem Value="EMS" Text="EMS" />
    </asp:DropDownList></td></tr>
    <tr><td>运费：</td><td><asp:TextBox ID="DeliveryMoney" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="DeliveryMoney" ErrorMessage="请输入运费" Display="Dynamic" />
      <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="DeliveryMoney" ValidationExpression="^\d+(\.\d{1,2})?$" ErrorMessage="运费须为数字" Display="Dynamic" /></td></tr>
    <tr><td>付款方：</td><td><asp:DropDownList ID="ddlManner" runat="server">
      <asp:ListItem Value="" Text="请选择" />
      <asp:ListItem Value="SELLER_PAY" Text="卖家承担运费" />
      <asp:ListItem Value="BUYER_PAY" Text="买家承担运费" />
    </asp:DropDownList></td></tr>
    <tr><td>前台显示：</td><td><asp:RadioButtonList ID="IsShow" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
      <asp:ListItem Value="1" Text="显示" Selected="True" />
      <asp:ListItem Value="0" Text="隐藏" />
    </asp:RadioButtonList></td></tr>
    <tr><td>说明：</td><td><FCKeditorV2:FCKeditor ID="DeliveryContent" runat="server" /></td></tr>
  </table>
  <asp:Button ID="Add" runat="server" Text="添加" OnClick="Add_Click" />
</asp:Content>

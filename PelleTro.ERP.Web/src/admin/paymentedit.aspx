<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.PaymentEdit" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <script type="text/javascript">
    function ShowTB(value) {
      document.getElementById('account').style.display = value == '0' ? 'none' : '';
    }
  </script>
  <h2><asp:Label ID="MenuName" runat="server" /> 编辑支付方式</h2>
  <p>
    <asp:Button ID="DeliveryAddBt" runat="server" Text="添加配送方式" CausesValidation="false" OnClick="DeliveryAddBt_Click" />
    <asp:Button ID="DeliveryListBt" runat="server" Text="配送方式列表" CausesValidation="false" OnClick="DeliveryListBt_Click" />
    <asp:Button ID="PaymentAddBt" runat="server" Text="添加支付方式" CausesValidation="false" OnClick="PaymentAddBt_Click" />
    <asp:Button ID="PaymentListBt" runat="server" Text="支付方式列表" CausesValidation="false" OnClick="PaymentListBt_Click" />
  </p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>名称：</td><td><asp:TextBox ID="PaymentName" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="PaymentName" ErrorMessage="请输入名称" Display="Dynamic" /></td></tr>
    <tr><td>支付接口：</td><td><asp:DropDownList ID="ddlInterface" runat="server">
      <asp:ListItem Value="0" Text="请选择" />
      <asp:ListItem Value="1" Text="网银在线" />
      <asp:ListItem Value="2" Text="支付宝" />
      <asp:ListItem Value="3" Text="财付通" />
      <asp:ListItem Value="4" Text="快钱" />
      <asp:ListItem Value="5" Text="PayPal" />
    </asp:DropDownList></td></tr>
    <tbody id="account">
    <tr><td>商户号：</td><td><asp:TextBox ID="tbUserName" runat="server" MaxLength="32" /></td></tr>
    <tr><td>合作伙伴ID：</td><td><asp:TextBox ID="tbParterID" runat="server" MaxLength="32" /></td></tr>
    <tr><td>密钥：</td><td><asp:TextBox ID="tbIKey" runat="server" MaxLength="32" /></td></tr>
    <tr><td>收款Email：</td><td><asp:TextBox ID="tbEmail" runat="server" MaxLength="32" /></td></tr>
    </tbody>
    <tr><td>前台显示：</td><td><asp:RadioButtonList ID="IsShow" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
      <asp:ListItem Value="1" Text="显示" Selected="True" />
      <asp:ListItem Value="0" Text="隐藏" />
    </asp:RadioButtonList></td></tr>
    <tr><td>说明：</td><td><FCKeditorV2:FCKeditor ID="PaymentContent" runat="server" /></td></tr>
  </table>
  <asp:HiddenField ID="PaymentId" runat="server" />
  <asp:Button ID="UpDate" runat="server" Text="保存" OnClick="UpDate_Click" />
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.PaymentList" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2><asp:Label ID="MenuName" runat="server" /> 支付方式</h2>
  <p>
    <asp:Button ID="DeliveryAddBt" runat="server" Text="添加配送方式" CausesValidation="false" OnClick="DeliveryAddBt_Click" />
    <asp:Button ID="DeliveryListBt" runat="server" Text="配送方式列表" CausesValidation="false" OnClick="DeliveryListBt_Click" />
    <asp:Button ID="PaymentAddBt" runat="server" Text="添加支付方式" CausesValidation="false" OnClick="PaymentAddBt_Click" />
    <asp:Button ID="PaymentListBt" runat="server" Text="支付方式列表" CausesValidation="false" OnClick="PaymentListBt_Click" />
  </p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <asp:GridView ID="gvPaymentList" runat="server" AutoGenerateColumns="false" DataKeyNames="PaymentId" AllowPaging="true"
    OnPageIndexChanging="PaymentList_PageIndexChanging" OnRowDeleting="PaymentList_RowDeleting">
    <Columns>
      <asp:BoundField DataField="PaymentId" HeaderText="编号" />
      <asp:HyperLinkField DataTextField="PaymentName" DataNavigateUrlFields="PaymentId" DataNavigateUrlFormatString="paymentedit.aspx?PaymentId={0}" HeaderText="名称" />
      <asp:CheckBoxField DataField="PaymentIsShow" HeaderText="显示" ReadOnly="true" />
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
</asp:Content>

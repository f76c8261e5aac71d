<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.OrderList" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2><asp:Label ID="MenuName" runat="server" /> 订单管理</h2>
  <p><asp:HyperLink ID="ProductLink" runat="server" Text="频道设置" /></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <p>
    卖家状态：<asp:DropDownList ID="BargainorStateList" runat="server">
      <asp:ListItem Value="0,1,2,3" Text="全部" />
      <asp:ListItem Value="0" Text="未处理" />
      <asp:ListItem Value="1" Text="已收款" />
      <asp:ListItem Value="2" Text="已发货" />
      <asp:ListItem Value="3" Text="已归档" />
    </asp:DropDownList>
    买家状态：<asp:DropDownList ID="PurchaserStateList" runat="server">
      <asp:ListItem Value="0,1,2" Text="全部" />
      <asp:ListItem Value="0" Text="未付款" />
      <asp:ListItem Value="1" Text="已付款" />
      <asp:ListItem Value="2" Text="已收货" />
    </asp:DropDownList>
    订单号：<asp:TextBox ID="OrderNum" runat="server" />
    <asp:HiddenField ID="IsSearch" runat="server" />
    <asp:Button ID="Search" runat="server" Text="搜索" OnClick="Search_Click" />
  </p>
  <asp:GridView ID="gvOrderList" runat="server" AutoGenerateColumns="false" DataKeyNames="OrderId" AllowPaging="true"
    OnPageIndexChanging="ProductList_PageIndexChanging" OnRowCancelingEdit="ProductList_RowCancelingEdit" OnRowDeleting="ProductList_RowDeleting"
    OnRowEditing="ProductList_RowEditing" OnRowUpdating="ProductList_RowUpdating">
    <Columns>
      <asp:HyperLinkField DataTextField="OrderNum" DataNavigateUrlFields="OrderId" DataNavigateUrlFormatString="OrderDisposal.aspx?OrderId={0}" HeaderText="订单号" />
      <asp:BoundField DataField="TotalPrices" HeaderText="总价" />
      <asp:TemplateField HeaderText="状态">
        <ItemTemplate><%# GetGlobalResourceObject("WebResourcesGlobal", "BargainorState" + Eval("BargainorState")) %>[<%# GetGlobalResourceObject("WebResourcesGlobal", "PurchaserState" + Eval("PurchaserState")) %>]</ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField DataField="AddTime" HeaderText="下单时间" />
      <asp:BoundField DataField="AddIP" HeaderText="IP" />
    </Columns>
  </asp:GridView>
</asp:Content>

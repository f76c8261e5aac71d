<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.AssociatorOrder" MasterPageFile="~/Master/Default/Page.master" %>
<%@ Register TagPrefix="uc" TagName="MemberControlMenu" Src="~/Controls/MemberControlMenu.ascx" %>
<asp:Content ID="AssociatorOrderSide" ContentPlaceHolderID="Side" runat="server">
  <uc:MemberControlMenu ID="MemberControlMenu1" runat="server" />
</asp:Content>
<asp:Content ID="AssociatorOrderMain" ContentPlaceHolderID="Main" runat="server">
  <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
  <h2><asp:Literal ID="MyOrder" runat="server" Text="我的订单" /></h2>
  <asp:GridView ID="OrderList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="OrderList_PageIndexChanging">
    <Columns>
      <asp:TemplateField HeaderText="订单号">
        <ItemTemplate><a href="<%# ResolveUrl("~/OrderFormDetail.aspx?id=" + Eval("OrderId")) %>"><%# Eval("OrderNum") %></a></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="总金额">
        <ItemTemplate><%# _moneyUnit %><%# Eval("TotalPrices") %></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="付款状态">
        <ItemTemplate><%# GetGlobalResourceObject("WebResourcesGlobal", "PurchaserState" + Eval("PurchaserState")) %></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="处理状态">
        <ItemTemplate><%# GetGlobalResourceObject("WebResourcesGlobal", "BargainorState" + Eval("BargainorState")) %></ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField HeaderText="下单时间" DataField="AddTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
    </Columns>
    <EmptyDataTemplate>还没有订单。</EmptyDataTemplate>
  </asp:GridView>
</asp:Content>

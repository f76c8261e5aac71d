<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Cart" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title>购物车</title>
</head>
<body>
<form id="form1" runat="server">
  <h2><asp:Literal ID="CartTtitle" runat="server" Text="购物车" /></h2>
  <asp:GridView ID="GoodsList" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId"
    OnRowUpdating="GoodsList_RowUpdating" OnRowDeleting="GoodsList_RowDeleting" OnRowCommand="GoodsList_RowCommand">
    <Columns>
      <asp:BoundField DataField="ProductName" HeaderText="产品" />
      <asp:BoundField DataField="ProductNumber" HeaderText="编号" />
      <asp:TemplateField HeaderText="单价">
        <ItemTemplate><%# _moneyUnit + Convert.ToDecimal(Eval("Price")).ToString("0.00") %></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="数量">
        <ItemTemplate>
          <asp:TextBox ID="GoodsNum" runat="server" Columns="4" Text='<%# PelleTro.ERP.WebsiteData.CartObj.GetGoodsNum(Eval("ProductId").ToString()) %>' />
          <asp:Button ID="UpdateButton" runat="server" CommandName="Update" Text="修改" />
          <asp:Button ID="DeleteButton" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p><asp:Label ID="Gross" runat="server" /></p>
  <asp:Button ID="ExitButton" runat="server" Text="关闭" OnClientClick="window.close();return false;" />
  <asp:Button ID="CharButton" runat="server" Text="清空购物车" OnClick="CharButton_Click" />
  <asp:Button ID="NextButton" runat="server" Text="去结算" OnClick="NextButton_Click" />
</form>
</body>
</html>

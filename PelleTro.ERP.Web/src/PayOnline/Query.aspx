<%@ Page Language="C#" AutoEventWireup="false" Inherits="PelleTro.ERP.Web.PayOnline.Query" %>
<!DOCTYPE html>
<html>
<head><title>财付通交易查询</title></head>
<body>
<form id="Form1" runat="server">
  <h2><asp:Label ID="Label1" runat="server" Text="财付通交易查询" /></h2>
  <p><asp:Label ID="Label6" runat="server" Text="交易日期：" /><asp:TextBox ID="tbDate" runat="server" MaxLength="8" /></p>
  <p><asp:Label ID="Label4" runat="server" Text="交易号：" /><asp:TextBox ID="tbTranID" runat="server" MaxLength="28" /></p>
  <p><asp:Label ID="Label3" runat="server" Text="订单号：" /><asp:TextBox ID="tbBillNo" runat="server" /></p>
  <p><asp:Label ID="Label7" runat="server" Text="备注：" /><asp:TextBox ID="tbMemo" runat="server" /></p>
  <p><asp:Button ID="btQuery" runat="server" Text="查询" /></p>
  <asp:Label ID="labErrmsg" runat="server" />
</form>
</body>
</html>

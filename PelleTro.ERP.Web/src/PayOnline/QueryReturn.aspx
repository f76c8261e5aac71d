<%@ Page Language="C#" AutoEventWireup="false" Inherits="PelleTro.ERP.Web.PayOnline.QueryReturn" %>
<!DOCTYPE html>
<html>
<head><title>财付通交易查询结果</title></head>
<body>
<form id="Form1" runat="server">
  <h2><asp:Label ID="Label1" runat="server" Text="财付通交易查询结果" /></h2>
  <p><asp:Label ID="Label2" runat="server" Text="交易号：" /><asp:Label ID="labTransid" runat="server" /></p>
  <p><asp:Label ID="Label3" runat="server" Text="订单号：" /><asp:Label ID="labBillno" runat="server" /></p>
  <p><asp:Label ID="Label4" runat="server" Text="金额（分）：" /><asp:Label ID="labTotalFee" runat="server" /></p>
  <p><asp:Label ID="Label7" runat="server" Text="备注：" /><asp:Label ID="labAttach" runat="server" /></p>
  <p><asp:Label ID="Label5" runat="server" Text="结果：" /><asp:Label ID="labResult" runat="server" /></p>
  <asp:Label ID="labErrmsg" runat="server" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.login" %>
<%@ Register TagPrefix="uc" TagName="MemberLogin" Src="~/Controls/MemberLogin.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>会员登录</title>
</head>
<body>
<form id="form1" runat="server">
  <uc:MemberLogin ID="MemberLogin1" runat="server" IsCode="true" IsReg="true" IsLostPwd="true" />
  <p><a href="<%= index_str %>">返回首页</a></p>
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.PayOnline.TenReturn" %>
<!DOCTYPE html>
<html>
<head><title></title></head>
<body>
</body>
</html>

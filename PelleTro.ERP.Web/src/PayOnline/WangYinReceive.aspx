<%@ Page Language="C#" AutoEventWireup="false" Inherits="PelleTro.ERP.Web.PayOnline.WangYinReceive" %>
<!DOCTYPE html>
<html>
<head><title></title></head>
<body>
</body>
</html>

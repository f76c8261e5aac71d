<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.PayOnline.QuickReturn" %>
<!DOCTYPE html>
<html>
<head><title></title></head>
<body>
</body>
</html>

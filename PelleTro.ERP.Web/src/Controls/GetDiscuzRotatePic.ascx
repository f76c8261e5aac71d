<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.GetDiscuzRotatePic" %>
<div class="rotatePic"></div>

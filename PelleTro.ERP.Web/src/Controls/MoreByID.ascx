<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.MoreByID" %>
<a class="more" href="<%= ShowUrl %>">更多&gt;&gt;</a>

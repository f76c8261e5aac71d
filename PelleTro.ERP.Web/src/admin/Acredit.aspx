<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.Acredit" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>授权信息</h2>
  <p>授权状态：<asp:Label ID="IsOkLabel" runat="server" /></p>
  <p>当前域名：<asp:Label ID="DomainNameLabel" runat="server" /></p>
</asp:Content>

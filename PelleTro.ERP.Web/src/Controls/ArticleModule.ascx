<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.ArticleModule" %>
<div class="articleModule"><asp:Literal ID="ArticleList" runat="server" /></div>

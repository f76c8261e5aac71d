<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.ArticleHeadModule" %>
<div class="articleHeadModule"><asp:Literal ID="ArticleList" runat="server" /></div>

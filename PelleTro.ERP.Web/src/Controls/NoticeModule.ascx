<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.NoticeModule" %>
<div class="noticeModule"><asp:Literal ID="NoticeBox" runat="server" /></div>

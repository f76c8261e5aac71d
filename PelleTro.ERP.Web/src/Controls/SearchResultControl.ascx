<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.SearchResultControl" %>
<div class="searchResultControl">
  <asp:Literal ID="Literal1" runat="server" Text="<%$ Resources:Literal1.Text %>" />
  <asp:TextBox ID="TB_KeyWord" runat="server" />
  <asp:Button ID="Button1" runat="server" Text="<%$ Resources:Button1.Text %>" OnClick="Button1_Click" />
</div>

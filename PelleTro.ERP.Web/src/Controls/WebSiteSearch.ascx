<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.WebSiteSearch" %>
<div class="webSiteSearch">
  <h3><asp:Literal ID="Content" runat="server" Text="<%$ Resources:Content.Text %>" /></h3>
  <asp:Literal ID="KeyWord" runat="server" Text="<%$ Resources:KeyWord.Text %>" />
  <asp:TextBox ID="txtKeyWord" runat="server" />
  <asp:RadioButtonList ID="rbtnSearchType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" />
  <asp:Button ID="BTSearch" runat="server" Text="<%$ Resources:BTSearch.Text %>" OnClick="Button1_Click" />
</div>

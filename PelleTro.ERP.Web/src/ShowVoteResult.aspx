<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.ShowVoteResult" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title></title>
</head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="ShowPanel" runat="server" CssClass="voteModule">
  <asp:Label ID="ShowTitle" runat="server" CssClass="voteTitle" />
  <asp:Literal ID="ShowVoteList" runat="server" />
</asp:Panel>
</form>
</body>
</html>

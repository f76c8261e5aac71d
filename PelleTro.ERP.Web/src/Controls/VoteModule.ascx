<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.VoteModule" %>
<div class="voteModule">
<asp:Panel ID="VotePanel" runat="server">
  <asp:Label ID="VoteTitle" runat="server" CssClass="voteTitle" />
  <asp:PlaceHolder ID="VoteListPlaceHolder" runat="server" />
  <asp:HiddenField ID="LabelStr" runat="server" />
  <asp:HiddenField ID="ValueStr" runat="server" />
  <asp:HiddenField ID="EditId" runat="server" />
  <asp:CustomValidator ID="VoteListCustom" runat="server" ValidationGroup="Vote" OnServerValidate="VoteListCustom_ServerValidate" ErrorMessage="*" Display="Dynamic" />
  <asp:Button ID="VoteButton" runat="server" ValidationGroup="Vote" OnClick="VoteButton_Click" Text="<%$ Resources:VoteButton.Text %>" />
  <asp:Button ID="ShowButton" runat="server" CausesValidation="false" OnClick="ShowButton_Click" Text="<%$ Resources:ShowButton.Text %>" />
</asp:Panel>
<asp:Panel ID="ShowPanel" runat="server">
  <asp:Label ID="ShowTitle" runat="server" CssClass="voteTitle" />
  <asp:Literal ID="ShowVoteList" runat="server" />
</asp:Panel>
</div>

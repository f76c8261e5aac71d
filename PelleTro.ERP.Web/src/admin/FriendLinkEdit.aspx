<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.FriendLinkEdit" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <script type="text/javascript">
    function radioFriendLink(o) {
      var input = o.tagName == 'INPUT' ? o : o.getElementsByTagName('input')[0];
      document.getElementById('logoRow').style.display = input.value == 'true' ? '' : 'none';
    }
  </script>
  <h2>编辑友情链接 <asp:Label ID="ShowFriendLinkId" runat="server" /></h2>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>类型：</td><td><asp:RadioButtonList ID="TypeList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
      <asp:ListItem Value="false" Text="文字链接" />
      <asp:ListItem Value="true" Text="Logo链接" />
    </asp:RadioButtonList></td></tr>
    <tr><td>网址：</td><td><asp:TextBox ID="Url" runat="server" MaxLength="100" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Url" ErrorMessage="请输入网址" Display="Dynamic" />
      <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="Url" ValidationExpression="^https?://\S+$" ErrorMessage="网址格式错误" Display="Dynamic" /></td></tr>
    <tr><td>标题：</td><td><asp:TextBox ID="FriendLinkTitle" runat="server" MaxLength="32" />
      <asp:CustomValidator ID="CustomValidator1" runat="server" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="文字链接须填写标题" Display="Dynamic" /></td></tr>
    <tr id="logoRow"><td>Logo：</td><td><asp:FileUpload ID="Logo" runat="server" />
      <asp:CustomValidator ID="LogoCustomValidator" runat="server" OnServerValidate="LogoCustomValidator_ServerValidate" ErrorMessage="Logo错误" Display="Dynamic" />
      <asp:HyperLink ID="LogoPath" runat="server" Text="当前Logo" Target="_blank" /></td></tr>
    <tr><td>说明：</td><td><asp:TextBox ID="friendLinkDescribe" runat="server" MaxLength="100" /></td></tr>
  </table>
  <asp:Button ID="Edit" runat="server" Text="保存" OnClick="Edit_Click" />
</asp:Content>

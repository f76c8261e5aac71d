<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.ApplatFriendLink" MasterPageFile="~/Master/Default/Page.master" %>
<asp:Content ID="ApplatFriendLinkMain" ContentPlaceHolderID="Main" runat="server">
  <script type="text/javascript">
    function radio(item) {
      var input = item.tagName == "INPUT" ? item : item.getElementsByTagName("input")[0];
      document.getElementById("logoRow").style.display = input.value == "true" ? "" : "none";
    }
  </script>
  <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
  <h2><asp:Literal ID="PageMainContentTitle" runat="server" /></h2>
  <asp:Label ID="Msg" runat="server" CssClass="msg" Text="申请已提交，请等待管理员审核。" />
  <table class="form">
    <tr><td><asp:Label ID="lbType" runat="server" Text="链接类型：" /></td>
      <td><asp:RadioButtonList ID="TypeList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="false" Text="文字链接" Selected="True" />
        <asp:ListItem Value="true" Text="Logo链接" />
      </asp:RadioButtonList></td></tr>
    <tr><td><asp:Label ID="lbAddr" runat="server" Text="网站地址：" /></td>
      <td><asp:TextBox ID="Url" runat="server" Text="http://" MaxLength="100" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Url" ErrorMessage="请输入网站地址" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="Url" ValidationExpression="https?://\S+\.\S+" ErrorMessage="网站地址格式错误" Display="Dynamic" /></td></tr>
    <tr><td><asp:Label ID="lbWebName" runat="server" Text="网站名称：" /></td>
      <td><asp:TextBox ID="FriendLinkTitle" runat="server" MaxLength="32" />
        <asp:CustomValidator ID="CustomValidator1" runat="server" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="文字链接须填写网站名称" Display="Dynamic" /></td></tr>
    <tr id="logoRow"><td><asp:Label ID="lbPic" runat="server" Text="网站Logo：" /></td>
      <td><asp:FileUpload ID="Logo" runat="server" />
        <asp:CustomValidator ID="LogoCustomValidator" runat="server" OnServerValidate="LogoCustomValidator_ServerValidate" ErrorMessage="Logo路径选择错误！" Display="Dynamic" /></td></tr>
    <tr><td><asp:Label ID="lbScript" runat="server" Text="网站说明：" /></td>
      <td><asp:TextBox ID="friendLinkDescribe" runat="server" MaxLength="100" /></td></tr>
    <tr><td></td><td><asp:Button ID="Add" runat="server" Text="提交申请" OnClick="Add_Click" /></td></tr>
  </table>
</asp:Content>

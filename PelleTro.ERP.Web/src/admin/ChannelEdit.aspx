<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.ChannelEdit" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <script type="text/javascript">
    function radioAttributer(r) { document.getElementById('hrefRow').style.display = r.value == '901' ? '' : 'none'; }
  </script>
  <h2>编辑频道</h2>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>频道编号：</td><td><asp:Label ID="ShowMenuId" runat="server" /></td></tr>
    <tr><td>频道名称：</td><td><asp:TextBox ID="MenuName" runat="server" MaxLength="32" /><asp:HiddenField ID="hfoldname" runat="server" />
      <asp:RequiredFieldValidator ID="MenuNameValidator1" runat="server" ControlToValidate="MenuName" ErrorMessage="请输入频道名称" Display="Dynamic" /></td></tr>
    <tr><td>文件名：</td><td><asp:TextBox ID="FileName" runat="server" MaxLength="32" /><asp:HiddenField ID="hffilename" runat="server" />
      <asp:RequiredFieldValidator ID="FileNameRequiredFieldValidator" runat="server" ControlToValidate="FileName" ErrorMessage="请输入文件名" Display="Dynamic" />
      <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="FileName" ValidationExpression="[A-Za-z0-9_]{1,32}" ErrorMessage="文件名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
    <tr><td>位置：</td><td><asp:RadioButtonList ID="LocationList" runat="server" RepeatDirection="Horizontal" />
      <asp:RequiredFieldValidator ID="LocationValidator" runat="server" ControlToValidate="LocationList" ErrorMessage="请选择频道位置" Display="Dynamic" /></td></tr>
    <tr><td>属性：</td><td><asp:RadioButtonList ID="AttributerList" runat="server" RepeatDirection="Horizontal" />
      <asp:RequiredFieldValidator ID="AttributerValidator" runat="server" ControlToValidate="AttributerList" ErrorMessage="请选择频道属性" Display="Dynamic" /></td></tr>
    <tr id="hrefRow"><td>链接地址：</td><td><asp:TextBox ID="Href" runat="server" MaxLength="150" Columns="50" /></td></tr>
    <tr><td>浏览权限：</td><td><asp:CheckBoxList ID="chkListGroup" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hfLimitGroup" runat="server" /></td></tr>
    <tr><td>是否显示：</td><td><asp:RadioButtonList ID="Show" runat="server" RepeatDirection="Horizontal">
      <asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">隐藏</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td>首页中间显示：</td><td><asp:RadioButtonList ID="MiddelShow" runat="server" RepeatDirection="Horizontal">
      <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td>网站地图显示：</td><td><asp:RadioButtonList ID="RBL_IsMapShow" runat="server" RepeatDirection="Horizontal">
      <asp:ListItem Value="0">显示</asp:ListItem><asp:ListItem Value="1">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td>侧栏频道：</td><td><asp:RadioButtonList ID="RBL_Isleft" runat="server" RepeatDirection="Horizontal">
      <asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td>打开方式：</td><td><asp:RadioButtonList ID="TargetList" runat="server" RepeatDirection="Horizontal" /></td></tr>
    <tr><td></td><td><asp:Button ID="Update" runat="server" Text="修改" OnClick="Add_Click" /></td></tr>
  </table>
</asp:Content>

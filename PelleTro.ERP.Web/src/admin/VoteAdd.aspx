<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.VoteAdd" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>添加投票</h2>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <table>
    <tr><td>标题：</td><td><asp:TextBox ID="VoteTitle" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="VoteTitle" ErrorMessage="请输入标题" Display="Dynamic" /></td></tr>
    <tr><td>类型：</td><td><asp:RadioButtonList ID="TypeList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
      <asp:ListItem Value="false" Text="单选" />
      <asp:ListItem Value="true" Text="多选" />
    </asp:RadioButtonList>
      <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TypeList" ErrorMessage="请选择类型" Display="Dynamic" /></td></tr>
    <tr><td>锁定：</td><td><asp:RadioButtonList ID="LockedList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
      <asp:ListItem Value="false" Text="否" Selected="True" />
      <asp:ListItem Value="true" Text="是" />
    </asp:RadioButtonList></td></tr>
    <tr><td>选项（每行一项）：</td><td><asp:TextBox ID="LabelStr" runat="server" TextMode="MultiLine" Rows="6" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="LabelStr" ErrorMessage="请输入选项" Display="Dynamic" /></td></tr>
    <tr><td>初始票数（每行一项）：</td><td><asp:TextBox ID="ValueStr" runat="server" TextMode="MultiLine" Rows="6" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="ValueStr" ErrorMessage="请输入票数" Display="Dynamic" /></td></tr>
  </table>
  <asp:Button ID="Add" runat="server" Text="添加" OnClick="Add_Click" />
</asp:Content>

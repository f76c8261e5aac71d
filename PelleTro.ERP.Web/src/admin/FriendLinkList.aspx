<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.FriendLinkList" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>友情链接</h2>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <p>显示：<asp:DropDownList ID="ddlCondition" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCondition_SelectedIndexChanged">
    <asp:ListItem Value="0" Text="全部" />
    <asp:ListItem Value="1" Text="已审核" />
    <asp:ListItem Value="2" Text="未审核" />
  </asp:DropDownList></p>
  <asp:GridView ID="gvFriendLinkList" runat="server" AutoGenerateColumns="false" DataKeyNames="FriendLinkId" AllowPaging="true"
    OnPageIndexChanging="FriendLinkList_PageIndexChanging" OnRowCancelingEdit="FriendLinkList_RowCancelingEdit"
    OnRowEditing="FriendLinkList_RowEditing" OnRowUpdating="FriendLinkList_RowUpdating">
    <Columns>
      <asp:TemplateField HeaderText="选择"><ItemTemplate><asp:CheckBox ID="chkDelete" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="审核"><ItemTemplate><asp:CheckBox ID="chkAuditing" runat="server" Checked='<%# Convert.ToInt32(Eval("Auditing")) != 0 %>' /></ItemTemplate></asp:TemplateField>
      <asp:HyperLinkField DataTextField="Title" DataNavigateUrlFields="FriendLinkId" DataNavigateUrlFormatString="FriendLinkEdit.aspx?FriendLinkId={0}" HeaderText="标题" />
      <asp:CheckBoxField DataField="Type" HeaderText="Logo" ReadOnly="true" />
      <asp:BoundField DataField="Url" HeaderText="网址" />
      <asp:BoundField DataField="LogoPath" HeaderText="Logo路径" />
      <asp:HyperLinkField Text="编辑" DataNavigateUrlFields="FriendLinkId" DataNavigateUrlFormatString="FriendLinkEdit.aspx?FriendLinkId={0}" />
    </Columns>
  </asp:GridView>
  <p>
    <asp:Button ID="btnAll" runat="server" Text="全选" CausesValidation="false" OnClick="btnAll_Click" />
    <asp:Button ID="btnReverse" runat="server" Text="反选" CausesValidation="false" OnClick="btnReverse_Click" />
    <asp:Button ID="btnCancell" runat="server" Text="取消" CausesValidation="false" OnClick="btnCancell_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" CausesValidation="false" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的项？');" />
  </p>
  <p><asp:Button ID="btnAuditing" runat="server" Text="保存审核状态" CausesValidation="false" OnClick="btnAuditing_Click" /></p>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.MemberGroup" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>会员组</h2>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <asp:HiddenField ID="HiddenField1" runat="server" />
  <asp:GridView ID="gvGroup" runat="server" AutoGenerateColumns="false" DataKeyNames="Id"
    OnRowEditing="gvGroup_RowEditing" OnRowCancelingEdit="gvGroup_RowCancelingEdit" OnRowUpdating="gvGroup_RowUpdating">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkDelete" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="会员组">
        <ItemTemplate><%# Eval("GroupName") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="gvtbName" runat="server" Text='<%# Eval("GroupName") %>' MaxLength="32" /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField>
        <ItemTemplate><asp:LinkButton ID="EditBt" runat="server" CommandName="Edit" CausesValidation="false" Text="编辑" /></ItemTemplate>
        <EditItemTemplate>
          <asp:LinkButton ID="UpdateBt" runat="server" CommandName="Update" CausesValidation="false" Text="保存" />
          <asp:LinkButton ID="CancelBt" runat="server" CommandName="Cancel" CausesValidation="false" Text="取消" />
        </EditItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p>
    <asp:Button ID="btnAll" runat="server" Text="全选" CausesValidation="false" OnClick="btnAll_Click" />
    <asp:Button ID="btnReverse" runat="server" Text="反选" CausesValidation="false" OnClick="btnReverse_Click" />
    <asp:Button ID="btnCancell" runat="server" Text="取消" CausesValidation="false" OnClick="btnCancell_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" CausesValidation="false" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的项？');" />
  </p>
  <p>新会员组：<asp:TextBox ID="tbName" runat="server" MaxLength="32" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbName" ValidationGroup="AddGroup" ErrorMessage="请输入会员组名" Display="Dynamic" />
    <asp:Button ID="btnAdd" runat="server" Text="添加" ValidationGroup="AddGroup" OnClick="btnAdd_Click" /></p>
</asp:Content>

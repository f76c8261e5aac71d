<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.VoteList" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>投票管理</h2>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <asp:GridView ID="gvVoteList" runat="server" AutoGenerateColumns="false" DataKeyNames="VoteId" AllowPaging="true"
    OnPageIndexChanging="VoteList_PageIndexChanging" OnRowCancelingEdit="VoteList_RowCancelingEdit"
    OnRowEditing="VoteList_RowEditing" OnRowUpdating="VoteList_RowUpdating">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkDelete" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="VoteId" HeaderText="编号（调用VoteId）" />
      <asp:HyperLinkField DataTextField="Title" DataNavigateUrlFields="VoteId" DataNavigateUrlFormatString="VoteEdit.aspx?VoteId={0}" HeaderText="标题" />
      <asp:CheckBoxField DataField="Type" HeaderText="多选" ReadOnly="true" />
      <asp:CheckBoxField DataField="Locked" HeaderText="锁定" ReadOnly="true" />
      <asp:HyperLinkField Text="结果" DataNavigateUrlFields="VoteId" DataNavigateUrlFormatString="~/ShowVoteResult.aspx?id={0}" Target="_blank" />
    </Columns>
  </asp:GridView>
  <p>
    <asp:Button ID="btnAll" runat="server" Text="全选" CausesValidation="false" OnClick="btnAll_Click" />
    <asp:Button ID="btnReverse" runat="server" Text="反选" CausesValidation="false" OnClick="btnReverse_Click" />
    <asp:Button ID="btnCancell" runat="server" Text="取消" CausesValidation="false" OnClick="btnCancell_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" CausesValidation="false" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的项？');" />
  </p>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.MemberList" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>会员管理</h2>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <p>用户名/姓名/Email/电话：<asp:TextBox ID="MemberName" runat="server" />
    <asp:HiddenField ID="IsSearch" runat="server" />
    <asp:Button ID="Search" runat="server" Text="搜索" OnClick="Search_Click" /></p>
  <asp:GridView ID="gvMemberList" runat="server" AutoGenerateColumns="false" DataKeyNames="MemberId" AllowPaging="true"
    OnPageIndexChanging="MemberList_PageIndexChanging" OnRowCancelingEdit="MemberList_RowCancelingEdit"
    OnRowEditing="MemberList_RowEditing" OnRowUpdating="MemberList_RowUpdating">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkDelete" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:HyperLinkField DataTextField="MemberName" DataNavigateUrlFields="MemberId" DataNavigateUrlFormatString="MemberEdit.aspx?MemberId={0}" HeaderText="用户名" />
      <asp:BoundField DataField="FullName" HeaderText="姓名" />
      <asp:BoundField DataField="GroupName" HeaderText="会员组" />
      <asp:BoundField DataField="Email" HeaderText="Email" />
      <asp:BoundField DataField="Tel" HeaderText="电话" />
      <asp:BoundField DataField="RegTime" HeaderText="注册时间" />
    </Columns>
  </asp:GridView>
  <p>
    <asp:Button ID="btnAll" runat="server" Text="全选" CausesValidation="false" OnClick="btnAll_Click" />
    <asp:Button ID="btnReverse" runat="server" Text="反选" CausesValidation="false" OnClick="btnReverse_Click" />
    <asp:Button ID="btnCancell" runat="server" Text="取消" CausesValidation="false" OnClick="btnCancell_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" CausesValidation="false" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的项？');" />
  </p>
</asp:Content>

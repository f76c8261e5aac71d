<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.NoticeList" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>公告管理</h2>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <p>关键字：<asp:TextBox ID="NoticeTitle" runat="server" />
    <asp:HiddenField ID="IsSearch" runat="server" />
    <asp:Button ID="Search" runat="server" Text="搜索" OnClick="Search_Click" /></p>
  <asp:GridView ID="gvNoticeList" runat="server" AutoGenerateColumns="false" DataKeyNames="NoticeId" AllowPaging="true"
    OnPageIndexChanging="NoticeList_PageIndexChanging" OnRowCancelingEdit="NoticeList_RowCancelingEdit"
    OnRowEditing="NoticeList_RowEditing" OnRowUpdating="NoticeList_RowUpdating">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkDelete" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="NoticeId" HeaderText="编号" />
      <asp:HyperLinkField DataTextField="Title" DataNavigateUrlFields="NoticeId" DataNavigateUrlFormatString="NoticeEdit.aspx?NoticeId={0}" HeaderText="标题" />
      <asp:BoundField DataField="AddTime" HeaderText="时间" />
    </Columns>
  </asp:GridView>
  <p>
    <asp:Button ID="btnAll" runat="server" Text="全选" CausesValidation="false" OnClick="btnAll_Click" />
    <asp:Button ID="btnReverse" runat="server" Text="反选" CausesValidation="false" OnClick="btnReverse_Click" />
    <asp:Button ID="btnCancell" runat="server" Text="取消" CausesValidation="false" OnClick="btnCancell_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" CausesValidation="false" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的项？');" />
  </p>
</asp:Content>

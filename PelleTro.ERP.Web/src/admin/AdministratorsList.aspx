<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.AdministratorsList" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>管理员列表</h2>
  <p><asp:Label ID="Msg" runat="server" CssClass="msg" /></p>
  <asp:GridView ID="gvManagerList" runat="server" AutoGenerateColumns="false" DataKeyNames="ManagerId" AllowPaging="true"
    OnPageIndexChanging="gvManagerList_PageIndexChanging" OnRowEditing="gvManagerList_RowEditing" OnRowCancelingEdit="gvManagerList_RowCancelingEdit"
    OnRowUpdating="gvManagerList_RowUpdating" OnRowDeleting="gvManagerList_RowDeleting">
    <Columns>
      <asp:BoundField DataField="ManagerId" HeaderText="编号" ReadOnly="true" />
      <asp:BoundField DataField="ManagerName" HeaderText="管理员名" ReadOnly="true" />
      <asp:TemplateField HeaderText="新密码">
        <EditItemTemplate><asp:TextBox ID="ChangPassword" runat="server" TextMode="Password" MaxLength="32" /></EditItemTemplate>
      </asp:TemplateField>
      <asp:BoundField DataField="PenName" HeaderText="笔名" />
      <asp:BoundField DataField="AddTime" HeaderText="添加时间" ReadOnly="true" />
      <asp:BoundField DataField="UpTime" HeaderText="更新时间" ReadOnly="true" />
      <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" />
    </Columns>
  </asp:GridView>
</asp:Content>

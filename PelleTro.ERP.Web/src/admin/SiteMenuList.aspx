<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.SiteMenuList" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>栏目调用</h2>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:BoundField DataField="ID" HeaderText="编号" />
      <asp:BoundField DataField="MenuName" HeaderText="名称" />
      <asp:BoundField DataField="FileName" HeaderText="文件名" />
      <asp:BoundField DataField="FileType" HeaderText="类型" />
    </Columns>
  </asp:GridView>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.XmlWebManage" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>轮换图片</h2>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="id,item_url" OnRowDeleting="GridView1_RowDeleting">
    <Columns>
      <asp:BoundField DataField="id" HeaderText="编号" />
      <asp:ImageField DataImageUrlField="item_url" DataImageUrlFormatString="~/{0}" HeaderText="图片" ControlStyle-Height="60" />
      <asp:HyperLinkField DataTextField="titles" DataNavigateUrlFields="id" DataNavigateUrlFormatString="XmlWebEdit.aspx?ID={0}" HeaderText="标题" />
      <asp:BoundField DataField="link" HeaderText="链接" />
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.SearchCategory" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>搜索类别</h2>
  <p><asp:Label ID="lbMessage" runat="server" CssClass="msg" Visible="false" /></p>
  <p><asp:Label ID="lbLetKnow" runat="server" Text="选中的类别显示在前台的搜索框中：" /></p>
  <asp:CheckBoxList ID="cblCategory" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" />
  <p><asp:Button ID="btnAdd" runat="server" Text="保存" OnClick="btnAdd_Click1" /></p>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.SysTemplet" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>模板管理</h2>
  <p><asp:Label ID="Msg" runat="server" /></p>
  <asp:GridView ID="TemplateList" runat="server" AutoGenerateColumns="false" AllowPaging="true"
    OnPageIndexChanging="TemplateList_PageIndexChanging" OnRowDataBound="TemplateList_RowDataBound" OnRowCommand="TemplateList_RowCommand">
    <Columns>
      <asp:TemplateField HeaderText="模板"><ItemTemplate><asp:Label ID="TemplateFolderLable" runat="server" Text='<%# Eval("Key") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="使用中"><ItemTemplate><asp:CheckBox ID="TemplateCheckBox" runat="server" Enabled="false" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:Button ID="Enabled" runat="server" Text="启用" CommandName="TemplateEnabled" CommandArgument='<%# Eval("Key") %>' />
          <asp:Button ID="Update" runat="server" Text="更新" CommandName="UpdateTemplate" CommandArgument='<%# Eval("Key") %>' />
          <asp:Button ID="Delete" runat="server" Text="删除" CommandName="DeleteTemplate" CommandArgument='<%# Eval("Key") %>' />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:HiddenField ID="PostMangerName" runat="server" />
  <asp:HiddenField ID="PostPassword" runat="server" />
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.PageList" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>子页面列表</h2>
  <p><asp:HyperLink ID="PageLink" runat="server" Text="单页内容" /> <a href="PageAdd.aspx">添加子页面</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <asp:GridView ID="gvPageList" runat="server" AutoGenerateColumns="false" DataKeyNames="SinglePageId" AllowPaging="true"
      OnPageIndexChanging="PageList_PageIndexChanging" OnRowEditing="PageList_RowEditing"
      OnRowCancelingEdit="PageList_RowCancelingEdit" OnRowUpdating="PageList_RowUpdating"
      OnRowDataBound="PageList_RowDataBound">
    <Columns>
      <asp:BoundField DataField="OrderId" HeaderText="排序" />
      <asp:TemplateField HeaderText="标题">
        <ItemTemplate><a href='PageEdit.aspx?singlePageId=<%# Eval("SinglePageId") %>'><%# Eval("TitleText") %></a></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="PageTitle" runat="server" MaxLength="32" Text='<%# Eval("Title") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="文件名">
        <ItemTemplate><%# Eval("FileName") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="FileName" runat="server" MaxLength="32" Text='<%# Eval("FileName") %>' />
          <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="FileName"
            OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="该文件名已存在" Display="Dynamic" /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate><asp:CheckBox ID="chkDelete" runat="server" /><asp:HiddenField ID="ParentIdHiddenField" runat="server" Value='<%# Eval("ParentId") %>' />
          <asp:Button ID="EditBt" runat="server" Text="编辑" CommandName="Edit" CausesValidation="false" /></ItemTemplate>
        <EditItemTemplate><asp:Button ID="UpdateBt" runat="server" Text="保存" CommandName="Update" />
          <asp:Button ID="CancelBt" runat="server" Text="取消" CommandName="Cancel" CausesValidation="false" /></EditItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p>
    <asp:Button ID="btnAll" runat="server" Text="全选" OnClick="btnAll_Click" CausesValidation="false" />
    <asp:Button ID="btnReverse" runat="server" Text="反选" OnClick="btnReverse_Click" CausesValidation="false" />
    <asp:Button ID="btnCancell" runat="server" Text="取消" OnClick="btnCancell_Click" CausesValidation="false" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" CausesValidation="false" />
  </p>
</asp:Content>

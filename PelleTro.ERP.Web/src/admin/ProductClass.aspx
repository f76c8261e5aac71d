<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.ProductClass" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>产品分类</h2>
  <p><asp:HyperLink ID="ProductLink" runat="server" Text="属性设置" /> | <a href="ProductAdd.aspx">添加产品</a> | <a href="ProductList.aspx">产品列表</a> | <a href="ProductClass.aspx">分类管理</a> | <a href="OrderList.aspx">订单管理</a></p>
  <asp:Label ID="Msg" runat="server" />
  <asp:GridView ID="ProductClassList" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductClassId" AllowPaging="true" PageSize="20"
    OnPageIndexChanging="ProductClassList_PageIndexChanging" OnRowCancelingEdit="ProductClassList_RowCancelingEdit" OnRowEditing="ProductClassList_RowEditing"
    OnRowUpdating="ProductClassList_RowUpdating" OnRowDataBound="ProductClassList_RowDataBound">
    <Columns>
      <asp:TemplateField HeaderText="选择">
        <ItemTemplate>
          <asp:CheckBox ID="chkDelete" runat="server" />
          <asp:HiddenField ID="ParentIdHiddenField" runat="server" Value='<%# Eval("ParentId") %>' />
        </ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField DataField="OrderId" HeaderText="排序" />
      <asp:TemplateField HeaderText="分类名称">
        <ItemTemplate><%# Eval("ClassNameText") %></ItemTemplate>
        <EditItemTemplate>
          <asp:TextBox ID="ClassName" runat="server" Text='<%# Eval("ClassName") %>' MaxLength="32" />
          <asp:RequiredFieldValidator ID="ClassNameRequired" runat="server" ControlToValidate="ClassName" ErrorMessage="请输入分类名称" Display="Dynamic" ValidationGroup="Edit" />
        </EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="文件名">
        <ItemTemplate><%# Eval("FileName") %></ItemTemplate>
        <EditItemTemplate>
          <asp:TextBox ID="FileName" runat="server" Text='<%# Eval("FileName") %>' MaxLength="32" />
          <asp:RequiredFieldValidator ID="FileNameRequired" runat="server" ControlToValidate="FileName" ErrorMessage="请输入文件名" Display="Dynamic" ValidationGroup="Edit" />
          <asp:RegularExpressionValidator ID="FileNameExpression" runat="server" ControlToValidate="FileName" ValidationExpression="^[A-Za-z0-9_]{1,32}$" ErrorMessage="文件名只能用字母、数字和下划线" Display="Dynamic" ValidationGroup="Edit" />
          <asp:CustomValidator ID="ProductClassListCustomValidator" runat="server" ControlToValidate="FileName" OnServerValidate="ProductClassListCustomValidator_ServerValidate" ErrorMessage="文件名已存在" Display="Dynamic" ValidationGroup="Edit" />
        </EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate><asp:Button ID="EditBt" runat="server" CommandName="Edit" Text="编辑" CausesValidation="false" /></ItemTemplate>
        <EditItemTemplate>
          <asp:Button ID="UpdateBt" runat="server" CommandName="Update" Text="保存" ValidationGroup="Edit" />
          <asp:Button ID="CancelBt" runat="server" CommandName="Cancel" Text="取消" CausesValidation="false" />
        </EditItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p>
    <asp:Button ID="btnAll" runat="server" Text="全选" CausesValidation="false" OnClick="btnAll_Click" />
    <asp:Button ID="btnReverse" runat="server" Text="反选" CausesValidation="false" OnClick="btnReverse_Click" />
    <asp:Button ID="btnCancell" runat="server" Text="取消" CausesValidation="false" OnClick="btnCancell_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" CausesValidation="false" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的分类及其产品？');" />
  </p>
  <h3>添加分类</h3>
  <table>
    <tr><td>上级分类：</td><td><asp:DropDownList ID="ClassList" runat="server" /></td></tr>
    <tr><td>分类名称：</td><td><asp:TextBox ID="ClassName" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ClassName" ErrorMessage="请输入分类名称" Display="Dynamic" ValidationGroup="Add" /></td></tr>
    <tr><td>文件名：</td><td><asp:TextBox ID="FileName" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="FileName" ErrorMessage="请输入文件名" Display="Dynamic" ValidationGroup="Add" />
      <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="FileName" ValidationExpression="^[A-Za-z0-9_]{1,32}$" ErrorMessage="文件名只能用字母、数字和下划线" Display="Dynamic" ValidationGroup="Add" />
      <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="FileName" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="文件名已存在" Display="Dynamic" ValidationGroup="Add" /></td></tr>
    <tr><td></td><td><asp:Button ID="AddClass" runat="server" Text="添加" ValidationGroup="Add" OnClick="AddClass_Click" /></td></tr>
  </table>
</asp:Content>

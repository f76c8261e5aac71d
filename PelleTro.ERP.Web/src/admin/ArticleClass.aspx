<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.ArticleClass" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>文章分类</h2>
  <p><asp:HyperLink ID="ArticleLink" runat="server" Text="添加文章" /> <a href="ArticleList.aspx">文章列表</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <asp:GridView ID="ArticleClassList" runat="server" AutoGenerateColumns="false" DataKeyNames="ArticleClassId" AllowPaging="true"
      OnPageIndexChanging="ArticleClassList_PageIndexChanging" OnRowEditing="ArticleClassList_RowEditing"
      OnRowCancelingEdit="ArticleClassList_RowCancelingEdit" OnRowUpdating="ArticleClassList_RowUpdating"
      OnRowDataBound="ArticleClassList_RowDataBound">
    <Columns>
      <asp:BoundField DataField="ArticleClassId" HeaderText="编号" ReadOnly="true" />
      <asp:BoundField DataField="OrderId" HeaderText="排序" />
      <asp:TemplateField HeaderText="分类名称">
        <ItemTemplate><%# Eval("ClassNameText") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="ClassName" runat="server" MaxLength="32" Text='<%# Eval("ClassName") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="文件名">
        <ItemTemplate><%# Eval("FileName") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="FileName" runat="server" MaxLength="32" Text='<%# Eval("FileName") %>' />
          <asp:CustomValidator ID="ArticleClassListCustomValidator" runat="server" ControlToValidate="FileName" ValidationGroup="EditClass"
            OnServerValidate="ArticleClassListCustomValidator_ServerValidate" ErrorMessage="该文件名已存在" Display="Dynamic" /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate><asp:CheckBox ID="chkDelete" runat="server" /><asp:HiddenField ID="ParentIdHiddenField" runat="server" Value='<%# Eval("ParentId") %>' />
          <asp:Button ID="EditBt" runat="server" Text="编辑" CommandName="Edit" CausesValidation="false" /></ItemTemplate>
        <EditItemTemplate><asp:Button ID="UpdateBt" runat="server" Text="保存" CommandName="Update" ValidationGroup="EditClass" />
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
  <h3>添加分类</h3>
  <table>
    <tr><td>上级分类：</td><td><asp:DropDownList ID="ClassList" runat="server" /></td></tr>
    <tr><td>分类名称：</td><td><asp:TextBox ID="ClassName" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ClassName" ValidationGroup="AddClass" ErrorMessage="请输入分类名称" Display="Dynamic" /></td></tr>
    <tr><td>文件名：</td><td><asp:TextBox ID="FileName" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="FileName" ValidationGroup="AddClass" ErrorMessage="请输入文件名" Display="Dynamic" />
      <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="FileName" ValidationGroup="AddClass" ValidationExpression="[A-Za-z0-9_]{1,32}" ErrorMessage="文件名只能由字母、数字和下划线组成" Display="Dynamic" />
      <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="FileName" ValidationGroup="AddClass" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="该文件名已存在" Display="Dynamic" /></td></tr>
    <tr><td></td><td><asp:Button ID="AddClass" runat="server" Text="添加" OnClick="AddClass_Click" ValidationGroup="AddClass" /></td></tr>
  </table>
</asp:Content>

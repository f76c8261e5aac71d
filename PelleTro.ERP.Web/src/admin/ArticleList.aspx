<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.ArticleList" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>文章列表：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><asp:HyperLink ID="ArticleLink" runat="server" Text="添加文章" /> <a href="ArticleClass.aspx">文章分类</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <p>分类：<asp:DropDownList ID="ClassList" runat="server" /> 关键字：<asp:TextBox ID="ArticleTitle" runat="server" />
    <asp:HiddenField ID="IsSearch" runat="server" />
    <asp:Button ID="Search" runat="server" Text="搜索" OnClick="Search_Click" /></p>
  <asp:GridView ID="gvArticleList" runat="server" AutoGenerateColumns="false" DataKeyNames="ArticleId" AllowPaging="true"
      OnPageIndexChanging="ArticleList_PageIndexChanging" OnRowEditing="ArticleList_RowEditing"
      OnRowCancelingEdit="ArticleList_RowCancelingEdit" OnRowUpdating="ArticleList_RowUpdating">
    <Columns>
      <asp:TemplateField HeaderText="选择"><ItemTemplate><asp:CheckBox ID="chkDelete" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="标题">
        <ItemTemplate><a href='ArticleEdit.aspx?ArticleId=<%# Eval("ArticleId") %>'><%# Eval("Title") %></a></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="gvtbTitle" runat="server" MaxLength="32" Text='<%# Eval("Title") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="作者">
        <ItemTemplate><%# Eval("Author") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="gvtbAuthor" runat="server" MaxLength="32" Text='<%# Eval("Author") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="分类">
        <ItemTemplate><%# Eval("ClassName") %></ItemTemplate>
        <EditItemTemplate><asp:DropDownList ID="ddlArticleClass" runat="server" DataSource='<%# BindArticleClass() %>'
          DataTextField="ClassNameText" DataValueField="ArticleClassId" SelectedValue='<%# Eval("ArticleClassId") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:BoundField DataField="AddTime" HeaderText="添加时间" ReadOnly="true" />
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate><asp:Button ID="EditBt" runat="server" Text="编辑" CommandName="Edit" /></ItemTemplate>
        <EditItemTemplate><asp:Button ID="UpdateBt" runat="server" Text="保存" CommandName="Update" />
          <asp:Button ID="CancelBt" runat="server" Text="取消" CommandName="Cancel" /></EditItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p>
    <asp:Button ID="btnAll" runat="server" Text="全选" OnClick="btnAll_Click" />
    <asp:Button ID="btnReverse" runat="server" Text="反选" OnClick="btnReverse_Click" />
    <asp:Button ID="btnCancell" runat="server" Text="取消" OnClick="btnCancell_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" />
  </p>
</asp:Content>

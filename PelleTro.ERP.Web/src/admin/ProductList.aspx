<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.ProductList" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>产品列表：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><asp:HyperLink ID="ProductLink" runat="server" Text="属性设置" /> | <a href="ProductAdd.aspx">添加产品</a> | <a href="ProductList.aspx">产品列表</a> | <a href="ProductClass.aspx">分类管理</a> | <a href="OrderList.aspx">订单管理</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <p>分类：<asp:DropDownList ID="ClassList" runat="server" />
    名称、编号或介绍：<asp:TextBox ID="ProductName" runat="server" />
    <asp:HiddenField ID="IsSearch" runat="server" />
    <asp:Button ID="Search" runat="server" Text="搜索" OnClick="Search_Click" /></p>
  <asp:GridView ID="gvProductList" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" AllowPaging="true" PageSize="20"
    OnPageIndexChanging="ProductList_PageIndexChanging" OnRowCancelingEdit="ProductList_RowCancelingEdit" OnRowEditing="ProductList_RowEditing" OnRowUpdating="ProductList_RowUpdating">
    <Columns>
      <asp:TemplateField HeaderText="选择"><ItemTemplate><asp:CheckBox ID="chkDelete" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="ProductId" HeaderText="ID" />
      <asp:TemplateField HeaderText="小图">
        <ItemTemplate><a href='<%# ResolveUrl((string)Eval("PicPathBig")) %>'><img src='<%# ResolveUrl((string)Eval("PicPathSmall")) %>' width="60" height="45" alt="" /></a></ItemTemplate>
      </asp:TemplateField>
      <asp:HyperLinkField DataTextField="ProductName" DataNavigateUrlFields="ProductId" DataNavigateUrlFormatString="ProductEdit.aspx?ProductId={0}" HeaderText="名称" />
      <asp:BoundField DataField="ClassName" HeaderText="分类" />
      <asp:BoundField DataField="AddTime" HeaderText="添加时间" />
    </Columns>
  </asp:GridView>
  <p>
    <asp:Button ID="btnAll" runat="server" Text="全选" OnClick="btnAll_Click" />
    <asp:Button ID="btnReverse" runat="server" Text="反选" OnClick="btnReverse_Click" />
    <asp:Button ID="btnCancell" runat="server" Text="取消" OnClick="btnCancell_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的产品？');" />
  </p>
</asp:Content>

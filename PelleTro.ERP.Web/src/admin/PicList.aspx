<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.PicList" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>图文列表：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><asp:HyperLink ID="PicLink" runat="server" Text="添加图文" /> | <a href="PicList.aspx">图文列表</a> | <a href="PicClass.aspx">分类管理</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <p>分类：<asp:DropDownList ID="ClassList" runat="server" />
    标题或内容：<asp:TextBox ID="PicTitle" runat="server" />
    <asp:HiddenField ID="IsSearch" runat="server" />
    <asp:Button ID="Search" runat="server" Text="搜索" OnClick="Search_Click" /></p>
  <asp:GridView ID="gvPicList" runat="server" AutoGenerateColumns="false" DataKeyNames="PicId" AllowPaging="true" PageSize="20"
    OnPageIndexChanging="PicList_PageIndexChanging" OnRowCancelingEdit="PicList_RowCancelingEdit" OnRowEditing="PicList_RowEditing" OnRowUpdating="PicList_RowUpdating">
    <Columns>
      <asp:TemplateField HeaderText="选择"><ItemTemplate><asp:CheckBox ID="chkDelete" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="PicId" HeaderText="ID" />
      <asp:TemplateField HeaderText="小图">
        <ItemTemplate><a href='<%# ResolveUrl((string)Eval("PicPathBig")) %>'><img src='<%# ResolveUrl((string)Eval("PicPathSmall")) %>' width="60" height="45" alt="" /></a></ItemTemplate>
      </asp:TemplateField>
      <asp:HyperLinkField DataTextField="Title" DataNavigateUrlFields="PicId" DataNavigateUrlFormatString="PicEdit.aspx?PicId={0}" HeaderText="标题" />
      <asp:BoundField DataField="ClassName" HeaderText="分类" />
      <asp:BoundField DataField="AddTime" HeaderText="添加时间" />
    </Columns>
  </asp:GridView>
  <p>
    <asp:Button ID="btnAll" runat="server" Text="全选" OnClick="btnAll_Click" />
    <asp:Button ID="btnReverse" runat="server" Text="反选" OnClick="btnReverse_Click" />
    <asp:Button ID="btnCancell" runat="server" Text="取消" OnClick="btnCancell_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的图文？');" />
  </p>
</asp:Content>

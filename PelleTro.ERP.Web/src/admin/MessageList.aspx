<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.MessageList" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>留言列表：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><asp:HyperLink ID="MessageLink" runat="server" Text="留言设置" /> | <a href="MessageList.aspx">留言列表</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <p><asp:DropDownList ID="IsAnswerList" runat="server">
      <asp:ListItem Value="10">全部</asp:ListItem>
      <asp:ListItem Value="1">已回复</asp:ListItem>
      <asp:ListItem Value="0">未回复</asp:ListItem>
    </asp:DropDownList>
    标题或内容：<asp:TextBox ID="MessageTitle" runat="server" />
    <asp:HiddenField ID="IsSearch" runat="server" />
    <asp:Button ID="Search" runat="server" Text="搜索" OnClick="Search_Click" /></p>
  <asp:GridView ID="gvMessageList" runat="server" AutoGenerateColumns="false" DataKeyNames="MessageId" AllowPaging="true" PageSize="20"
    OnPageIndexChanging="MessageList_PageIndexChanging" OnRowCancelingEdit="MessageList_RowCancelingEdit" OnRowEditing="MessageList_RowEditing" OnRowUpdating="MessageList_RowUpdating">
    <Columns>
      <asp:TemplateField HeaderText="选择"><ItemTemplate><asp:CheckBox ID="chkDelete" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="MessageId" HeaderText="ID" />
      <asp:HyperLinkField DataTextField="Title" DataNavigateUrlFields="MessageId" DataNavigateUrlFormatString="MessageEdit.aspx?MessageId={0}" HeaderText="标题" />
      <asp:BoundField DataField="AddIp" HeaderText="IP" />
      <asp:BoundField DataField="AddTime" HeaderText="时间" />
      <asp:CheckBoxField DataField="IsAnswer" HeaderText="已回复" ReadOnly="true" />
      <asp:CheckBoxField DataField="IsAuditing" HeaderText="已审核" ReadOnly="true" />
    </Columns>
  </asp:GridView>
  <p>
    <asp:Button ID="btnAll" runat="server" Text="全选" OnClick="btnAll_Click" />
    <asp:Button ID="btnReverse" runat="server" Text="反选" OnClick="btnReverse_Click" />
    <asp:Button ID="btnCancell" runat="server" Text="取消" OnClick="btnCancell_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的留言？');" />
  </p>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.ChannelList" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>频道管理</h2>
  <p><a href="ChannelAdd.aspx<%= Request.Params["op"] == null ? "" : "?op=Hidden" %>">添加频道</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <asp:GridView ID="gvMenuList" runat="server" AutoGenerateColumns="false" DataKeyNames="MenuId"
      OnPageIndexChanging="MenuList_PageIndexChanging" OnRowUpdating="MenuList_RowUpdating"
      OnRowDataBound="MenuList_RowDataBound" OnSelectedIndexChanged="gvMenuList_SelectedIndexChanged">
    <Columns>
      <asp:TemplateField HeaderText="选择"><ItemTemplate><asp:CheckBox ID="chkDelete" runat="server" />
        <asp:HiddenField ID="AttributerHiddenField" runat="server" Value='<%# Eval("Attributer") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="MenuId" HeaderText="编号" />
      <asp:TemplateField HeaderText="频道名称"><ItemTemplate><a href='ChannelEdit.aspx?Id=<%# Eval("MenuId") %>'><%# Eval("MenuName") %></a></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="FileName" HeaderText="文件名" />
      <asp:BoundField DataField="Attributer" HeaderText="属性" />
      <asp:CheckBoxField DataField="Show" HeaderText="显示" />
      <asp:CheckBoxField DataField="ShowMiddle" HeaderText="首页显示" />
      <asp:TemplateField HeaderText="打开方式"><ItemTemplate><asp:DropDownList ID="TargetList" runat="server" />
        <asp:HiddenField ID="TargetHiddenField" runat="server" Value='<%# Eval("Target") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="链接地址"><ItemTemplate><asp:TextBox ID="HrefText" runat="server" ReadOnly="true" Text='<%# Eval("Href") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="排序"><ItemTemplate><asp:TextBox ID="tborder" runat="server" Columns="4" Text='<%# Eval("OrderId") %>' />
        <asp:Button ID="OrderBt" runat="server" Text="排序" CommandName="Update" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p>
    <asp:Button ID="btnAll" runat="server" Text="全选" OnClick="btnAll_Click" CausesValidation="false" />
    <asp:Button ID="btnReverse" runat="server" Text="反选" OnClick="btnReverse_Click" CausesValidation="false" />
    <asp:Button ID="btnCancell" runat="server" Text="取消" OnClick="btnCancell_Click" CausesValidation="false" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" CausesValidation="false" />
  </p>
</asp:Content>

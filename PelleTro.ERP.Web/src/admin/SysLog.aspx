<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.SysLog" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>系统日志</h2>
  <p><asp:Label ID="Msg" runat="server" /></p>
  <asp:GridView ID="LogList" runat="server" AutoGenerateColumns="false" DataKeyNames="LogId" AllowPaging="true" OnPageIndexChanging="LogList_PageIndexChanging">
    <PagerSettings Mode="NextPreviousFirstLast" FirstPageText="首页" PreviousPageText="上一页" NextPageText="下一页" LastPageText="尾页" />
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkDelete" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="LogId" HeaderText="编号" />
      <asp:BoundField DataField="ManagerName" HeaderText="管理员" />
      <asp:BoundField DataField="Url" HeaderText="地址" />
      <asp:BoundField DataField="Info" HeaderText="操作" />
      <asp:BoundField DataField="AddTime" HeaderText="时间" />
      <asp:BoundField DataField="AddIp" HeaderText="IP" />
    </Columns>
  </asp:GridView>
  <p>
    <asp:Button ID="btnAll" runat="server" Text="全选" OnClick="btnAll_Click" />
    <asp:Button ID="btnReverse" runat="server" Text="反选" OnClick="btnReverse_Click" />
    <asp:Button ID="btnCancell" runat="server" Text="取消" OnClick="btnCancell_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" />（只能删除 7 天前的日志）
  </p>
</asp:Content>

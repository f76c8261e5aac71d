<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.WebInfo" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>网站信息</h2>
  <p><asp:Label ID="Msg" runat="server" CssClass="msg" /></p>
  <p>网站名称：<asp:TextBox ID="WebsiteName" runat="server" Columns="50" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="WebsiteName" ErrorMessage="请输入网站名称" Display="Dynamic" /></p>
  <p>网站标题：<asp:TextBox ID="WebsiteTitle" runat="server" Columns="50" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="WebsiteTitle" ErrorMessage="请输入网站标题" Display="Dynamic" /></p>
  <p>关 键 字：<asp:TextBox ID="KeyWords" runat="server" Columns="50" /></p>
  <p>网站描述：<asp:TextBox ID="Description" runat="server" TextMode="MultiLine" Columns="50" Rows="3" /></p>
  <p>网站标志：<FCKeditorV2:FCKeditor ID="WebsiteLogo" runat="server" /></p>
  <p>网站底部：<FCKeditorV2:FCKeditor ID="WebsiteBottm" runat="server" /></p>
  <p><asp:Button ID="Save" runat="server" Text="保存" OnClick="Save_Click" /></p>
</asp:Content>

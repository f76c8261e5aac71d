<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.MessageEdit" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>回复留言：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><asp:HyperLink ID="MessageLink" runat="server" Text="留言设置" /> | <a href="MessageList.aspx">留言列表</a></p>
  <asp:Label ID="Msg" runat="server" />
  <table>
    <tr><td>ID：</td><td><asp:Label ID="ShowMessageId" runat="server" /></td></tr>
    <tr><td>审核：</td><td><asp:Label ID="IsAuditingLabe" runat="server" />
      <asp:LinkButton ID="AuditingLinkButton" runat="server" Text="审核" CausesValidation="false" OnClick="AuditingLinkButton_Click" />
      <asp:LinkButton ID="NoAuditingLinkButton" runat="server" Text="取消审核" CausesValidation="false" OnClick="NoAuditingLinkButton_Click" /></td></tr>
    <tr><td>回复：</td><td><asp:Label ID="IsAnswerLabe" runat="server" /></td></tr>
    <tr><td>标题：</td><td><asp:Label ID="MessageTitle" runat="server" /></td></tr>
    <tr id="FieldTr0"><td><asp:Label ID="FieldName0" runat="server" />：</td><td><asp:Label ID="Field0" runat="server" /></td></tr>
    <tr id="FieldTr1"><td><asp:Label ID="FieldName1" runat="server" />：</td><td><asp:Label ID="Field1" runat="server" /></td></tr>
    <tr id="FieldTr2"><td><asp:Label ID="FieldName2" runat="server" />：</td><td><asp:Label ID="Field2" runat="server" /></td></tr>
    <tr id="FieldTr3"><td><asp:Label ID="FieldName3" runat="server" />：</td><td><asp:Label ID="Field3" runat="server" /></td></tr>
    <tr id="FieldTr4"><td><asp:Label ID="FieldName4" runat="server" />：</td><td><asp:Label ID="Field4" runat="server" /></td></tr>
    <tr id="FieldTr5"><td><asp:Label ID="FieldName5" runat="server" />：</td><td><asp:Label ID="Field5" runat="server" /></td></tr>
    <tr id="FieldTr6"><td><asp:Label ID="FieldName6" runat="server" />：</td><td><asp:Label ID="Field6" runat="server" /></td></tr>
    <tr id="FieldTr7"><td><asp:Label ID="FieldName7" runat="server" />：</td><td><asp:Label ID="Field7" runat="server" /></td></tr>
    <tr id="FieldTr8"><td><asp:Label ID="FieldName8" runat="server" />：</td><td><asp:Label ID="Field8" runat="server" /></td></tr>
    <tr id="FieldTr9"><td><asp:Label ID="FieldName9" runat="server" />：</td><td><asp:Label ID="Field9" runat="server" /></td></tr>
    <tr id="FieldTr10"><td><asp:Label ID="FieldName10" runat="server" />：</td><td><asp:Label ID="Field10" runat="server" /></td></tr>
    <tr id="FieldTr11"><td><asp:Label ID="FieldName11" runat="server" />：</td><td><asp:Label ID="Field11" runat="server" /></td></tr>
    <tr id="FieldTr12"><td><asp:Label ID="FieldName12" runat="server" />：</td><td><asp:Label ID="Field12" runat="server" /></td></tr>
    <tr id="FieldTr13"><td><asp:Label ID="FieldName13" runat="server" />：</td><td><asp:Label ID="Field13" runat="server" /></td></tr>
    <tr id="FieldTr14"><td><asp:Label ID="FieldName14" runat="server" />：</td><td><asp:Label ID="Field14" runat="server" /></td></tr>
    <tr><td>留言人：</td><td><asp:HyperLink ID="MemberHyperLink" runat="server" /><asp:HiddenField ID="FieldNum" runat="server" /></td></tr>
    <tr><td>IP：</td><td><asp:Label ID="AddIp" runat="server" /></td></tr>
    <tr><td>时间：</td><td><asp:Label ID="AddTime" runat="server" /></td></tr>
    <tr><td>内容：</td><td><FCKeditorV2:FCKeditor ID="MessageContent" runat="server" /></td></tr>
    <tr><td>回复内容：</td><td><FCKeditorV2:FCKeditor ID="Answer" runat="server" /></td></tr>
    <tr><td></td><td><asp:Button ID="Edit" runat="server" Text="回复" OnClick="Edit_Click" /></td></tr>
  </table>
  <script type="text/javascript">
    for (var i = 0; i < 15; i++) {
      document.getElementById('FieldTr' + i).style.display = i < parseInt(document.getElementById('<%= FieldNum.ClientID %>').value, 10) ? '' : 'none';
    }
  </script>
</asp:Content>

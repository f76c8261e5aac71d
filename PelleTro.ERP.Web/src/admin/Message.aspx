<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.Message" MasterPageFile="~/admin/main.Master" %>
<%@ Register TagPrefix="uc1" TagName="ContentChannel" Src="~/admin/ContentChannel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="LeftMenu" runat="server">
  <uc1:ContentChannel ID="ContentChannel" runat="server" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>留言设置：<asp:Label ID="MenuName" runat="server" /></h2>
  <p><a href="MessageList.aspx">留言列表</a></p>
  <asp:Label ID="Msg" runat="server" CssClass="msg" />
  <asp:HiddenField ID="MessageConfigId" runat="server" />
  <table>
    <tr><td>公开方式：</td><td colspan="3"><asp:DropDownList ID="Secrecy" runat="server">
      <asp:ListItem Value="0">全部公开</asp:ListItem>
      <asp:ListItem Value="1">只公开已审核的</asp:ListItem>
      <asp:ListItem Value="2">不公开</asp:ListItem>
    </asp:DropDownList></td></tr>
    <tr><td>字段数量：</td><td colspan="3"><asp:DropDownList ID="FieldNum" runat="server">
      <asp:ListItem Value="0">0</asp:ListItem>
      <asp:ListItem Value="1">1</asp:ListItem>
      <asp:ListItem Value="2">2</asp:ListItem>
      <asp:ListItem Value="3">3</asp:ListItem>
      <asp:ListItem Value="4">4</asp:ListItem>
      <asp:ListItem Value="5">5</asp:ListItem>
      <asp:ListItem Value="6">6</asp:ListItem>
      <asp:ListItem Value="7">7</asp:ListItem>
      <asp:ListItem Value="8">8</asp:ListItem>
      <asp:ListItem Value="9">9</asp:ListItem>
      <asp:ListItem Value="10">10</asp:ListItem>
      <asp:ListItem Value="11">11</asp:ListItem>
      <asp:ListItem Value="12">12</asp:ListItem>
      <asp:ListItem Value="13">13</asp:ListItem>
      <asp:ListItem Value="14">14</asp:ListItem>
      <asp:ListItem Value="15">15</asp:ListItem>
    </asp:DropDownList>
      <asp:CustomValidator ID="CustomValidator1" runat="server" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="请填写所有字段的名称" Display="Dynamic" /></td></tr>
    <tr><td>常用正则：</td><td colspan="3"><asp:DropDownList ID="ddlExpresstion" runat="server">
      <asp:ListItem Value="">请选择</asp:ListItem>
      <asp:ListItem Value="^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$">电子邮件</asp:ListItem>
      <asp:ListItem Value="^\d{3,4}-?\d{7,8}$">电话号码</asp:ListItem>
      <asp:ListItem Value="^1\d{10}$">手机号码</asp:ListItem>
      <asp:ListItem Value="^\d{6}$">邮政编码</asp:ListItem>
      <asp:ListItem Value="^[1-9]\d{4,10}$">QQ号码</asp:ListItem>
      <asp:ListItem Value="^https?://\S+$">网址</asp:ListItem>
      <asp:ListItem Value="^\d+$">数字</asp:ListItem>
    </asp:DropDownList> <input type="text" id="ExpressionText" size="50" readonly="readonly" /></td></tr>
    <tr><th></th><th>字段名称</th><th>必填</th><th>正则表达式 / 出错提示</th></tr>
    <tr id="FieldTr0"><td>字段1：</td><td><asp:TextBox ID="Field0" runat="server" MaxLength="255" /></td><td><asp:CheckBox ID="Required0" runat="server" /></td><td><asp:TextBox ID="RegularExpression0" runat="server" MaxLength="255" /> <asp:TextBox ID="RegularExpressionMsg0" runat="server" MaxLength="255" /></td></tr>
    <tr id="FieldTr1"><td>字段2：</td><td><asp:TextBox ID="Field1" runat="server" MaxLength="255" /></td><td><asp:CheckBox ID="Required1" runat="server" /></td><td><asp:TextBox ID="RegularExpression1" runat="server" MaxLength="255" /> <asp:TextBox ID="RegularExpressionMsg1" runat="server" MaxLength="255" /></td></tr>
    <tr id="FieldTr2"><td>字段3：</td><td><asp:TextBox ID="Field2" runat="server" MaxLength="255" /></td><td><asp:CheckBox ID="Required2" runat="server" /></td><td><asp:TextBox ID="RegularExpression2" runat="server" MaxLength="255" /> <asp:TextBox ID="RegularExpressionMsg2" runat="server" MaxLength="255" /></td></tr>
    <tr id="FieldTr3"><td>字段4：</td><td><asp:TextBox ID="Field3" runat="server" MaxLength="255" /></td><td><asp:CheckBox ID="Required3" runat="server" /></td><td><asp:TextBox ID="RegularExpression3" runat="server" MaxLength="255" /> <asp:TextBox ID="RegularExpressionMsg3" runat="server" MaxLength="255" /></td></tr>
    <tr id="FieldTr4"><td>字段5：</td><td><asp:TextBox ID="Field4" runat="server" MaxLength="255" /></td><td><asp:CheckBox ID="Required4" runat="server" /></td><td><asp:TextBox ID="RegularExpression4" runat="server" MaxLength="255" /> <asp:TextBox ID="RegularExpressionMsg4" runat="server" MaxLength="255" /></td></tr>
    <tr id="FieldTr5"><td>字段6：</td><td><asp:TextBox ID="Field5" runat="server" MaxLength="255" /></td><td><asp:CheckBox ID="Required5" runat="server" /></td><td><asp:TextBox ID="RegularExpression5" runat="server" MaxLength="255" /> <asp:TextBox ID="RegularExpressionMsg5" runat="server" MaxLength="255" /></td></tr>
    <tr id="FieldTr6"><td>字段7：</td><td><asp:TextBox ID="Field6" runat="server" MaxLength="255" /></td><td><asp:CheckBox ID="Required6" runat="server" /></td><td><asp:TextBox ID="RegularExpression6" runat="server" MaxLength="255" /> <asp:TextBox ID="RegularExpressionMsg6" runat="server" MaxLength="255" /></td></tr>
    <tr id="FieldTr7"><td>字段8：</td><td><asp:TextBox ID="Field7" runat="server" MaxLength="255" /></td><td><asp:CheckBox ID="Required7" runat="server" /></td><td><asp:TextBox ID="RegularExpression7" runat="server" MaxLength="255" /> <asp:TextBox ID="RegularExpressionMsg7" runat="server" MaxLength="255" /></td></tr>
    <tr id="FieldTr8"><td>字段9：</td><td><asp:TextBox ID="Field8" runat="server" MaxLength="255" /></td><td><asp:CheckBox ID="Required8" runat="server" /></td><td><asp:TextBox ID="RegularExpression8" runat="server" MaxLength="255" /> <asp:TextBox ID="RegularExpressionMsg8" runat="server" MaxLength="255" /></td></tr>
    <tr id="FieldTr9"><td>字段10：</td><td><asp:TextBox ID="Field9" runat="server" MaxLength="255" /></td><td><asp:CheckBox ID="Required9" runat="server" /></td><td><asp:TextBox ID="RegularExpression9" runat="server" MaxLength="255" /> <asp:TextBox ID="RegularExpressionMsg9" runat="server" MaxLength="255" /></td></tr>
    <tr id="FieldTr10"><td>字段11：</td><td><asp:TextBox ID="Field10" runat="server" MaxLength="255" /></td><td><asp:CheckBox ID="Required10" runat="server" /></td><td><asp:TextBox ID="RegularExpression10" runat="server" MaxLength="255" /> <asp:TextBox ID="RegularExpressionMsg10" runat="server" MaxLength="255" /></td></tr>
    <tr id="FieldTr11"><td>字段12：</td><td><asp:TextBox ID="Field11" runat="server" MaxLength="255" /></td><td><asp:CheckBox ID="Required11" runat="server" /></td><td><asp:TextBox ID="RegularExpression11" runat="server" MaxLength="255" /> <asp:TextBox ID="RegularExpressionMsg11" runat="server" MaxLength="255" /></td></tr>
    <tr id="FieldTr12"><td>字段13：</td><td><asp:TextBox ID="Field12" runat="server" MaxLength="255" /></td><td><asp:CheckBox ID="Required12" runat="server" /></td><td><asp:TextBox ID="RegularExpression12" runat="server" MaxLength="255" /> <asp:TextBox ID="RegularExpressionMsg12" runat="server" MaxLength="255" /></td></tr>
    <tr id="FieldTr13"><td>字段14：</td><td><asp:TextBox ID="Field13" runat="server" MaxLength="255" /></td><td><asp:CheckBox ID="Required13" runat="server" /></td><td><asp:TextBox ID="RegularExpression13" runat="server" MaxLength="255" /> <asp:TextBox ID="RegularExpressionMsg13" runat="server" MaxLength="255" /></td></tr>
    <tr id="FieldTr14"><td>字段15：</td><td><asp:TextBox ID="Field14" runat="server" MaxLength="255" /></td><td><asp:CheckBox ID="Required14" runat="server" /></td><td><asp:TextBox ID="RegularExpression14" runat="server" MaxLength="255" /> <asp:TextBox ID="RegularExpressionMsg14" runat="server" MaxLength="255" /></td></tr>
    <tr><td></td><td colspan="3"><asp:Button ID="Save" runat="server" Text="保存" OnClick="Save_Click" /></td></tr>
  </table>
  <script type="text/javascript">
    function IndexChange(value) {
      document.getElementById('ExpressionText').value = value;
    }
    function attributeTrShow(list) {
      for (var i = 0; i < 15; i++) {
        document.getElementById('FieldTr' + i).style.display = i < parseInt(list.value, 10) ? '' : 'none';
      }
    }
    attributeTrShow(document.getElementById('<%= FieldNum.ClientID %>'));
  </script>
</asp:Content>

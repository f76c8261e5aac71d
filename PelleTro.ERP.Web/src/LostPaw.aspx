<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.LostPaw" MasterPageFile="~/Master/Default/Page.master" %>
<asp:Content ID="LostPawMain" ContentPlaceHolderID="Main" runat="server">
  <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
  <asp:HiddenField ID="hfanswer" runat="server" />
  <asp:HiddenField ID="hfid" runat="server" />
  <p><asp:Label ID="lbmessage" runat="server" CssClass="message" /></p>
  <asp:Panel ID="InputName" runat="server" DefaultButton="btnNext1">
    <p><asp:Label ID="lbRequest1" runat="server" Text="*" /><asp:Label ID="lbName" runat="server" Text="会员名：" />
      <asp:TextBox ID="tbName" runat="server" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbName" ValidationGroup="LostPaw1" ErrorMessage="请输入会员名" Display="Dynamic" />
      <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="tbName" ValidationGroup="LostPaw1" OnServerValidate="MemberName_ServerValidate" ErrorMessage="没有这个会员" Display="Dynamic" /></p>
    <p><asp:Button ID="btnNext1" runat="server" Text="下一步" ValidationGroup="LostPaw1" OnClick="btnNext1_Click" /></p>
  </asp:Panel>
  <asp:Panel ID="InputAnswer" runat="server" DefaultButton="btnNext2">
    <p><asp:Label ID="lbmyQuestion" runat="server" Text="密码提示问题：" /><asp:Label ID="lbquestion" runat="server" /></p>
    <p><asp:Label ID="lbRequest3" runat="server" Text="*" /><asp:Label ID="lbAnswer" runat="server" Text="问题答案：" />
      <asp:TextBox ID="tbanswer" runat="server" MaxLength="100" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="tbanswer" ValidationGroup="LostPaw2" ErrorMessage="请输入问题答案" Display="Dynamic" />
      <asp:CustomValidator ID="CustomValidator2" runat="server" ValidationGroup="LostPaw2" OnServerValidate="MemberAnswer_ServerValidate" ErrorMessage="答案不正确" Display="Dynamic" /></p>
    <p><asp:Button ID="btnNext2" runat="server" Text="下一步" ValidationGroup="LostPaw2" OnClick="btnNext2_Click" /></p>
  </asp:Panel>
  <asp:Panel ID="OutputPsw" runat="server" DefaultButton="btnsubmit">
    <p><asp:Label ID="lbRequest4" runat="server" Text="*" /><asp:Label ID="lbNewPaw" runat="server" Text="新密码：" />
      <asp:TextBox ID="tbnewpas" runat="server" TextMode="Password" MaxLength="32" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="tbnewpas" ValidationGroup="LostPaw3" ErrorMessage="请输入新密码" Display="Dynamic" /></p>
    <p><asp:Button ID="btnsubmit" runat="server" Text="保存新密码" ValidationGroup="LostPaw3" OnClick="btnsubmit_Click" /></p>
  </asp:Panel>
</asp:Content>

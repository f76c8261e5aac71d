<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.RegisterAgreement" MasterPageFile="~/admin/main.Master" %>
<asp:Content ID="Content2" ContentPlaceHolderID="MidContent" runat="server">
  <h2>会员注册协议</h2>
  <p><asp:Label ID="Msg" runat="server" CssClass="msg" /></p>
  <p><FCKeditorV2:FCKeditor ID="AgreementContent" runat="server" /></p>
  <p><asp:Button ID="Save" runat="server" Text="保存" OnClick="Save_Click" /></p>
</asp:Content>

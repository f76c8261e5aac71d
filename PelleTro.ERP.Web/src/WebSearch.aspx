<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.WebSearch" MasterPageFile="~/Master/Default/Page.master" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="Main" runat="server">
  <h2><asp:Literal ID="Literal2" runat="server" /></h2>
  <p><asp:Literal ID="Literal1" runat="server" /><asp:TextBox ID="txtKeyWord" runat="server" /></p>
  <asp:RadioButtonList ID="rbtnSearchType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" />
  <p><asp:Literal ID="Literal3" runat="server" /><asp:DropDownList ID="ddlCategory" runat="server" /></p>
  <p><%= GetLocalResourceObject("Date.Text") %><input type="text" name="dateFrom" /> - <input type="text" name="dateTo" /></p>
  <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" />
</asp:Content>

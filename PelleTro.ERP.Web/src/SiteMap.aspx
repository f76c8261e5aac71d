<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.SiteMap" MasterPageFile="~/Master/Default/Page.master" %>
<%@ Register TagPrefix="uc" TagName="MenuMap" Src="~/Controls/MenuMap.ascx" %>
<asp:Content ID="MainContent" ContentPlaceHolderID="Main" runat="server">
  <uc:MenuMap ID="MenuMap1" runat="server" />
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.myTest" %>
<%@ Register TagPrefix="uc" TagName="PicToPicModule" Src="~/Controls/PicToPicModule.ascx" %>
<%@ Register TagPrefix="uc" TagName="NewsModule" Src="~/Controls/NewsModule.ascx" %>
<%@ Register TagPrefix="uc" TagName="NewsAllTopModule" Src="~/Controls/NewsAllTopModule.ascx" %>
<%@ Register TagPrefix="uc" TagName="HotNewsModule" Src="~/Controls/HotNewsModule.ascx" %>
<%@ Register TagPrefix="uc" TagName="ArticleHeadModule" Src="~/Controls/ArticleHeadModule.ascx" %>
<%@ Register TagPrefix="uc" TagName="GroupMemberLogin" Src="~/Controls/GroupMemberLogin.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>myTest</title>
</head>
<body>
<form id="form1" runat="server">
  <p><input type="text" id="dateFrom" runat="server" /> - <input type="text" id="dateTo" runat="server" /></p>
  <h3>PicToPicModule</h3>
  <uc:PicToPicModule ID="PicToPicModule1" runat="server" ClassID="8001" TotalCount="4" ColSpanCount="4" TitleLength="20" ContentLength="30" IsShowDate="true" DateFormat="yyyy-MM-dd" DefaultImg="~/images/nopic.gif" />
  <h3>NewsModule</h3>
  <uc:NewsModule ID="NewsModule1" runat="server" />
  <h3>NewsAllTopModule</h3>
  <uc:NewsAllTopModule ID="NewsAllTopModule1" runat="server" RowNum="5" Length="20" />
  <h3>HotNewsModule</h3>
  <uc:HotNewsModule ID="HotNewsModule1" runat="server" ClassId="8001" ShowType="month" RowNum="5" TitleLength="20" />
  <h3>ArticleHeadModule</h3>
  <uc:ArticleHeadModule ID="ArticleHeadModule1" runat="server" ClassId="8001" RowNum="3" TitleLength="20" ContentLength="30" />
  <h3>GroupMemberLogin</h3>
  <uc:GroupMemberLogin ID="GroupMemberLogin1" runat="server" />
</form>
</body>
</html>

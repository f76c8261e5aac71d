<%@ Page Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Test" %>
<%@ Register TagPrefix="uc" TagName="ArticleModule" Src="~/Controls/ArticleModule.ascx" %>
<%@ Register TagPrefix="uc" TagName="PicToPicModule" Src="~/Controls/PicToPicModule.ascx" %>
<%@ Register TagPrefix="uc" TagName="ProductModule_Cou" Src="~/Controls/ProductModule_Cou.ascx" %>
<%@ Register TagPrefix="uc" TagName="MoreByID" Src="~/Controls/MoreByID.ascx" %>
<%@ Register TagPrefix="uc" TagName="MemberLogin" Src="~/Controls/MemberLogin.ascx" %>
<%@ Register TagPrefix="uc" TagName="FirstPicModule" Src="~/Controls/FirstPicModule.ascx" %>
<%@ Register TagPrefix="uc" TagName="More" Src="~/Controls/More_more.ascx" %>
<%@ Register TagPrefix="uc" TagName="AllFriendLink" Src="~/Controls/AllFriendLink.ascx" %>
<%@ Register TagPrefix="uc" TagName="Links" Src="~/Controls/Links.ascx" %>
<%@ Register TagPrefix="uc" TagName="Timer" Src="~/Controls/Timer.ascx" %>
<%@ Register TagPrefix="uc" TagName="GetDiscuzRotatePic" Src="~/Controls/GetDiscuzRotatePic.ascx" %>
<%@ Register TagPrefix="uc" TagName="OperatFriendLink" Src="~/OperatFriendLink.ascx" %>
<%@ Register TagPrefix="uc" TagName="MenuMap" Src="~/Controls/MenuMap.ascx" %>
<%@ Register TagPrefix="uc" TagName="WebSiteSearch" Src="~/Controls/WebSiteSearch.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Test</title>
</head>
<body>
<form id="form1" runat="server">
  <h3>ArticleModule</h3>
  <uc:ArticleModule ID="ArticleModule1" runat="server" ClassId="8001" RowNum="5" TitleLength="20" />
  <uc:MoreByID ID="MoreByID1" runat="server" MoreType="News" ClassID="8001" />
  <h3>PicToPicModule</h3>
  <uc:PicToPicModule ID="PicToPicModule1" runat="server" ClassID="8001" TotalCount="4" ColSpanCount="4" TitleLength="20" ContentLength="30" IsShowCate="true" IsShowDate="true" DateFormat="yyyy-MM-dd" DefaultImg="~/images/nopic.gif" />
  <uc:PicToPicModule ID="PicToPicModule2" runat="server" ClassID="8001" TotalCount="2" ColSpanCount="2" TitleLength="10" ContentLength="0" DefaultImg="~/images/nopic.gif" />
  <uc:PicToPicModule ID="PicToPicModule3" runat="server" ClassID="8001" TotalCount="1" ColSpanCount="1" TitleLength="20" ContentLength="100" DefaultImg="~/images/nopic.gif" />
  <h3>ProductModule_Cou</h3>
  <uc:ProductModule_Cou ID="ProductModule_Id1" runat="server" ClassID="8001" TotalCount="4" ColSpanCount="4" TitleLength="20" ContentLength="30" IsShowCate="true" DefaultImg="~/images/nopic.gif" />
  <h3>FirstPicModule</h3>
  <uc:FirstPicModule ID="FirstPicModule1" runat="server" RowNum="1" ColumnsNum="4" ShowClassName="true" />
  <uc:More ID="More1" runat="server" MyAttributer="3" FileName="pictures" />
  <h3>AllFriendLink</h3>
  <uc:AllFriendLink ID="AllFriendLink1" runat="server" Count="10" Width="88" Height="31" />
  <uc:OperatFriendLink ID="OperatFriendLink1" runat="server" />
  <h3>Links</h3>
  <uc:Links ID="Links1" runat="server" />
  <uc:Timer ID="Timer1" runat="server" />
  <uc:GetDiscuzRotatePic ID="GetDiscuzRotatePic1" runat="server" />
  <uc:MemberLogin ID="MemberLogin1" runat="server" />
  <uc:MenuMap ID="MenuMap1" runat="server" />
  <uc:WebSiteSearch ID="WebSiteSearch1" runat="server" />
  <uc:WebSiteSearch ID="WebSiteSearch2" runat="server" />
</form>
</body>
</html>

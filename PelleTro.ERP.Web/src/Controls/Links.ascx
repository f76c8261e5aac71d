<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.Links" %>
<ul class="links">
  <li><a href="<%= ResolveUrl("~/Index.aspx") %>">首页</a></li>
  <li><a href="<%= ResolveUrl("~/SiteMap.aspx") %>">网站地图</a></li>
  <li><a href="<%= ResolveUrl("~/ALLFriendLink.aspx") %>">友情链接</a></li>
</ul>

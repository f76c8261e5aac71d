<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.PicToPicModule" %>
<ul class="picToPicModule">
<% foreach (System.Data.DataRow row in myDataTable.Rows) { string pic = (string)row["PicPathSmall"]; %>
  <li style="width:<%= ColSpanCount %>%">
    <a href="<%= filepath %>PicDetail.aspx?Id=<%= row["PicId"] %>&amp;FileName=<%= row["FileName"] %>&amp;Language=<%= PelleTro.ERP.WebsiteData.Website.GetLanguage() %>" target="_blank" title="<%= row["Title"] %>">
      <img src="<%= ResolveUrl(pic == "" ? DefaultImg : pic) %>" alt="<%= row["Title"] %>" /><br />
      <%= PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)row["Title"], TitleLength) %></a>
    <% if (IsShowCate) { %><span class="className">[<%= row["ClassName"] %>]</span><% } %>
    <% if (IsShowDate) { %><span class="addTime"><%= Convert.ToDateTime(row["AddTime"]).ToString(DateFormat) %></span><% } %>
    <p><%= PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)row["PicShortContent"], ContentLength) %></p>
  </li>
<% } %>
</ul>

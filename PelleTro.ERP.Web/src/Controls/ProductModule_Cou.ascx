<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Controls.ProductModule_Id" %>
<ul class="productModuleCou">
<% foreach (System.Data.DataRow row in myDataTable.Rows) { string pic = (string)row["PicPathSmall"]; %>
  <li style="width:<%= ColSpanCount %>%">
    <a href="<%= filepath %>ProductDetail.aspx?Id=<%= row["ProductId"] %>&amp;FileName=<%= row["FileName"] %>&amp;Language=<%= PelleTro.ERP.WebsiteData.Website.GetLanguage() %>" target="_blank" title="<%= row["ProductName"] %>">
      <img src="<%= ResolveUrl(pic == "" ? DefaultImg : pic) %>" alt="<%= row["ProductName"] %>" /><br />
      <%= PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)row["ProductName"], TitleLength) %></a>
    <span class="productNumber"><%= row["ProductNumber"] %></span>
    <span class="price"><%= Convert.ToDecimal(row["Price"]).ToString("0.00") %></span>
    <% if (IsShowCate) { %><span class="className">[<%= row["ClassName"] %>]</span><% } %>
    <% if (IsShowDate) { %><span class="addTime"><%= Convert.ToDateTime(row["AddTime"]).ToString(DateFormat) %></span><% } %>
    <p><%= PelleTro.ERP.WebsiteData.Strings.CutLenStr((string)row["ProductShortContent"], ContentLength) %></p>
  </li>
<% } %>
</ul>

<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.admin.EditorControl" %>
<textarea name="Body" rows="15" style="width:<%= m_width %>;height:<%= m_height %>"><%= HttpUtility.HtmlEncode(m_strText) %></textarea>

<%@ Control Language="C#" AutoEventWireup="true" Inherits="PelleTro.ERP.Web.Global" %>

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_BusStopSearchUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopSearchUI" %>
<h3>Tìm trạm</h3>
Tên trạm <input id="srName" value="<%= HttpUtility.HtmlAttributeEncode(Request.QueryString["name"]) %>" />
<input type="button" value="Tìm" onclick="location = 'DefaultA.aspx?viewtype=stopsearch&name=' + encodeURIComponent(srName.value)" />
<%= Request.QueryString["name"] == null ? "" : BusMapProject.BUS.BusinessLogic.ProcessingBUSSTOPClass.SearchByName(Request.QueryString["name"]) %>

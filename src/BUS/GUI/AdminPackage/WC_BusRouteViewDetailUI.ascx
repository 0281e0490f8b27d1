<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_BusRouteViewDetailUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusRouteViewDetailUI" %>
<%@ Import Namespace="BusMapProject.BUS.BusinessLogic" %>
<%@ Import Namespace="BusMapProject.BUS.DataTransferObject" %>
<h3>Danh sách tuyến</h3>
<%= ProcessingROUTEClass.LoadTable() %>
<p>Tên tuyến <input id="rvName" /> <input type="button" value="Tìm" onclick="location = 'DefaultA.aspx?viewtype=routeview&name=' + encodeURIComponent(rvName.value)" />
<% if (Request.QueryString["name"] != null) foreach (BusRouteDTO route in new ProcessingROUTEClass().Search(Request.QueryString["name"])) { %>
    <br />Tuyến số <%= route.nRouteID %>: <%= HttpUtility.HtmlEncode(route.strName) %><% } %></p>
<p>Số tuyến <input id="rvID" /> <input type="button" value="Xem" onclick="location = 'DefaultA.aspx?viewtype=routeview&id=' + encodeURIComponent(rvID.value)" /></p>
<% if (Request.QueryString["id"] != null) { BusRouteDTO detail = new ProcessingROUTEClass().LoadRouteDetail(int.Parse(Request.QueryString["id"])); %>
    <h3>Tuyến số <%= detail.nRouteID %>: <%= HttpUtility.HtmlEncode(detail.strName) %></h3>
    <%= ProcessingBUSSTOPClass.LoadBSbyBRID(detail.nRouteID) %>
<% } %>

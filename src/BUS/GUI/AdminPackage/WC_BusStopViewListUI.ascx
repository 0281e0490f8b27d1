<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_BusStopViewListUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopViewListUI" %>
<h3>Danh sách trạm</h3>
<%= BusMapProject.BUS.BusinessLogic.ProcessingBUSSTOPClass.LoadTable() %>
<p>Mã trạm: <span id="lsID"></span><br />Tọa độ X: <span id="lsX"></span><br />Tọa độ Y: <span id="lsY"></span></p>
<h3>Trạm theo tuyến</h3>
Số tuyến <input id="lsRoute" />
<input type="button" value="Xem" onclick="lsStops.innerHTML = show(WC_BusStopViewListUI.LoadBusStopByBRID(lsRoute.value))" />
<div id="lsStops"></div>
<script>
    lsID.textContent = WC_BusStopViewListUI.loadAllBusStopInfo().value.join(", ");
    lsX.textContent = WC_BusStopViewListUI.loadAllBusStopCoorX().value.join(", ");
    lsY.textContent = WC_BusStopViewListUI.loadAllBusStopCoorY().value.join(", ");
</script>

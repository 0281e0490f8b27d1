<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_CreateBusStopConnectionUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.WC_CreateBusStopConnectionUI" %>
<h3>Thêm đoạn</h3>
<p>Các trạm: <%= HttpUtility.HtmlEncode(string.Join(", ", BusMapProject.BUS.BusinessLogic.FindBusPathBL.arrAllBusStopID.ToArray())) %></p>
Trạm đầu <input id="cnBs1" /> Trạm cuối <input id="cnBs2" /> Chiều dài <input id="cnLength" /> Các điểm (:x,y:x,y) <input id="cnCoord" />
<input type="button" value="Thêm" onclick="cnResult.textContent = show(WC_CreateBusStopConnectionUI.AddNewConnection(cnBs1.value, cnBs2.value, cnLength.value, cnCoord.value))" />
<p id="cnResult"></p>
<p>Điểm đường đi X: <span id="cnX"></span><br />Điểm đường đi Y: <span id="cnY"></span></p>
<script>
    cnX.textContent = WC_CreateBusStopConnectionUI.loadBusRoute_CoorX().value.join(", ");
    cnY.textContent = WC_CreateBusStopConnectionUI.loadBusRoute_CoorY().value.join(", ");
</script>

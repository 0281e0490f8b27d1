<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_BusRouteCreateUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusRouteCreateUI" %>
<h3>Thêm tuyến</h3>
<p>Các trạm: <span id="rcAll"></span></p>
Chọn trạm theo thứ tự: <select id="rcTurn"><option value="1">Lượt đi</option><option value="0">Lượt về</option></select>
Trạm <input id="rcStop" /> <input type="button" value="Chọn" onclick="rcPick()" />
<p>Đã chọn: <span id="rcPicked"></span><br />CheckLineS: <span id="rcPoints"></span><br />
Xpoint: <span id="rcX"></span><br />Ypoint: <span id="rcY"></span></p>
Các đoạn lượt đi (LineID) <input id="rcDeparture" /> Các đoạn lượt về (LineID) <input id="rcReturn" />
<div id="rc"></div>
<input type="button" value="Lưu tuyến" onclick="rcResult.textContent = show(WC_BusRouteCreateUI.SaveRoute.apply(null, routeValues('rc').concat([rcDeparture.value, rcReturn.value])))" />
<p id="rcResult"></p>
<script>
    routeForm("rc");
    rcAll.textContent = WC_BusRouteCreateUI.loadAllBusStopInfo().value.join(", ");
    var rcLast = {};
    function rcPick() {
        var turn = rcTurn.value, previous = rcLast[turn], stop = rcStop.value;
        rcPicked.textContent += " " + (turn == "1" ? "đi:" : "về:") + stop;
        if (previous) {
            rcPoints.textContent = WC_BusRouteCreateUI.CheckLineS(previous, stop).value;
            var line = WC_BusRouteCreateUI.CheckLine(stop, previous).value;
            if (line == "donothing") {
                rcResult.textContent = "Không có đoạn " + previous + " -> " + stop;
                return;
            }
            var lines = turn == "1" ? rcDeparture : rcReturn;
            lines.value += (lines.value ? "," : "") + line;
            rcX.textContent = WC_BusRouteCreateUI.Xpoint().value.join(", ");
            rcY.textContent = WC_BusRouteCreateUI.Ypoint().value.join(", ");
        }
        rcLast[turn] = stop;
    }
</script>

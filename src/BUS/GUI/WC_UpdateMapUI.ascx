<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_UpdateMapUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.WC_UpdateMapUI" %>
<%@ Import Namespace="BusMapProject.BUS.BusinessLogic" %>
<h3>Cập nhật bản đồ</h3>
<p>Các cặp trạm gần nhau chưa có đoạn nối: nhập khoảng cách và thời gian đi bộ (giây).</p>
<table border="1">
<tr><td>Trạm đầu</td><td>Tọa độ</td><td>Trạm cuối</td><td>Tọa độ</td><td>Khoảng cách</td><td>Thời gian (giây)</td></tr>
<% lock (UpdateMapBL.objLock) for (int i = 0; i < UpdateMapBL.arrVirtualRoute_BSBegin.Count; i++) { %>
<tr><td><%= HttpUtility.HtmlEncode(UpdateMapBL.arrVirtualRoute_BSBegin[i]) %></td>
    <td><%= UpdateMapBL.arrVirtualRoute_BSBegin_CoorX[i] %>,<%= UpdateMapBL.arrVirtualRoute_BSBegin_CoorY[i] %></td>
    <td><%= HttpUtility.HtmlEncode(UpdateMapBL.arrVirtualRoute_BSEnd[i]) %></td>
    <td><%= UpdateMapBL.arrVirtualRoute_BSEnd_CoorX[i] %>,<%= UpdateMapBL.arrVirtualRoute_BSEnd_CoorY[i] %></td>
    <td><input class="umDistance" /></td><td><input class="umTime" /></td></tr>
<% } %>
</table>
<input type="button" value="Cập nhật" onclick="umUpdate()" />
<p id="umResult"></p>
<script>
    function umUpdate() {
        var distances = document.getElementsByClassName("umDistance"), times = document.getElementsByClassName("umTime");
        for (var i = 0; i < distances.length; i++) {
            var res = WC_UpdateMapUI.CreateWalkingRoute(distances[i].value, times[i].value);
            if (res.error) { umResult.textContent = show(res); return; }
        }
        umResult.textContent = show(WC_UpdateMapUI.UpdateResult());
    }
</script>

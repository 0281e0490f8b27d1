<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_BusStopViewDetailUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopViewDetailUI" %>
<h3>Chi tiết trạm</h3>
Mã trạm <input id="dtID" readonly="readonly" /> Tên trạm <input id="dtName" /> Tọa độ (x,y) <input id="dtCoord" />
Tình trạng <span id="dtStatus"></span>
<input type="button" value="Lưu" onclick="dtResult.textContent = show(WC_BusStopViewDetailUI.UpdateBusStop(dtID.value, dtName.value, dtCoord.value)); dtLoad()" />
<input type="button" value="Khóa" onclick="dtResult.textContent = show(WC_BusStopViewDetailUI.ChangeStatus(dtID.value, 0)); dtLoad()" />
<input type="button" value="Mở" onclick="dtResult.textContent = show(WC_BusStopViewDetailUI.ChangeStatus(dtID.value, 1)); dtLoad()" />
<p id="dtResult"></p>
<script>
    function dtLoad() {
        if (dtID.value) WC_BusStopViewListUI.load(dtID.value);
        var detail = function (type) { return WC_BusStopViewListUI.LoadBusStopDetailType(type).value; };
        dtID.value = detail(1);
        dtName.value = detail(2);
        dtCoord.value = detail(3) + "," + detail(4);
        dtStatus.textContent = detail(5) == "1" ? "Mở" : "Khóa";
    }
    dtLoad();
</script>

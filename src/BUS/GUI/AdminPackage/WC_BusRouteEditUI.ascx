<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_BusRouteEditUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusRouteEditUI" %>
<h3>Sửa tuyến</h3>
<div id="re"></div>
<input type="button" value="Lưu" onclick="reSave()" />
<p id="reResult"></p>
<script>
    routeForm("re");
    function reSave() {
        var res = WC_BusRouteEditUI.EditRoute.apply(null, routeValues("re"));
        reResult.textContent = res.error ? show(res) : res.value ? "Chỉnh sửa tuyến thành công" : "Không có tuyến số " + re0.value;
    }
</script>

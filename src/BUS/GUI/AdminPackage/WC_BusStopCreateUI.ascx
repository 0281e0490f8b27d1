<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_BusStopCreateUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopCreateUI" %>
<h3>Thêm trạm</h3>
Mã trạm <input id="bsID" /> Tên trạm <input id="bsName" /> Tọa độ (x,y) <input id="bsCoord" />
<input type="button" value="Thêm" onclick="document.getElementById('bsResult').innerHTML = WC_BusStopCreateUI.AddNewBusStop(bsID.value, bsName.value, bsCoord.value).value || 'Lỗi'" />
<p id="bsResult"></p>

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_BusStopConnectionEditUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopConnectionEditUI" %>
<h3>Sửa đoạn</h3>
<p>Các đoạn: <% foreach (BusMapProject.BUS.DataTransferObject.BUSLineDTO line in BusMapProject.BUS.BusinessLogic.ProcessingROUTEClass.linelist) { %>
    <%= line.LineID %>: <%= HttpUtility.HtmlEncode(line.sourceNode + " -> " + line.targetNode) %>;<% } %></p>
Mã đoạn <input id="edID" /> <input type="button" value="Tải" onclick="edLoad()" /><br />
Trạm đầu <input id="edBs1" /> Trạm cuối <input id="edBs2" /> Chiều dài <input id="edLength" /> Các điểm (:x,y:x,y) <input id="edCoord" />
<input type="button" value="Lưu" onclick="edResult.textContent = show(WC_BusStopConnectionEditUI.EditConnection(edID.value, edBs1.value, edBs2.value, edLength.value, edCoord.value))" />
<p id="edResult"></p>
<script>
    function edLoad() {
        var content = function (type) { return WC_BusStopConnectionEditUI.LoadLineContent(edID.value, type).value; };
        edBs1.value = content(1);
        edBs2.value = content(2);
        edCoord.value = content(3);
        edLength.value = content(4);
    }
</script>

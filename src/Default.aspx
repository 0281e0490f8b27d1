<%@ Page Language="C#" %>
<%@ Import Namespace="BusMapProject.BUS.BusinessLogic" %>
<script runat="server">
    protected string strMessageLog = "";

    // FindBusPathBL keeps each call's answer in static fields: one request at a time calls it and reads them
    protected override void Render(HtmlTextWriter writer)
    {
        lock (FindBusPathBL.objLock)
            base.Render(writer);
    }

    // the stops that FindBusPathBL's last call left, with the routes through each
    protected string BusStopList()
    {
        string list = "<ol>";
        for (int i = 0; i < FindBusPathBL.iBusStopByRouteIndex; i++)
            list += "<li>" + FindBusPathBL.arrBusStopByRouteName[i] + " (" + FindBusPathBL.arrBusStopByRouteCoorX[i] + ", "
                + FindBusPathBL.arrBusStopByRouteCoorY[i] + ") tuyến: " + FindBusPathBL.arrBusStopByRouteList[i] + "</li>";
        return list + "</ol>";
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>BusMap</title></head>
<body>
<h3>Tìm đường</h3>
<form method="get">
    Từ trạm <input name="from" /> đến trạm <input name="to" />
    <select name="type"><option value="1">Ít trạm nhất</option><option value="2">Ít tuyến nhất</option><option value="3">Ngắn nhất</option></select>
    <input type="submit" value="Tìm đường" />
</form>
<% if (Request.QueryString["from"] != null) {
       string strBegin = Request.QueryString["from"], strEnd = Request.QueryString["to"], strType = Request.QueryString["type"];
       if (strType == "1")
           FindBusPathBL.ViewDetailAtLeastBSBL(ref strMessageLog, strBegin, strEnd);
       else if (strType == "2")
           FindBusPathBL.ViewDetailAtLeastRouteBL(ref strMessageLog, strBegin, strEnd);
       else
           FindBusPathBL.ViewDetailShortestPathBL(ref strMessageLog, strBegin, strEnd); %>
    <p><%= FindBusPathBL.strThongTinDuongDi %></p>
    <%= BusStopList() %>
<%     FindBusPathBL.ViewBusPathByBusStopBL(ref strMessageLog, strType, strBegin, strEnd); %>
    <p>Đường đi:<% if (strMessageLog == "") for (int i = 0; i < FindBusPathBL.iPointList_Index; i++) { %> (<%= FindBusPathBL.arrPointList_CoorX[i] %>, <%= FindBusPathBL.arrPointList_CoorY[i] %>)<% } %></p>
<% } %>

<h3>Tìm trạm</h3>
<form method="get">Tên trạm <input name="name" /> <input type="submit" value="Tìm" /></form>
<% if (Request.QueryString["name"] != null) {
       FindBusPathBL.ViewBusStopDetailByNameBL(ref strMessageLog, Request.QueryString["name"]); %>
    <%= BusStopList() %>
<% } %>

<% if (strMessageLog != "") { %><p><%= HttpUtility.HtmlEncode(strMessageLog) %></p><% } %>

<h3>Các trạm</h3>
<% FindBusPathBL.LoadAllBusStopBL(ref strMessageLog); %>
<ol><% for (int i = 0; i < FindBusPathBL.iAllBusStopIndex; i++) { %>
    <li><%= FindBusPathBL.arrAllBusStopName[i] %> (<%= FindBusPathBL.arrAllBusStopCoorX[i] %>, <%= FindBusPathBL.arrAllBusStopCoorY[i] %>) tuyến: <%= FindBusPathBL.arrAllBusStopRouteList[i] %></li>
<% } %></ol>
</body>
</html>

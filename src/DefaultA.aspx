<%@ Page Language="C#" %>
<script runat="server">
    // viewtype -> the admin control it shows
    static readonly System.Collections.Generic.Dictionary<string, string> views = new System.Collections.Generic.Dictionary<string, string> {
        { "stoplist", "~/BUS/GUI/AdminPackage/WC_BusStopViewListUI.ascx" },
        { "stopdetailed", "~/BUS/GUI/AdminPackage/WC_BusStopViewDetailUI.ascx" },
        { "stopsearch", "~/BUS/GUI/AdminPackage/WC_BusStopSearchUI.ascx" },
        { "stopcreate", "~/BUS/GUI/AdminPackage/WC_BusStopCreateUI.ascx" },
        { "connectioncreate", "~/BUS/GUI/WC_CreateBusStopConnectionUI.ascx" },
        { "connectionedit", "~/BUS/GUI/AdminPackage/WC_BusStopConnectionEditUI.ascx" },
        { "routecreate", "~/BUS/GUI/AdminPackage/WC_BusRouteCreateUI.ascx" },
        { "routeview", "~/BUS/GUI/AdminPackage/WC_BusRouteViewDetailUI.ascx" },
        { "routeedit", "~/BUS/GUI/AdminPackage/WC_BusRouteEditUI.ascx" },
        { "updatemap", "~/BUS/GUI/WC_UpdateMapUI.ascx" },
    };

    protected void Page_Load(object sender, EventArgs e)
    {
        foreach (string name in views.Keys)
            links.Controls.Add(new LiteralControl("<a href=\"DefaultA.aspx?viewtype=" + name + "\">" + name + "</a> | "));
        // the stop tables of every view call clickedit(id), which loads the stop for viewtype=stopdetailed
        Ajax.Utility.RegisterTypeForAjax(typeof(BusMapProject.BUS.GUI.AdminPackage.WC_BusStopViewListUI));
        string path;
        if (views.TryGetValue(Request.QueryString["viewtype"] ?? "stoplist", out path))
            view.Controls.Add(LoadControl(path));
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>BusMap - Quản trị</title>
<script>
    // the answer of an ajax method, or its error
    function show(res) { return res.error ? "Lỗi: " + res.error : String(res.value); }
    function clickedit(id) { WC_BusStopViewListUI.load(id); }
    // the fields of a route (DA.InsertRoute), for the route create and edit views
    var routeFieldNames = ["Số tuyến", "Tên tuyến", "Loại hình hoạt động", "Cự ly", "Số chuyến", "Hoạt động", "Thời gian chuyến",
        "Loại xe", "Thời gian hoạt động", "Lượt đi", "Lượt về", "Giãn cách", "Ghi chú"];
    function routeForm(id) {
        var html = "";
        for (var i = 0; i < routeFieldNames.length; i++)
            html += routeFieldNames[i] + ' <input id="' + id + i + '"' + (i == 5 ? ' type="checkbox" checked' : '') + ' /><br />';
        document.getElementById(id).innerHTML = html;
    }
    function routeValues(id) {
        var values = [];
        for (var i = 0; i < routeFieldNames.length; i++) {
            var input = document.getElementById(id + i);
            values.push(i == 5 ? input.checked : input.value);
        }
        return values;
    }
</script>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:PlaceHolder ID="links" runat="server" /><a href="BUS/GUI/AdminPackage/LoginUI.aspx">LoginUI</a></p>
        <asp:PlaceHolder ID="view" runat="server" />
    </form>
</body>
</html>

<%@ Page Language="C#" %>
<script runat="server">
    // viewtype -> the admin control it shows
    static readonly System.Collections.Generic.Dictionary<string, string> views = new System.Collections.Generic.Dictionary<string, string> {
        { "stoplist", "~/BUS/GUI/AdminPackage/WC_BusStopViewListUI.ascx" },
        { "stopdetailed", "~/BusMap_161208/BUSBINMap/AdminPackage/WC_BusStopViewDetailUI.ascx" },
        { "stopsearch", "~/BusMap_161208/BUSBINMap/AdminPackage/WC_BusStopSearchUI.ascx" },
        { "stopcreate", "~/BusMap_161208/BusMapProject_2012_05_26_17_47_08/BUSBINMap/AdminPackage/WC_BusStopCreateUI.ascx" },
        { "connectioncreate", "~/BusMap_161208/BUSBINMap/WC_CreateBusStopConnectionUI.ascx" },
        { "connectionedit", "~/BusMap_161208/BusMapProject_2012_05_26_17_47_08/BUSBINMap/AdminPackage/WC_BusStopConnectionEditUI.ascx" },
        { "routecreate", "~/ProjectModule/TramManagement/BusInformationBLL/WC_CreateBusRouteUI.ascx" },
        { "routeview", "~/BUS/GUI/WC_BusRouteViewDetailUI.ascx" },
        { "routeedit", "~/BusMap_161208/BUSBINMap/AdminPackage/WC_BusRouteEditUI.ascx" },
        { "updatemap", "~/BusMap_161208/BUSBINMap/UpdateMapUI.ascx" },
    };

    protected void Page_Load(object sender, EventArgs e)
    {
        foreach (string name in views.Keys)
            links.Controls.Add(new LiteralControl("<a href=\"DefaultA.aspx?viewtype=" + name + "\">" + name + "</a> | "));
        string path;
        if (views.TryGetValue(Request.QueryString["viewtype"] ?? "stoplist", out path))
            view.Controls.Add(LoadControl(path));
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>BusMap - Quản trị</title></head>
<body>
    <form id="form1" runat="server">
        <p><asp:PlaceHolder ID="links" runat="server" /><a href="BUS/GUI/AdminPackage/LoginUI.aspx">LoginUI</a></p>
        <asp:PlaceHolder ID="view" runat="server" />
    </form>
</body>
</html>

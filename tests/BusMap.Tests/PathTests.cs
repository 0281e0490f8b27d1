/*
 * xUnit tests of the user-facing path search, all run on one shared network that PathNetwork
 * builds once for the class. They check the stop lists with their route numbers and the search for
 * stops by name. They also check the written directions from each search criterion, the map points
 * of a found path, and the walking connections that the map update adds between stops standing
 * close together.
 */
using System;
using System.Reflection;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataAccess;
using BusMapProject.BUS.GUI;
using Xunit;

namespace BusMap.Tests
{
    // A network built through the admin controls: a two-way route 161 PA-PB-PC and a route 162 PC-PD, then the update.
    public class PathNetwork
    {
        /// <summary>
        /// xUnit builds this fixture once, before the first PathTests test runs. If the map update
        /// at the end does not report success, every test in the class fails.
        /// </summary>
        public PathNetwork()
        {
            Site.AddStop("PA", "Đầu tuyến");
            Site.AddStop("PB", "Ngã tư Hàng Xanh");
            Site.AddStop("PC", "Giữa tuyến");
            Site.AddStop("PD", "Cuối tuyến");
            Site.AddStop("PE", "Không có tuyến");
            Site.AddRoute(161, "Tuyến 161", Site.AddConnection("PA", "PB", 1) + "," + Site.AddConnection("PB", "PC", 1),
                Site.AddConnection("PC", "PB", 1) + "," + Site.AddConnection("PB", "PA", 1));
            Site.AddRoute(162, "Tuyến 162", Site.AddConnection("PC", "PD", 1).ToString(), "");
            Assert.Equal("Cập nhật thành công", new WC_UpdateMapUI().UpdateResult());
        }
    }

    public class PathTests : IClassFixture<PathNetwork>
    {
        /// <summary>
        /// xUnit creates a new PathTests instance for each test, so each test starts with an empty
        /// log.
        /// </summary>
        string strMessageLog = "";

        [Fact]
        public void UsersSeeEveryStopWithItsRoutes()
        {
            FindBusPathBL.LoadAllBusStopBL(ref strMessageLog);
            int b = FindBusPathBL.arrAllBusStopID.IndexOf("PB");
            Assert.Equal("161", FindBusPathBL.arrAllBusStopRouteList[b]);
            // A stop on several routes lists their numbers comma-joined: PC lies on 161 and 162,
            // PB only on 161.
            Assert.Equal("161,162", FindBusPathBL.arrAllBusStopRouteList[FindBusPathBL.arrAllBusStopID.IndexOf("PC")]);
            Assert.Equal("<b>PB</b><br>Ngã tư Hàng Xanh", FindBusPathBL.arrAllBusStopName[b]);
        }

        [Fact]
        public void UsersFindStopsByName()
        {
            FindBusPathBL.ViewBusStopDetailByNameBL(ref strMessageLog, "Hàng Xanh");
            Assert.Equal(new object[] { "PB" }, FindBusPathBL.arrBusStopByRouteID.ToArray());
            Assert.Equal("161", FindBusPathBL.arrBusStopByRouteList[0]);
        }

        [Fact]
        public void EachCriterionFindsThePathWithBothRoutes()
        {
            // PA to PD has one path in this network, riding 161 to PC and changing to 162 there,
            // so all three criteria must return it. PE lies on no route, so every criterion
            // reports no result.
            foreach (Action<string, string> view in new Action<string, string>[] {
                (begin, end) => FindBusPathBL.ViewDetailAtLeastBSBL(ref strMessageLog, begin, end),
                (begin, end) => FindBusPathBL.ViewDetailAtLeastRouteBL(ref strMessageLog, begin, end),
                (begin, end) => FindBusPathBL.ViewDetailShortestPathBL(ref strMessageLog, begin, end) })
            {
                view("PA", "PD");
                Assert.StartsWith("Lên <b>tuyến số 161 </b>ở trạm xe tại Đầu tuyến", FindBusPathBL.strThongTinDuongDi);
                Assert.Contains("Sau đó, lên <b>tuyến số 162 tại</b>trạm xe tại Giữa tuyến", FindBusPathBL.strThongTinDuongDi);
                Assert.Equal(new object[] { "PA", "PB", "PC", "PD" }, FindBusPathBL.arrBusStopByRouteID.ToArray());
                view("PA", "PE");
                Assert.Equal("Không có kết quả nào phù hợp.", FindBusPathBL.strThongTinDuongDi);
            }
            FindBusPathBL.ViewBusPathByBusStopBL(ref strMessageLog, "1", "PA", "PD");
            // the four stops and the point of each of the three connections
            Assert.Equal(7, FindBusPathBL.iPointList_Index);
            // Stop coordinates start at 20, so "1" can only be the x of the ":1,2" point that Site
            // gives each connection.
            Assert.Equal("1", FindBusPathBL.arrPointList_CoorX[1]);
            // Default.aspx prints the points only while strMessageLog stays empty
            Assert.Equal("", strMessageLog);
            FindBusPathBL.ViewBusPathByBusStopBL(ref strMessageLog, "1", "PA", "PE");
            Assert.NotEqual("", strMessageLog);
        }

        [Fact]
        public void NearbyStopsGetAWalkingConnectionWhenTheWalkIsShort()
        {
            new BusMapProject.BUS.GUI.AdminPackage.WC_BusStopCreateUI().AddNewBusStop("WK1", "Đi bộ 1", "60,106");
            // WK1 and WK2 are 0.002 apart instead of Site's 0.1, so the update finds them as a
            // pair, once in each direction.
            new BusMapProject.BUS.GUI.AdminPackage.WC_BusStopCreateUI().AddNewBusStop("WK2", "Đi bộ 2", "60.002,106");
            WC_UpdateMapUI update = new WC_UpdateMapUI();
            // Page_Load is not public, so reflection calls it with a null sender to fill
            // UpdateMapBL's candidate pairs.
            typeof(WC_UpdateMapUI).GetMethod("Page_Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(update, new object[] { null, EventArgs.Empty });
            Assert.Equal(2, UpdateMapBL.arrVirtualRoute_BSBegin.Count);

            // WK1 -> WK2 in 14 minutes, WK2 -> WK1 in 15
            for (int i = 0; i < UpdateMapBL.arrVirtualRoute_BSBegin.Count; i++)
                update.CreateWalkingRoute("250", UpdateMapBL.arrVirtualRoute_BSBegin[i].Equals("WK1") ? "899" : "900");
            // 899 seconds truncates to 14 minutes and 900 is exactly 15, so only the WK1 to WK2
            // walk becomes a connection, with length 250. The check for WK2, WK1 still gives 0,
            // because a connection in either direction counts.
            Assert.Equal(0, UpdateMapBL.CheckBusStopInLineBL(ref strMessageLog, "WK2", "WK1"));
            Assert.NotNull(ProcessingROUTEClass.loadLineall().Find(line => line.sourceNode == "WK1" && line.targetNode == "WK2" && line.nLength == 250));
            Assert.Null(ProcessingROUTEClass.loadLineall().Find(line => line.sourceNode == "WK2" && line.targetNode == "WK1"));
        }
    }
}

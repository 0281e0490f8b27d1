/*
 * xUnit tests of the admin bus-stop pages and data access, run against the configured database.
 * They cover listing, per-route stop lists, detail loading, search, creation, editing, locking and
 * database errors. Each test adds stops through Site with IDs no other test uses. Several tests
 * swap config.ConnectionString or put folders where debug files go, and restore both in finally
 * blocks.
 */
using BusMapProject;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataAccess;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.GUI.AdminPackage;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace BusMap.Tests
{
    public class BusStopTests
    {
        [Fact]
        public void ListShowsCreatedStops()
        {
            Site.AddStop("LS1", "Chợ Bến Thành");
            Assert.Contains("LS1", (string[])new WC_BusStopViewListUI().loadAllBusStopInfo());
            // LoadTable writes non-ASCII letters as numeric character references, so the à in the
            // name is matched as &#224;.
            Assert.Contains("Chợ Bến Th&#224;nh", ProcessingBUSSTOPClass.LoadTable());
        }

        [Fact]
        public void RouteListsEveryStopOfItsConnectionsInOrder()
        {
            Site.AddStop("RA", "Trạm A");
            Site.AddStop("RB", "Trạm B");
            Site.AddStop("RC", "Trạm C");
            BusRouteDTO departure = new BusRouteDTO(21, "Tuyến 21") { nRoutenumber = 21 };
            departure.line.Add(new BUSLineDTO(Site.AddConnection("RA", "RB", 1), "RA", "RB", 1));
            departure.line.Add(new BUSLineDTO(Site.AddConnection("RB", "RC", 1), "RB", "RC", 1));
            // The route is saved together with a second, empty BusRouteDTO of the same number. The
            // three stops RA, RB and RC come only from the two departure connections.
            new DA().InsertRoute(new List<BusRouteDTO> { departure, new BusRouteDTO(21) });

            // the debug files cannot be written (a folder stands in their place): the stops still come back
            File.Delete(@"D:\soos.txt");
            File.Delete(@"D:\soo.txt");
            Directory.CreateDirectory(@"D:\soos.txt");
            Directory.CreateDirectory(@"D:\soo.txt");
            string table;
            try
            {
                table = new WC_BusStopViewListUI().LoadBusStopByBRID(21);
                Assert.Equal(3, new DA().LoadBusStopOnBR(21).Count);
            }
            finally
            {
                // The folders are removed even when an assertion fails, so the File.Delete and
                // CreateDirectory calls work on the next run.
                Directory.Delete(@"D:\soos.txt");
                Directory.Delete(@"D:\soo.txt");
            }
            // Order is checked by position in the HTML. a > 0 also fails when >RA< is missing,
            // because IndexOf then gives -1, and a < b < c needs the stops to appear in connection
            // order.
            int a = table.IndexOf(">RA<"), b = table.IndexOf(">RB<"), c = table.IndexOf(">RC<");
            Assert.True(a > 0 && a < b && b < c, table);
        }

        [Fact]
        public void DetailShowsTheLoadedStop()
        {
            Site.AddStop("DT1", "Nhà hát");
            WC_BusStopViewListUI list = new WC_BusStopViewListUI();
            list.load("DT1");
            Assert.Equal("DT1", list.LoadBusStopDetailType(1));
            Assert.Equal("Nhà hát", list.LoadBusStopDetailType(2));
            Assert.Equal("1", list.LoadBusStopDetailType(5));

            // a stop that is not there fails, and gives its connection back: with one in the pool the next load runs
            string setting = config.ConnectionString;
            // With a single pooled connection and a 2-second connect timeout, a connection left
            // open by the failing load would make the next load time out instead of succeeding.
            config.ConnectionString = setting + ";Max Pool Size=1;Connect Timeout=2";
            try
            {
                // An unknown stop ID makes load throw IndexOutOfRangeException to the caller
                // rather than logging it.
                Assert.Throws<IndexOutOfRangeException>(() => list.load("KHONGCO"));
                list.load("DT1");
            }
            finally
            {
                config.ConnectionString = setting;
            }
        }

        [Fact]
        public void SearchFindsStopsByPartOfTheName()
        {
            Site.AddStop("SR1", "Công viên Tao Đàn");
            Site.AddStop("SR2", "Bưu điện");
            File.Delete(@"D:\importants.txt");
            // A folder named like the debug file makes any write to it fail, yet SearchByName must
            // still return its table.
            Directory.CreateDirectory(@"D:\importants.txt");
            string table;
            try
            {
                table = ProcessingBUSSTOPClass.SearchByName("Tao Đàn");
            }
            finally
            {
                Directory.Delete(@"D:\importants.txt");
            }
            Assert.Contains(">SR1<", table);
            Assert.DoesNotContain(">SR2<", table);
        }

        [Fact]
        public void CreateChecksTheLengthOfIdAndName()
        {
            WC_BusStopCreateUI create = new WC_BusStopCreateUI();
            Assert.Equal("Thêm trạm thành công", create.AddNewBusStop("CR1", "Trạm mới", "25.5,106.5"));
            Assert.Equal(25.5f, ProcessingBUSSTOPClass.bslist.Find(bs => bs.BusStopID == "CR1").BusStopCoorX);
            // A repeated ID gets the same message as repeated coordinates, as CR3 then shows at
            // CR1's 25.5,106.5.
            Assert.Equal("Trạm CR1 đã tồn tại hoặc trùng tọa độ", create.AddNewBusStop("CR1", "Trạm khác", "25.8,106.5"));
            Assert.Equal("Trạm CR3 đã tồn tại hoặc trùng tọa độ", create.AddNewBusStop("CR3", "Trạm khác", "25.5,106.5"));
            // CR123456789 has 11 characters, one over the limit of 10; the name on the next line
            // has 51, one over 50.
            Assert.Equal("Mã trạm dài quá 10 kí tự", create.AddNewBusStop("CR123456789", "Trạm", "25.6,106.5"));
            Assert.Equal("Tên trạm dài quá 50 kí tự", create.AddNewBusStop("CR2", new string('a', 51), "25.7,106.5"));
        }

        [Fact]
        public void EditRenamesAStopButRefusesAnotherStopsCoordinates()
        {
            new WC_BusStopCreateUI().AddNewBusStop("ED1", "Tên cũ", "26.1,106.1");
            new WC_BusStopCreateUI().AddNewBusStop("ED2", "Trạm khác", "26.2,106.1");
            WC_BusStopViewDetailUI detail = new WC_BusStopViewDetailUI();

            Assert.Equal("Chỉnh sửa trạm thành công", detail.UpdateBusStop("ED1", "Tên mới", "26.1,106.1"));
            Assert.Equal("Tên mới", new DA().LoadBustopByID("ED1").BusStopName);
            // Moving ED1 onto ED2's coordinates is refused with a message naming both stops.
            // Moving it to the free 26.3,106.1 then succeeds and appears in the X coordinate list.
            Assert.StartsWith("Trạm ED1trùng tọa độ với trạm ED2", detail.UpdateBusStop("ED1", "Tên mới", "26.2,106.1"));
            Assert.Equal("Chỉnh sửa trạm thành công", detail.UpdateBusStop("ED1", "Tên mới", "26.3,106.1"));
            Assert.Contains(26.3f, (float[])new WC_BusStopViewListUI().loadAllBusStopCoorX());
        }

        [Fact]
        public void LockedStopIsHiddenFromUsersUntilUnlocked()
        {
            Site.AddStop("LK1", "Trạm khóa");
            WC_BusStopViewDetailUI detail = new WC_BusStopViewDetailUI();
            string strMessageLog = "";

            Assert.Equal("Thay đổi tình trạng thành công", detail.ChangeStatus("LK1", 0));
            Assert.Equal(0, new DA().LoadBustopByID("LK1").BusStopStatus);
            // Setting the status a stop already has returns "thất bại" instead of the success
            // message.
            Assert.Equal("thất bại", detail.ChangeStatus("LK1", 0));
            FindBusPathBL.LoadAllBusStopBL(ref strMessageLog);
            Assert.DoesNotContain("LK1", FindBusPathBL.arrAllBusStopID.ToArray());

            Assert.Equal("Thay đổi tình trạng thành công", detail.ChangeStatus("LK1", 1));
            FindBusPathBL.LoadAllBusStopBL(ref strMessageLog);
            Assert.Contains("LK1", FindBusPathBL.arrAllBusStopID.ToArray());
            // The stop is locked again directly through DA, so LK1 is still hidden after this test
            // ends.
            new DA().UpdateBusStopStatus(new DA().LoadBustopByID("LK1"), 0);
            Assert.Equal(0, new DA().LoadBustopByID("LK1").BusStopStatus);
        }

        [Fact]
        public void DatabaseErrorReachesTheMessageLog()
        {
            string setting = config.ConnectionString;
            string strMessageLog = "";
            // An address at port 1 with a 2-second timeout makes every connection fail quickly;
            // finally puts the real setting back.
            config.ConnectionString = "Data Source=127.0.0.1,1;User ID=busmap;Password=busmap;Connect Timeout=2";
            try
            {
                Assert.Null(BusStopDA.LoadAllBusStopDA(ref strMessageLog));
                Assert.NotEqual("", strMessageLog);
                FindBusPathBL.ViewDetailAtLeastBSBL(ref strMessageLog, "A", "B");
                // FindBusPathBL turns the failure into a fixed message in strThongTinDuongDi
                // rather than throwing.
                Assert.Equal("Không thể kết nối đến cơ sở dữ liệu.", FindBusPathBL.strThongTinDuongDi);
            }
            finally
            {
                config.ConnectionString = setting;
            }
        }
    }
}

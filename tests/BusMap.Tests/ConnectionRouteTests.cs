/*
 * xUnit tests of the admin pages that create and edit stop connections and routes. They check each
 * page's reply string and what the data layer returns afterwards. Stops, connections and routes
 * are made through Site with IDs no other test uses. A connection's ID is found by its source and
 * target in ProcessingROUTEClass.linelist.
 */
using System.Globalization;
using System.Threading;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataAccess;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.GUI;
using BusMapProject.BUS.GUI.AdminPackage;
using Xunit;

namespace BusMap.Tests
{
    public class ConnectionRouteTests
    {
        [Fact]
        public void CreateConnectionStoresItsPointsAndRefusesRepeats()
        {
            Site.AddStop("CN1", "Trạm đầu");
            Site.AddStop("CN2", "Trạm cuối");
            WC_CreateBusStopConnectionUI create = new WC_CreateBusStopConnectionUI();

            // Points are given as ":x,y" pieces, each led by a colon, and LoadPointString returns
            // the stored string unchanged.
            Assert.Equal("Add line sucess", create.AddNewConnection("CN1", "CN2", "1.5", ":10.1,106.1:10.2,106.2"));
            int id = ProcessingROUTEClass.linelist.Find(line => line.sourceNode == "CN1" && line.targetNode == "CN2").LineID;
            Assert.Equal(":10.1,106.1:10.2,106.2", new DA().LoadPointString(id));
            // A second connection between the same pair in the same direction fails even with a
            // new length and new points. A loop on one stop and a non-numeric length get the plain
            // "Fail" reply instead.
            Assert.Equal("Add line fail", create.AddNewConnection("CN1", "CN2", "2", ":10.1,106.1"));
            Assert.Equal("Fail", create.AddNewConnection("CN1", "CN1", "1", ":10.1,106.1"));
            Assert.Equal("Fail", create.AddNewConnection("CN1", "CN2", "dài", ":10.1,106.1"));

            // a server whose culture writes 10,1 stores the same points
            BUSLineDTO back = new BUSLineDTO("CN2", "CN1", 1.5, new cPoint());
            back.point.addPoint(10.1f, 106.1f);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("vi-VN");
            try
            {
                Assert.Equal("Add line sucess", ProcessingCENTERClass.addLine(back));
            }
            finally
            {
                // The thread culture is restored in finally, because the thread keeps it for
                // whatever runs next.
                Thread.CurrentThread.CurrentCulture = culture;
            }
            id = ProcessingROUTEClass.linelist.Find(line => line.sourceNode == "CN2" && line.targetNode == "CN1").LineID;
            Assert.Equal(":10.1,106.1", new DA().LoadPointString(id));
        }

        [Fact]
        public void EditConnectionChangesItsLengthAndPoints()
        {
            Site.AddStop("EC1", "Trạm đầu");
            Site.AddStop("EC2", "Trạm cuối");
            int id = Site.AddConnection("EC1", "EC2", 1);
            WC_BusStopConnectionEditUI edit = new WC_BusStopConnectionEditUI();
            // The second argument picks the field: 1 gives the source, 2 the target, 3 the point
            // string and 4 the length as text.
            Assert.Equal("EC1", edit.LoadLineContent(id, 1));
            Assert.Equal("EC2", edit.LoadLineContent(id, 2));

            Assert.Equal("Sucess", edit.EditConnection(id.ToString(), "EC1", "EC2", "2.5", ":3,4:5,6"));
            Assert.Equal(":3,4:5,6", edit.LoadLineContent(id, 3));
            Assert.Equal("2.5", edit.LoadLineContent(id, 4));
        }

        [Fact]
        public void RouteIsDrawnFromConnectionsMadeInTheSameRunAndSaved()
        {
            Site.AddStop("RT1", "Trạm 1");
            Site.AddStop("RT2", "Trạm 2");
            Site.AddStop("RT3", "Trạm 3");
            int first = Site.AddConnection("RT1", "RT2", 1), second = Site.AddConnection("RT2", "RT3", 1);
            WC_BusRouteCreateUI create = new WC_BusRouteCreateUI();

            // CheckLine takes the newly picked stop first and the previous one second, so ("RT2",
            // "RT1") finds the RT1 to RT2 connection. RT1 and RT3 have no direct connection and
            // get "donothing".
            Assert.Equal(first.ToString(), create.CheckLine("RT2", "RT1"));
            Assert.Equal(3, create.Xpoint().Length);
            Assert.Equal(second.ToString(), create.CheckLine("RT3", "RT2"));
            Assert.Equal("donothing", create.CheckLine("RT1", "RT3"));
            // The departure connections are passed as a comma-joined list of connection IDs.
            Site.AddRoute(31, "Tuyến thử 31", first + "," + second, "");
            Assert.Equal("Tuyến thử 31", ProcessingROUTEClass.getBrByID(31).strName);
            Assert.Contains(">RT3<", ProcessingBUSSTOPClass.LoadBSbyBRID(31));
        }

        [Fact]
        public void RoutesAreListedFoundByNameAndShown()
        {
            Site.AddRoute(41, "Bến xe Miền Đông", "", "");
            Site.AddRoute(42, "Chợ Lớn", "", "");
            // routes is created before route 43 exists. The static LoadTable still lists route 43,
            // and both & and ô come back HTML-encoded.
            ProcessingROUTEClass routes = new ProcessingROUTEClass();

            Site.AddRoute(43, "Bến xe & Chợ Lớn", "", "");
            Assert.Contains("Bến xe Miền Đ&#244;ng", ProcessingROUTEClass.LoadTable());
            Assert.Contains("Bến xe &amp; Chợ Lớn", ProcessingROUTEClass.LoadTable());
            // Search matches on part of the name, and only route 41 contains "Miền Đông".
            Assert.Equal(new[] { 41 }, routes.Search("Miền Đông").ConvertAll(route => route.nRouteID));
            Assert.Equal("Chợ Lớn", routes.LoadRouteDetail(42).strName);
        }

        [Fact]
        public void EditRouteAnswersWhetherTheRouteWasUpdated()
        {
            Site.AddRoute(51, "Tên cũ", "", "");
            WC_BusRouteEditUI edit = new WC_BusRouteEditUI();

            Assert.True(edit.EditRoute(51, "Tên mới", "", "", "", true, "", "", "", "", "", "", ""));
            Assert.Equal("Tên mới", new ProcessingROUTEClass().LoadRouteDetail(51).strName);
            // Editing route 59, which no test creates, returns false instead of throwing.
            Assert.False(edit.EditRoute(59, "Không có", "", "", "", true, "", "", "", "", "", "", ""));
        }
    }
}

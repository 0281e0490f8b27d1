using System.Collections.Generic;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.GUI;
using BusMapProject.BUS.GUI.AdminPackage;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BusMap.Tests
{
    // Builds test data through the admin controls, as the site does; each stop gets its own coordinates,
    // 0.1 apart, so that no two of them are within the update map's walking radius.
    static class Site
    {
        /// <summary>
        /// This counter is static and shared by every test class, so coordinates stay distinct
        /// across the whole run.
        /// </summary>
        static int stops = 0;

        public static void AddStop(string id, string name)
        {
            stops++;
            // For example, the third stop is placed at about 20.3,106.
            Assert.Equal("Thêm trạm thành công", new WC_BusStopCreateUI().AddNewBusStop(id, name, (20 + stops * 0.1) + ",106"));
        }

        public static int AddConnection(string bs1, string bs2, double length)
        {
            Assert.Equal("Add line sucess", new WC_CreateBusStopConnectionUI().AddNewConnection(bs1, bs2, length.ToString(), ":1,2"));
            // The ID is looked up by source and target, so the first connection found between the
            // two stops is returned.
            return ProcessingROUTEClass.linelist.Find(line => line.sourceNode == bs1 && line.targetNode == bs2).LineID;
        }

        public static void AddRoute(int number, string name, string departure, string back)
        {
            // Only the route number, name and the two connection lists change between calls.
            Assert.Equal("Thêm tuyến thành công", new WC_BusRouteCreateUI().SaveRoute(number, name, "Phổ thông", "10 km", "100", true,
                "30 phút", "Xe 40 chỗ", "5:00 - 19:00", "Đi", "Về", "10 phút", "", departure, back));
        }
    }
}

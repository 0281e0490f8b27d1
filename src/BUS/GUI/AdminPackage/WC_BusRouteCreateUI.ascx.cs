/*
 * Server-side endpoints that the route-creation control's script calls through Ajax.NET to build a
 * route from line segments between stops. Matching reads the static line and stop caches of
 * ProcessingROUTEClass and ProcessingBUSSTOPClass. CheckLine draws a matched line into the shared
 * lx and ly lists, which Xpoint and Ypoint then return. SaveRoute passes the chosen departure and
 * return segments to addRoute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusMapProject.BUS.BusinessLogic;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusRouteCreateUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Ajax.Utility.RegisterTypeForAjax(typeof(WC_BusRouteCreateUI));

        }

        /// <summary>
        /// Looks for a segment whose source is bs1 and whose target is bs2 in the cached line list.
        /// The first match returns its stored point string from the database, and "not match" is
        /// returned when none fits.
        /// </summary>
        [Ajax.AjaxMethod]
        public String CheckLineS(String bs1, String bs2)
        {
            foreach (var item in ProcessingROUTEClass.linelist)
            {
                if (item.sourceNode.Equals(bs1) && item.targetNode.Equals(bs2))
                { 
                    BusMapProject.BUS.DataAccess.DA da = new BusMapProject.BUS.DataAccess.DA();
                    return da.LoadPointString(item.LineID);

                }
            }
            return "not match";
        }
        /// <summary>
        /// Copies the x values left by the latest DrawLine call from any request. The lock keeps
        /// the copy from interleaving with a DrawLine that is clearing or refilling the list.
        /// </summary>
        [Ajax.AjaxMethod]
        public Array Xpoint()
        {
            lock (ProcessingROUTEClass.objLock)
                return ProcessingROUTEClass.lx.ToArray();
        }

        /// <summary>
        /// Works like Xpoint for the y values. The two arrays pair up only when no DrawLine runs
        /// between the two calls.
        /// </summary>
        [Ajax.AjaxMethod]
        public Array Ypoint()
        {
            lock (ProcessingROUTEClass.objLock)
                return ProcessingROUTEClass.ly.ToArray();
        }

        /// <summary>
        /// Matches the opposite direction to CheckLineS: the target is bs1 and the source is bs2.
        /// On a match it fills the shared coordinate lists through DrawLine and returns the line ID
        /// as text.
        /// </summary>
        [Ajax.AjaxMethod]
        public String CheckLine(String bs1, String bs2)
        {
            foreach (var item in ProcessingROUTEClass.linelist)
            {
                if (item.targetNode.Equals(bs1) && item.sourceNode.Equals(bs2))
                {
                    ProcessingROUTEClass.DrawLine(item.LineID);
                    return item.LineID.ToString(); 
                }
            }
            return "donothing";
        }

        [Ajax.AjaxMethod]
        public String SaveRoute(int routeNumber, String name, String operationType, String length, String quantity, bool status,
            String timing, String vehicle, String operationTime, String turn1, String turn2, String delayTime, String note,
            String departureLines, String returnLines)
        {
            // luot di va luot ve: danh sach LineID (CheckLine tra ve) theo thu tu, cach nhau boi dau phay
            BusMapProject.BUS.DataTransferObject.BusRouteDTO departure = new BusMapProject.BUS.DataTransferObject.BusRouteDTO(routeNumber, name)
            {
                nRoutenumber = routeNumber, strOperationtype = operationType, strLength = length, strQuantity = quantity, bStatus = status,
                strTiming = timing, strVehicle = vehicle, strOperationtime = operationTime, strTurn1 = turn1, strTurn2 = turn2,
                strDelaytime = delayTime, strNote = note
            };
            BusMapProject.BUS.DataTransferObject.BusRouteDTO back = new BusMapProject.BUS.DataTransferObject.BusRouteDTO(routeNumber);
            foreach (String id in departureLines.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                departure.line.Add(new BusMapProject.BUS.DataTransferObject.BUSLineDTO(int.Parse(id), null, null, 0));
            foreach (String id in returnLines.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                back.line.Add(new BusMapProject.BUS.DataTransferObject.BUSLineDTO(int.Parse(id), null, null, 0));
            // Departure goes first and return second in the list given to addRoute, which also
            // reloads the route cache.
            return new ProcessingROUTEClass().addRoute(new List<BusMapProject.BUS.DataTransferObject.BusRouteDTO> { departure, back });
        }

        #region Lay du lieu trạm xe buýt
        /// <summary>
        /// The three loaders walk the same static stop list in order, so index i of each array
        /// refers to the same stop while the list is not replaced between calls.
        /// </summary>
        [Ajax.AjaxMethod]
        public Array loadAllBusStopInfo()
        {
            List<String> result = new List<string>();
            foreach (BusMapProject.BUS.DataTransferObject.BusStopDTO dto in ProcessingBUSSTOPClass.bslist)
            {
                result.Add(dto.BusStopID);
            }
            return result.ToArray();
        }

        [Ajax.AjaxMethod]
        public Array loadAllBusStopCoorX()
        {
            List<Single> result = new List<Single>();
            foreach (BusMapProject.BUS.DataTransferObject.BusStopDTO dto in ProcessingBUSSTOPClass.bslist)
            {
                result.Add(dto.BusStopCoorX);
            }
            return result.ToArray();
        }

        [Ajax.AjaxMethod]
        public Array loadAllBusStopCoorY()
        {
            List<Single> result = new List<Single>();
            foreach (BusMapProject.BUS.DataTransferObject.BusStopDTO dto in ProcessingBUSSTOPClass.bslist)
            {
                result.Add(dto.BusStopCoorY);
            }
            return result.ToArray();
        }
        #endregion
    }
}

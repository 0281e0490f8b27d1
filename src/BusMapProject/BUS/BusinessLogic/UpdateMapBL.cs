/*
 * Finds bus stops that lie near each other and turns chosen pairs into walking routes.
 * UpdateVirtualRouteBL appends qualifying pairs to six parallel static lists, with a pair's ids
 * and coordinates at the same index in each list. CreateWalkingRouteBL then consumes those pairs
 * one call at a time through the shared cursor iCount. The lists and iCount are shared across
 * requests and guarded by objLock.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.DataAccess;


namespace BusMapProject.BUS.BusinessLogic
{
    public class UpdateMapBL
    {
        /// <summary>
        /// Initial
        /// </summary>
        const string Radius = "0.005";
        public static System.Collections.ArrayList arrVirtualRoute_BSBegin = new System.Collections.ArrayList();
        public static System.Collections.ArrayList arrVirtualRoute_BSEnd = new System.Collections.ArrayList();

        public static System.Collections.ArrayList arrVirtualRoute_BSBegin_CoorX = new System.Collections.ArrayList();
        public static System.Collections.ArrayList arrVirtualRoute_BSBegin_CoorY = new System.Collections.ArrayList();
        public static System.Collections.ArrayList arrVirtualRoute_BSEnd_CoorX = new System.Collections.ArrayList();
        public static System.Collections.ArrayList arrVirtualRoute_BSEnd_CoorY = new System.Collections.ArrayList();

        /// <summary>
        /// Index of the next pair that CreateWalkingRouteBL will handle; it must be reset whenever
        /// the lists are cleared.
        /// </summary>
        public static int iCount = 0;
        public static readonly object objLock = new object();//khoa cac danh sach va iCount khi nhieu request dung cung luc

        /// <summary>
        /// CREATE VIRTUAL ROUTE METHODS. (CALCULATED FOR EVERY BUS STOP WITHIN CERTAIN RADIUS)
        /// </summary>
        public static System.Data.DataTable ViewBusStopInBoundaryBL(ref string strMessageLog, UpdateMapDTO umBusStopRadius)
        {
            return ResultDA.ViewBusStopInBoundaryDA(ref strMessageLog, umBusStopRadius);
        }

        public static int CheckBusStopInLineBL(ref string strMessageLog, string strBusStopID1, string strBusStopID2)
        {
            return ResultDA.CheckBusStopInLineDA(ref strMessageLog, strBusStopID1, strBusStopID2);
        }
        public static void CreateWalkingRouteBL(string strDistance, string strTimeTravel)
        {
            lock (objLock)
            {
                // Integer division turns seconds into whole minutes: 899 gives 14 and creates the
                // route, while 900 gives 15 and does not.
                if (int.Parse(strTimeTravel) / 60 < 15)
                {
                    DataAccess.BusRouteDA.CreateWalkingRouteDA(arrVirtualRoute_BSBegin[iCount].ToString(), arrVirtualRoute_BSEnd[iCount].ToString(), strDistance);
                }
                // The cursor advances even when no route is created, so the nth call always
                // handles the nth listed pair. More calls than pairs make the list indexer throw.
                iCount = iCount + 1;
            }
        }
        /// <summary>
        /// Takes no lock itself, so the caller must hold objLock while the lists grow, as the page
        /// load in WC_UpdateMapUI does. Column 0 is read as the stop id, and columns 2 and 3 as its
        /// coordinates.
        /// </summary>
        public static void UpdateVirtualRouteBL(ref string strMessageLog2, DataRow dr1)
        {
            UpdateMapDTO umBusStopRadius = new UpdateMapDTO();

            // The "r" format keeps the double's full round-trip precision in the text sent to the
            // query.
            umBusStopRadius.BusStopCoorX = Convert.ToDouble(dr1[2]).ToString("r");
            umBusStopRadius.BusStopCoorY = Convert.ToDouble(dr1[3]).ToString("r");
            // Radius is the class constant, sent as text with the centre coordinates to the
            // boundary query.
            umBusStopRadius.Radius = Radius;

            DataTable dt2 = ViewBusStopInBoundaryBL(ref strMessageLog2, umBusStopRadius);
            int iCheck = 0;
            foreach (DataRow dr2 in dt2.Rows)
            {
                // Skips the centre stop whenever the boundary query returns it.
                if (dr1[0].ToString() != dr2[0].ToString())
                {
                    //Check bus stop found in a certain radius exist in Line
                    //Check Source and target are equal or reverse
                    iCheck = CheckBusStopInLineBL(ref strMessageLog2, dr1[0].ToString(), dr2[0].ToString());

                    //Success: this bus stop exist
                    if (iCheck == 1)
                    {
                        // Only a check result of exactly 1 records the pair, and the pair is added
                        // to all six lists so their indexes stay aligned.
                        arrVirtualRoute_BSBegin.Add(dr1[0].ToString());
                        arrVirtualRoute_BSEnd.Add(dr2[0].ToString());

                        arrVirtualRoute_BSBegin_CoorX.Add(Convert.ToDouble(dr1[2]).ToString("r"));
                        arrVirtualRoute_BSBegin_CoorY.Add(Convert.ToDouble(dr1[3]).ToString("r"));
                        arrVirtualRoute_BSEnd_CoorX.Add(Convert.ToDouble(dr2[2]).ToString("r"));
                        arrVirtualRoute_BSEnd_CoorY.Add(Convert.ToDouble(dr2[3]).ToString("r"));
                    }

                }
            }
        }
        /// <summary>
        /// END - CREATE VIRTUAL ROUTE METHODS.
        /// </summary>
    }
}

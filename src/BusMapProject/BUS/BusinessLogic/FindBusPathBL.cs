/*
 * Turns bus-route query results from the data-access layer into static lists that a map page can
 * read: coordinates, HTML stop labels, stop IDs, comma-joined route lists, and an HTML trip
 * narrative. Each public method clears the group of fields it owns, runs one data-access query and
 * walks the returned rows. It fills parallel ArrayLists so that one index means the same stop in
 * every list, then sets a count field. All results live in static fields, so each call overwrites
 * the previous caller's data. The three detail methods share one narrative loop and differ only in
 * their query.
 */
using System.Collections;
using System.Data;
using BusMapProject.BUS.DataAccess;
namespace BusMapProject.BUS.BusinessLogic
{
    /// <summary>
    /// Has only static members, so there is one result set per process. Its fields fall into three
    /// groups: path points, all stops, and stops along a found route or a search.
    /// </summary>
    public class FindBusPathBL
    {
        #region Variables
        public static DataTable dtbViewPointInResult;
        /// <summary>
        /// X and Y coordinates of the path points, kept as strings in row order.
        /// ViewBusPathByBusStopBL adds to both lists together, so index i is the same point in
        /// each.
        /// </summary>
        public static ArrayList arrPointList_CoorX = new ArrayList();
        public static ArrayList arrPointList_CoorY = new ArrayList();
        /// <summary>
        /// Number of points in the two lists above after the last ViewBusPathByBusStopBL call. It
        /// stays 0 when the lookup found nothing.
        /// </summary>
        public static int iPointList_Index = 0;

        /// <summary>
        /// Last table returned by LoadAllBusStopBL. loadBusStopListBL hands it out as is, so it is
        /// null until a load has returned a table.
        /// </summary>
        private static DataTable dtbAllBusStop;
        /// <summary>
        /// Count of entries in the all-stop lists, set only after the whole table has been read.
        /// </summary>
        public static int iAllBusStopIndex = 0;
        /// <summary>
        /// Parallel lists for every stop at the same index: coordinates, an HTML label
        /// "&lt;b&gt;ID&lt;/b&gt;&lt;br&gt;name", the ID, and the comma-joined route numbers
        /// serving the stop.
        /// </summary>
        public static ArrayList arrAllBusStopCoorX = new ArrayList();
        public static ArrayList arrAllBusStopCoorY = new ArrayList();
        public static ArrayList arrAllBusStopName = new ArrayList();
        public static ArrayList arrAllBusStopID = new ArrayList();
        public static ArrayList arrAllBusStopRouteList = new ArrayList();

        /// <summary>
        /// Count of entries in the by-route lists below, written last by each method that fills
        /// them.
        /// </summary>
        public static int iBusStopByRouteIndex = 0;
        /// <summary>
        /// Shared by the three detail methods and the name search; whichever of them ran last owns
        /// the content.
        /// </summary>
        public static ArrayList arrBusStopByRouteCoorX = new ArrayList();
        public static ArrayList arrBusStopByRouteCoorY = new ArrayList();
        public static ArrayList arrBusStopByRouteName = new ArrayList();
        public static ArrayList arrBusStopByRouteID = new ArrayList();
        public static ArrayList arrBusStopByRouteList = new ArrayList();

        /// <summary>
        /// HTML narrative built by the detail methods. When there are no rows or the table is null,
        /// it holds a single fixed message instead.
        /// </summary>
        public static string strThongTinDuongDi = "";
        /// <summary>
        /// Put in front of every stop name that is added to the narrative.
        /// </summary>
        public static string strPrefixName = "trạm xe tại ";
        public static readonly object objLock = new object();//giu tu luc goi phuong thuc den khi doc xong cac bien static tren
        #endregion
        /// <summary>
        /// Phương thức lấy thông tin đường đi theo bus stop
        /// </summary>
        public static void ViewBusPathByBusStopBL(
                    ref string strMessageLog, string strResultType,
                    string strBusStopID_Begin, string strBusStopID_End)
        {
            // ID of the matching result, read from the first cell of the first row returned by the
            // chosen query.
            string strResultID = "";
            DataTable dtbResult;
            DataRow drPoint;
            // Cleared up front so a failed lookup leaves the lists empty rather than still holding
            // the previous path.
            arrPointList_CoorX.Clear();
            arrPointList_CoorY.Clear();
            iPointList_Index = 0;


            // strResultType picks the query: "2" and "1" select two specific searches. Any other
            // value, including null or an empty string, falls through to the shortest-path query.
            if (strResultType == "2")
            {
                dtbResult = ResultDA.ViewResultAtLeastBusRouteDA(ref strMessageLog,
                                strBusStopID_Begin, strBusStopID_End);
            }
            else if (strResultType == "1")
            {
                dtbResult = ResultDA.ViewResultAtLeastBusStopDA(ref strMessageLog,
                                strBusStopID_Begin, strBusStopID_End);
            }
            else
            {
                dtbResult = ResultDA.ViewResultShortestPathDA(ref strMessageLog,
                                strBusStopID_Begin, strBusStopID_End);
            }

            // If the chosen query returns null, the method ends without writing strMessageLog
            // itself, so the caller sees whatever the data-access call left there.
            if (dtbResult != null)
            {
                if (dtbResult.Rows.Count > 0)
                {
                    // Only the first row is used; any further rows are ignored.
                    strResultID = dtbResult.Rows[0][0].ToString();

                    // dtbResult is reused for the point list, so from here on it holds point rows,
                    // not result rows.
                    dtbResult = BusRouteDA.ViewPointInResultDA(ref strMessageLog, strResultID);
                    if (dtbResult != null)
                    {
                        foreach (DataRow drRow in dtbResult.Rows)
                        {
                            drPoint = drRow;
                            // Columns 2 and 3 of each point row are the coordinates, stored as
                            // strings in the order the table returns them.
                            arrPointList_CoorX.Add(drPoint[2].ToString());
                            arrPointList_CoorY.Add(drPoint[3].ToString());
                        }

                        // Set after the loop so it equals the number of entries added; for
                        // example, 12 point rows give 12.
                        iPointList_Index = dtbResult.Rows.Count;
                    }
                    else
                    {
                        // The point query returned null, so the lists stay empty and the caller
                        // gets a fixed message.
                        strMessageLog = "Danh sách đường đi giữa 2 trạm này vẫn chưa cập nhật";
                    }
                }
                else
                {
                    // An empty result table (zero rows) also yields this fixed message.
                    strMessageLog = "Không thể kết nối đến cơ sở dữ liệu";
                }
            }
        }

        /// <summary>
        /// Rebuilds the all-stop lists from scratch. For N stops it runs one extra route query per
        /// stop, N+1 queries in all.
        /// </summary>
        public static void LoadAllBusStopBL(ref string strMessageLog)
        {
            arrAllBusStopCoorX.Clear();
            arrAllBusStopCoorY.Clear();
            iAllBusStopIndex = 0;
            arrAllBusStopName.Clear();
            arrAllBusStopID.Clear();
            arrAllBusStopRouteList.Clear();

            DataTable dtbRouteList;
            string strBSRouteList = "";

            // Kept in the static field so loadBusStopListBL can return the same table later
            // without a new query.
            dtbAllBusStop = BusStopDA.LoadAllBusStopDA(ref strMessageLog);
            if (dtbAllBusStop != null)
            {

                foreach (DataRow drRow in dtbAllBusStop.Rows)
                {
                    // Column 0 is the stop ID. It is also the key for the route lookup below.
                    arrAllBusStopID.Add(drRow[0].ToString());

                    // Map label: the ID in bold above the name from column 1.
                    arrAllBusStopName.Add("<b>" + drRow[0].ToString()
                        + "</b><br>" + drRow[1].ToString());

                    arrAllBusStopCoorX.Add(drRow[2].ToString());
                    arrAllBusStopCoorY.Add(drRow[3].ToString());

                    // One route query per stop, keyed by the stop ID.
                    dtbRouteList = BusStopDA.ViewListRoute_ByBusStop(ref strMessageLog, drRow[0].ToString());
                    if(dtbRouteList != null)
                    {
                        foreach(DataRow drRoute in dtbRouteList.Rows)
                        {
                            // For routes 5 and 19 this builds ",5,19"; the leading comma is cut
                            // off below.
                            strBSRouteList = strBSRouteList + ","
                                + drRoute[0].ToString();
                        }
                        // This guard is needed because Substring(1, -1) on an empty string throws.
                        // A stop whose route table has no rows therefore gets "".
                        if (strBSRouteList.Length > 0)
                        {
                            // Drops the first character, turning ",5,19" into "5,19".
                            strBSRouteList = strBSRouteList.Substring(1,
                                strBSRouteList.Length - 1);
                        }

                        arrAllBusStopRouteList.Add(strBSRouteList);
                        // Reset so the next stop does not inherit this stop's routes.
                        strBSRouteList = "";
                    }
                    else
                    {
                        arrAllBusStopRouteList.Add("");//giu danh sach tuyen ngang hang voi cac danh sach tram
                    }
                    

                }
                // Taken from the X list, which has one entry per row, so it equals the number of
                // stops read.
                iAllBusStopIndex = arrAllBusStopCoorX.Count;
            }
        }

        /// <summary>
        /// Returns the table kept by LoadAllBusStopBL without querying. It is null until that
        /// method has loaded one.
        /// </summary>
        public static DataTable loadBusStopListBL()
        {
            return dtbAllBusStop;
        }

        /// <summary>
        /// Fills the by-route lists and builds strThongTinDuongDi from ViewDetailAtLeastRouteDA.
        /// Rows are read in table order, which the narrative treats as travel order. Columns: 0 is
        /// the ID, 1 the name, 3 and 4 the coordinates, 6 a status code and 7 the route number.
        /// </summary>
        public static void ViewDetailAtLeastRouteBL(ref string strMessageLog, string strBusStopBegin, string strBusStopEnd)
        {
            arrBusStopByRouteCoorX.Clear();
            arrBusStopByRouteCoorY.Clear();
            arrBusStopByRouteName.Clear();
            arrBusStopByRouteID.Clear();

            iBusStopByRouteIndex = 0;
            arrBusStopByRouteList.Clear();

            // Cleared first because the loop below only appends.
            strThongTinDuongDi = "";

            // Set when the text just written should be followed directly by the stop name. The
            // stop is then appended inline instead of as a new "- " list line.
            bool isHaveDetailInfo = false;

            // Route number of the previous row. A value of 0 means no row has been read yet, which
            // is how the first row is recognised.
            int iRouteNo_Check = 0;
            // Status of the previous row, used to choose the joining text when the route changes.
            string strRouteStatus_Check = "";

            string strBSRouteList = "";

            DataTable dtbRouteList;

            DataTable dtbViewDetailRoute = BusStopDA.ViewDetailAtLeastRouteDA(ref strMessageLog,
                                        strBusStopBegin, strBusStopEnd);
            if (dtbViewDetailRoute != null)
            {
                if (dtbViewDetailRoute.Rows.Count > 0)
                {
                    foreach (DataRow drDetailRoute in dtbViewDetailRoute.Rows)
                    {
                        // Route list for this stop, built the same way as in LoadAllBusStopBL.
                        dtbRouteList = BusStopDA.ViewListRoute_ByBusStop(
                            ref strMessageLog, drDetailRoute[0].ToString());
                        if (dtbRouteList != null)
                        {
                            foreach (DataRow drRoute in dtbRouteList.Rows)
                            {
                                strBSRouteList = strBSRouteList + ","
                                    + drRoute[0].ToString();
                            }
                            if (strBSRouteList.Length > 0)
                            {
                                strBSRouteList = strBSRouteList.Substring(1,
                                    strBSRouteList.Length - 1);
                            }

                            arrBusStopByRouteList.Add(strBSRouteList);
                            strBSRouteList = "";
                        }
                        else
                        {
                            arrBusStopByRouteList.Add("");//giu danh sach tuyen ngang hang voi cac danh sach tram
                        }

                        // Coordinates come from columns 3 and 4 here, not 2 and 3 as in the
                        // all-stop table.
                        arrBusStopByRouteCoorX.Add(drDetailRoute[3].ToString());
                        arrBusStopByRouteCoorY.Add(drDetailRoute[4].ToString());

                        // Column 7 must hold integer text. A DBNull value becomes an empty string,
                        // and int.Parse then throws FormatException.
                        int iRouteNo_Current = int.Parse(
                                            drDetailRoute[7].ToString());
                        // Text is added only when the route number changes between rows.
                        // Consecutive stops on the same route just become list lines below.
                        if (iRouteNo_Check != iRouteNo_Current)
                        {
                            string strRouteStatus_Current = drDetailRoute[6].ToString();
                            // A new row with status "2" closes the previous route; any other
                            // status boards the new route.
                            if (strRouteStatus_Current != "2")
                            {
                                // First row: the narrative opens with the boarding text for this
                                // route.
                                if (iRouteNo_Check == 0)
                                {
                                    strThongTinDuongDi = strThongTinDuongDi +
                                        "Lên <b>tuyến số " + drDetailRoute[7].ToString() +
                                        " </b>ở ";
                                    isHaveDetailInfo = true;
                                }
                                else
                                {
                                    // The previous row was also not status "2": close the previous
                                    // route, then board the new one at this stop.
                                    if (strRouteStatus_Check != "2")
                                    {
                                        strThongTinDuongDi = strThongTinDuongDi +
                                            " và xuống tại <b>tuyến số " +
                                            iRouteNo_Check +
                                            "</b>";

                                        strThongTinDuongDi = strThongTinDuongDi +
                                            "<br>Sau đó, lên <b>tuyến số " + drDetailRoute[7].ToString() +
                                            " tại</b>";

                                        isHaveDetailInfo = true;
                                    }
                                    else if (strRouteStatus_Check == "2")
                                    {
                                        // Coming from a status "2" row, only the boarding phrase
                                        // is added. The flag stays false, so this stop follows as
                                        // a "- " list line.
                                        strThongTinDuongDi = strThongTinDuongDi +
                                            " để lên <b>tuyến số " + drDetailRoute[7].ToString() +
                                            "</b>";
                                    }
                                }
                                 

                            }
                            else
                            {
                                // The status "2" row ends the route named by iRouteNo_Check. If
                                // this is the very first row, that value is still 0, so the text
                                // names route 0.
                                strThongTinDuongDi = strThongTinDuongDi +
                                    "<b> và xuống tại tuyến số " +
                                        iRouteNo_Check +
                                        "</b>";

                                strThongTinDuongDi += "<br><b>Đi bộ đến </b>";

                                isHaveDetailInfo = true;
                            }
                        }

                        // Trace for rows A and B on route 5, then C and D on route 7, all with
                        // status "1". A opens with boarding text and an inline name; B is a "- "
                        // line. C closes route 5, boards route 7 and gets an inline name; D is a
                        // "- " line.
                        if (!isHaveDetailInfo)
                        {
                            strThongTinDuongDi = strThongTinDuongDi +
                                "<br>- " +
                                strPrefixName +
                                drDetailRoute[1];
                        }
                        else
                        {
                            // The flag is cleared here so only the stop right after a boarding or
                            // transfer phrase is inlined.
                            isHaveDetailInfo = false;
                            strThongTinDuongDi = strThongTinDuongDi +
                                strPrefixName +
                                drDetailRoute[1] +
                                ". Xe buýt sẽ đi qua các trạm theo thứ tự sau";
                        }

                        // Saved after the text is written, so the next row compares against this
                        // one.
                        strRouteStatus_Check = drDetailRoute[6].ToString();
                        iRouteNo_Check = int.Parse(drDetailRoute[7].ToString());

                        // ID and label are added at the end of the iteration, still once per row,
                        // so all five lists stay the same length.
                        arrBusStopByRouteID.Add(drDetailRoute[0].ToString());
                        arrBusStopByRouteName.Add("<b>" + drDetailRoute[0].ToString()
                            + "</b><br>" + drDetailRoute[1].ToString());
                    }

                    // Closes the last route after the loop. This runs once even when every row was
                    // on one route; in the trace above it closes route 7.
                    strThongTinDuongDi = strThongTinDuongDi +
                                        " và xuống <b>tuyến số " +
                                        iRouteNo_Check +
                                        "</b>";
                    // Count of stops found, for example 4 in the trace above.
                    iBusStopByRouteIndex = arrBusStopByRouteCoorX.Count;
                }
                else
                {
                    // Zero rows: the lists stay empty and the narrative holds only this message.
                    strThongTinDuongDi = "Không có kết quả nào phù hợp.";
                }
            }
            else
            {
                // A null table is reported through the narrative, not through strMessageLog.
                strThongTinDuongDi = "Không thể kết nối đến cơ sở dữ liệu.";
            }
        }

        /// <summary>
        /// Same steps and column layout as ViewDetailAtLeastRouteBL, with ViewDetailAtLeastBSDA as
        /// the query. Any change to the narrative rules needs repeating in all three detail methods
        /// to keep their output alike.
        /// </summary>
        public static void ViewDetailAtLeastBSBL(ref string strMessageLog, string strBusStopBegin, string strBusStopEnd)
        {
            arrBusStopByRouteCoorX.Clear();
            arrBusStopByRouteCoorY.Clear();
            arrBusStopByRouteName.Clear();
            arrBusStopByRouteID.Clear();

            iBusStopByRouteIndex = 0;
            arrBusStopByRouteList.Clear();

            strThongTinDuongDi = "";

            bool isHaveDetailInfo = false;

            int iRouteNo_Check = 0;
            string strRouteStatus_Check = "";

            string strBSRouteList = "";

            DataTable dtbRouteList;

            // The only line that differs from the first detail method; it picks which route data
            // feeds the shared loop.
            DataTable dtbViewDetailRoute = BusStopDA.ViewDetailAtLeastBSDA(ref strMessageLog,
                                        strBusStopBegin, strBusStopEnd);
            if (dtbViewDetailRoute != null)
            {
                if (dtbViewDetailRoute.Rows.Count > 0)
                {
                    foreach (DataRow drDetailRoute in dtbViewDetailRoute.Rows)
                    {
                        dtbRouteList = BusStopDA.ViewListRoute_ByBusStop(
                            ref strMessageLog, drDetailRoute[0].ToString());
                        if (dtbRouteList != null)
                        {
                            foreach (DataRow drRoute in dtbRouteList.Rows)
                            {
                                strBSRouteList = strBSRouteList + ","
                                    + drRoute[0].ToString();
                            }
                            if (strBSRouteList.Length > 0)
                            {
                                strBSRouteList = strBSRouteList.Substring(1,
                                    strBSRouteList.Length - 1);
                            }

                            arrBusStopByRouteList.Add(strBSRouteList);
                            strBSRouteList = "";
                        }
                        else
                        {
                            arrBusStopByRouteList.Add("");//giu danh sach tuyen ngang hang voi cac danh sach tram
                        }

                        arrBusStopByRouteCoorX.Add(drDetailRoute[3].ToString());
                        arrBusStopByRouteCoorY.Add(drDetailRoute[4].ToString());

                        int iRouteNo_Current = int.Parse(
                                            drDetailRoute[7].ToString());
                        // Same rule as before: text is written only when the route number changes.
                        if (iRouteNo_Check != iRouteNo_Current)
                        {
                            string strRouteStatus_Current = drDetailRoute[6].ToString();
                            if (strRouteStatus_Current != "2")
                            {
                                if (iRouteNo_Check == 0)
                                {
                                    strThongTinDuongDi = strThongTinDuongDi +
                                        "Lên <b>tuyến số " + drDetailRoute[7].ToString() +
                                        " </b>ở ";
                                    isHaveDetailInfo = true;
                                }
                                else
                                {
                                    if (strRouteStatus_Check != "2")
                                    {
                                        strThongTinDuongDi = strThongTinDuongDi +
                                            " và xuống tại <b>tuyến số " +
                                            iRouteNo_Check +
                                            "</b>";

                                        strThongTinDuongDi = strThongTinDuongDi +
                                            "<br>Sau đó, lên <b>tuyến số " + drDetailRoute[7].ToString() +
                                            " tại</b>";

                                        isHaveDetailInfo = true;
                                    }
                                    else if (strRouteStatus_Check == "2")
                                    {
                                        // As in the first detail method, this phrase leaves the
                                        // flag false, so the stop is listed as a "- " line.
                                        strThongTinDuongDi = strThongTinDuongDi +
                                            " để lên <b>tuyến số " + drDetailRoute[7].ToString() +
                                            "</b>";
                                    }
                                }
                            }
                            else
                            {
                                strThongTinDuongDi = strThongTinDuongDi +
                                    "<b> và xuống tại tuyến số " +
                                        iRouteNo_Check +
                                        "</b>";

                                strThongTinDuongDi += "<br><b>Đi bộ đến </b>";

                                isHaveDetailInfo = true;
                            }
                        }

                        // The flag decides between a list line and an inline stop name, as in the
                        // trace in the first detail method.
                        if (!isHaveDetailInfo)
                        {
                            strThongTinDuongDi = strThongTinDuongDi +
                                "<br>- " +
                                strPrefixName +
                                drDetailRoute[1];
                        }
                        else
                        {
                            isHaveDetailInfo = false;
                            strThongTinDuongDi = strThongTinDuongDi +
                                strPrefixName +
                                drDetailRoute[1] +
                                ". Xe buýt sẽ đi qua các trạm theo thứ tự sau";
                        }

                        strRouteStatus_Check = drDetailRoute[6].ToString();
                        iRouteNo_Check = int.Parse(drDetailRoute[7].ToString());

                        arrBusStopByRouteID.Add(drDetailRoute[0].ToString());
                        arrBusStopByRouteName.Add("<b>" + drDetailRoute[0].ToString()
                            + "</b><br>" + drDetailRoute[1].ToString());
                    }

                    // Closes the final route named by the last row's route number.
                    strThongTinDuongDi = strThongTinDuongDi +
                                       " và xuống <b>tuyến số " +
                                       iRouteNo_Check +
                                       "</b>";

                    // Matches the row count, since each row adds one coordinate.
                    iBusStopByRouteIndex = arrBusStopByRouteCoorX.Count;
                }
                else
                {
                    strThongTinDuongDi = "Không có kết quả nào phù hợp.";
                }
            }
            else
            {
                strThongTinDuongDi = "Không thể kết nối đến cơ sở dữ liệu.";
            }
        }

        /// <summary>
        /// Third copy of the loop, fed by ViewDetailShortestPathDA. Here the route list is cleared
        /// together with the other lists before the counter is reset; nothing reads them in
        /// between, so the order has no effect.
        /// </summary>
        public static void ViewDetailShortestPathBL(ref string strMessageLog, string strBusStopBegin, string strBusStopEnd)
        {
            arrBusStopByRouteCoorX.Clear();
            arrBusStopByRouteCoorY.Clear();
            arrBusStopByRouteName.Clear();
            arrBusStopByRouteID.Clear();
            arrBusStopByRouteList.Clear();

            iBusStopByRouteIndex = 0;
            strThongTinDuongDi = "";

            bool isHaveDetailInfo = false;

            int iRouteNo_Check = 0;
            string strRouteStatus_Check = "";

            string strBSRouteList = "";

            DataTable dtbRouteList;

            // The shortest-path rows must have the same column layout as the other two detail
            // queries, because the loop reads the same indexes.
            DataTable dtbViewDetailRoute = BusStopDA.ViewDetailShortestPathDA(ref strMessageLog,
                                        strBusStopBegin, strBusStopEnd);
            if (dtbViewDetailRoute != null)
            {
                if (dtbViewDetailRoute.Rows.Count > 0)
                {
                    foreach (DataRow drDetailRoute in dtbViewDetailRoute.Rows)
                    {
                        dtbRouteList = BusStopDA.ViewListRoute_ByBusStop(
                            ref strMessageLog, drDetailRoute[0].ToString());
                        if (dtbRouteList != null)
                        {
                            foreach (DataRow drRoute in dtbRouteList.Rows)
                            {
                                strBSRouteList = strBSRouteList + ","
                                    + drRoute[0].ToString();
                            }
                            if (strBSRouteList.Length > 0)
                            {
                                strBSRouteList = strBSRouteList.Substring(1,
                                    strBSRouteList.Length - 1);
                            }

                            arrBusStopByRouteList.Add(strBSRouteList);
                            strBSRouteList = "";
                        }
                        else
                        {
                            arrBusStopByRouteList.Add("");//giu danh sach tuyen ngang hang voi cac danh sach tram
                        }

                        arrBusStopByRouteCoorX.Add(drDetailRoute[3].ToString());
                        arrBusStopByRouteCoorY.Add(drDetailRoute[4].ToString());

                        int iRouteNo_Current = int.Parse(
                                            drDetailRoute[7].ToString());
                        // A change of route number is the only trigger for boarding, transfer or
                        // walking text.
                        if (iRouteNo_Check != iRouteNo_Current)
                        {
                            string strRouteStatus_Current = drDetailRoute[6].ToString();
                            if (strRouteStatus_Current != "2")
                            {
                                if (iRouteNo_Check == 0)
                                {
                                    strThongTinDuongDi = strThongTinDuongDi +
                                        "Lên <b>tuyến số " + drDetailRoute[7].ToString() +
                                        " </b>ở ";
                                    isHaveDetailInfo = true;
                                }
                                else
                                {
                                    if (strRouteStatus_Check != "2")
                                    {
                                        strThongTinDuongDi = strThongTinDuongDi +
                                            " và xuống tại <b>tuyến số " +
                                            iRouteNo_Check +
                                            "</b>";

                                        strThongTinDuongDi = strThongTinDuongDi +
                                            "<br>Sau đó, lên <b>tuyến số " + drDetailRoute[7].ToString() +
                                            " tại</b>";

                                        isHaveDetailInfo = true;
                                    }
                                    else if (strRouteStatus_Check == "2")
                                    {
                                        strThongTinDuongDi = strThongTinDuongDi +
                                            " để lên <b>tuyến số " + drDetailRoute[7].ToString() +
                                            "</b>";
                                    }
                                }
                            }
                            else
                            {
                                // A status "2" row closes the route held in iRouteNo_Check before
                                // the next stop is named.
                                strThongTinDuongDi = strThongTinDuongDi +
                                    "<b> và xuống tại tuyến số " +
                                        iRouteNo_Check +
                                        "</b>";

                                strThongTinDuongDi += "<br><b>Đi bộ đến </b>";

                                isHaveDetailInfo = true;
                            }
                        }

                        // Stops without a preceding phrase become "<br>- " list lines.
                        if (!isHaveDetailInfo)
                        {
                            strThongTinDuongDi = strThongTinDuongDi +
                                "<br>- " +
                                strPrefixName +
                                drDetailRoute[1];
                        }
                        else
                        {
                            isHaveDetailInfo = false;
                            strThongTinDuongDi = strThongTinDuongDi +
                                strPrefixName +
                                drDetailRoute[1] +
                                ". Xe buýt sẽ đi qua các trạm theo thứ tự sau";
                        }

                        strRouteStatus_Check = drDetailRoute[6].ToString();
                        iRouteNo_Check = int.Parse(drDetailRoute[7].ToString());

                        arrBusStopByRouteID.Add(drDetailRoute[0].ToString());
                        arrBusStopByRouteName.Add("<b>" + drDetailRoute[0].ToString()
                            + "</b><br>" + drDetailRoute[1].ToString());
                    }

                    // The closing phrase always uses the last row's route number.
                    strThongTinDuongDi = strThongTinDuongDi +
                                       " và xuống <b>tuyến số " +
                                       iRouteNo_Check +
                                       "</b>";

                    // Left at 0 on the no-result and null paths, since those branches skip this
                    // line.
                    iBusStopByRouteIndex = arrBusStopByRouteCoorX.Count;
                }
                else
                {
                    strThongTinDuongDi = "Không có kết quả nào phù hợp.";
                }
            }
            else
            {
                strThongTinDuongDi = "Không thể kết nối đến cơ sở dữ liệu.";
            }
        }

        /// <summary>
        /// Searches stops by address text and fills the by-route lists with every match. It returns
        /// arrBusStopByRouteList itself, the same static object, so any later call that clears that
        /// list also empties what the caller holds.
        /// </summary>
        public static ArrayList ViewBusStopDetailByNameBL(ref string strMessageLog, string strAddress)
        {
            arrBusStopByRouteCoorX.Clear();
            arrBusStopByRouteCoorY.Clear();
            arrBusStopByRouteName.Clear();
            arrBusStopByRouteID.Clear();
            arrBusStopByRouteList.Clear();
            iBusStopByRouteIndex = 0;

            string strBSRouteList = "";

            DataTable dtbRouteList;

            // This table is iterated directly, so a null result from the search makes the foreach
            // throw NullReferenceException.
            DataTable dtbBusStop_Search = BusStopDA.ViewBusStopDetailByNameDA(ref strMessageLog, strAddress);
            foreach (DataRow drDetailRoute in dtbBusStop_Search.Rows)
            {

                // One route query per matching stop, as in LoadAllBusStopBL.
                dtbRouteList = BusStopDA.ViewListRoute_ByBusStop(
                    ref strMessageLog, drDetailRoute[0].ToString());
                if (dtbRouteList != null)
                {
                    foreach (DataRow drRoute in dtbRouteList.Rows)
                    {
                        strBSRouteList = strBSRouteList + ","
                            + drRoute[0].ToString();
                    }
                    if (strBSRouteList.Length > 0)
                    {
                        strBSRouteList = strBSRouteList.Substring(1,
                            strBSRouteList.Length - 1);
                    }

                    arrBusStopByRouteList.Add(strBSRouteList);
                    strBSRouteList = "";
                }
                else
                {
                    arrBusStopByRouteList.Add("");//giu danh sach tuyen ngang hang voi cac danh sach tram
                }

                // Label format is the same as in the other lists: bold ID, then the name.
                arrBusStopByRouteName.Add("<b>" + drDetailRoute[0].ToString()
                            + "</b><br>" + drDetailRoute[1].ToString());
                // Coordinates come from columns 2 and 3, so the search table follows the all-stop
                // layout, not the detail layout.
                arrBusStopByRouteCoorX.Add(drDetailRoute[2].ToString());
                arrBusStopByRouteCoorY.Add(drDetailRoute[3].ToString());
                arrBusStopByRouteID.Add(drDetailRoute[0].ToString());

            }

            // Count taken from the table rows. It equals the list lengths because each row adds
            // exactly one entry to every list.
            iBusStopByRouteIndex = dtbBusStop_Search.Rows.Count;

            // The caller receives only the route strings; the coordinates, names and IDs must be
            // read from the static fields.
            return arrBusStopByRouteList;
        }

    }
}

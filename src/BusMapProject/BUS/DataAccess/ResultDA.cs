/*
 * Runs the stored procedures behind path search and map updating, and returns DataTables or a
 * flag. Database errors are reported through the ref strMessageLog instead of being thrown. The
 * three public result queries share one private method and differ only in the @TYPE_RESULT code
 * they pass. The other two methods query the stops near a point and test whether two stops are
 * already joined. Every method builds a fresh connection from cConnectDB and sets strMessageLog to
 * empty on success.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BusMapProject.BUS.DataTransferObject;

/// <summary>
/// Summary description for ResultDA
/// </summary>
/// 
namespace BusMapProject.BUS.DataAccess
{
    public class ResultDA
    {
        /// <summary>
        /// Passes type code 1 to ViewResultDA. The next two wrappers pass 2 and 3, and that code is
        /// the only thing that differs between them.
        /// </summary>
        public static DataTable ViewResultAtLeastBusStopDA(ref string strMessageLog,
                                                           string strBusStopID_Begin, string strBusStopID_End)
        {
            return ViewResultDA(ref strMessageLog, strBusStopID_Begin, strBusStopID_End, 1);
        }

        public static DataTable ViewResultAtLeastBusRouteDA(ref string strMessageLog,
                                                            string strBusStopID_Begin, string strBusStopID_End)
        {
            return ViewResultDA(ref strMessageLog, strBusStopID_Begin, strBusStopID_End, 2);
        }

        public static DataTable ViewResultShortestPathDA(ref string strMessageLog,
                                                         string strBusStopID_Begin, string strBusStopID_End)
        {
            return ViewResultDA(ref strMessageLog, strBusStopID_Begin, strBusStopID_End, 3);
        }

        /// <summary>
        /// On failure the exception message goes to strMessageLog and null is returned, so callers
        /// must check for null before reading rows. On success strMessageLog is set to "" even when
        /// the table has no rows.
        /// </summary>
        private static DataTable ViewResultDA(ref string strMessageLog,
                                              string strBusStopID_Begin, string strBusStopID_End, int iTypeResult)
        {
            cConnectDB cn = new cConnectDB();
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(cn.GetConnect());
            SqlCommand cmd = new SqlCommand("SP_VIEWRESULT");
            cmd.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_Begin;
            cmd.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_End;
            cmd.Parameters.Add(new SqlParameter("@TYPE_RESULT", SqlDbType.Int)).Value = iTypeResult;
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            try
            {
                // Fill opens the closed connection itself and closes it again when it is done,
                // which is why this method never calls Open.
                da.Fill(dt);
                strMessageLog = "";
            }
            catch (Exception ex)
            {
                strMessageLog = ex.Message;
                return null;
            }
            conn.Close();
            return dt;
        }

        /// <summary>
        /// The coordinates and radius are passed on as the strings held in UpdateMapDTO, as
        /// NVarChar(50), so this method makes no numeric check. A null umBusStopRadius throws
        /// before the try.
        /// </summary>
        public static DataTable ViewBusStopInBoundaryDA(ref string strMessageLog, UpdateMapDTO umBusStopRadius)
        {
            cConnectDB cn = new cConnectDB();
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(cn.GetConnect());
            SqlCommand cmd = new SqlCommand("SP_VIEWBUSSTOPINBOUNDARY");
            cmd.Parameters.Add(new SqlParameter("@COORDINATE_X", SqlDbType.NVarChar, 50)).Value = umBusStopRadius.BusStopCoorX;
            cmd.Parameters.Add(new SqlParameter("@COORDINATE_Y", SqlDbType.NVarChar, 50)).Value = umBusStopRadius.BusStopCoorY;
            cmd.Parameters.Add(new SqlParameter("@RADIUS", SqlDbType.NVarChar, 50)).Value = umBusStopRadius.Radius;
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            try
            {
                da.Fill(dt);
                strMessageLog = "";
            }
            catch (Exception ex)
            {
                strMessageLog = ex.Message;
                return null;
            }
            conn.Close();
            return dt;
        }

        /// <summary>
        /// 1: khong co doan nao noi 2 tram (ca 2 chieu), 0: da co
        /// </summary>
        public static int CheckBusStopInLineDA(ref string strMessageLog, string strBusStopID1, string strBusStopID2)
        {
            cConnectDB cn = new cConnectDB();
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(cn.GetConnect());
            SqlCommand cmd = new SqlCommand("SP_CHECKBUSSTOPINLINE");
            cmd.Parameters.Add(new SqlParameter("@BS_ID1", SqlDbType.NVarChar, 10)).Value = strBusStopID1;
            cmd.Parameters.Add(new SqlParameter("@BS_ID2", SqlDbType.NVarChar, 10)).Value = strBusStopID2;
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            try
            {
                da.Fill(dt);
                strMessageLog = "";
            }
            catch (Exception ex)
            {
                strMessageLog = ex.Message;
                // A database error also returns 0, the same value as an existing connection, so
                // only a non-empty strMessageLog tells the two cases apart.
                return 0;
            }
            conn.Close();
            // Any returned row counts as an existing connection: one or more rows give 0, and none
            // gives 1.
            return dt.Rows.Count == 0 ? 1 : 0;
        }
    }
}

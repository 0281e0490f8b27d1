/*
 * Calls two stored procedures for route data. One reads the points of a saved result into a
 * DataTable, and the other inserts a walking connection between two stops. Each call builds its
 * own connection from cConnectDB and marks the command as a stored procedure before running it.
 */
using System;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// Summary description for BusRouteDA
/// </summary>
/// 
namespace BusMapProject.BUS.DataAccess
{
    public class BusRouteDA
    {
        /// <summary>
        /// A non-numeric strResultID makes int.Parse throw before the try, so that error reaches
        /// the caller. Database errors are caught instead: the message goes into strMessageLog and
        /// null is returned. An empty strMessageLog means the returned table can be read.
        /// </summary>
        public static DataTable ViewPointInResultDA(ref string strMessageLog, string strResultID)
        {
            cConnectDB cn = new cConnectDB();
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(cn.GetConnect());
            SqlCommand cmd = new SqlCommand("SP_VIEWPOINTINRESULT");
            cmd.Parameters.Add(new SqlParameter("@RE_ID", SqlDbType.Int)).Value = int.Parse(strResultID);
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
        /// Tao doan di bo (tuyen co BR_STATUS = 2) giua 2 tram
        /// </summary>
        public static void CreateWalkingRouteDA(string strBusStopID_Begin, string strBusStopID_End, string strDistance)
        {
            cConnectDB cn = new cConnectDB();
            SqlConnection conn = new SqlConnection(cn.GetConnect());
            SqlCommand cmd = new SqlCommand("SP_CREATEWALKINGROUTE");
            cmd.Parameters.Add(new SqlParameter("@BS_STARTED", SqlDbType.NVarChar, 10)).Value = strBusStopID_Begin;
            cmd.Parameters.Add(new SqlParameter("@BS_END", SqlDbType.NVarChar, 10)).Value = strBusStopID_End;
            // double.Parse reads strDistance with the current thread culture. A bad distance
            // throws before the connection opens, and once it is open the finally block closes it
            // even when the insert fails.
            cmd.Parameters.Add(new SqlParameter("@DISTANCE", SqlDbType.Float)).Value = double.Parse(strDistance);
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            conn.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
    }
}

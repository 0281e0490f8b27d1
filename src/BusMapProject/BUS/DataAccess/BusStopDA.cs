/*
 * Runs bus-stop stored procedures on SQL Server and returns their result sets as DataTables. Each
 * method follows one pattern: it builds a connection from the string cConnectDB.GetConnect
 * returns, sets up a stored-procedure command with any parameters, and lets SqlDataAdapter.Fill
 * load the rows. Errors are not thrown but reported through the ref strMessageLog argument. On
 * success it is set to an empty string; on failure it holds the exception message and the method
 * returns null, so callers must check for null before reading rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

/// <summary>
/// Summary description for BusStopDA
/// </summary>
/// 
namespace BusMapProject.BUS.DataAccess
{
    public class BusStopDA
    {
        public static DataTable LoadAllBusStopDA(ref string strMessageLog)
        {
            cConnectDB cn = new cConnectDB();
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(cn.GetConnect());
            // The command has no parameters, so the procedure's whole result set becomes the
            // table.
            SqlCommand cmd = new SqlCommand("SP_VIEWLISTBUSSTOP");
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            try
            {
                // Fill opens the closed connection itself and closes it again when done, so no
                // explicit Open is needed; the Close call later runs only on the success path.
                da.Fill(dt);
                strMessageLog = "";
            }
            catch (Exception ex)
            {
                strMessageLog = ex.Message;
                // null, rather than an empty table, signals failure; strMessageLog says why.
                return null;
            }
            conn.Close();
            return dt;
        }

        public static DataTable LoadBusStopDetailDA(ref string strMessageLog, string strBusStopID)
        {
            cConnectDB cn = new cConnectDB();
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(cn.GetConnect());
            SqlCommand cmd = new SqlCommand("SP_VIEWBUSSTOPDETAILBYID");
            // The stop ID is bound as an NVarChar parameter of size 10 instead of being put into
            // the command text.
            cmd.Parameters.Add(new SqlParameter("@BS_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID;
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

        public static DataTable ViewBusStopDetailByNameDA(ref string strMessageLog, string strBusStopID)
        {
            cConnectDB cn = new cConnectDB();
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(cn.GetConnect());
            SqlCommand cmd = new SqlCommand("SP_VIEWBUSSTOPDETAILBYNAME");
            // The value passed as strBusStopID is sent as @BS_NAME with size 100, so this lookup
            // is by stop name even though the parameter carries an ID-style name.
            cmd.Parameters.Add(new SqlParameter("@BS_NAME", SqlDbType.NVarChar, 100)).Value = strBusStopID;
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

        public static DataTable ViewDetailAtLeastRouteDA(ref string strMessageLog,
                                                         string strBusStopID_Begin, string strBusStopID_End)
        {
            cConnectDB cn = new cConnectDB();
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(cn.GetConnect());
            SqlCommand cmd = new SqlCommand("SP_VIEWDETAILatleastroute");
            // The start and end stop IDs are bound by name to @BS_STARTED_ID and @BS_END_ID; for a
            // stored-procedure call, SqlClient matches them by name, not by the order of the Add
            // calls.
            cmd.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_Begin;
            cmd.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_End;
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

        public static DataTable ViewDetailAtLeastBSDA(ref string strMessageLog,
                                                      string strBusStopID_Begin, string strBusStopID_End)
        {
            cConnectDB cn = new cConnectDB();
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(cn.GetConnect());
            // Takes the same inputs as ViewDetailAtLeastRouteDA; only the stored procedure
            // differs.
            SqlCommand cmd = new SqlCommand("SP_VIEWDETAILatleastbs");
            cmd.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_Begin;
            cmd.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_End;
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

        public static DataTable ViewDetailShortestPathDA(ref string strMessageLog,
                                                         string strBusStopID_Begin, string strBusStopID_End)
        {
            cConnectDB cn = new cConnectDB();
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(cn.GetConnect());
            // Uses the same start and end binding against the shortest-path procedure; this class
            // only passes the two IDs and returns whatever rows come back.
            SqlCommand cmd = new SqlCommand("SP_VIEWDETAILSHORTESTPATH");
            cmd.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_Begin;
            cmd.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_End;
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

        public static DataTable ViewListRoute_ByBusStop(ref string strMessageLog, string strBusStopID)
        {
            cConnectDB cn = new cConnectDB();
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(cn.GetConnect());
            // Takes one stop ID and returns the rows of SP_VIEWLISTBUSSTOP_BY_BUSSTOP; on error it
            // returns null, like the other methods.
            SqlCommand cmd = new SqlCommand("SP_VIEWLISTBUSSTOP_BY_BUSSTOP");
            cmd.Parameters.Add(new SqlParameter("@BS_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID;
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
    }
}

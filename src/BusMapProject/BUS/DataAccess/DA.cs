/*
 * Reads and writes bus stops, line segments, routes, search results and accounts through SQL
 * Server stored procedures, mapping each result row into DTOs by column position. All methods of
 * an instance share one connection and the command and adapter fields, opening the connection just
 * before each execution and closing it in a finally block, so calls on the same instance must not
 * overlap. The bulk loaders fill lists the caller passes in: stops and segments load first, then
 * routes are linked to segments through the detail table. The static stop-by-route lookup chains
 * these loads and walks one route's segments into an ordered stop list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using BusMapProject.BUS.DataTransferObject;
namespace BusMapProject.BUS.DataAccess
{
    /// <summary>
    /// Each public method sets up its own stored procedure call and leaves the connection closed
    /// when it returns, even when it throws, because every Open is paired with a Close in a finally
    /// block.
    /// </summary>
    public class DA
    {
        /// <summary>
        /// Created once per instance and reused by every method; since SqlConnection.Open throws on
        /// a connection that is already open, one instance cannot serve two calls at the same time.
        /// </summary>
        private SqlConnection conn = new SqlConnection(config.ConnectionString);
        /// <summary>
        /// Overwritten by each method, so it only describes the call currently in progress.
        /// </summary>
        private SqlCommand command;
        private SqlDataAdapter adapter;
        public List<BusStopDTO> LoadBusStopOnBR(int id)
        {
            command = new SqlCommand("SP_VIEWBUSSTOPONTHEROUTEBYID", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = id;
            command.Parameters.Add("@TURN", SqlDbType.Bit).Value = true;
            DataTable Ltable = new DataTable();
            adapter = new SqlDataAdapter(command);
            // The connection is opened before Fill, so the adapter does not open and close it
            // itself, and the finally block below is what closes it.
            conn.Open();
            try
            {
                adapter.Fill(Ltable);
                List<BusStopDTO> Lbs = new List<BusStopDTO>();
                for (int i = 0; i < Ltable.Rows.Count; i++)
                {
                    // The coordinates go through ToString and then float.Parse, so a null cell in
                    // column 2 or 3 becomes an empty string and makes the parse throw, which ends
                    // the whole load.
                    BusStopDTO Bs = new BusStopDTO(Ltable.Rows[i][0].ToString(), Ltable.Rows[i][1].ToString(), float.Parse(Ltable.Rows[i][2].ToString()), float.Parse(Ltable.Rows[i][3].ToString()), int.Parse(Ltable.Rows[i][4].ToString()));
                    Lbs.Add(Bs);
                }
                try
                {
                    // This write runs while the connection is still open and after the list is
                    // complete, and only I/O and access errors are caught, so any other exception
                    // still reaches the caller after the finally block closes the connection.
                    using (StreamWriter soo = new StreamWriter(@"D:\soo.txt"))
                    {
                        soo.Write("yes");
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    //khong ghi duoc file debug: bo qua, van tra ve du lieu
                }
                return Lbs;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Takes the first row only, so if the procedure returns nothing, Rows[0] throws, and if it
        /// returns several rows, the extra ones are ignored.
        /// </summary>
        public BusStopDTO LoadBustopByID(string id)
        {
            command = new SqlCommand("SP_VIEWBUSSTOPDETAILBYIDALL", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BS_ID", SqlDbType.NVarChar).Value = id;
            DataTable Ltable = new DataTable();
            adapter = new SqlDataAdapter(command);
            conn.Open();
            try
            {
                adapter.Fill(Ltable);
                BusStopDTO Bs = new BusStopDTO(Ltable.Rows[0][0].ToString(), Ltable.Rows[0][1].ToString(), float.Parse(Ltable.Rows[0][2].ToString()), float.Parse(Ltable.Rows[0][3].ToString()), int.Parse(Ltable.Rows[0][4].ToString()));
                return Bs;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// The name is passed unchanged, and any matching rules such as partial matches belong to
        /// the procedure; an empty result gives an empty list, not null.
        /// </summary>
        public List<BusStopDTO> LoadSearchBustopAsName(string strName)
        {
            command = new SqlCommand("SP_VIEWBUSSTOPDETAILBYNAMEAll", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BS_NAME", SqlDbType.NVarChar).Value = strName;
            DataTable Ltable = new DataTable();
            adapter = new SqlDataAdapter(command);
            conn.Open();
            try
            {
                adapter.Fill(Ltable);
                List<BusStopDTO> Lbs = new List<BusStopDTO>();
                for (int i = 0; i < Ltable.Rows.Count; i++)
                {
                    BusStopDTO Bs = new BusStopDTO(Ltable.Rows[i][0].ToString(), Ltable.Rows[i][1].ToString(), float.Parse(Ltable.Rows[i][2].ToString()), float.Parse(Ltable.Rows[i][3].ToString()), int.Parse(Ltable.Rows[i][4].ToString()));
                    Lbs.Add(Bs);
                }
                return Lbs;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Column layout matches LoadBusStopOnBR, so the same five-argument constructor is used for
        /// every row.
        /// </summary>
        public List<BusStopDTO> LoadAllBusStop()
        {
            List<BusStopDTO> LBs = new List<BusStopDTO>();
            DataTable Ltable = new DataTable();
            command = new SqlCommand("SP_VIEWLISTBUSSTOPALL", conn);
            command.CommandType = CommandType.StoredProcedure;
            adapter = new SqlDataAdapter(command); conn.Open();
            try
            {
                adapter.Fill(Ltable);
                for (int i = 0; i < Ltable.Rows.Count; i++)
                {
                    BusStopDTO Bs = new BusStopDTO(Ltable.Rows[i][0].ToString(), Ltable.Rows[i][1].ToString(), float.Parse(Ltable.Rows[i][2].ToString()), float.Parse(Ltable.Rows[i][3].ToString()), int.Parse(Ltable.Rows[i][4].ToString()));
                    LBs.Add(Bs);
                }
                return LBs;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Sends every editable field of the stop, keyed by BusStopID; status goes as TinyInt, so
        /// it must fit in 0 to 255 or the call fails when it executes.
        /// </summary>
        public void UpdateBusStop(BusStopDTO bs)
        {
            command = new SqlCommand("SP_UPDATEBUSSTOPALL", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BS_ID", SqlDbType.NVarChar).Value = bs.BusStopID;
            command.Parameters.Add("@BS_NAME", SqlDbType.NVarChar).Value = bs.BusStopName;
            command.Parameters.Add("@COORDINATE_X", SqlDbType.Float).Value = bs.BusStopCoorX;
            command.Parameters.Add("@COORDINATE_Y", SqlDbType.Float).Value = bs.BusStopCoorY;
            command.Parameters.Add("@BS_STATUS", SqlDbType.TinyInt).Value = bs.BusStopStatus;
            conn.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Only the id is read from the DTO; the new status comes from the separate argument, and
        /// unlike UpdateBusStop it is sent as Int.
        /// </summary>
        public void UpdateBusStopStatus(BusStopDTO bs, int status)
        {
            command = new SqlCommand("SP_UPDATEBUSSTOPSTATUS", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BS_ID", SqlDbType.NVarChar).Value = bs.BusStopID;
            command.Parameters.Add("@BS_STATUS", SqlDbType.Int).Value = status;
            conn.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Status is not sent here, so the stored status of a new stop is whatever the procedure or
        /// table assigns.
        /// </summary>
        public void InsertBusStop(BusStopDTO bs)
        {
            command = new SqlCommand("SP_INSERTBUSSTOP", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BS_ID", SqlDbType.NVarChar).Value = bs.BusStopID;
            command.Parameters.Add("@BS_NAME", SqlDbType.NVarChar).Value = bs.BusStopName;
            command.Parameters.Add("@COORDINATE_X", SqlDbType.Float).Value = bs.BusStopCoorX;
            command.Parameters.Add("@COORDINATE_Y", SqlDbType.Float).Value = bs.BusStopCoorY;
            conn.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Expects result.routeid to hold at least as many items as result.line, one route id for
        /// each leg, because both lists are read with the same index.
        /// </summary>
        public void InsertResultDetail(ResultDTO result, int id)
        {
            for (int i = 0; i < result.line.Count; i++)
            {
                // Prints the same four values that are sent as parameters below, in the same
                // order.
                Console.WriteLine(id + " " + result.line[i].LineID + " " + result.routeid[i] + " " + (i + 1).ToString());
            }
            // Each leg is a separate call with its own open and close, so a failure part way
            // through leaves the earlier legs stored; legs are numbered from 1, so three legs get
            // orders 1, 2 and 3.
            for (int i = 0; i < result.line.Count; i++)
            {
                command = new SqlCommand("SP_INSERTdetailRESULT", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@RE_ID", SqlDbType.Int).Value = id;
                command.Parameters.Add("@LINE_ID", SqlDbType.Int).Value = result.line[i].LineID;
                command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = result.routeid[i];
                command.Parameters.Add("@RE_ORDER", SqlDbType.Int).Value = i + 1;
                conn.Open();
                try
                {
                    command.ExecuteNonQuery();
                }
                finally
                {
                    conn.Close();
                }
            }
        }
        /// <summary>
        /// The start stop is the first leg's source and the end stop is the last leg's target; for
        /// legs A→B, B→C and C→D that gives start A and end D. An empty leg list makes line[0]
        /// throw before any database work.
        /// </summary>
        public void InsertResult(ResultDTO result, int id, int indicate)
        {
            command = new SqlCommand("SP_INSERTRESULT", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@RE_ID", SqlDbType.Int).Value = id;
            command.Parameters.Add("@BS_STARTED", SqlDbType.NVarChar).Value = result.line[0].sourceNode;
            command.Parameters.Add("@BS_END", SqlDbType.NVarChar).Value = result.line[result.line.Count - 1].targetNode;
            command.Parameters.Add("@TOTAL_DISTANCE", SqlDbType.Float).Value = result.getLength();
            command.Parameters.Add("@TOTAL_BS", SqlDbType.Int).Value = result.nodes;
            command.Parameters.Add("@TOTAL_ROUTE", SqlDbType.Int).Value = result.change;
            // The caller's indicate value is stored unchanged as the result type.
            command.Parameters.Add("@TYPE_RESULT", SqlDbType.Int).Value = indicate;
            conn.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
        public string LoadResultContent()
        {
            return "null";
        }
        public List<BUSLineDTO> LoadResultLine()
        {
            List<BUSLineDTO> result = new List<BUSLineDTO>();
            return result;
        }
        /// <summary>
        /// Writes one detail row per segment of the route in list order, numbering them from 1, so
        /// the position in br.line becomes the stored stop order for that direction.
        /// </summary>
        public void InsertDetailRoute(BusRouteDTO br, bool turn)
        {
            int n = 1;
            foreach (BUSLineDTO line in br.line)
            {
                command = new SqlCommand("SP_INSERTROUTEDETAIL", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = br.nRouteID;
                command.Parameters.Add("@LINE_ID", SqlDbType.Int).Value = line.LineID;
                // n is raised only after a successful insert; if an insert throws, the loop stops
                // and the remaining segments are not written.
                command.Parameters.Add("@BS_ORDER", SqlDbType.Int).Value = n;
                command.Parameters.Add("@TURN", SqlDbType.Bit).Value = turn;
                conn.Open();
                try
                {
                    command.ExecuteNonQuery();
                }
                finally
                {
                    conn.Close();
                }
                n++;
            }
        }
        /// <summary>
        /// Needs at least two items: br[0] supplies all header fields and the outbound segments,
        /// and br[1] supplies only the return segments. Items after index 1 are ignored.
        /// </summary>
        public void InsertRoute(List<BusRouteDTO> br)
        {
            command = new SqlCommand("SP_INSERTROUTEWITHBUSTYPE", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@ROUTE_NUMBER", SqlDbType.Int).Value = br[0].nRoutenumber;
            command.Parameters.Add("@BR_NAME", SqlDbType.NVarChar).Value = br[0].strName;
            command.Parameters.Add("@OPERATION_TYPE", SqlDbType.NVarChar).Value = br[0].strOperationtype;
            command.Parameters.Add("@LENGTH", SqlDbType.NVarChar).Value = br[0].strLength;
            command.Parameters.Add("@QUANTITY", SqlDbType.NVarChar).Value = br[0].strQuantity;
            command.Parameters.Add("@BR_STATUS", SqlDbType.Bit).Value = br[0].bStatus;
            command.Parameters.Add("@TIMING", SqlDbType.NVarChar).Value = br[0].strTiming;
            command.Parameters.Add("@VEHICLE_TYPE", SqlDbType.NVarChar).Value = br[0].strVehicle;
            command.Parameters.Add("@OPERATION_TIME", SqlDbType.NVarChar).Value = br[0].strOperationtime;
            command.Parameters.Add("@DEPARTURE_ROUTE  ", SqlDbType.NVarChar).Value = br[0].strTurn1;
            command.Parameters.Add("@RETURN_ROUTE", SqlDbType.NVarChar).Value = br[0].strTurn2;
            command.Parameters.Add("@DELAY_TIME", SqlDbType.NVarChar).Value = br[0].strDelaytime;
            command.Parameters.Add("@NOTE", SqlDbType.NVarChar).Value = br[0].strNote;
            conn.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
            // The detail rows take their route id from each DTO's nRouteID; this method does not
            // read an id back from the header insert, so the caller must set those ids first.
            InsertDetailRoute(br[0], true);
            // The second item's segments are stored with turn false, which marks them as the
            // return direction, just as LoadBusStopOnBR asks for turn true.
            InsertDetailRoute(br[1], false);
        }
        /// <summary>
        /// Matches the route by its number, as no route id is sent, and reports success only when
        /// the procedure reports at least one affected row.
        /// </summary>
        public bool UpdateRoute(BusRouteDTO br)
        {
            command = new SqlCommand("SP_UPDATEROUTE", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@ROUTE_NUMBER", SqlDbType.Int).Value = br.nRoutenumber;
            command.Parameters.Add("@BR_NAME", SqlDbType.NVarChar).Value = br.strName;
            command.Parameters.Add("@OPERATION_TYPE", SqlDbType.NVarChar).Value = br.strOperationtype;
            command.Parameters.Add("@LENGTH", SqlDbType.NVarChar).Value = br.strLength;
            command.Parameters.Add("@QUANTITY", SqlDbType.NVarChar).Value = br.strQuantity;
            command.Parameters.Add("@BR_STATUS", SqlDbType.Bit).Value = br.bStatus;
            command.Parameters.Add("@TIMING", SqlDbType.NVarChar).Value = br.strTiming;
            command.Parameters.Add("@VEHICLE_TYPE", SqlDbType.NVarChar).Value = br.strVehicle;
            command.Parameters.Add("@OPERATION_TIME", SqlDbType.NVarChar).Value = br.strOperationtime;
            command.Parameters.Add("@DEPARTURE_ROUTE", SqlDbType.NVarChar).Value = br.strTurn1;
            command.Parameters.Add("@RETURN_ROUTE", SqlDbType.NVarChar).Value = br.strTurn2;
            command.Parameters.Add("@DELAY_TIME", SqlDbType.NVarChar).Value = br.strDelaytime;
            command.Parameters.Add("@NOTE", SqlDbType.NVarChar).Value = br.strNote;
            conn.Open();
            try
            {
                int n = command.ExecuteNonQuery();
                // ExecuteNonQuery returns -1 when the procedure turns off row counts, so in that
                // case this returns false even if rows changed.
                return n > 0;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Succeeds when the procedure returns at least one row for the pair; the content of the
        /// rows is never read.
        /// </summary>
        public bool CheckAccount(string username, string pass)
        {
            command = new SqlCommand("SP_CHECKACCOUNT", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@USERNAME", SqlDbType.NVarChar).Value = username;
            command.Parameters.Add("@PASSWORD", SqlDbType.NVarChar).Value = pass;
            DataTable Ltable = new DataTable();
            adapter = new SqlDataAdapter(command);
            conn.Open();
            try
            {
                adapter.Fill(Ltable);
                // An empty table gives false, while two or more matching rows still give true.
                return Ltable.Rows.Count > 0;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Only the id and name, columns 0 and 1 of the first row, are copied into a new DTO, and
        /// the turn argument is not sent to the procedure. No rows makes Rows[0] throw after the
        /// connection has already been closed.
        /// </summary>
        public BusRouteDTO LoadBusRouteById(int id, bool turn)
        {
            command = new SqlCommand("SP_VIEWBUSROUTEDETAILBYIDALL", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = id;
            DataTable Ltable = new DataTable();
            adapter = new SqlDataAdapter(command);
            conn.Open();
            try
            {
                adapter.Fill(Ltable);
            }
            finally
            {
                conn.Close();
            }
            // The table is read after the finally block, which is possible because DataTable holds
            // the rows in memory once Fill has finished.
            BusRouteDTO br = new BusRouteDTO();
            br.nRouteID = int.Parse(Ltable.Rows[0][0].ToString());
            br.strName = Ltable.Rows[0][1].ToString();
            return br;
        }
        /// <summary>
        /// Builds lightweight routes from column 0 as the id and column 3 as the text given to the
        /// two-argument constructor, and does not load their segments.
        /// </summary>
        public List<BusRouteDTO> LoadAllBusRoute()
        {
            List<BusRouteDTO> LBr = new List<BusRouteDTO>();
            DataTable Ltable = new DataTable();
            command = new SqlCommand("SP_VIEWLISTBUSROUTEALL", conn);
            command.CommandType = CommandType.StoredProcedure;
            adapter = new SqlDataAdapter(command);
            conn.Open();
            try
            {
                adapter.Fill(Ltable);
                for (int i = 0; i < Ltable.Rows.Count; i++)
                {
                    // Column 3 is skipped past columns 1 and 2, so this depends on the column
                    // order the procedure returns.
                    BusRouteDTO Br = new BusRouteDTO(int.Parse(Ltable.Rows[i][0].ToString()), Ltable.Rows[i][3].ToString());
                    LBr.Add(Br);
                }
                return LBr;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Runs two queries on the same connection one after the other: the first creates a route
        /// for each id, and the second links segments to those routes. Listline must already be
        /// filled, as loadBusStopByRouteID does, because addLine is handed that list to find
        /// segments.
        /// </summary>
        public void LoadBusRouteAll(List<BusRouteDTO> Listroute, List<BUSLineDTO> Listline)
        {
            DataTable Ltable = new DataTable();
            command = new SqlCommand("SP_VIEWLISTBUSROUTEALL", conn);
            command.CommandType = CommandType.StoredProcedure;
            adapter = new SqlDataAdapter(command);
            conn.Open();
            try
            {
                adapter.Fill(Ltable);
                for (int i = 0; i < Ltable.Rows.Count; i++)
                {
                    // Appends to Listroute without clearing it, so calling this twice with the
                    // same list creates duplicate routes.
                    BusRouteDTO br = new BusRouteDTO(int.Parse(Ltable.Rows[i][0].ToString()));
                    Listroute.Add(br);
                }
            }
            finally
            {
                conn.Close();
            }
            DataTable table1 = new DataTable();
            command = new SqlCommand("SP_VIEWLISTBUSROUTEdetailALL", conn);
            command.CommandType = CommandType.StoredProcedure;
            adapter = new SqlDataAdapter(command);
            conn.Open();
            try
            {
                // Detail rows are attached in the order the procedure returns them, and that order
                // becomes each route's segment order, which loadBusStopByRouteID later walks to
                // build the stop sequence.
                adapter.Fill(table1);
                for (int i = 0; i < table1.Rows.Count; i++)
                {
                    // Checks every route for every detail row, so the work grows as rows times
                    // routes; a detail row whose route id is not present attaches nothing.
                    foreach (BusRouteDTO route in Listroute)
                    {
                        if (route.nRouteID == int.Parse(table1.Rows[i][0].ToString()))
                        { route.addLine(int.Parse(table1.Rows[i][1].ToString()), int.Parse(table1.Rows[i][0].ToString()), Listline); }
                    }
                }
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Maps columns 0 to 3 to segment id, source stop, target stop and length as a double, and
        /// appends to the list, so callers must clear it before reloading, as InsertLine does.
        /// </summary>
        public void LoadLineAll(List<BUSLineDTO> Listline)
        {
            DataTable Ltable = new DataTable();
            command = new SqlCommand("SP_Viewallline", conn);
            command.CommandType = CommandType.StoredProcedure;
            adapter = new SqlDataAdapter(command);
            conn.Open();
            try
            {
                adapter.Fill(Ltable);
                for (int i = 0; i < Ltable.Rows.Count; i++)
                {
                    BUSLineDTO l = new BUSLineDTO(int.Parse(Ltable.Rows[i][0].ToString()), Ltable.Rows[i][1].ToString(), Ltable.Rows[i][2].ToString(), double.Parse(Ltable.Rows[i][3].ToString()));
                    Listline.Add(l);
                }
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Fills only the id and name of each stop; coordinates and status are not set, so these
        /// objects are meant for lookups by id.
        /// </summary>
        public void LoadNodeAll(List<BusStopDTO> Listnode)
        {
            DataTable Ltable = new DataTable();
            command = new SqlCommand("SP_VIEWLISTBUSSTOP", conn);
            command.CommandType = CommandType.StoredProcedure; conn.Open();
            try
            {
                adapter = new SqlDataAdapter(command);
                adapter.Fill(Ltable);
            }
            finally
            {
                conn.Close();
            }
            // Rows are turned into objects after the connection is closed, so a parse failure here
            // cannot leave it open.
            for (int i = 0; i < Ltable.Rows.Count; i++)
            {
                BusStopDTO n = new BusStopDTO(Ltable.Rows[i][0].ToString());
                n.BusStopName = Ltable.Rows[i][1].ToString();
                Listnode.Add(n);
            }
        }
        /// <summary>
        /// Returns false without writing anything when a segment with the same source and target
        /// already exists. Otherwise it inserts the segment, reloads the segments to learn the new
        /// id, and stores the shape points under that id.
        /// </summary>
        public bool InsertLine(BUSLineDTO input)
        {
            // The lookups use a second DA instance with its own connection, so they do not depend
            // on the open or closed state of this instance's connection.
            DA da = new DA();
            List<BUSLineDTO> Listline = new List<BUSLineDTO>();

            da.LoadLineAll(Listline);
            foreach (BUSLineDTO l in Listline)
            {
                // Uses ordinal string Equals on both ends, so A→B and B→A count as different
                // segments.
                if (l.sourceNode.Equals(input.sourceNode) && l.targetNode.Equals(input.targetNode))
                    return false;

            }
            command = new SqlCommand("SP_INSERTLINE", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BS_STARTED", SqlDbType.NVarChar).Value = input.sourceNode;
            command.Parameters.Add("@BS_END", SqlDbType.NVarChar).Value = input.targetNode;
            command.Parameters.Add("@DISTANCE", SqlDbType.Float).Value = input.nLength;
            conn.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
            // The list is cleared before reloading because LoadLineAll only appends, and stale
            // entries would otherwise appear twice.
            Listline.Clear();
            da.LoadLineAll(Listline);
            foreach (BUSLineDTO l in Listline)
            {
                // The new segment is found again by its endpoints, as the insert does not return
                // its id; the duplicate check above means at most the new row can match, unless
                // one was added between the two loads.
                if (l.sourceNode.Equals(input.sourceNode) && l.targetNode.Equals(input.targetNode))
                {
                    int i = 0;
                    // The loop walks input.point.x only to count; the value n is not used and both
                    // coordinates are read by index i, so point.y needs at least as many items as
                    // point.x. Points are numbered from 1, so three points get orders 1, 2 and 3.
                    foreach (float n in input.point.x)
                    {

                        command = new SqlCommand("SP_INSERTPOINT", conn);
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add("@LINE_ID", SqlDbType.NVarChar).Value = l.LineID;
                        command.Parameters.Add("@POINT_COORDINATE_X", SqlDbType.Float).Value = input.point.x[i];
                        command.Parameters.Add("@POINT_COORDINATE_Y", SqlDbType.Float).Value = input.point.y[i];
                        command.Parameters.Add("@ORDER_POINT", SqlDbType.Float).Value = (i + 1);
                        i++;
                        conn.Open();
                        try
                        {
                            command.ExecuteNonQuery();
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                    // Stops after the first matching segment so its points are written once.
                    break;

                }
            }
            // Also returns true when no segment matched after the insert, in which case no points
            // were written.
            return true;
        }

        /// <summary>
        /// Loads every stop, segment and route just to answer for one route, using a fresh DA for
        /// the database work.
        /// </summary>
        public static List<BusStopDTO> loadBusStopByRouteID(int n)
        {
            DA da = new DA();
            List<BusStopDTO> Listnode = new List<BusStopDTO>();
            List<BUSLineDTO> Listline = new List<BUSLineDTO>();
            List<BusRouteDTO> Listroute = new List<BusRouteDTO>();
            da.LoadNodeAll(Listnode);
            da.LoadLineAll(Listline);
            da.LoadBusRouteAll(Listroute, Listline);
            List<string> listnodeID = new List<string>();
            List<int> listlineID = new List<int>();
            BusRouteDTO s = new BusRouteDTO();
            foreach (BusRouteDTO route in Listroute)
            {
                // If several routes share the id the last one wins; if none matches, s stays a new
                // empty BusRouteDTO.
                if (route.nRouteID == n)
                    s = route;
            }
            // Turns the segments into a stop list by taking each segment's source and, for the
            // last one, also its target: segments A→B, B→C and C→D give A, B, C, D. A single
            // segment A→B gives A, B, and no segments give an empty list.
            List<BUSLineDTO> templine = s.line;
            int dem = 0;
            foreach (BUSLineDTO line in templine)
            {
                if (dem == templine.Count - 1)
                {
                    listnodeID.Add(line.sourceNode.ToString());
                    listnodeID.Add(line.targetNode.ToString());
                }
                else
                {
                    listnodeID.Add(line.sourceNode.ToString());
                    dem++;
                }
            }
            List<BusStopDTO> Listnodeinroute = new List<BusStopDTO>();
            // Keeps the route order from listnodeID; an id with no stop adds nothing, and a stop
            // whose id appears twice in the route is added twice.
            foreach (string str in listnodeID)
            {
                foreach (BusStopDTO node in Listnode)
                {
                    if (str.Equals(node.BusStopID))
                        Listnodeinroute.Add(node);
                }
            }
            try
            {
                // Writes the stop names one after another with no separator, and failure to write
                // does not affect the returned list.
                using (StreamWriter soos = new StreamWriter(@"D:\soos.txt"))
                {
                    foreach (BusStopDTO node in Listnodeinroute)
                    {
                        soos.Write(node.BusStopName);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                //khong ghi duoc file debug: bo qua, van tra ve du lieu
            }
            return Listnodeinroute;
        }

        /// <summary>
        /// Returns the segment's points as ":X,Y" pairs joined together in the order the procedure
        /// returns them, so two points (1.5, 2) and (3, 4) give ":1.5,2:3,4". A segment with no
        /// points gives an empty string.
        /// </summary>
        public string LoadPointString(int id)
        {
            DataTable Ltable = new DataTable();
            command = new SqlCommand("SP_VIEWDETAILLINE", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@LINE_ID", SqlDbType.Int).Value = id;
            conn.Open();
            try
            {
                adapter = new SqlDataAdapter(command);
                adapter.Fill(Ltable);
            }
            finally
            {
                conn.Close();
            }
            string result = "";
            // All five columns are parsed, so a bad value in any of them throws, even though only
            // X and Y go into the string.
            List<cSinglePoint> point = new List<cSinglePoint>();
            for (int i = 0; i < Ltable.Rows.Count; i++)
            {
                cSinglePoint sPoint = new cSinglePoint();
                sPoint.pID = int.Parse(Ltable.Rows[i][0].ToString());
                sPoint.LineID = int.Parse(Ltable.Rows[i][1].ToString());
                sPoint.X = float.Parse(Ltable.Rows[i][2].ToString());
                sPoint.Y = float.Parse(Ltable.Rows[i][3].ToString());
                sPoint.order = int.Parse(Ltable.Rows[i][4].ToString());
                point.Add(sPoint);
            }
            foreach (cSinglePoint p in point)
            {
                // The numbers are formatted with the current culture, so under a culture that uses
                // a comma as the decimal sign, the comma between X and Y can no longer be told
                // apart from the decimal sign.
                result += ":" + p.X + "," + p.Y;
                
            }
            return result;
        }
        /// <summary>
        /// Calls the same procedure as LoadBustopByID but fills the DTO through its id constructor
        /// and properties; it also throws when no row comes back.
        /// </summary>
        public BusStopDTO loadBSbyID(string id)
        {
            DataTable Ltable = new DataTable();
            command = new SqlCommand("SP_VIEWBUSSTOPDETAILBYIDALL", conn);
            command.Parameters.Add("@BS_ID", SqlDbType.NVarChar).Value = id;
            command.CommandType = CommandType.StoredProcedure;
            conn.Open();
            try
            {
                adapter = new SqlDataAdapter(command);
                adapter.Fill(Ltable);
            }
            finally
            {
                conn.Close();
            }
            BusStopDTO t = new BusStopDTO(Ltable.Rows[0][0].ToString());
            t.BusStopName = Ltable.Rows[0][1].ToString();
            t.BusStopCoorX = float.Parse(Ltable.Rows[0][2].ToString());
            t.BusStopCoorY = float.Parse(Ltable.Rows[0][3].ToString());
            t.BusStopStatus = int.Parse(Ltable.Rows[0][4].ToString());
            return t;
        }

        /// <summary>
        /// Updates the segment row, deletes all of its stored points, and then writes the new point
        /// list, so the stored shape is replaced rather than merged.
        /// </summary>
        public bool UpdateLine(BUSLineDTO input)
        {
            command = new SqlCommand("SP_UPDATELINE", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@LINE_ID", SqlDbType.Int).Value = input.LineID;
            command.Parameters.Add("@BS_STARTED", SqlDbType.NVarChar).Value = input.sourceNode;
            command.Parameters.Add("@BS_END", SqlDbType.NVarChar).Value = input.targetNode;
            command.Parameters.Add("@DISTANCE", SqlDbType.Float).Value = input.nLength;
            conn.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
            // This delete runs only after the update succeeded; if the update throws, the old
            // points stay untouched.
            command = new SqlCommand("SP_DELETEPOINT", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@LINE_ID", SqlDbType.Int).Value = input.LineID;
            conn.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
            DA da = new DA();
            List<BUSLineDTO> Listline = new List<BUSLineDTO>();

            // Looks the segment up by its new endpoints rather than by input.LineID, and the
            // points are stored under the id of the first segment in the list with those
            // endpoints.
            da.LoadLineAll(Listline);
            foreach (BUSLineDTO l in Listline)
            {
                if (l.sourceNode.Equals(input.sourceNode) && l.targetNode.Equals(input.targetNode))
                {
                    int i = 0;
                    // Same rules as in InsertLine: point.y must be at least as long as point.x,
                    // and orders start at 1.
                    foreach (float n in input.point.x)
                    {

                        command = new SqlCommand("SP_INSERTPOINT", conn);
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add("@LINE_ID", SqlDbType.NVarChar).Value = l.LineID;
                        command.Parameters.Add("@POINT_COORDINATE_X", SqlDbType.Float).Value = input.point.x[i];
                        command.Parameters.Add("@POINT_COORDINATE_Y", SqlDbType.Float).Value = input.point.y[i];
                        command.Parameters.Add("@ORDER_POINT", SqlDbType.Float).Value = (i + 1);
                        i++;
                        conn.Open();
                        try
                        {
                            command.ExecuteNonQuery();
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                    break;

                }
            }
            // Returns true whenever no exception was thrown, including when no segment matched and
            // so no points were written back after the delete.
            return true;
        }
    }
}

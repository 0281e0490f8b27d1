/*
 * Business logic for bus routes, built around static caches that every request shares. The caches
 * hold route and line lists loaded when the class is first used, the line last chosen with its end
 * stops, and x/y lists for drawing. addRoute and editRoute reload the route cache after writing.
 * DrawLine rebuilds the coordinate lists from a line's end stops and stored point string, with
 * objLock guarding them.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.DataAccess;

namespace BusMapProject.BUS.BusinessLogic
{
    public class ProcessingROUTEClass
    {

        /// <summary>
        /// These initializers query the database once, on first use of the class; this class never
        /// reassigns linelist afterwards.
        /// </summary>
        public static List<BusRouteDTO> busroutelist = LoadRouteList();
        public static List<BUSLineDTO> linelist = loadLineall();
        /// <summary>
        /// lin, bst1, bst2 and connectionpoint hold the line chosen by setlinecontent, and each
        /// call overwrites them.
        /// </summary>
        public static BUSLineDTO lin = new BUSLineDTO();
        public static BusStopDTO bst1 = new BusStopDTO();
        public static BusStopDTO bst2 = new BusStopDTO();
        public static cPoint bs1 = new cPoint();
        public static string connectionpoint = "";
        public static List<string> lx = new List<string>();
        public static List<string> ly = new List<string>();
        public static readonly object objLock = new object();//khoa cac bien static tren khi nhieu request dung cung luc

        /// <summary>
        /// Searches the cache in order and returns the first route with that ID, or a new empty
        /// BusRouteDTO rather than null.
        /// </summary>
        public static BusRouteDTO getBrByID(int n)
        {

            foreach (var item in busroutelist)
            {
                if (item.nRouteID == n)
                {
                   return  item ;
                }

            }
            return new BusRouteDTO();
        }

        public static List<string> LoadListRouteName()
        {
            List<string> nameList = new List<string>();
            List<BusRouteDTO> BusRouteNameList = new List<BusRouteDTO>();
            BusRouteNameList = LoadRouteList();
            foreach (BusRouteDTO dto in BusRouteNameList)
            {
                nameList.Add(dto.strName);
            }
            return nameList;
        }

        /// <summary>
        /// Builds an HTML table from a fresh query. Each row links to DefaultA.aspx with
        /// viewtype=routeview and the route ID; only the name is HTML-encoded, since the ID is an
        /// int.
        /// </summary>
        public static string LoadTable()
        {
            List<BusRouteDTO> dtolist = new List<BusRouteDTO>();
            dtolist = LoadRouteList();

            string result = '\n' + "<table width=450 border=1 align=center class=dstram>" + '\n';
            result += "<tr>" + '\n';
            result += "<td width=22></td>" + '\n';
            result += "<td width=32><b>ID</b></td>" + '\n';
            result += "<td width=127><b>Tên tuyến</b></td>" + '\n';
            result += "<td width=50><b>Tình trạng</b></td>" + '\n';
            result += "</tr>" + '\n';

            foreach (BusRouteDTO dto in dtolist)
            {
                result += "<tr class = enable>" + '\n';
                result += "<td><a href=DefaultA.aspx?viewtype=routeview&id=" + dto.nRouteID + "><img src=/Images/1349443233_stock_macro-watch-variable.png width=20px title= Xem chi tiết border=0 /></a></td>" + '\n';
                result += "<td style=color:#333>" + dto.nRouteID + "</td>" + '\n';
                result += "<td style=color:#333>" + HttpUtility.HtmlEncode(dto.strName) + "</td>" + '\n';
                result += "<td><a href= # title=Khóa><span style='color:green; font-weight:bold'>Mở </span><img src=/Images/1349458781_tick.png /></a></td>" + '\n';
                result += " </tr>" + '\n';
            }

            result += "</table>" + '\n';

            return result;
        }

        /// <summary>
        /// Does a case-sensitive substring match on a fresh query. Null names are skipped, an empty
        /// search string matches every other route, and a null one makes Contains throw.
        /// </summary>
        public List<BusRouteDTO> Search(String strRoutename)
        {
            return LoadRouteList().FindAll(route => route.strName != null && route.strName.Contains(strRoutename));
        }

        public static List<BusRouteDTO> LoadRouteList()
        {
            DA daobj = new DA();
            List<BusRouteDTO> BusRouteList = new List<BusRouteDTO>();
            BusRouteList = daobj.LoadAllBusRoute();
            return BusRouteList;
        }

        public BusRouteDTO LoadRouteDetail(int ID)
        {
            return new DA().LoadBusRouteById(ID, true);
        }

        /// <summary>
        /// Refreshes busroutelist after the insert so getBrByID sees the new routes. The success
        /// text is returned whenever InsertRoute does not throw.
        /// </summary>
        public string addRoute(List<BusRouteDTO> route)
        {
            DA da = new DA();
            da.InsertRoute(route);
            busroutelist = LoadRouteList();
            return "Thêm tuyến thành công";
        }

        public void changeStatus()
        {

        }

        /// <summary>
        /// Returns UpdateRoute's result; the cache is reloaded either way.
        /// </summary>
        public bool editRoute(BusRouteDTO route)
        {
            DA da = new DA();
            bool result = da.UpdateRoute(route);
            busroutelist = LoadRouteList();
            return result;
        }

        public static List<BUSLineDTO> loadLineall()
        {
            DA da = new DA();
            List<BUSLineDTO> llist = new List<BUSLineDTO>();
            da.LoadLineAll(llist); 
            return llist;
        }

        public static void setlinecontent(int id)
        {
            BUSLineDTO l = new BUSLineDTO();
            lin = l;//id khong co trong linelist: khong giu doan truoc
            foreach (BUSLineDTO t in linelist)
            {
                if (id == t.LineID)
                {
                    lin = t;
                    break; 
                }
            }
            DA da = new DA();
            bst1 = da.loadBSbyID(lin.sourceNode);
            bst2 = da.loadBSbyID(lin.targetNode);
            connectionpoint = da.LoadPointString(id);
        }
        /// <summary>
        /// Returns the source node for type 1, the target node for type 2 and a fixed placeholder
        /// for type 3. An unknown id, or a known id with any other type, returns "check"; for
        /// example, a present id with type 4 gives "check".
        /// </summary>
        public static string getlinecontent(int id, int type)
        {
            foreach (BUSLineDTO t in linelist)
            {
                if (id == t.LineID)
                {
                    if (type == 1)
                        return t.sourceNode;
                    else if (type == 2)
                        return t.targetNode;
                    else if (type == 3)
                        return "request point list";
                    break;
                }
            }
            return "check";
        }

        /// <summary>
        /// Repeats getlinecontent's lookup with the same type codes and the same "check" fallback.
        /// </summary>
        public static string loadlinecontent(int id, int type)
        {
            string line = getlinecontent(id, type);
            if (line.Equals("request point list"))
            { }
            foreach (BUSLineDTO t in linelist)
            {
                if (id.Equals(t.LineID))
                {
                    if (type == 1)
                        return t.sourceNode;
                    else if (type == 2)
                        return t.targetNode;
                    else if (type == 3)
                        return "request point list";
                    break;
                }
            }
            return "check";
        }

        public static void ResetLine()
        {
            lock (objLock)
            {
                lx.Clear();
                ly.Clear();
            }
        } 
        /// <summary>
        /// Builds a string of source x,y, then the stored point string, then ':' and target x,y, so
        /// the point string must be empty or a run of ":x,y" pieces. Source 10,20, points ":15,25"
        /// and target 30,40 give "10,20:15,25:30,40". That makes lx 10,15,30 and ly 20,25,40.
        /// </summary>
        public static string DrawLine(int id)
        {
            lock (objLock)
            {
                lx.Clear();
                ly.Clear();
                BUSLineDTO l = new BUSLineDTO();
                foreach (BUSLineDTO t in linelist)
                {
                    if (id == t.LineID)
                    {
                        l = t;
                        break;
                    }
                }
                DA da = new DA();
                string a = da.LoadPointString(id);            
                BusStopDTO bsl1 = new BusStopDTO();
                BusStopDTO bsl2 = new BusStopDTO();
                bsl1 = da.LoadBustopByID(l.sourceNode);
                bsl2 = da.LoadBustopByID(l.targetNode);
                string str =bsl1.BusStopCoorX + "," + bsl1.BusStopCoorY + a + ":" + bsl2.BusStopCoorX + "," + bsl2.BusStopCoorY;
                string[] n = str.Split(':');     
  
                List<string> m = new List<string>();
                foreach (string ma in n)
                {
                    m.Add(ma);
                }

                for (int i = 0; i < m.Count; i++)
                {
                    string s = m[i];
                    // Every colon-separated piece needs a comma, or temp[1] throws with the lists
                    // partly filled.
                    string[] temp = s.Split(',');
                    lx.Add(temp[0]);
                    ly.Add(temp[1]);
                }
                return str;
            }
        }
    }
}

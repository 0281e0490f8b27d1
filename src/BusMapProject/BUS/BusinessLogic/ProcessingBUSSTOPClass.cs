/*
 * Serves bus-stop pages in three ways: it renders stop lists as HTML table strings, returns single
 * stop fields chosen by a number, and checks and then saves new or edited stops and status
 * changes. Rows come from calls on DA, either on each call or through the static bslist cache,
 * which is filled when the class is first used. Adding and updating check the new data against
 * bslist rather than a fresh read, and each successful write reloads bslist so the next check sees
 * it. LoadDetail puts its result in the static detail field, so callers read detail after calling
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataAccess;

/// <summary>
/// Summary description for ProcessingBUSSTOPClass
/// </summary>
/// 
namespace BusMapProject.BUS.BusinessLogic
{
    public class ProcessingBUSSTOPClass
    {
        /// <summary>
        /// Because it is static, one list is shared by all callers in the process; it is built once
        /// by LoadBStopList at type initialization and replaced after each successful add, status
        /// change or update.
        /// </summary>
        public static List<BusStopDTO> bslist = ProcessingBUSSTOPClass.LoadBStopList();

        /// <summary>
        /// Holds the stop most recently loaded by LoadDetail; since every caller shares it, a later
        /// LoadDetail call overwrites what an earlier one stored.
        /// </summary>
        public static BusStopDTO detail = new BusStopDTO();

        public static string LoadDetailBSByID(string id, int type) 
        {
            return "S";           
        }
        /// <summary>
        /// Builds the same table as LoadTable, but only for the stops that DA.loadBusStopByRouteID
        /// returns for route ID.
        /// </summary>
        public static string LoadBSbyBRID(int ID)
        {
            //hiển thị tất cả trạm thuộc tuyến ID
            List<BusStopDTO> lbstop = DA.loadBusStopByRouteID(ID);
            // A 1-based row number for the STT column, so the first stop gets 1.
            int count = 0;
            string strTable = "\n" + "<table width=450 border=1 align=center class=dstram>" + "\n";
            strTable += "<tr>" + "\n";
            strTable += "<td width=22></td>" + "\n";
            strTable += "<td width=22><b>STT</b></td>" + "\n";
            strTable += "<td width=32><b>ID</b></td>" + "\n";
            strTable += "<td width=127><b>Tên trạm</b></td>" + "\n";
            strTable += "<td width=50><b>Tình trạng</b></td>" + "\n";
            strTable += "</tr>" + "\n";
            foreach (BusStopDTO item in lbstop)
            {
                count = count + 1;
                strTable += "<tr class = enable>" + "\n";
                // The cell's id is the encoded stop ID, which clickedit receives as this.id;
                // encoding the ID and name makes characters such as < or & in stored text show as
                // text instead of markup.
                strTable += "<td id =\"" + HttpUtility.HtmlEncode(item.BusStopID) + "\" OnClick = clickedit(this.id)><a href=DefaultA.aspx?viewtype=stopdetailed><img src=/Images/1349443233_stock_macro-watch-variable.png width=20px title= Xem chi tiết border=0 /></a></td>" + "\n";
                strTable += "<td style=color:#333>" + count + "</td>" + "\n";
                strTable += "<td style=color:#333>" + HttpUtility.HtmlEncode(item.BusStopID) + "</td>" + "\n";
                strTable += "<td style=color:#333>" + HttpUtility.HtmlEncode(item.BusStopName) + "</td>" + "\n";
                // Every row gets the same fixed status markup; the stop's BusStopStatus is not
                // read here.
                strTable += "<td>" + "<a href= # title=Khóa><span style='color:green; font-weight:bold'>Mở </span><img src=/Images/1349458781_tick.png /></a></td>" + "\n";
                strTable += " </tr>" + "\n";
            }
            // With no stops, the result is a closed table that holds only the header row.
            strTable += "</table>" + "\n";
            return strTable;
        }
        public static string LoadTable()
        {
            List<BusStopDTO> lbstop = new List<BusStopDTO>();
            // Reads all stops afresh through LoadBStopList instead of using bslist, so this table
            // does not depend on when the cache was last reloaded.
            lbstop = LoadBStopList();
            int count = 0;
            string strTable = "\n" + "<table width=450 border=1 align=center class=dstram>" + "\n";
            strTable += "<tr>" + "\n";
            strTable += "<td width=22></td>" + "\n";
            strTable += "<td width=22><b>STT</b></td>" + "\n";
            strTable += "<td width=32><b>ID</b></td>" + "\n";
            strTable += "<td width=127><b>Tên trạm</b></td>" + "\n";
            strTable += "<td width=50><b>Tình trạng</b></td>" + "\n";
            strTable += "</tr>" + "\n";
            foreach (BusStopDTO item in lbstop)
            {
                count = count + 1;
                strTable += "<tr class = enable>" + "\n";
                strTable += "<td id =\"" + HttpUtility.HtmlEncode(item.BusStopID) + "\" OnClick = clickedit(this.id)><a href=DefaultA.aspx?viewtype=stopdetailed><img src=/Images/1349443233_stock_macro-watch-variable.png width=20px title= Xem chi tiết border=0 /></a></td>" + "\n";
                strTable += "<td style=color:#333>" + count + "</td>" + "\n";
                strTable += "<td style=color:#333>" + HttpUtility.HtmlEncode(item.BusStopID) + "</td>" + "\n";
                strTable += "<td style=color:#333>" + HttpUtility.HtmlEncode(item.BusStopName) + "</td>" + "\n";
                strTable += "<td>" + "<a href= # title=Khóa><span style='color:green; font-weight:bold'>Mở </span><img src=/Images/1349458781_tick.png /></a></td>" + "\n";
                strTable += " </tr>" + "\n";
            }
            strTable += "</table>" + "\n";
            return strTable;

        }

        public static string SearchByName(String strBStopname) 
        {
            DA da = new DA();
            List<BusStopDTO> lbstop=new List<BusStopDTO>();
            // Matching stops come from DA.LoadSearchBustopAsName, and the markup is built the same
            // way as in LoadTable.
            lbstop = da.LoadSearchBustopAsName(strBStopname);
            int count = 0;
            string strTable = "\n" + "<table width=450 border=1 align=center class=dstram>" + "\n";
            strTable += "<tr>" + "\n";
            strTable += "<td width=22></td>" + "\n";
            strTable += "<td width=22><b>STT</b></td>" + "\n";
            strTable += "<td width=32><b>ID</b></td>" + "\n";
            strTable += "<td width=127><b>Tên trạm</b></td>" + "\n";
            strTable += "<td width=50><b>Tình trạng</b></td>" + "\n";
            strTable += "</tr>" + "\n";
            foreach (BusStopDTO item in lbstop)
            {
                    count = count + 1;
                    strTable += "<tr class = enable>" + "\n";
                    strTable += "<td id =\"" + HttpUtility.HtmlEncode(item.BusStopID) + "\" OnClick = clickedit(this.id)><a href=DefaultA.aspx?viewtype=stopdetailed><img src=/Images/1349443233_stock_macro-watch-variable.png width=20px title= Xem chi tiết border=0 /></a></td>" + "\n";
                    strTable += "<td style=color:#333>" + count + "</td>" + "\n";
                    strTable += "<td style=color:#333>" + HttpUtility.HtmlEncode(item.BusStopID) + "</td>" + "\n";
                    strTable += "<td style=color:#333>" + HttpUtility.HtmlEncode(item.BusStopName) + "</td>" + "\n";
                    strTable += "<td>" + "<a href= # title=Khóa><span style='color:green; font-weight:bold'>Mở </span><img src=/Images/1349458781_tick.png /></a></td>" + "\n";
                    strTable += " </tr>" + "\n";
            }
            strTable += "</table>" + "\n";
            // The finished table is also written to a fixed file, overwriting it on each call;
            // only I/O and access errors are caught, so a failed write still returns the table,
            // while other exceptions propagate.
            try
            {
                using (StreamWriter sw = new StreamWriter(@"D:\importants.txt"))
                {
                    sw.Write(strTable);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                //khong ghi duoc file debug: bo qua, van tra ve ket qua tim kiem
            }
            return strTable;
        }

        /// <summary>
        /// Returns a new list on each call, and callers assign it to bslist to refresh the cache.
        /// </summary>
        public static  List<BusStopDTO> LoadBStopList()
        {
            DA da = new DA();
            List<BusStopDTO> lbstop = new List<BusStopDTO>();
            lbstop = da.LoadAllBusStop();
            return lbstop;
        }

        public static string LoadBStopDetail(String ID, int type) 
        {
            DA da = new DA();            
            BusStopDTO bstop = new BusStopDTO();
            bstop = da.LoadBustopByID(ID);
            // type picks the field returned as a string: 1 ID, 2 name, 3 X coordinate, 4 Y
            // coordinate, 5 status; for example, type 3 returns BusStopCoorX.ToString(). Any other
            // value returns "fail".
            if (type == 1)
                return bstop.BusStopID;
            else if (type == 2)
                return bstop.BusStopName;
            else if (type == 3)
                return  bstop.BusStopCoorX.ToString();
            else if (type == 4)
                return bstop.BusStopCoorY.ToString();
            else if (type == 5)
                return bstop.BusStopStatus.ToString();
            else
                return "fail";            
        }

        public static void LoadDetail(String id) 
        {
            DA da = new DA();
            // Replaces the shared detail object instead of returning the stop.
            detail = da.LoadBustopByID(id);                                
        }

        public static string addBStop(BusStopDTO bs) 
        {
            foreach (BusStopDTO item in bslist) 
            {
                // Because && binds tighter than ||, a stop is rejected when its ID matches, or
                // when both X and Y match; a new ID at the same X but a different Y passes.
                if (bs.BusStopID.Equals(item.BusStopID) || bs.BusStopCoorX==item.BusStopCoorX && bs.BusStopCoorY==item.BusStopCoorY) 
                {
                    return "Trạm "+bs.BusStopID+" đã tồn tại hoặc trùng tọa độ";
                }                
            }            
            // The duplicate check runs first, so a duplicate ID gets the duplicate message even if
            // it is also too long; a true result from CheckInputValue rejects the stop with the
            // matching length message.
            if (ProcessingCENTERClass.CheckInputValue(bs.BusStopID, 10))            
                return "Mã trạm dài quá 10 kí tự" ;

            if (ProcessingCENTERClass.CheckInputValue(bs.BusStopName, 50))
                return "Tên trạm dài quá 50 kí tự";

            DA da = new DA();
            da.InsertBusStop(bs);
            // Clear empties the old list object, then the reference moves to a freshly loaded list
            // that includes the inserted stop.
            bslist.Clear();
            bslist = LoadBStopList();
            return "Thêm trạm thành công";
        }

        public static string changeStatus(String id , int status)
        {
            DA da = new DA();
            BusStopDTO bstop = new BusStopDTO();
            bstop = da.loadBSbyID(id);
            // Only a real change writes to the database and refreshes bslist; asking for the
            // status the stop already has returns the failure message.
            if (bstop.BusStopStatus != status)
            {
                bstop.BusStopStatus = status;
                da.UpdateBusStopStatus(bstop, status);
                bslist = LoadBStopList();
                return "Thay đổi tình trạng thành công";
            }
            return "thất bại";            
        }

        public static string UpdateBusStop(BusStopDTO bs)
        {

            foreach (BusStopDTO item in bslist)
            {

                // The ID test skips the stop's own entry, so keeping its coordinates passes; only
                // another stop with the same X and Y blocks the update. Unlike addBStop, this path
                // does not check the ID length.
                if (!bs.BusStopID.Equals(item.BusStopID) && bs.BusStopCoorX == item.BusStopCoorX && bs.BusStopCoorY == item.BusStopCoorY)
                    return "Trạm " + bs.BusStopID + "trùng tọa độ với trạm " + item.BusStopID;
            }
            if (ProcessingCENTERClass.CheckInputValue(bs.BusStopName, 50))
                return "Tên trạm dài quá 50 kí tự";
            DA da = new DA();
            da.UpdateBusStop(bs);
            // Reloads so that later add and update checks compare against the edited coordinates.
            bslist = LoadBStopList();
            return"Chỉnh sửa trạm thành công";
        }
    }
}

/*
 * Prepares and runs the map update. Page load reloads every bus stop and, if that reports no
 * message, rebuilds the shared list of nearby stop pairs under UpdateMapBL's lock. The client then
 * calls CreateWalkingRoute once for each pair, in list order, because UpdateMapBL keeps a cursor
 * into that list. Finally UpdateResult recomputes paths for every ordered pair of stops.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataTransferObject;

namespace BusMapProject.BUS.GUI
{
    public partial class WC_UpdateMapUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string strMessageLog = "";
            string strMessageLog2 = "";
            Ajax.Utility.RegisterTypeForAjax(typeof(WC_UpdateMapUI));

            DataTable dt;
            lock (FindBusPathBL.objLock)
            {
                FindBusPathBL.LoadAllBusStopBL(ref strMessageLog);
                dt = FindBusPathBL.loadBusStopListBL();
            }
            // When loading reports a message, the lists and iCount are left as they were.
            if (strMessageLog == "") lock (UpdateMapBL.objLock)
            {
                
                BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSBegin.Clear();
                BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSBegin_CoorX.Clear();
                BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSBegin_CoorY.Clear();
                BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSEnd.Clear();
                BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSEnd_CoorX.Clear();
                BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSEnd_CoorY.Clear();
                // Resetting iCount together with the lists puts the cursor used by
                // CreateWalkingRoute back on the first pair.
                BusMapProject.BUS.BusinessLogic.UpdateMapBL.iCount = 0;

                foreach (DataRow dr1 in dt.Rows)
                {
                    BusMapProject.BUS.BusinessLogic.UpdateMapBL.UpdateVirtualRouteBL(ref strMessageLog2, dr1);
                }

            }
            
        }

        [Ajax.AjaxMethod]
        public void CreateWalkingRoute(string strDistance, string strTimeTravel)
        {
            // goi theo thu tu cac cap tram da liet ke, moi cap 1 lan (thoi gian tinh bang giay)
            UpdateMapBL.CreateWalkingRouteBL(strDistance, strTimeTravel);
        }

        [Ajax.AjaxMethod]
        public string UpdateResult()
        {
            // tinh ket qua duong di cho moi cap tram (co thu tu) khac nhau
            Capstone.ProcessUPDATEClass update = new Capstone.ProcessUPDATEClass();
            Capstone.ProcessUPDATEClass.iResultID = 0;
            List<BusStopDTO> bslist = ProcessingBUSSTOPClass.LoadBStopList();
            // Each ordered pair of distinct stops is navigated once, so 4 stops give 4 × 3 = 12
            // calls, with A to B and B to A both run.
            foreach (BusStopDTO bs1 in bslist)
                foreach (BusStopDTO bs2 in bslist)
                    if (!bs1.BusStopID.Equals(bs2.BusStopID))
                        update.Navigate(bs1.BusStopID, bs2.BusStopID);
            return "Cập nhật thành công";
        }
    }
}

/*
 * Ajax endpoints for the bus-stop list control. Three loaders return parallel arrays of stop IDs
 * and coordinates from the cached stop list. The detail methods work on a single stop held in
 * ProcessingBUSSTOPClass.detail: load returns nothing and acts only through that shared state,
 * which LoadBusStopDetailType then reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataAccess;
using BusMapProject.BUS.DataTransferObject;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusStopViewListUI : System.Web.UI.UserControl
    {
        public void Page_Load(object sender, EventArgs e)
        {
            Ajax.Utility.RegisterTypeForAjax(typeof(WC_BusStopViewListUI));
        }

        /// <summary>
        /// Index i here and in the two coordinate arrays describes the same stop as long as bslist
        /// is unchanged between the calls.
        /// </summary>
        [Ajax.AjaxMethod]
        public Array loadAllBusStopInfo()
        {
            List<String> result = new List<string>();
            foreach (BusStopDTO dto in ProcessingBUSSTOPClass.bslist)
            {
                result.Add(dto.BusStopID);
            }
            return result.ToArray();
        }

        [Ajax.AjaxMethod]
        public Array loadAllBusStopCoorX()
        {
            List<float> result = new List<float>();
            foreach (BusStopDTO dto in ProcessingBUSSTOPClass.bslist)
            {
                result.Add(dto.BusStopCoorX);
            }
            return result.ToArray();
        }

        [Ajax.AjaxMethod]
        public Array loadAllBusStopCoorY()
        {
            List<float> result = new List<float>();
            foreach (BusStopDTO dto in ProcessingBUSSTOPClass.bslist)
            {
                result.Add(dto.BusStopCoorY);
            }
            return result.ToArray();
        }

        [Ajax.AjaxMethod]
        public string LoadBusStopByBRID(int n)
        {
           return ProcessingBUSSTOPClass.LoadBSbyBRID(n);
        }

        [Ajax.AjaxMethod]
        public void load(string n)
        {
            ProcessingBUSSTOPClass.LoadDetail(n); 

        }
        /// <summary>
        /// Picks one field of the current detail stop by code: 1 ID, 2 name, 3 x, 4 y, 5 status,
        /// and any other code returns an empty string. The detail object is static, so it reflects
        /// the last load call from any request.
        /// </summary>
        [Ajax.AjaxMethod]
        public string LoadBusStopDetailType(int type)
        {
            BusStopDTO dto = ProcessingBUSSTOPClass.detail;
            if (type == 1)
                return dto.BusStopID;
            else if (type == 2)
                return dto.BusStopName;
            else if (type == 3)
                return dto.BusStopCoorX.ToString();
            else if (type == 4)
                return dto.BusStopCoorY.ToString();
            else if (type == 5)
                return dto.BusStopStatus.ToString();
            else
                return "";
        }
    }
}

/*
 * Ajax methods behind the bus stop detail view. UpdateBusStop rebuilds a BusStopDTO from the form
 * and saves it, and ChangeStatus sets a stop's status; both return ProcessingBUSSTOPClass's
 * message unchanged.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusMapProject.BUS.GUI.AdminPackage;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.BusinessLogic;
using Ajax;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusStopViewDetailUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Utility.RegisterTypeForAjax(typeof(WC_BusStopViewDetailUI));
        }
        [AjaxMethod]
        public string UpdateBusStop(string id, string StrName, string coord)
        {
            // Tao Dto tu cac value
            string[] parts = coord.Split(',');

            // Parsing matches AddNewBusStop in WC_BusStopCreateUI: coord is "x,y" text, and a
            // missing comma throws on parts[1].
            float xtemp = float.Parse(parts[0]);
            float ytemp = float.Parse(parts[1]);
            BusStopDTO EditBusStop = new BusStopDTO();
            EditBusStop.BusStopID = id;
            EditBusStop.BusStopName = StrName;
            EditBusStop.BusStopCoorX = xtemp;
            EditBusStop.BusStopCoorY = ytemp;
            // The DTO always carries status 1 here, whatever status the stop had before.
            EditBusStop.BusStopStatus = 1;

            //Chuyen xuong DataAccess
            return ProcessingBUSSTOPClass.UpdateBusStop(EditBusStop);

        }
        [AjaxMethod]
        public string ChangeStatus(string id, int status)
        {
            // 1: mo, 0: khoa
            return ProcessingBUSSTOPClass.changeStatus(id, status);
        }
    }
}
